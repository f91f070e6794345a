/*
 * A server-side file record: the FileModel fields plus its own id and parent id.
 */
using Newtonsoft.Json;

namespace SCStatistic.Model.Responses
{
    public class RawModel : FileModel
    {
        [JsonProperty("id")]
        public long Id { get; set; }
        [JsonProperty("parentId")]
        public long ParentId { get; set; }
    }
}
