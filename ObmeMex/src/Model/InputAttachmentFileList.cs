using Newtonsoft.Json;
using System.Collections.Generic;

namespace ObmeMex.Model
{
    /// <summary>
    /// A list of files that the host is still preparing; Completed is set when it has finished.
    /// </summary>
    public class InputAttachmentFileList
    {
        [JsonProperty("AttachedFileList")]
        public List<InputUploadingTask> AttachedFileList { get; internal set; }

        [JsonProperty("Completed")]
        public bool Completed { get; internal set; }
    }
}
