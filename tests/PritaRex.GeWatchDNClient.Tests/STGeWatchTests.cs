using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using PritaRex.GeWatchDNClient;
using PritaRex.SharedMemIPC;
using PritaRex.VecMatrLib;
using Xunit;

/// <summary>
/// The viewer link (named shared memory) cannot be opened on Linux, so the client is built
/// without its constructor and given the two in-memory buffers its GeWatchIPCStream keeps; the
/// drawing calls then write the command stream that a flush would send.
/// </summary>
public class STGeWatchTests
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    static T WithBuffers<T>(out MemoryStream buffer) where T : STGeWatch
    {
        Type streamType = typeof(STGeWatch).Assembly.GetType("PritaRex.GeWatchDNClient.GeWatchIPCStream", true);
        object gws = RuntimeHelpers.GetUninitializedObject(streamType);
        buffer = new MemoryStream();
        streamType.GetField("fBuffer", Private).SetValue(gws, buffer);
        streamType.GetField("fSecondBuffer", Private).SetValue(gws, new MemoryStream());
        var gw = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
        typeof(STGeWatch).GetField("fGWS", Private).SetValue(gw, gws);
        return gw;
    }

    [Fact]
    public void DrawingCallsBecomeCommands()
    {
        STGeWatch gw = WithBuffers<STGeWatch>(out MemoryStream buf);
        gw.OpenObject("Test");
        gw.Line(0, 0, 1, 1, "L");
        gw.StartCurve3d(new T3DPoint(10, 0, 0), "Arc");
        gw.ArcTo3d(new T3DPoint(7.0710678, 7.0710678, 0), new T3DPoint(0, 10, 0));
        gw.StopCurve3d(false);
        gw.SetObjectLCS(T3DMatrix.Unit);

        // The outer object is still open, so nothing was flushed: the whole stream is in the buffer.
        buf.Position = 0;
        Assert.Equal(1, IPCStream.ReadByte(buf));                 // gwOpenObject
        Assert.Equal("Test", IPCStream.ReadUnicodeString(buf));
        Assert.Equal(0xFFFF, ReadWord(buf));                      // ReWrite = true, as a word bool
        Assert.Equal(14, IPCStream.ReadByte(buf));                // gwLine
        for (int i = 0; i < 4; i++) IPCStream.ReadDouble(buf);
        Assert.Equal("L", IPCStream.ReadUnicodeString(buf));
        Assert.Equal(19, IPCStream.ReadByte(buf));                // gwStartCurve3d
        Assert.Equal(10, IPCStream.ReadDouble(buf));
        for (int i = 0; i < 2; i++) IPCStream.ReadDouble(buf);
        Assert.Equal("Arc", IPCStream.ReadUnicodeString(buf));
        // A quarter circle of radius 10 is drawn as 7 segments ending at the end point.
        var last = new T3DPoint();
        for (int i = 0; i < 7; i++)
        {
            Assert.Equal(21, IPCStream.ReadByte(buf));            // gwCutTo3d
            last = new T3DPoint(IPCStream.ReadDouble(buf), IPCStream.ReadDouble(buf), IPCStream.ReadDouble(buf));
            Assert.Equal(10, last.Length, 6);
        }
        Assert.True(T3DPoint.Distance(new T3DPoint(0, 10, 0), last) < 1e-6);
        Assert.Equal(20, IPCStream.ReadByte(buf));                // gwStopCurve3d
        Assert.Equal(0, ReadWord(buf));
        Assert.Equal(29, IPCStream.ReadByte(buf));                // gwSetObjectLCS: raw vX, vY, vZ, vT
        Assert.Equal(1, IPCStream.ReadDouble(buf));
        for (int i = 0; i < 11; i++) IPCStream.ReadDouble(buf);
        Assert.Equal(buf.Length, buf.Position);
    }

    [Fact]
    public void FreeRemovesTheGlobalClient()
    {
        STGeWatchClient client = WithBuffers<STGeWatchClient>(out _);
        VML.GeWatch = client;
        Assert.True(VML.IsGeWatchAssigned(out _));
        STGeWatchClient.Free();
        Assert.False(VML.IsGeWatchAssigned(out _));
        Assert.Same(GeWatchStub.Singletone, VML.GeWatch);
    }

    static int ReadWord(Stream s) => s.ReadByte() | (s.ReadByte() << 8);
}
