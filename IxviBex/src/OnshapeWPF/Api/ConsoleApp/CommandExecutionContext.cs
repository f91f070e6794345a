/*
 * Shared state handed to each command worker: base URL, OAuth access and refresh tokens,
 * interactive-mode flag and API client.
 */
using OnshapeWPF.Api.Client;

namespace OnshapeWPF.Api.ConsoleApp
{
    public class CommandExecutionContext
    {
        public string BaseURL { get; set; }
        public string OAuthToken { get; set; }
        public string OAuthRefreshToken { get; set; }
        public bool InteractiveMode { get; set; }
        public OnshapeClient Client { get; set; }
    }
}
