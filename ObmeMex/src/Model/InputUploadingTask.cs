using Newtonsoft.Json;
using System;

namespace ObmeMex.Model
{
    /// <summary>
    /// One file to attach: a file named by the host (keys as the host writes them), a file the user
    /// added, or an archive built from a ZipAndAttachFile.
    /// </summary>
    public class InputUploadingTask
    {
        private bool error;

        [JsonProperty("fileNameWithPath")]
        public string FilePath { get; internal set; }

        //Удалить файл после загрузки
        [JsonProperty("fileDeleteAfterAttach")]
        public bool Delete { get; internal set; }

        //Файл готов к отправке (архив записан)
        [JsonProperty("Completed")]
        public bool Completed { get; set; }

        /// <summary>
        /// A zipping error is kept on the archive job, which AttachedFile reads.
        /// </summary>
        [JsonIgnore]
        public bool Error
        {
            get { return ZipAndAttachFile != null ? ZipAndAttachFile.Error : error; }
            set
            {
                error = value;
                if (ZipAndAttachFile != null) ZipAndAttachFile.Error = value;
            }
        }

        [JsonIgnore]
        public ZipAndAttachFile ZipAndAttachFile { get; internal set; }

        /// <summary>
        /// A file named in the input already exists, so it is ready to send.
        /// </summary>
        public InputUploadingTask()
        {
            Completed = true;
        }

        public InputUploadingTask(string filePath, bool delete, bool completed, bool error = false)
        {
            FilePath = filePath;
            Delete = delete;
            Completed = completed;
            Error = error;
        }

        public InputUploadingTask(ZipAndAttachFile zipAndAttachFile, bool delete, bool completed, bool error = false)
            : this(zipAndAttachFile.ZipFilePath, delete, completed)
        {
            ZipAndAttachFile = zipAndAttachFile;
            Error = error;
        }
    }
}
