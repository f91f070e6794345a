using Newtonsoft.Json;
using System.Collections.Generic;

namespace ObmeMex.Model
{
    /// <summary>
    /// The task file handed to ValvoNia.exe; the keys are the ones its InputParameters reads.
    /// </summary>
    public class FileUploaderOutputParameters
    {
        [JsonProperty("ServerURL")]
        public string ServerURL { get; internal set; }

        [JsonProperty("UploadTaskList")]
        public List<OutputUploadingTask> UploadTaskList { get; internal set; }

        public FileUploaderOutputParameters(string serverURL, List<OutputUploadingTask> uploadTaskList)
        {
            ServerURL = serverURL;
            UploadTaskList = uploadTaskList;
        }
    }
}
