/*
 * Runs the MachineMakerAPI helper as a real process and catches what it sends on the API named
 * pipe with a server owned by the test. The server must exist before the helper runs, so each test
 * creates it and starts Serve first. The helper runs from a temporary folder beside a
 * MachineMaker.exe script that only exits 0.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;
using Assets.Scripts.Model.API;
using MachineMakerAPI.Common;
using Xunit;

public class ApiRequestTests
{
    // Runs the helper as its user does, from a folder that holds it and an executable MachineMaker.exe.
    static string RunHelper(params string[] args)
    {
        // Each run gets a new folder, so helper copies from different tests do not overwrite each
        // other.
        string dir = Directory.CreateTempSubdirectory().FullName;
        string bin = Path.GetDirectoryName(typeof(PublicConstants).Assembly.Location);
        foreach (string f in Directory.GetFiles(bin, "MachineMakerAPI*"))
            File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        string host = Path.Combine(dir, "MachineMaker.exe");
        File.WriteAllText(host, "#!/bin/sh\nexit 0\n");
        // Without the user execute bit the script could not be started as an executable.
        File.SetUnixFileMode(host, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        var psi = new ProcessStartInfo(Path.Combine(dir, "MachineMakerAPI")) { UseShellExecute = false };
        // ArgumentList passes each argument unchanged, with no quoting by hand.
        foreach (string a in args) psi.ArgumentList.Add(a);
        using (Process p = Process.Start(psi))
        {
            Assert.True(p.WaitForExit(60000));
        }
        return dir;
    }

    static Task<string> Serve(NamedPipeServerStream server) => Task.Run(async () =>
    {
        // WaitAsync throws a TimeoutException after 30 s without a client. In a test that reads
        // received.Result, that exception surfaces there.
        await server.WaitForConnectionAsync().WaitAsync(TimeSpan.FromSeconds(30));
        return new StreamString(server).ReadString();
    });

    /// <summary>
    /// One instance and asynchronous options let WaitForConnectionAsync be awaited with a time
    /// limit.
    /// </summary>
    static NamedPipeServerStream Server() => new NamedPipeServerStream(PublicConstants.MACHINEMAKER_API_SERVER_PIPENAME,
        PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);

    [Fact]
    public void ImportGeometriesIsDeliveredToThePipeServer()
    {
        string file = Path.GetTempFileName();
        using var server = Server();
        Task<string> received = Serve(server);
        RunHelper("importgeometries", file);
        // The command reaches the server in the lower case it was given, joined to the file path
        // by the delimiter.
        Assert.Equal("importgeometries" + PublicConstants.ArgumentsDelimiter + file, received.Result);
    }

    [Fact]
    public void MissingFileSendsNothing()
    {
        using var server = Server();
        Task<string> received = Serve(server);
        RunHelper("ImportGeometries", "/no/such/file.stl");
        // RunHelper has already waited for the helper to exit, so no connection within 1.5 s means
        // nothing was sent for the missing file.
        Assert.False(received.Wait(1500));
    }
}
