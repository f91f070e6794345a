using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Model.API;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace MachineMaker.Tests
{
    // Assembly-CSharp's pipe API server end, started through ApplicationContext, with its ImportGeometries requests.
    public sealed class PipeServerFixture : IDisposable
    {
        public readonly BlockingCollection<string> Imports = new BlockingCollection<string>();
        private int listens, closes, sent;

        public PipeServerFixture()
        {
            // The server's own log tells when it listens again after a message (one server instance at a time).
            UnityEngine.Application.logMessageReceived += (message, trace, type) =>
            {
                if (message.EndsWith("Start HandleAPIServerRequests")) System.Threading.Interlocked.Increment(ref listens);
                if (message.EndsWith("End dispose")) System.Threading.Interlocked.Increment(ref closes);
            };
            ApplicationContext.OnImportGeometries += path => Imports.Add(path);
            Directory.CreateDirectory(Path.GetTempPath());
            ApplicationContext.OpenPipeAPIServerStream();
        }

        // Waits until every earlier request has been handled and the server listens again, then sends one.
        public void Send(Action send)
        {
            var until = DateTime.UtcNow.AddSeconds(30);
            while (!(closes >= sent && listens == closes + 1) && DateTime.UtcNow < until) System.Threading.Thread.Sleep(20);
            send();
            sent++;
        }

        public void Dispose()
        {
            // ReleaseHooks wakes the server with a client of its own, then closes the stream the server closes as well:
            // whichever comes second may find it disposed (the app's quit path, where the engine logs it).
            try { ApplicationContext.ReleaseHooks(); }
            catch (ObjectDisposedException) { }
        }
    }

    public class PipeApiTests : IClassFixture<PipeServerFixture>
    {
        private readonly PipeServerFixture server;

        public PipeApiTests(PipeServerFixture server) => this.server = server;

        private static string NewFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "MachineMaker.Tests." + Guid.NewGuid().ToString("N") + ".stl");
            File.WriteAllText(file, "solid s\nendsolid s\n");
            return file;
        }

        private string Next()
        {
            Assert.True(server.Imports.TryTake(out string path, 30000));
            return path;
        }

        [Fact]
        public void ImportGeometriesFrom015ReachesTheServer()
        {
            // MachineMakerAPI's helper in a folder of its own, beside an executable MachineMaker.exe that starts the host under Mono.
            string root = HostTests.Bin;
            while (!Directory.Exists(Path.Combine(root, "MachineMakerAPI"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            string configuration = new DirectoryInfo(HostTests.Bin.TrimEnd('/')).Parent.Name;
            string api = Path.Combine(root, "MachineMakerAPI", "bin", configuration, "net10.0");
            string dir = Path.Combine(Path.GetTempPath(), "MachineMaker.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(api, "MachineMakerAPI*")) File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            string launcher = Path.Combine(dir, "MachineMaker.exe");
            File.WriteAllText(launcher, "#!/bin/sh\nexec mono \"" + Path.Combine(HostTests.Bin, "MachineMaker.exe") + "\" \"$@\"\n");
            HostTests.Run("chmod", "+x", launcher, Path.Combine(dir, "MachineMakerAPI"));
            string file = NewFile();

            server.Send(() => HostTests.Run(Path.Combine(dir, "MachineMakerAPI"), "ImportGeometries", file));

            Assert.Equal(file, Next());
        }

        [Theory]
        [InlineData("ImportGeometries|FILE")]
        [InlineData("ImportGeometries[_MM16_ARG_]/no/such/model.stl")]
        [InlineData("ExportGeometries[_MM16_ARG_]FILE")]
        public void OnlyImportGeometriesOfAnExistingFileIsHandedOn(string ignored)
        {
            string file = NewFile();
            server.Send(() => Send(ignored.Replace("FILE", file)));
            server.Send(() => Send("importgeometries" + PublicConstants.ArgumentsDelimiter + file));
            Assert.Equal(file, Next());
        }

        [Fact]
        public void ReleasingTheServerWhileItHandlesARequestEnds()
        {
            // The request's handling ends (and the server stream closes) as soon as the release cancels the server.
            var release = new ManualResetEventSlim();
            var closed = new ManualResetEventSlim();
            UnityAction<string> hold = path => release.Wait(30000);
            Action<string, string, LogType> onLog = (message, trace, type) => { if (message.EndsWith("End dispose")) closed.Set(); };
            var cancellation = (CancellationTokenSource)typeof(ApplicationContext)
                .GetField("CurrentPipeServerCancellation", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            cancellation.Token.Register(() => { release.Set(); closed.Wait(30000); });
            string file = NewFile();
            ApplicationContext.OnImportGeometries += hold;
            Application.logMessageReceived += onLog;
            try
            {
                server.Send(() => Send("ImportGeometries" + PublicConstants.ArgumentsDelimiter + file));
                Assert.Equal(file, Next());
                // As in the fixture's Dispose, the stream the handler closed may be found disposed: only a hang fails.
                Task releasing = Task.Run(() => { try { ApplicationContext.ReleaseHooks(); } catch (ObjectDisposedException) { } });
                Assert.True(releasing.Wait(30000), "ReleaseHooks did not end");
            }
            finally
            {
                ApplicationContext.OnImportGeometries -= hold;
                Application.logMessageReceived -= onLog;
                ApplicationContext.OpenPipeAPIServerStream();
            }
        }

        private static void Send(string message)
        {
            using (var client = new NamedPipeClientStream(".", PublicConstants.PipeServerName, PipeDirection.Out))
            {
                client.Connect(30000);
                new StreamString(client).WriteString(message);
            }
        }
    }
}
