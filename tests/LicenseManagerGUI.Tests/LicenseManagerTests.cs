using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LicenseManagerGUI.Helpers;
using LicenseManagerLib.Controller.NativeConnector;
using LicenseManagerLib.Controller.ServerConnector;
using LicenseManagerLib.Controller.ServerConnector.Executor;
using LicenseManagerLib.Controller.ServerConnector.TelbeRaAPIConnector;
using LicenseManagerLib.Model.Dongle;
using LicenseManagerLib.Model.License;
using LicenseManagerLib.Model.Requests;
using LicenseManagerLib.Model.User;
using LicenseManagerLocalizer;
using VendorWebApiStandIn;
using Xunit;
using License = LicenseManagerLib.Model.License.License;
using Settings = LicenseManagerLib.Model.Settings.Settings;

namespace LicenseManagerGUI.Tests
{
    public sealed class LicenseManagerTests : IDisposable
    {
        /// <summary>
        /// A GUID in the folder name keeps each test instance's files apart from the others'.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "LicenseManagerGUI.Tests." + Guid.NewGuid().ToString("N"));
        private readonly StandInServer server;
        private readonly DornezoServerAPIConnector api;

        public LicenseManagerTests()
        {
            Directory.CreateDirectory(folder);
            server = new StandInServer(Path.Combine(folder, "server"));
            server.Start(StandInServer.FreePort());
            // The API address is BaseUrl with "ServerApi/ApiPublic" appended with no separator, so
            // BaseUrl is expected to end in "/".
            api = new DornezoServerAPIConnector(new DornezoServerAPIConnector.Config { PublicAPIUrl = server.BaseUrl + "ServerApi/ApiPublic", DistributiveID = "EN" });
        }

        public void Dispose()
        {
            server.Stop();
            // The recursive delete also removes the server's data and any settings the tests wrote
            // under the folder.
            Directory.Delete(folder, true);
        }

        private static User SignedInUser()
        {
            return new User { Login = "user", Pass = "secret", IsAuthorized = true };
        }

        /// <summary>
        /// A server-only software licence that is unlimited and accepted, so in the activation
        /// cases only its Bind and KeyId decide the result.
        /// </summary>
        private static License Soft(long id, bool bind, string keyId)
        {
            return new License { RemoteLicense = new RemoteLicense { Id = id, ProtectionType = ProtectionType.Software, Bind = bind, KeyId = keyId, IsUnlimited = true, RemoteStatus = RemoteStatus.Accepted } };
        }

        [Fact]
        public void License_JoinsTheLocalFileAndTheServerRecordOfOneId()
        {
            var license = new License { LocalLicense = new CAMLicense { Id = 42, ProtectionType = ProtectionType.Dongle, FileName = "Stregister_42.stj" } };
            // With only a local record the source is Local; adding a server record with the same
            // id below turns it into Both.
            Assert.Equal(LicenseSource.Local, license.LicenseSource);

            // An end date of yesterday is what makes IsExpired true below.
            license.RemoteLicense = new RemoteLicense { Id = 42, ProtectionType = ProtectionType.Dongle, LicenseEnd = DateTime.Now.AddDays(-1) };
            Assert.Equal(LicenseSource.Both, license.LicenseSource);
            Assert.Equal(42, license.Id);
            Assert.Equal(ProtectionType.Dongle, ProtectionTypeConverter.FromString(license.ProtectionType));
            Assert.True(license.IsExpired);
            Assert.False(license.IsContainer());
            Assert.True(new License { LocalLicense = new ContainerLicense { Id = 7 } }.IsContainer());
            // The list's filter finds software licences by this name.
            Assert.Equal("Software", Soft(8, false, "").ProtectionType);
        }

