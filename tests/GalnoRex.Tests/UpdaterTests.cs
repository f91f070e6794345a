/*
 * Exercises the updater against the shared fixture's local server. It covers reading the local
 * inventory from a registry key, scanning the manifest and module INIs, choosing modules to
 * update, downloading with MD5 checks, and saving and reloading tasks. It also covers
 * translations, the auto-update setting, process listing, NSIS/MSI command-line conversion, the
 * MSI product lookup and a full update run of a copied updater under Mono. One fixture instance
 * serves every test in the class, so each test writes its own manifest and INIs over the previous
 * ones.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GalnoRex.Helpers;
using GalnoRex.Model;
using GalnoRex.Model.Local;
using GalnoRex.Model.Remote;
using GalnoRex.Model.Updater;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GalnoRex.Tests
{
    public class UpdaterTests : IClassFixture<UpdateServices>
    {
        const string Duid = "Ru";
        readonly UpdateServices services;
        /// <summary>
        /// Installer executable from the test output folder; tests publish it and compare MD5
        /// hashes against it.
        /// </summary>
        static readonly string Installer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InstallerStandIn.exe");

        public UpdaterTests(UpdateServices services)
        {
            this.services = services;
        }

        static LocalModule Local(string name, string version, InstallerTechnologies.InstallerTechnology technology = InstallerTechnologies.InstallerTechnology.NSIS)
        {
            // Local modules default to NSIS, to a timestamp older than Remote's default and to a
            // fixed silent install command line.
            return new LocalModule { Name = name, Version = version, Timestamp = "2014-01-01_10-00-00", CmdLnInst = "/S /lang=1049", InstallerTechnology = technology };
        }

        static RemoteModule Remote(string name, string version, string timestamp = "2014-03-01_10-00-00")
        {
            return new RemoteModule { Name = name, Version = version, TimeStamp = timestamp, Filename = name + ".exe" };
        }

        /// <summary>
        /// A local inventory holding only Kernel 16.0.1 for dealer Ru on the release build, the
        /// base that most tests extend.
        /// </summary>
        LocalModulesManager LocalKernel()
        {
            var lmm = new LocalModulesManager { Duid = Duid, Build = "release" };
            lmm.Modules.Add(Local("Kernel", "16.0.1"));
            return lmm;
        }

        [Fact]
        public void LocalInventory_IsReadFromTheProductKey()
        {
            // A fresh key per run under HKCU, so no earlier run's values are read.
            string keyName = @"Software\GalnoRexTests\" + Guid.NewGuid().ToString("N");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyName))
            {
                key.SetValue("DealerID", "en_dornezo");
                key.SetValue("SelectedBuild", "Release");
                using (RegistryKey main = key.CreateSubKey(@"Components\main"))
                {
                    main.SetValue("CmdLine", "/S /lang=1033");
                    main.SetValue("version", "16.0.1");
                    main.SetValue("technology", "nsis");
                }
                using (RegistryKey viewer = key.CreateSubKey(@"Components\viewer"))
                {
                    viewer.SetValue("version", "16.0.3");
                    viewer.SetValue("technology", "nsis");
                }
                var lmm = new LocalModulesManager();
                bool scanned = lmm.scanRegistry(key);
                // Removed before the assertions, so a failing assertion does not leave the key
                // behind.
                Registry.CurrentUser.DeleteSubKeyTree(keyName);

                Assert.True(scanned);
                // The expected values show the mapping: the dealer ID becomes the two-letter Duid,
                // SelectedBuild is lower-cased, the main component is listed as Kernel, and
                // viewer, which has no CmdLine of its own, gets main's.
                Assert.Equal("En", lmm.Duid);
                Assert.Equal("release", lmm.Build);
                Assert.Equal(new[] { "Kernel", "viewer" }, lmm.Modules.Select(m => m.Name).OrderBy(n => n));
                Assert.Equal("/S /lang=1033", lmm.Modules.Single(m => m.Name == "viewer").CmdLnInst);
            }
        }

        [Fact]
        public void RemoteScan_ReadsTheModuleInisAndDropsRepeats()
        {
            services.Publish(Duid, "Kernel", "16.0.2", "2014-03-01_10-00-00", Installer);
            // Kernel_Mirror points at the same INI and is dropped as a repeat, Viewer has an empty
            // value, and Office points at another port, so Kernel is the only module expected.
            services.Manifest(Duid, "Kernel=Ru/Kernel/rl/Kernel.install", "Kernel_Mirror=Ru/Kernel/rl/Kernel.install",
                "Viewer=", "Office=http://127.0.0.1:1/Office.install");

            var rmm = new RemoteModulesManager();
            Assert.True(rmm.scanServer(Duid, "release"));

            RemoteModule kernel = rmm.Modules.Single();
            Assert.Equal("Kernel", kernel.Name);
            Assert.Equal("16.0.2", kernel.Version);
            Assert.Equal(Md5.GetHash(Installer), kernel.Md5);
            // The URL is the relative link from the INI's file entry, as Publish writes it.
            Assert.Equal("Ru/Kernel/rl/InstallerStandIn.exe", kernel.Urls.Single());
            Assert.DoesNotContain(services.Server.Log, l => l.Contains("/Office.install"));
        }

        [Fact]
        public void RemoteScan_KeepsOneModuleWhenItsMirrorComesFirst()
        {
            services.Publish(Duid, "Kernel", "16.0.2", "2014-03-01_10-00-00", Installer);
            services.Manifest(Duid, "Kernel_Mirror=Ru/Kernel/rl/Kernel.install", "Kernel=Ru/Kernel/rl/Kernel.install");

            var rmm = new RemoteModulesManager();
            Assert.True(rmm.scanServer(Duid, "release"));

            // With the mirror listed first, the kept module still carries the name Kernel, not
            // Kernel_Mirror.
            Assert.Equal("Kernel", rmm.Modules.Single().Name);
        }

        [Fact]
        public void RemoteScan_StopsWhenTheServerRestrictsTheDealer()
        {
            services.Manifest("Blocked", "Kernel=Blocked/Kernel/rl/Kernel.install");
            // The server refuses this dealer, and scanServer reports that as false.
            services.Server.RestrictedDealers.Add("Blocked");
            Assert.False(new RemoteModulesManager().scanServer("Blocked", "release"));
        }

        [Fact]
        public void Decide_TakesNewerVersionsWithKernelLast()
        {
            // Local Kernel 16.0.1, Author 16.0.5 and Viewer 16.0.3.1.7 face remote 16.0.2, 16.0.6
            // and 16.0.3.9.7, plus Extra, which is not installed locally.
            var lmm = LocalKernel();
            lmm.Modules.Add(Local("Author", "16.0.5"));
            lmm.Modules.Add(Local("Viewer", "16.0.3.1.7"));
            var rmm = new RemoteModulesManager();
            rmm.Modules.Add(Remote("Kernel", "16.0.2"));
            rmm.Modules.Add(Remote("Author", "16.0.6"));
            rmm.Modules.Add(Remote("Viewer", "16.0.3.9.7"));
            rmm.Modules.Add(Remote("Extra", "17.0.0"));

            var updater = new Updater();
            updater.generateUpdatingModules(rmm, lmm);

            // Author and Kernel are taken, with Kernel last; Viewer, whose versions differ only
            // past the third part, and Extra, which has no local counterpart, are not.
            Assert.Equal(new[] { "Author", "Kernel" }, updater.UpdatingModules.Select(m => m.RemoteModule.Name));
        }

        [Theory]
        [InlineData(3600, true)]
        [InlineData(60 * 24 * 3600, false)]
        public void Decide_KernelOnlyAfterTheSilencePeriod(int silenceSeconds, bool kernelTaken)
        {
            var lmm = LocalKernel();
            lmm.Modules.Add(Local("Author", "16.0.5"));
            var rmm = new RemoteModulesManager();
            rmm.Modules.Add(Remote("Kernel", "16.0.2"));
            rmm.Modules.Add(Remote("Author", "16.0.6"));

            var updater = new Updater();
            // With a silence period of 3600 s only Kernel is taken and Author is dropped; with 60
            // days (5,184,000 s) nothing is taken.
            updater.generateUpdatingModules(rmm, lmm, silenceSeconds);

            Assert.Equal(kernelTaken ? new[] { "Kernel" } : new string[0], updater.UpdatingModules.Select(m => m.RemoteModule.Name));
        }

        [Fact]
        public void Download_ChecksMd5AndSavesTheTasks()
        {
            services.Publish(Duid, "Kernel", "16.0.2", "2014-03-01_10-00-00", Installer);
            services.Manifest(Duid, "Kernel=Ru/Kernel/rl/Kernel.install");
            var rmm = new RemoteModulesManager();
            Assert.True(rmm.scanServer(Duid, "release"));
            var updater = new Updater { LocalModules = LocalKernel() };
            updater.generateUpdatingModules(rmm, updater.LocalModules);

            // prepareUpdate downloads the installer; afterwards the remote module's Filename holds
            // the local copy, whose hash must equal the published installer's.
            Assert.True(updater.prepareUpdate());
            // The fixture points the office check at www/checkinternal.html, which no test writes,
            // and here the check reports false.
            Assert.False(updater.InsideDornezoTechOffice);
            Assert.Equal(Md5.GetHash(Installer), Md5.GetHash(updater.UpdatingModules.Single().RemoteModule.Filename));
            Assert.True(updater.saveTasksToXML());
            // A fresh Updater reads the saved task list back, which shows it was persisted and not
            // only kept in memory.
            Assert.Equal("16.0.2", new Updater().loadTasksFromXML().UpdatingModules.Single().RemoteModule.Version);

            // The next run's module fails its MD5 check: its scan has cleared the tasks, so "update" finds none.
            services.Publish(Duid, "Kernel", "16.0.2", "2014-03-01_10-00-00", Installer, "0123456789abcdef0123456789abcdef");
            // Publish has overwritten the INI with a wrong MD5, so this rescan picks up the bad
            // checksum.
            Assert.True(rmm.scanServer(Duid, "release"));
            updater = new Updater { LocalModules = LocalKernel() };
            updater.generateUpdatingModules(rmm, updater.LocalModules);
            Assert.False(updater.prepareUpdate());
            Assert.Null(new Updater().loadTasksFromXML());
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Download_FailsOnMd5MismatchOrMissingInstaller(bool installerServed)
        {
            // The INI written here is not scanned: the remote module below is built by hand, so
            // only its Md5 and URL matter.
            string file = services.Publish(Duid, "Kernel", "16.0.2", "2014-03-01_10-00-00", Installer, "0123456789abcdef0123456789abcdef");
            var rmm = new RemoteModulesManager();
            rmm.Modules.Add(Remote("Kernel", "16.0.2"));
            // Served installer: a wrong expected hash gives a mismatch. Not served: the real hash
            // is taken here, before the delete below, so the only failure left is the missing
            // file.
            rmm.Modules[0].Md5 = installerServed ? "0123456789abcdef0123456789abcdef" : Md5.GetHash(file);
            rmm.Modules[0].Urls.Add("Ru/Kernel/rl/InstallerStandIn.exe");
            if (!installerServed)
                File.Delete(file);
            var updater = new Updater { LocalModules = LocalKernel() };
            updater.generateUpdatingModules(rmm, updater.LocalModules);

            Assert.False(updater.prepareUpdate());
        }

        [Fact]
        public void Translate_UsesTheServiceTableAndTheProductName()
        {
            // Translation table for language De, served as key=value lines.
            File.WriteAllText(Path.Combine(services.Dir, "www", "translations", "De.txt"), "TelbeRa update=TelbeRa-Aktualisierung\nFinish=Fertig\n");
            Localizer.Instance.loadTranslations("De");

            Assert.Equal("TelbeRa-Aktualisierung", Localizer.Instance.getTranslated(Localizer.rsTelbeRaUpdate));
            Assert.Equal("Fertig", Localizer.Instance.getTranslated(Localizer.rsFinish));
            // A key absent from the table comes back untranslated as Updating.
            Assert.Equal("Updating", Localizer.Instance.getTranslated(Localizer.rsUpdating));
            // The log confirms that the table came through the SOAP translate call with duid=De.
            Assert.Contains(services.Server.Log, l => l.StartsWith("DornezoSOAPService.translate") && l.Contains("duid=De"));
        }

        [Fact]
        public void AutoUpdateSetting_IsReadAndWritten()
        {
            Directory.CreateDirectory(PublicConstants.settingsFolder);
            // The user's existing settings file is kept and restored in finally, or removed if
            // there was none.
            string saved = File.Exists(PublicConstants.settingsFileName) ? File.ReadAllText(PublicConstants.settingsFileName) : null;
            try
            {
                File.Delete(PublicConstants.settingsFileName);
                // Set to true first, so the false read after loading proves loadSettings changed
                // it; with no file, loading also writes AutoUpdate=False.
                Program.autoUpdatingEnabled = true;
                UpdaterSettings.loadSettings();
                Assert.False(Program.autoUpdatingEnabled);
                Assert.Contains("AutoUpdate=False", File.ReadAllText(PublicConstants.settingsFileName));

                UpdaterSettings.createAutoUpdSection(true);
                UpdaterSettings.loadSettings();
                Assert.True(Program.autoUpdatingEnabled);
            }
            finally
            {
                if (saved == null) File.Delete(PublicConstants.settingsFileName);
                else File.WriteAllText(PublicConstants.settingsFileName, saved);
            }
        }

        [Fact]
        public void ProcessList_IsSortedJson()
        {
            var names = JArray.Parse(ProcessScaner.GetProcessListJson()).Select(p => (string)p["Name"]).ToList();
            Assert.Contains(Process.GetCurrentProcess().ProcessName, names);
            Assert.Equal(names.OrderBy(n => n).ToList(), names);
        }

        [Fact]
        public void InstallCommand_IsConvertedBetweenNsisAndMsi()
        {
            // An NSIS silent command line with start-menu group, language, version, dealer and
            // install folder.
            string nsis = "/S \"/StartMenuGroup=TelbeRa 16\" /lang=1049 \"/Version=16.0.1\" \"/DealerID=Ru\" /D=C:\\TelbeRa";
            string msi = ArgumentsConverter.ConvertInstallCmdNsis2Msi(nsis);
            Assert.Contains(" VERSION=\"16.0.1\" ", msi);
            // The dealer becomes an MSI transform, and the install turns quiet and into a new
            // instance.
            Assert.Contains("/quiet MSINEWINSTANCE=1 TRANSFORMS=\":Ru\"", msi);
            string back = ArgumentsConverter.ConvertInstallCmdMsi2Nsis(msi);
            Assert.Contains("\"/Version=16.0.1\"", back);
            Assert.Contains("/lang=1049", back);

            var updater = new Updater { LocalModules = LocalKernel() };
            updater.UpdatingModules.Add(new UpdatingModule { LocalModule = Local("Author", "16.0.5", InstallerTechnologies.InstallerTechnology.MSI), RemoteModule = Remote("Author", "16.0.6") });
            updater.UpdatingModules[0].RemoteModule.Filename = "Author.msi";
            updater.FixInstallCMDLines();
            // An MSI local module updated from a .msi file keeps its switches and gains the
            // instance, transform and reinstall-mode options, with TRANSFORMS naming Ru,
            // LocalKernel's Duid.
            Assert.Equal("/S /lang=1049 MSINEWINSTANCE=1 TRANSFORMS=\":Ru\" REINSTALLMODE=maus", updater.UpdatingModules[0].LocalModule.CmdLnInst);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MsiProductCheck_LooksUpThePackedCode(bool registered)
        {
            string code = Guid.NewGuid().ToString("D").ToUpper();
            Func<string, string> reverse = t => new string(t.Reverse().ToArray());
            string tail = code.Substring(19, 4) + code.Substring(24, 12);
            // Packed form of the product code as the registry key name: the first three groups
            // reversed, then each character pair of the last 16 hex digits swapped. For
            // 12345678-9ABC-DEF0-1234-56789ABCDEF0 that is 87654321CBA90FED21436587A9CBED0F.
            string packed = reverse(code.Substring(0, 8)) + reverse(code.Substring(9, 4)) + reverse(code.Substring(14, 4))
                + string.Concat(Enumerable.Range(0, 8).Select(i => reverse(tail.Substring(2 * i, 2))));
            string key = @"Installer\Products\" + packed;
            if (registered)
                Registry.ClassesRoot.CreateSubKey(key).Close();
            try
            {
                Assert.Equal(registered, MsiGUIDChecker.IsModuleInstalled("{" + code + "}"));
            }
            finally
            {
                if (registered) Registry.ClassesRoot.DeleteSubKeyTree(key);
            }
        }

        [Fact]
        public void Install_RunsTheUpdateCopyAsStartUpdateStartsIt()
        {
            string dir = Path.Combine(services.Dir, "install");
            string temp = dir + PublicConstants.tempFolderName;
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(temp, "Kernel"));
            Directory.CreateDirectory(Path.Combine(dir, "uninst"));
            Directory.CreateDirectory(Path.Combine(dir, "tmp"));
            // The uninstaller and the Kernel installer are copies of the same executable; the
            // lines expected at the end show each run's file name and arguments in
            // installer-standin.log under TMPDIR.
            File.Copy(Installer, Path.Combine(temp, "Kernel", "Kernel.exe"));
            File.Copy(Installer, Path.Combine(dir, "uninst", "uninstall.exe"));
            // The copy that startUpdate makes of the updater and its config, here with the test's endpoints.
            File.Copy(Path.Combine(bin, "GalnoRex.exe"), Path.Combine(temp, "galnorex16.exe"));
            File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, Path.Combine(temp, "galnorex16.exe.config"));
            foreach (string dll in Directory.GetFiles(bin, "*.dll"))
                File.Copy(dll, Path.Combine(temp, Path.GetFileName(dll)));

            string key = @"Software\GalnoRexTests\" + Guid.NewGuid().ToString("N");
            var updater = new Updater { LocalModules = LocalKernel(), InsideDornezoTechOffice = false };
            foreach (string name in new[] { "Author", "Kernel" })
            {
                var um = new UpdatingModule { LocalModule = Local(name, name == "Kernel" ? "16.0.1" : "16.0.5"), RemoteModule = Remote(name, name == "Kernel" ? "16.0.2" : "16.0.6") };
                // Both modules share one uninstaller, and their registry keys sit under a fresh
                // HKCU key; Author's installer path is set, but no file is copied there.
                um.LocalModule.FilenarmeUninst = Path.Combine(dir, "uninst", "uninstall.exe");
                um.LocalModule.CmdLnUninst = "/S _?=C:\\old";
                um.LocalModule.RegistryKey = @"HKEY_CURRENT_USER\" + key + @"\Components\" + name;
                um.RemoteModule.Filename = Path.Combine(temp, name, name + ".exe");
                updater.UpdatingModules.Add(um);
            }
            string savedDir = PublicConstants.workingDir;
            // The task list is saved with workingDir set to dir, where the update run starts; it
            // is restored before the assertion, so a failed save still leaves the shared setting
            // as it was.
            PublicConstants.workingDir = dir;
            bool saved = updater.saveTasksToXML();
            PublicConstants.workingDir = savedDir;
            Assert.True(saved);

            using (var display = new Display())
            {
                var start = new ProcessStartInfo("mono", "\"" + Path.Combine(temp, "galnorex16.exe") + "\" update")
                {
                    UseShellExecute = false,
                    WorkingDirectory = dir
                };
                // HOME=dir puts Mono's file-based registry under dir/.mono, which the final check
                // reads; TMPDIR is where the installer log lands.
                start.EnvironmentVariables["HOME"] = dir;
                start.EnvironmentVariables["TMPDIR"] = Path.Combine(dir, "tmp");
                start.EnvironmentVariables["DISPLAY"] = display.Name;
                using (Process p = Process.Start(start))
                {
                    Assert.True(p.WaitForExit(120000));
                    Assert.Equal(0, p.ExitCode);
                }
            }

            string[] runs = File.ReadAllLines(Path.Combine(dir, "tmp", "installer-standin.log"));
            // Only the uninstaller and the Kernel installer run; the uninstaller gets /VERSION=16
            // added and its _?= folder replaced by its own folder, and Author's installer never
            // runs.
            Assert.Equal(new[] { "uninstall.exe /VERSION=16 /S _?=" + Path.Combine(dir, "uninst"), "Kernel.exe /S /lang=1049" }, runs);
            // Mono stores the key as values.xml under a lower-cased path with forward slashes;
            // Kernel's version there must now be 16.0.2.
            string values = File.ReadAllText(Path.Combine(dir, ".mono", "registry", "CurrentUser", key.Replace('\\', '/').ToLower(), "components", "kernel", "values.xml"));
            Assert.Contains(">16.0.2<", values);
            // The update is also reported to the server's event log.
            Assert.Contains(services.Server.Log, l => l.Contains("addEventLogMessage_AnySide") && l.Contains("Updated TelbeRa Kernel 16.0.1 to 16.0.2"));
        }

        /// <summary>The X display the updater's window needs: the session's, or an Xvfb started here.</summary>
        sealed class Display : IDisposable
        {
            /// <summary>
            /// The session's DISPLAY if set; otherwise the constructor replaces it with the Xvfb
            /// display it starts.
            /// </summary>
            public readonly string Name = Environment.GetEnvironmentVariable("DISPLAY");
            readonly Process xvfb;

            public Display()
            {
                if (!string.IsNullOrEmpty(Name))
                    return;
                // The first display number from 90 to 189 that has no X lock file; First throws if
                // all are taken.
                int n = Enumerable.Range(90, 100).First(i => !File.Exists("/tmp/.X" + i + "-lock"));
                Name = ":" + n;
                xvfb = Process.Start(new ProcessStartInfo("Xvfb", Name + " -nolisten tcp") { UseShellExecute = false });
                // Waits up to 100 × 100 ms, 10 s in all, for the display's socket; if it never
                // appears, the constructor returns anyway.
                for (int i = 0; i < 100 && !File.Exists("/tmp/.X11-unix/X" + n); i++)
                    System.Threading.Thread.Sleep(100);
            }

            public void Dispose()
            {
                // Only an Xvfb started here is killed; a session display is left alone.
                if (xvfb != null) { xvfb.Kill(); xvfb.WaitForExit(); }
            }
        }
    }
}
