/*
 * Holds the JSON input for an upload run: the server base URL and the list of files to upload. The
 * JsonProperty attributes let Json.NET fill these properties even though their setters are
 * internal.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ValvoNia.Model
{
    public class InputParameters
    {
        [JsonProperty(PropertyName = "ServerURL")]
        public string ServerURL
        {
            get;
            internal set;
        }

        [JsonProperty(PropertyName = "UploadTaskList")]
        public List<UploadingTask> UploadTaskList
        {
            get;
            internal set;
        }

        public InputParameters()
        {

        }
    }
}
