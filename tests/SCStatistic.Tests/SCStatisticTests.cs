/*
 * Runs the SCStatistic connector, upload, file, logger and INI helpers against a StandInServer on
 * a free local port. Each test instance gets its own temp folder and a fresh server, which are
 * removed in Dispose. Uploads go through HttpClientUpload, and tests then read back what the
 * server stored or what the connector reports.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using SCStatistic.Controller.Log;
using SCStatistic.Model.Ini;
using SCStatistic.Model.Settings;
using SCStatistic.ServerConnector;
using SCStatistic.ServerConnector.Executor;
using SCStatistic.Utils;
using VendorWebApiStandIn;
using Xunit;

namespace SCStatistic.Tests
{
    public sealed class SCStatisticTests : IDisposable
    {
        /// <summary>
        /// A GUID suffix gives every test instance a separate folder, so parallel or repeated runs
        /// never share files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "SCStatistic.Tests." + Guid.NewGuid().ToString("N"));
        private readonly StandInServer server;

        public SCStatisticTests()
        {
            Directory.CreateDirectory(folder);
            server = new StandInServer(Path.Combine(folder, "server"));
            server.Start(StandInServer.FreePort());
        }

        public void Dispose()
        {
            // The server is stopped before the folder holding its stored uploads is deleted.
            server.Stop();
            Directory.Delete(folder, true);
        }

        private DornezoServerAPIConnector Connector(string baseUrl)
        {
            // The connector's public API URL is the server base plus a fixed path. The key matches
            // the one sent with uploads.
            return new DornezoServerAPIConnector(new DornezoServerAPIConnector.Config { PublicAPIUrl = baseUrl + "ServerApi/ApiPublic", StatisticApiKey = "key" });
        }

        private string WriteFile(string name, string text)
        {
            var path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        private HttpResponseMessage Upload(string endpoint, string path, NameValueCollection fields, List<int> progress = null)
        {
            HttpResponseMessage result = null;
            // The first collection carries the api key and the second the form fields. Progress
            // percentages are appended when a list is given.
            HttpClientUpload.UploadFile(server.BaseUrl + "ServerApi/" + endpoint, new NameValueCollection { { "apikey", "key" } }, fields, path,
                CancellationToken.None, (s, e) => progress?.Add(e.ProgressPercentage), r => result = r.Result);
            // The result is read right after UploadFile returns, so this relies on the completion
            // callback having run by then.
            return result;
        }

        [Fact]
        public void IsOnline_IsTrueWhileTheServerAnswersAndFalseWhenNothingListens()
        {
            Assert.True(Connector(server.BaseUrl).IsOnline());
            // A freshly chosen free port has nothing listening, so IsOnline must report false
            // rather than throw.
            Assert.False(Connector("http://127.0.0.1:" + StandInServer.FreePort() + "/").IsOnline());
        }

        [Fact]
        public void UploadFile_SendsFileFieldsAndHeaderWithProgress()
        {
            // A 100 000-byte body, so the upload reports progress as it goes.
            var path = WriteFile("telbera.log", new string('x', 100000));
            var progress = new List<int>();

            var response = Upload("UploadStatisticData", path, new NameValueCollection { { "licId", "7" } }, progress);

            Assert.True(response.IsSuccessStatusCode);
            // The final progress report must be 100 percent.
            Assert.Equal(100, progress.Last());
            var stored = server.StoredUploads.Single();
            Assert.Equal("telbera.log", stored.FileName);
            Assert.Equal(FileUtils.CalculateMD5(path), stored.Hash);
            Assert.Equal("7", stored.Fields["licId"]);
            // The api key passed apart from the form fields still shows up among the server's
            // stored fields.
            Assert.Equal("key", stored.Fields["apikey"]);
        }

        [Fact]
        public void GetStatisticData_ReturnsTheStoredRecordsOfTheLicence()
        {
            var path = WriteFile("sccontainermanager.log", "abc");
            Upload("UploadStatisticData", path, new NameValueCollection { { "licId", "7" } });
            // A second licence's upload must not appear in licence 7's records.
            Upload("UploadStatisticData", WriteFile("other.log", "other"), new NameValueCollection { { "licId", "8" } });

            var records = Connector(server.BaseUrl).GetStatisticData("7", 5, 0, 10);

            var record = Assert.Single(records);
            Assert.Equal("sccontainermanager.log", record.Name);
            Assert.Equal(3, record.Size);
            // This is the standard MD5 of "abc", which is 3 bytes.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", record.Hash);
            // An unreachable server yields null instead of an exception.
            Assert.Null(Connector("http://127.0.0.1:" + StandInServer.FreePort() + "/").GetStatisticData("7", 1, 0, 10));
        }

        [Fact]
        public void FileUtils_GivesMd5SizeAndName()
        {
            var path = WriteFile("a.txt", "abc");

            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", FileUtils.CalculateMD5(path));
            // A missing file gives an empty hash and size 0. A missing parent folder gives -1, so
            // the two cases differ.
            Assert.Equal("", FileUtils.CalculateMD5(path + ".missing"));
            Assert.Equal(3, FileUtils.GetFileSize(path));
            Assert.Equal(0, FileUtils.GetFileSize(path + ".missing"));
            Assert.Equal(-1, FileUtils.GetFileSize(Path.Combine(folder, "no-folder", "a.txt")));
            Assert.Equal("a.txt", FileUtils.GetFileName(path));
        }

        [Fact]
        public void Logger_AppendsToTheLogFileInTemp()
        {
            var text = "logger test " + Guid.NewGuid();

            Logger.Log(text, LogMessageLevel.Warning);

            // The log path is the temp path joined with a backslash, and each line carries the
            // level name and a colon before the text.
            Assert.Contains("Warning: " + text, File.ReadAllText(Path.GetTempPath() + "\\SCStatisticLog.txt"));
        }

        [Fact]
        public void CollectStatisticSetting_IsReadThroughINIFile()
        {
            // The [Other] section holds an unrelated CollectStatistic=0, so writes and reads must
            // keep to the right section. "Name = x" has spaces around '='.
            var ini = WriteFile("dsk.ini", "; settings\n[Other]\nCollectStatistic=0\n[UsageStatistic]\nName = x\n");

            INIFile.IniWriteValue("UsageStatistic", "CollectStatistic", "1", ini);

            Assert.Equal("1", Settings.LoadSetting(ini, "UsageStatistic", "CollectStatistic"));
            // Section and key lookup through the indexer ignores case.
            Assert.Equal("0", new INIFile(ini)["other", "collectstatistic"]);
            // A null key lists the section's keys in file order, and the newly written key comes
            // after Name.
            Assert.Equal(new[] { "Name", "CollectStatistic" }, new INIFile(ini).GetPrivateProfileString("UsageStatistic", null, null, ini));
        }
    }
}
