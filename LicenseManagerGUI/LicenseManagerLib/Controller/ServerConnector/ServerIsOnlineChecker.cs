using System.Threading.Tasks;
using LicenseManagerLib.Controller.ServerConnector.Executor;
using LicenseManagerLib.Model.Common;

namespace LicenseManagerLib.Controller.ServerConnector
{
    /// <summary>Asks the licence server's IsOnline command at the configured address.</summary>
    public class ServerIsOnlineChecker
    {
        public static ServerIsOnlineChecker Instance { get; } = new ServerIsOnlineChecker(PublicConstants.URL_SPRUTSERVERAPI_PUBLIC_ENCRYPTED);

        private readonly DornezoServerAPIConnector connector;

        public ServerIsOnlineChecker(string publicApiUrl)
        {
            connector = new DornezoServerAPIConnector(new DornezoServerAPIConnector.Config { PublicAPIUrl = publicApiUrl });
        }

        public Task<bool> IsOnline()
        {
            return Task.Run(() => connector.IsOnline());
        }
    }
}
