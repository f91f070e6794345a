/*
 * Carries one upload instruction, made of source file, target and delete flag, that is serialized
 * to JSON for the external uploader process.
 */
using Newtonsoft.Json;
using System;

namespace ObmeMex.Model
{
    public class OutputUploadingTask
    {
        [JsonProperty("filePath")]
        public string FilePath { get; internal set; }

        [JsonProperty("target")]
        public string Target { get; internal set; }

        [JsonProperty("delete")]
        public bool Delete { get; internal set; }

        public OutputUploadingTask(string filePath, string target, bool delete)
        {
            FilePath = filePath;
            Target = target;
            Delete = delete;
        }

        /// <summary>
        /// Keeps the input task's path and delete flag but takes the target from the caller, such
        /// as the issue target built by SupportRequest.
        /// </summary>
        public OutputUploadingTask(InputUploadingTask inputUploadingTask, String target)
        {
            FilePath = inputUploadingTask.FilePath;
            Target = target;
            Delete = inputUploadingTask.Delete;
        }
    }
}
