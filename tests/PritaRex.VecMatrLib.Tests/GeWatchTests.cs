/*
 * Checks the static VML.GeWatch slot. Assigning null puts back the GeWatchStub singleton, and
 * assigning a client stores it and starts it. A DispatchProxy stands in for the client and logs
 * which interface methods get called, in call order.
 */
using System.Collections.Generic;
using System.Reflection;
using PritaRex.VecMatrLib;
using Xunit;

public class GeWatchTests
{
    /// <summary>
    /// Records the calls made on an ISTGeWatchClient; IsRunning answers false.
    /// </summary>
    public class CallLog : DispatchProxy
    {
        public List<string> Calls = new List<string>();
        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            Calls.Add(targetMethod.Name);
            // Bool-returning members answer false; all other members return null.
            return targetMethod.ReturnType == typeof(bool) ? (object)false : null;
        }
    }

    [Fact]
    public void GeWatchFallsBackToStubAndStartsAnAssignedClient()
    {
        // The slot is static, so it is reset before any assertion.
        VML.GeWatch = null;
        Assert.Same(GeWatchStub.Singletone, VML.GeWatch);
        Assert.False(VML.IsGeWatchAssigned(out ISTGeWatchClient none));
        Assert.Null(none);
        VML.GeWatch.OpenObject("nothing happens");

        ISTGeWatchClient client = DispatchProxy.Create<ISTGeWatchClient, CallLog>();
        VML.GeWatch = client;
        try
        {
            Assert.Same(client, VML.GeWatch);
            // Assigning a client is expected to call IsRunning and then Run, in exactly that
            // order.
            Assert.Equal(new[] { "IsRunning", "Run" }, ((CallLog)(object)client).Calls);
            Assert.True(VML.IsGeWatchAssigned(out ISTGeWatchClient gw));
            Assert.Same(client, gw);
        }
        finally
        {
            // Cleared in finally so the recording client does not leak into other tests that read
            // the static slot.
            VML.GeWatch = null;
        }
    }
}
