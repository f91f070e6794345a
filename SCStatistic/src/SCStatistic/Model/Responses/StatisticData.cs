/*
 * A per-file statistic record as returned by the server, mapped from JSON by the listed keys and
 * carrying the related raw entries in RawList.
 */
using Newtonsoft.Json;

namespace SCStatistic.Model.Responses
{
    public class StatisticData
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("licId")]
        public long LicId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("size")]
        public long Size { get; set; }

        [JsonProperty("hash")]
        public string Hash { get; set; }
        
        [JsonProperty("uploadState")]
        public string UploadState { get; set; }

        /// <summary>
        /// Kept as the raw string from JSON, and no date parsing happens here.
        /// </summary>
        [JsonProperty("lastAccessToFile")]
        public string LastAccessToFile { get; set; }

        [JsonProperty("isSentToELK")]
        public bool IsSentToElk { get; set; }

        [JsonProperty("rawList")]
        public RawModel[] RawList { get; set; }
    }
}
