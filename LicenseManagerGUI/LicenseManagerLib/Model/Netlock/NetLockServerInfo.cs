using System.Net;

namespace LicenseManagerLib.Model.Netlock
{
    /// <summary>
    /// The network licence server the native licence manager connects to: an address or a host
    /// name, and its port.
    /// </summary>
    public class NetLockServerInfo
    {
        public string HostAddress { get; set; } = "";
        public string HostName { get; set; } = "";
        public int Port { get; set; }

        public NetLockServerInfo()
        {
        }

        public NetLockServerInfo(string hostAddress, int port)
        {
            HostAddress = hostAddress;
            Port = port;
        }

        public NetLockServerInfo(string hostAddress, string hostName, int port)
        {
            HostAddress = hostAddress;
            HostName = hostName;
            Port = port;
        }

        public bool IsLoopback
        {
            get
            {
                IPAddress address;
                return (IPAddress.TryParse(HostAddress, out address) && IPAddress.IsLoopback(address))
                    || "localhost".Equals(HostName, System.StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>Creates the settings file with its defaults when it is missing.</summary>
        public void CheckSettingsFiles()
        {
            Settings.Settings.EnsureFile();
        }

        /// <summary>
        /// Forgets the licences that failed on a loopback server, so they are tried again once the
        /// user's licences have been reloaded.
        /// </summary>
        public void RemoveAllConnectOnLoopbackFromInvalidLicenses()
        {
            Settings.Settings.RemoveInvalidLicenses(s => s.IsLoopback);
        }
    }
}
