/*
 * Minimal response shape holding a success flag and a message.
 */
namespace SCStatistic.Model.Responses
{
    public class Response
    {
        public bool success { get; set; }
        public string message { get; set; }
    }
}