        /// <summary>
        /// Each row holds a case name, the licence, the user, the connected dongles, this volume's
        /// serial number and the expected result.
        /// </summary>
        public static IEnumerable<object[]> ActivationCases()
        {
            var dongles = new List<Dongle> { new Dongle { Id = "D-1" } };
            // An unbound software licence can be activated whatever the volume, here "0".
            yield return new object[] { "soft unbound", Soft(1, false, ""), null, null, "0", true };
            yield return new object[] { "soft bound to this volume", Soft(1, true, "1234"), null, null, "1234", true };
            // A bound licence whose KeyId is "0" is refused even though the volume serial is also
            // "0", so a matching "0" does not count as a binding.
            yield return new object[] { "soft bound, volume unknown", Soft(1, true, "0"), null, null, "0", false };
            yield return new object[] { "soft bound to another volume", Soft(1, true, "999"), null, null, "1234", false };
            // A dongle licence needs a connected dongle whose Id equals the licence SN: "D-1" is
            // in the list, "D-2" is not.
            yield return new object[] { "dongle connected", new License { LocalLicense = new CAMLicense { Id = 2, ProtectionType = ProtectionType.Dongle, SN = "D-1", LocalStatus = LocalStatus.Ok } }, null, dongles, "1234", true };
            yield return new object[] { "dongle absent", new License { LocalLicense = new CAMLicense { Id = 2, ProtectionType = ProtectionType.Dongle, SN = "D-2", LocalStatus = LocalStatus.Ok } }, null, dongles, "1234", false };
            yield return new object[] { "network file", new License { LocalLicense = new CAMLicense { Id = 3, ProtectionType = ProtectionType.NetLock, LocalStatus = LocalStatus.Ok } }, null, null, "1234", true };
            // Account licences depend on the user being signed in; a new User() counts as signed
            // out.
            yield return new object[] { "account, signed in", new License { RemoteLicense = new RemoteLicense { Id = 4, ProtectionType = ProtectionType.Account, IsUnlimited = true } }, SignedInUser(), null, "1234", true };
            yield return new object[] { "account, signed out", new License { RemoteLicense = new RemoteLicense { Id = 4, ProtectionType = ProtectionType.Account, IsUnlimited = true } }, new User(), null, "1234", false };
            // Expiry, deletion on the server, an unreadable file and a licence with no protection
            // type each block activation.
            yield return new object[] { "expired", new License { RemoteLicense = new RemoteLicense { Id = 5, ProtectionType = ProtectionType.Software, LicenseEnd = DateTime.Now.AddDays(-1) } }, null, null, "1234", false };
            yield return new object[] { "deleted on the server", new License { RemoteLicense = new RemoteLicense { Id = 6, ProtectionType = ProtectionType.Software, IsUnlimited = true, RemoteStatus = RemoteStatus.Delete } }, null, null, "1234", false };
            yield return new object[] { "unreadable file", new License { LocalLicense = new CAMLicense { Id = 7, ProtectionType = ProtectionType.NetLock, LocalStatus = LocalStatus.InvalidLicenseFile } }, null, null, "1234", false };
            yield return new object[] { "unknown binding", new License { LocalLicense = new CAMLicense { Id = 8, LocalStatus = LocalStatus.Ok } }, null, null, "1234", false };
        }

        [Theory]
        [MemberData(nameof(ActivationCases))]
        public void CanBeActivated_FollowsTheBinding(string name, License license, User user, List<Dongle> dongles, string volumeSN, bool expected)
        {
            // The case name is passed as the message, so a failing row is identified in the
            // output.
            Assert.True(expected == license.CanBeActivated(user, dongles, volumeSN), name);
        }

        [Fact]
        public async Task SignIn_IsRefusedWithTheServersMessage()
        {
            // The server answers, so the refusals that follow come from its replies and not from a
            // failed connection.
            Assert.True(api.IsOnline());
            var user = new User { Login = "user", Pass = "secret" };
            var response = api.Authorize(user, 10);
            Assert.False(response.success);
            Assert.Contains("refused", response.message);
            // A failed Authorize leaves the passed user's IsAuthorized false.
            Assert.False(user.IsAuthorized);

            var dongleUser = new User { Login = "user", Pass = "dongle:D-1" };
            Assert.Empty(api.GetDongleUsers("D-1"));
            Assert.False(api.Authorize(dongleUser, 10).success);

            // The social sign-in reports a refusal both through success and through IsAuthorized
            // on its result.
            var social = await api.OauthAuth(user, (int)OAUthProvider.Google, 10, 1000, CancellationToken.None);
            Assert.False(social.success);
            Assert.False(social.IsAuthorized);
        }

