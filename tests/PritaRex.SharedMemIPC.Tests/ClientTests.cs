using System;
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
        GC.Collect();
        GC.WaitForPendingFinalizers();
    }
}
