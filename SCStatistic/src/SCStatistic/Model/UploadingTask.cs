/*
 * Describes one queued upload: the source file, target, hash and a delete-after-upload flag,
 * serialized to JSON, with setters limited to the assembly.
 */
using Newtonsoft.Json;
using System.Threading;

namespace SCStatistic.Model
{
    public class UploadingTask
    {
        [JsonProperty("filePath")]
        public string FilePath { get; internal set; }
        [JsonProperty("target")]
        public string Target { get; internal set; }

        /// <summary>
        /// File unique ID
        /// </summary>
        [JsonProperty("hash")]
        public string Hash { get; internal set; }

        /// <summary>
        /// Delete file after upload flag
        /// </summary>
        [JsonProperty("delete")]
        public bool Delete { get; internal set; }

        /// <summary>
        /// Each task carries its own cancellation source, so each upload can be cancelled on its
        /// own.
        /// </summary>
        public CancellationTokenSource cts { get; internal set; }
    }
}