        [Fact]
        public void CreateAccountAndResetPassword_AreRefused()
        {
            string message = "";
            // Register reports the refusal through the ref message, and the returned user stays
            // signed out.
            User user = api.Register(new User(), new RegistrationInfo { login = "new", pass = "p" }, 10, ref message);
            Assert.False(user.IsAuthorized);
            Assert.Contains("refused", message);

            var reset = api.ResetPassword(new ResetPasswordInfo { login = "new" }, 10);
            Assert.False(reset.success);
            Assert.NotEmpty(reset.message);
        }

        [Fact]
        public void LicenceCalls_AreRefused_ListsEmpty_NothingDeleted()
        {
            User user = SignedInUser();
            Assert.Empty(api.GetRemoteLicenses(user, 10));
            Assert.Null(api.GetRemoteLicense(user, 42, 10));

            // On a refusal the deleted-id list is empty, so nothing is marked as deleted on the
            // server's behalf.
            var deleted = api.CheckDeletedLicenses(new List<long> { 42, 43 });
            Assert.False(deleted.IsSuccess);
            Assert.Empty(deleted.DeletedLicenseIDs);

            string key;
            // The out key is left null when generation fails.
            Assert.False(api.GenerateSoftLicenseFile(new RemoteLicense { Id = 42 }, user, "CM", 10, out key));
            Assert.Null(key);
            string path = Path.Combine(folder, "Stregister_42.stj");
            // A failed download must not leave a file at the target path.
            Assert.False(api.DownloadLic(new License { RemoteLicense = new RemoteLicense { Id = 42 } }, path));
            Assert.False(File.Exists(path));

            var trial = api.RequestTrial(user, new RequestTrialInfo { wantedVersion = "1" });
            Assert.False(trial.success);
            Assert.Contains("refused", trial.message);

            Assert.Empty(api.GetSubUpdatedLicenses(5, user, 10, CancellationToken.None));
            Assert.Null(api.GetSubscriptionLink(5, user, 10, CancellationToken.None));
        }

        [Fact]
        public async Task SupportMessage_IsStoredByTheServer_AndOnlineCheckFollowsTheServer()
        {
            var connector = new SupportAPIConnector(server.BaseUrl + "ServerApi/ApiPublic");
            var answer = await connector.SendSupportMessage(new User { Login = "user" }, new SupportMessageInfo { licId = 42, replyTo = "a@b.c", message = "help" });
            Assert.True(answer.success);
            Assert.Single(Directory.GetFiles(Path.Combine(server.DataFolder, "sendSupportMessagePublic_v2")));

            Assert.True(await new ServerIsOnlineChecker(server.BaseUrl + "ServerApi/ApiPublic").IsOnline());
            // A freshly chosen port with nothing listening on it must give false rather than
            // throw.
            Assert.False(await new ServerIsOnlineChecker("http://127.0.0.1:" + StandInServer.FreePort() + "/ServerApi/ApiPublic").IsOnline());
        }

        [Fact]
        public void NativeConnectors_WithoutDornezoLM_ReadFindAndActivateNothing()
        {
            string file = Path.Combine(folder, "Stregister_1.stj");
            File.WriteAllText(file, "licence");
            // Without the native licensing library the connectors return empty results: null,
            // empty lists, "", false, and "0" as the volume serial.
            Assert.Null(DornezoLMConnector.GetCAMLicenseFromFile(file, new User()));
            Assert.Empty(DornezoLMConnector.FindCAMLics());
            Assert.Empty(DornezoLMConnector.CollectDongleInfo());
            Assert.Equal("", DornezoLMConnector.GenerateCMcode());
            Assert.False(DornezoLMConnector.SetActiveLicense(file));
            Assert.Null(SCKernelConnector.LoadUser());
            Assert.Equal("0", Kernel32Connector.GetVolumeSN());
        }

