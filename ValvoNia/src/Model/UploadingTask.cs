/*
 * One file upload request read from JSON: the file path, a target string, a hash and a delete
 * flag. It also carries a cancellation source and an Id, neither of which the JSON sets.
 */
using System;
using Newtonsoft.Json;
using System.Threading;

namespace ValvoNia.Model
{
    public class UploadingTask
    {
        [JsonProperty(PropertyName = "filePath")]
        public String FilePath
        {
            get;
            internal set;
        }

        [JsonProperty(PropertyName = "target")]
        public String Target
        {
            get;
            internal set;
        }

        [JsonProperty(PropertyName = "hash")]
        public String Hash
        {
            get;
            internal set;
        }

        [JsonProperty(PropertyName = "delete")]
        public Boolean Delete
        {
            get;
            internal set;
        }

        public CancellationTokenSource cts
        {
            get;
            internal set;
        }

        public string Id
        {
            get;
            private set;
        }

        /// <summary>
        /// Each instance gets a fresh GUID Id, so two requests for the same file still differ by
        /// Id.
        /// </summary>
        public UploadingTask()
        {
            this.Id = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Treats two uploads as the same when Target, FilePath and Hash all match, ignoring Id,
        /// Delete and cts. Only the exact same runtime type qualifies, and this instance's Target,
        /// FilePath and Hash must be non-null.
        /// </summary>
        public bool EqualsUploading(object obj)
        {
            if (obj == null || !GetType().Equals(obj.GetType()))
            {
                return false;
            }

            UploadingTask other = (UploadingTask)obj;
            return (Target.Equals(other.Target) && FilePath.Equals(other.FilePath) && Hash.Equals(other.Hash));
        }

        /// <summary>
        /// Lists every field except cts, in the order filePath, target, hash, delete, Id.
        /// </summary>
        public override String ToString()
        {
            return "filePath: " + FilePath + "; target: " + Target + "; hash: " + Hash + "; delete: " + Delete.ToString() + "; Id: " + Id;
        }
    }
}
