/*
 * Holds a success flag, a message string and a value string.
 */
namespace Assets.Scripts.Model.API.Response
{
    public class BaseAPIResponse
    {
        public bool Success;
        public string Message;
        public string Value;
    }
}
