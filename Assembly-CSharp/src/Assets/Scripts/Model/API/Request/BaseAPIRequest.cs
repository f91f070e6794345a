/*
 * Carries a command string and a value string; the parameterless constructor leaves both null.
 */
namespace Assets.Scripts.Model.API.Request
{
    public class BaseAPIRequest
    {
        public string Command;

        public string Value;

        public BaseAPIRequest()
        {

        }

        public BaseAPIRequest(string command, string value)
        {
            Command = command;
            Value = value;
        }
    }
}
