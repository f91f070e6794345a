/*
 * Starts the built MachineMaker.exe as a child process with "#FILENAME" and the path of an args
 * file, then checks the "[host]" lines it prints. Run quotes each argument, reads stdout and
 * discards stderr, and ends the process after 60 s. The cases cover a valid file, a scheme path
 * that does not exist and text that is not JSON, and in each of them the licence stays blocked and
 * the args file is deleted.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace MachineMaker.Tests
{
    // The app started by the engine stand-in (MachineMaker.exe), as the CAM program starts it: with a start-args file.
    public class HostTests
    {
        internal static string Bin => AppDomain.CurrentDomain.BaseDirectory;

        internal static string Run(string exe, params string[] args)
        {
            // Each argument is wrapped in double quotes so that temporary paths containing spaces
            // stay as single arguments.
            var psi = new ProcessStartInfo(exe, string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (var p = Process.Start(psi))
            {
                // Stderr is read asynchronously and discarded, so the child cannot block on a full
                // stderr pipe while the test waits for stdout.
                p.ErrorDataReceived += (s, e) => { };
                p.BeginErrorReadLine();
                // Stdout is read before WaitForExit for the same reason: a child that fills the
                // pipe would otherwise never exit.
                var output = p.StandardOutput.ReadToEndAsync();
                bool exited = p.WaitForExit(60000);
                // The process is killed before the assertion fails so that it does not keep
                // running after the test.
                if (!exited) p.Kill();
                Assert.True(exited, exe + " did not end");
                return output.Result;
            }
        }

        [Theory]
        [InlineData("{\"LCID\":1049,\"LicId\":77,\"CurMachineFn\":\"SCHEME\"}", "LicId=77 LCID=1049 schema=SCHEME")]
        [InlineData("{\"LCID\":0,\"LicId\":0,\"CurMachineFn\":\"/no/such/scheme.xml\"}", "LicId=0 LCID=0 schema=\n")]
        [InlineData("not json", "LicId=0 LCID=0 schema=\n")]
        public void StartupReadsTheArgsFileAndTheLicenceStaysBlocked(string json, string taken)
        {
            string dir = Path.Combine(Path.GetTempPath(), "MachineMaker.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string scheme = Path.Combine(dir, "cell.xml");
            File.WriteAllText(scheme, "<scheme/>");
            string argsFile = Path.Combine(dir, "args.json");
            // The SCHEME placeholder becomes the real scheme path. The other cases leave their
            // values unchanged, so a missing scheme or text that is not JSON gives zeros and an
            // empty schema.
            File.WriteAllText(argsFile, json.Replace("SCHEME", scheme));

            // Removing "\r" lets the expected "\n" in the cases match on either line ending.
            string output = Run(Path.Combine(Bin, "MachineMaker.exe"), "#FILENAME", argsFile).Replace("\r", "");

            Assert.Contains("[host] ToolBarPanel.Awake reached OnFirstRun: False", output);
            Assert.Contains("[host] licence configuration: none", output);
            Assert.Contains("[host] licence valid: False; UI blocked: True", output);
            Assert.Contains("[host] args: " + taken.Replace("SCHEME", scheme), output);
            // Startup deletes the args file in all three cases, including the one whose text is
            // not JSON.
            Assert.False(File.Exists(argsFile));
        }
    }
}
