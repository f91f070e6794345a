/*
 * Checks the application's jobs around the model: starting the CAM program on export, saving and
 * loading settings, writing the support tool's input file, mapping licence answers to a
 * configuration, and refusing a licence check. Each test works in its own temporary folder from
 * NewDir, so tests share no files. The export test relies on the copied TelbeRa.exe leaving its
 * arguments in TelbeRa.args.txt beside itself, and it polls for that file because the program runs
 * on its own. The licence check test waits for a callback through a TaskCompletionSource with a
 * time limit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.NativeConnectors;
using Assets.Scripts.Model.Application;
using Newtonsoft.Json;
using ObmeMex.Model;
using Xunit;

namespace MachineMaker.Tests
{
    public class AppJobsTests
    {
        /// <summary>
        /// The GUID in "N" format is 32 hex digits with no hyphens, so each call gives a new folder
        /// name. The folders are not removed afterwards.
        /// </summary>
        private static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "MachineMaker.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ExportStartsTheCamProgramWithTheSavedScheme()
        {
            string dir = NewDir();
            // The program is copied into the test folder so that the arguments file it writes
            // lands there and not in the shared bin folder.
            string cam = Path.Combine(dir, "TelbeRa.exe");
            File.Copy(Path.Combine(HostTests.Bin, "TelbeRa.exe"), cam);
            string scheme = Path.Combine(dir, "robot cell.xml");
            string guid = Guid.NewGuid().ToString();

            // unsaved.xml is never written, so this checks that RunCAM returns false when the
            // scheme file does not exist.
            Assert.False(CAMUtils.RunCAM(cam, Path.Combine(dir, "unsaved.xml"), guid));
            // WriteAndReturn runs before RunCAM is called, so the scheme exists when RunCAM checks
            // its path.
            Assert.True(CAMUtils.RunCAM(cam, WriteAndReturn(scheme), guid));

            string recorded = Path.Combine(dir, "TelbeRa.args.txt");
            // The loop polls for up to 300 × 100 ms = 30 s. The extra 200 ms gives the program
            // time to finish writing the file after it first appears.
            for (int i = 0; i < 300 && !File.Exists(recorded); i++) System.Threading.Thread.Sleep(100);
            System.Threading.Thread.Sleep(200);
            // The scheme name "robot cell.xml" contains a space, so matching it as one line shows
            // that the path reached the program as a single argument after the flag and the GUID.
            Assert.Equal(new[] { "-ADDMACHINE", guid, scheme }, File.ReadAllLines(recorded));
        }

        private static string WriteAndReturn(string file)
        {
            File.WriteAllText(file, "<scheme/>");
            return file;
        }

        [Fact]
        public void SettingsAreSavedAndLoadedBack()
        {
            string file = Path.Combine(NewDir(), "settings.json");
            var settings = new Settings { TelbeRaExeFilePath = "/opt/cam/TelbeRa.exe", SelectedLCID = 1049, FixZAxis = false, VisualizationQuality = 1 };
            settings.AddNewOpenedScheme("/schemes/a.xml");
            settings.ChangeMechanismTypeGroupState("Robots", false);

            Assert.True(settings.Save(file));
            Settings loaded = Settings.Load(file);

            // Comparing the JSON of both objects checks every serialized property at once,
            // including the opened-scheme list and group states, without relying on Settings
            // overriding Equals.
            Assert.Equal(JsonConvert.SerializeObject(settings), JsonConvert.SerializeObject(loaded));
            Assert.False(loaded.GetMechanismTypeGroupState("Robots"));
            // A file from before versioning loads as version 0; a broken one loads as nothing.
            File.WriteAllText(file, "{\"SelectedLCID\":1033}");
            Assert.Equal(0, Settings.Load(file).Version);
            File.WriteAllText(file, "{broken");
            Assert.Null(Settings.Load(file));
        }

        [Fact]
        public void SupportMessageWritesTheInputFileOfTheSupportTool()
        {
            var log = new List<string>();
            // The list is locked both here and where the assertion reads it, so an entry added
            // from another thread cannot change the list while it is scanned.
            Action<string, string, UnityEngine.LogType> hook = (m, t, type) => { lock (log) log.Add(m); };
            UnityEngine.Application.persistentDataPath = ".";
            // The start time is moved back one second so that coarse file timestamps still let the
            // file from this run pass the >= filter.
            DateTime start = DateTime.Now.AddSeconds(-1);
            UnityEngine.Application.logMessageReceived += hook;

            SendSupportMessageUtils.OpenSendRequestWindow();
            // The hook is removed right after the call so later log messages from other tests do
            // not end up in this list.
            UnityEngine.Application.logMessageReceived -= hook;

            // The tool's input file: named with Windows separators after its own new temp folder.
            string input = Directory.GetFiles(Path.GetTempPath(), "*" + SendSupportMessageUtils.ARGUMENTS_FILENAME)
                .Where(f => File.GetLastWriteTime(f) >= start).OrderBy(File.GetLastWriteTime).Last();
            var parameters = JsonConvert.DeserializeObject<InputParameters>(File.ReadAllText(input));
            Assert.Equal("MachineMaker 2021.1.23.1.1", parameters.CAMName);
            Assert.True(Directory.Exists(parameters.GeneratedTempDir));
            Assert.True(parameters.SelectSupportRequestType && parameters.DisableMessageLimits && parameters.DisableMessageValidation);
            Assert.Null(parameters.ZipAndAttachFileListFileName);
            // The tool's path is a hidden constant (null): it is not started.
            lock (log) Assert.Contains(log, m => m.EndsWith("SCSendSupportMessage.exe is not exist"));
        }

        [Theory]
        [InlineData(1090, "lic:0;stm:0;cnc_mill:0")]
        [InlineData(1091, "lic:1;stm:0;cnc_mill:0")]
        [InlineData(1190, "lic:1;stm:0;cnc_mill:0")]
        [InlineData(1191, "lic:1;stm:1;cnc_mill:0")]
        [InlineData(1390, "lic:1;stm:1;cnc_mill:0")]
        [InlineData(1391, "lic:1;stm:1;cnc_mill:1")]
        public void LicenceAnswerThresholds(int answer, string configuration)
        {
            // The cases mark the thresholds: lic needs at least 1091, stm needs 1191 and cnc_mill
            // needs 1391, while 1090, 1190 and 1390 each sit just below one threshold.
            Assert.Equal(configuration, new LicenseManager.LicenseConfiguration(answer).ToString());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public async Task LicenceCheckRefusesWithoutTheLicenceLibrary(bool camPresent)
        {
            // Both an existing program and a missing path must end in a refusal.
            string cam = camPresent ? Path.Combine(HostTests.Bin, "TelbeRa.exe") : "/no/such/TelbeRa.exe";
            var answer = new TaskCompletionSource<LicenseManager.LicenseConfiguration>();

            // TrySetResult does not throw if the callback runs more than once; only the first
            // configuration is kept.
            LicenseManager.Instance.LoadLicenseConfiguration(1, cam, config => answer.TrySetResult(config));

            // If the callback never fires, the 30 s delay task finishes first and Assert.Same
            // fails instead of the test hanging.
            Assert.Same(answer.Task, await Task.WhenAny(answer.Task, Task.Delay(30000)));
            // A null configuration is the refusal.
            Assert.Null(await answer.Task);
        }
    }
}
