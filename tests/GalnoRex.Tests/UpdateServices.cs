/*
 * Test fixture that runs a local HTTP server over a unique scratch folder and redirects the
 * updater to it. The constructor picks a free loopback port and starts the server on the www
 * folder. It then copies the updater's service endpoints into the running config with their
 * addresses rebased onto the server, and points the office check URL and the working directory
 * into the scratch folder. Publish and Manifest write the module INIs and the release manifest
 * that the updater scans; Dispose stops the server and removes the folder.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel.Configuration;
using System.Xml.Linq;
using GalnoRex.Model;
using UpdateServicesStandIn;

namespace GalnoRex.Tests
{
    /// <summary>
    /// Starts the services stand-in on a free 127.0.0.1 port over a scratch folder, and points the
    /// updater's two app.config endpoints, the office check and its working folder at it.
    /// </summary>
    public class UpdateServices : IDisposable
    {
        /// <summary>
        /// A new GUID per fixture keeps concurrent or leftover runs from sharing a folder.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "GalnoRexTests_" + Guid.NewGuid().ToString("N"));
        public readonly StandInServer Server;

        public UpdateServices()
        {
            Directory.CreateDirectory(Path.Combine(Dir, "www", "translations"));
            Directory.CreateDirectory(Path.Combine(Dir, "app"));
            // Port 0 makes the OS pick a free port; the listener is stopped so the server can bind
            // that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new StandInServer(Path.Combine(Dir, "www"), port);
            Server.Start();

            string bin = AppDomain.CurrentDomain.BaseDirectory;
            XElement model = XDocument.Load(Path.Combine(bin, "GalnoRex.exe.config")).Root.Element("system.serviceModel");
            foreach (XElement endpoint in model.Descendants("endpoint"))
                endpoint.SetAttributeValue("address", endpoint.Attribute("address").Value.Replace("http://127.0.0.1:18080/", Server.BaseUrl));
            string configFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            XDocument config = XDocument.Load(configFile);
            // The runner's own system.serviceModel is replaced with the updater's, so the client
            // section holds the updater's endpoints.
            config.Root.Elements("system.serviceModel").Remove();
            config.Root.Add(model);
            config.Save(configFile);
            ConfigurationManager.RefreshSection("system.serviceModel/client");
            // Mono's RefreshSection does nothing once the file was read: point the loaded section too.
            var client = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            foreach (ChannelEndpointElement endpoint in client.Endpoints)
            {
                if (endpoint.Address.Port != port)
                    endpoint.Address = new Uri(endpoint.Address.AbsoluteUri.Replace(endpoint.Address.GetLeftPart(UriPartial.Authority) + "/", Server.BaseUrl));
            }

            PublicConstants.IsInsideDornezoOfficeURL = Server.BaseUrl + "www/checkinternal.html";
            PublicConstants.workingDir = Path.Combine(Dir, "app");
        }

        public string ModuleFolder(string duid, string module)
        {
            return Path.Combine(Dir, "www", PublicConstants.containerName, PublicConstants.versionsFolder, duid, module, "rl");
        }

        /// <summary>Serves a module installer and its INI; returns the installer's path.</summary>
        public string Publish(string duid, string module, string version, string timestamp, string installer, string md5 = null)
        {
            string folder = ModuleFolder(duid, module);
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, Path.GetFileName(installer));
            File.Copy(installer, file, true);
            string link = duid + "/" + module + "/rl/" + Path.GetFileName(installer);
            // A non-null md5 overrides the file's real hash, which lets tests publish a
            // mismatching checksum; the same file and MD5 go into both [bin] and [bin64].
            string section = "file=" + link + "\nMD5=" + (md5 ?? Md5.GetHash(file)) + "\n";
            File.WriteAllText(Path.Combine(folder, module + ".install"),
                "[common]\nversion=" + version + "\n[build]\nTimestamp=" + timestamp + "\n[bin]\n" + section + "[bin64]\n" + section);
            return file;
        }

        public void Manifest(string duid, params string[] lines)
        {
            string folder = Path.Combine(Dir, "www", PublicConstants.containerName, PublicConstants.versionsFolder, duid);
            Directory.CreateDirectory(folder);
            // Each call overwrites the dealer's manifest, so only the lines of the latest call are
            // served.
            File.WriteAllText(Path.Combine(folder, PublicConstants.mainManifestName), "[Modules_release]\n" + string.Join("\n", lines) + "\n");
        }

        public void Dispose()
        {
            Server.Dispose();
            try { Directory.Delete(Dir, true); } catch (Exception) { }
        }
    }
}
