/*
 * Tests the shared-memory IPC client and server. In the first test, a client whose constructor
 * throws must be finalized without ending the process. In the second, the client and server are
 * wired by reflection to the same unnamed views, mutexes and events, and the server's request loop
 * runs on a background thread. The client sends 1000 requests, each answered with the doubled
 * value. Cancelling the terminate token must end the loop.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using PritaRex.SharedMemIPC;
using Xunit;

public class ClientTests
{
    [Fact]
    public void FailedClientIsFinalizedWithoutEndingTheProcess()
    {
        // Named shared memory does not exist here, so the constructor throws; its finalizer then
        // runs Dispose on the half-built client.
        Assert.ThrowsAny<Exception>(() => new SharedMemClient("NoServer", 1024));
        // Forcing a collection and waiting for finalizers makes the finalizer run inside this
        // test.
        GC.Collect();
        GC.WaitForPendingFinalizers();
    }

    static void Set(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);

    [Fact]
    public void EachRequestIsHandledOnce()
    {
        // Named memory and events are Windows only, so client and server get the same unnamed
        // ones in this process, and the server loop runs on its own thread.
        var client = (SharedMemClient)RuntimeHelpers.GetUninitializedObject(typeof(SharedMemClient));
        // The client never ran its constructor, so its finalizer is suppressed to keep it from
        // disposing the shared objects.
        GC.SuppressFinalize(client);
        var server = new SharedMemServer("Test", 1024);
        // Client and server share one map each for requests and responses by taking views of the
        // same object.
        var request = MemoryMappedFile.CreateNew(null, 1024);
        var response = MemoryMappedFile.CreateNew(null, 1024);
        var terminate = new CancellationTokenSource();
        foreach (object o in new object[] { client, server })
        {
            Set(o, "fRequestStream", request.CreateViewStream());
            Set(o, "fResponseStream", response.CreateViewStream());
        }
        foreach (string name in new[] { "fRequestMutex", "fResponseMutex" })
        {
            var m = new Mutex();
            Set(client, name, m); Set(server, name, m);
        }
        // Each event is created once and handed to both sides, so a signal from one side is seen
        // by the other.
        foreach (string name in new[] { "fRequestReadyEvent", "fResponseReadyEvent", "fRequestFinishedEvent", "fServerListeningEvent" })
        {
            var e = new EventWaitHandle(false, EventResetMode.ManualReset);
            Set(client, name, e); Set(server, name, e);
        }
        Set(server, "fTerminateThreadEvent", new EventWaitHandle(false, EventResetMode.ManualReset));
        // Cancelling this token is what ends Execute, as the Join below checks.
        Set(server, "fThreadTerminateToken", terminate.Token);
        int handled = 0;
        server.OnHandleRequest = (Stream req, Stream resp, ref DelayedProcedure proc) =>
        {
            handled++;
            IPCStream.WriteInt(resp, IPCStream.ReadInt(req) * 2);
        };
        // Execute is private and is called by reflection; a background thread cannot keep the
        // process alive if the loop hangs.
        var thread = new Thread(() => typeof(SharedMemServer).GetMethod("Execute", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(server, null)) { IsBackground = true };
        thread.Start();

        for (int i = 1; i <= 1000; i++)
        {
            int answer = 0;
            Assert.True(client.SendRequest(s => IPCStream.WriteInt(s, i), s => answer = IPCStream.ReadInt(s), 0));
            Assert.Equal(2 * i, answer);
        }
        terminate.Cancel();
        Assert.True(thread.Join(5000));
        // A request handled twice or skipped would change this count even when every answer
        // matched.
        Assert.Equal(1000, handled);
    }
}