        [Fact]
        public async Task NetLockProbe_ReadsThePortTheServerAnswers()
        {
            // Port 0 lets the operating system choose a free port for the test's network-lock
            // server.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            string asked = null;
            var serve = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var buffer = new byte[64];
                    // A single read of up to 64 bytes is taken as the whole request.
                    asked = Encoding.UTF8.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
                    // The reply format the helper must parse is "STPort:" followed by the port
                    // number.
                    var reply = Encoding.UTF8.GetBytes("STPort:" + port);
                    stream.Write(reply, 0, reply.Length);
                }
            });
            try
            {
                Assert.Equal(port, await NetlockServerHelper.GetConnectionPortToHostAsync("127.0.0.1", port));
                // The server task is awaited before checking asked, since that variable is set on
                // that task.
                await serve;
                // The helper's request must be exactly "Get_Port" followed by a newline.
                Assert.Equal("Get_Port\n", asked);
            }
            finally
            {
                listener.Stop();
            }
            // A plain name counts as a host name, a dotted IPv4 address does not.
            Assert.True(NetlockServerHelper.IsHostName("pc1"));
            Assert.False(NetlockServerHelper.IsHostName("10.0.0.1"));
        }

        [Fact]
        public void Settings_KeepStartOnEachRunFiltersAndTheNetLockServer()
        {
            // Folder is static; pointing it into this test's folder starts from no saved settings,
            // so the defaults apply: StartOnEachRun is false and LoadFilterValue returns the
            // default it is given.
            Settings.Folder = Path.Combine(folder, "settings");
            Assert.False(Settings.StartOnEachRun);
            Assert.True(Settings.LoadFilterValue("Expired", true));

            Settings.StartOnEachRun = true;
            Settings.SaveFilterValue("Expired", false);
            Settings.NetLockServerInfo = new LicenseManagerLib.Model.Netlock.NetLockServerInfo("", "server1", 10100);

            // The values set above must read back as they were set.
            Assert.True(Settings.StartOnEachRun);
            Assert.False(Settings.LoadFilterValue("Expired", true));
            Assert.Equal("server1", Settings.NetLockServerInfo.HostName);
            Assert.Equal(10100, Settings.NetLockServerInfo.Port);
        }

        [Fact]
        public void FilterItem_RefreshTellsBindingsOfIsChecked()
        {
            // Points the static settings folder into this test's folder, as the test above does.
            Settings.Folder = Path.Combine(folder, "settings");
            var item = new LicenseManagerGUI.Model.Filter.FilterMenuItem(LicenseManagerGUI.Model.Filter.FilterType.Expired, "Expired", false, text => { });
            var raised = new List<string>();
            // Every property name raised is collected, so the check only needs IsChecked to be
            // among them.
            item.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            item.IsChecked = true;
            item.RaiseRefreshed();
            Assert.Contains(nameof(item.IsChecked), raised);
        }

        [Fact]
        public void DongleInfo_IsSavedForTheZip()
        {
            string target = Path.Combine(folder, "dongles");
            // Save writes one file into the target folder, named after the dongle Id:
            // "Dongle_D-1.json".
            Assert.True(DongleDataSaver.Save(new Dongle { Id = "D-1", Type = "HASP", Users = { "user" } }, target));
            string zip = Path.Combine(folder, "1 dongles info.zip");
            using (var zipFile = new Ionic.Zip.ZipFile())
            {
                // The false argument and the empty directory name put every file at the root of
                // the zip, so the entry names are the bare file names.
                zipFile.AddFiles(Directory.GetFiles(target), false, "");
                zipFile.Save(zip);
            }
            using (var read = Ionic.Zip.ZipFile.Read(zip))
                Assert.Equal(new[] { "Dongle_D-1.json" }, read.EntryFileNames.ToArray());
        }

        [Fact]
        public void StatusLine_ShowsStringResourcesByNameAndOtherTextAsItIs()
        {
            // A resource name returns its localized text; text that is not a resource name comes
            // back unchanged.
            Assert.Equal("Please wait", Localization.GetLocalizedString("MsgPleaseAwait"));
            Assert.Equal("Sign-in refused", Localization.GetLocalizedString("Sign-in refused"));
        }
    }
}
