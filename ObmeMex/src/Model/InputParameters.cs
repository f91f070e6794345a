using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ObmeMex.Model
{
    /// <summary>
    /// The /input= file the host writes: request fields, helper files and the files to attach.
    /// The keys are the property names.
    /// </summary>
    public class InputParameters
    {
        [JsonProperty("ServerURL")]
        public string ServerURL { get; internal set; }

        [JsonProperty("CAMName")]
        public string CAMName { get; internal set; }

        [JsonProperty("AppVersion")]
        public string AppVersion { get; internal set; }

        [JsonProperty("Revision")]
        public string Revision { get; internal set; }

        [JsonProperty("DistribID")]
        public string DistribID { get; internal set; }

        [JsonProperty("LicId")]
        public int LicId { get; internal set; }

        [JsonProperty("Email")]
        public string Email { get; internal set; }

        [JsonProperty("GeneratedTempDir")]
        public string GeneratedTempDir { get; internal set; }

        [JsonProperty("SelectSupportRequestType")]
        public bool SelectSupportRequestType { get; internal set; }

        [JsonProperty("DisableMessageLimits")]
        public bool DisableMessageLimits { get; internal set; }

        [JsonProperty("DisableMessageValidation")]
        public bool DisableMessageValidation { get; internal set; }

        [JsonProperty("Crash")]
        public bool Crash { get; internal set; }

        //Файл, в который хост запишет почту пользователя
        [JsonProperty("UserEmailFileName")]
        public string UserEmailFileName { get; internal set; }

        //Файл со списком архивов и файлов для прикрепления
        [JsonProperty("ZipAndAttachFileListFileName")]
        public string ZipAndAttachFileListFileName { get; internal set; }

        //Файл с числом модулей для обновления
        [JsonProperty("CheckUpdatesFileName")]
        public string CheckUpdatesFileName { get; internal set; }

        [JsonProperty("UpdaterExeFileName")]
        public string UpdaterExeFileName { get; internal set; }

        [JsonProperty("AttachedFileList")]
        public List<InputUploadingTask> AttachedFileList { get; internal set; } = new List<InputUploadingTask>();

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
