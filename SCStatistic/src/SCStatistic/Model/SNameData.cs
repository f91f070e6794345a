/*
 * Holds a single distribution identifier string and nothing else.
 */
namespace SCStatistic.Model
{
    public class SNameData
    {
        public string Distib_ID { get; set; }
    }
}
