/*
 * Checks that IPCStream's static writers and readers agree on a shared byte stream. Each value is
 * written to a MemoryStream in one order and then read back in the same order. A second test
 * checks that a length prefix larger than the remaining data is refused.
 */
using System.IO;
using PritaRex.SharedMemIPC;
using Xunit;

public class IPCStreamTests
{
    [Fact]
    public void EachTypeRoundTrips()
    {
        var s = new MemoryStream();
        IPCStream.WriteByte(s, 7);
        IPCStream.WriteBool(s, true);
        IPCStream.WriteInt(s, -42);
        IPCStream.WriteDouble(s, 2.5);
        // The non-ASCII character checks that the string encoding survives the round trip, and the
        // empty string checks the zero-length case.
        IPCStream.WriteString(s, "é-x");
        IPCStream.WriteString(s, "");
        IPCStream.WriteUnicodeString(s, "ab€");
        // A null Unicode string is expected to read back as "", not null.
        IPCStream.WriteUnicodeString(s, null);
        IPCStream.WriteArray(s, 8, new[] { 1.5, -2.0 });
        // An empty array is expected to read back as null, not as an empty array.
        IPCStream.WriteArray(s, 4, new int[0]);

        // Rewind, because the reads must start at the first byte that was written.
        s.Position = 0;
        Assert.Equal(7, IPCStream.ReadByte(s));
        Assert.True(IPCStream.ReadBool(s));
        Assert.Equal(-42, IPCStream.ReadInt(s));
        Assert.Equal(2.5, IPCStream.ReadDouble(s));
        Assert.Equal("é-x", IPCStream.ReadString(s));
        Assert.Equal("", IPCStream.ReadString(s));
        Assert.Equal("ab€", IPCStream.ReadUnicodeString(s));
        Assert.Equal("", IPCStream.ReadUnicodeString(s));
        Assert.Equal(new[] { 1.5, -2.0 }, IPCStream.ReadArray<double>(s, 8));
        Assert.Null(IPCStream.ReadArray<int>(s, 4));
        // Ending exactly at the stream length proves every read consumed exactly the bytes its
        // writer produced.
        Assert.Equal(s.Length, s.Position);
    }

    [Fact]
    public void LengthBeyondDataIsRejected()
    {
        var s = new MemoryStream();
        // The prefix claims 100 bytes, but only one byte follows, so ReadString must throw rather
        // than return a short string.
        IPCStream.WriteInt(s, 100);
        s.WriteByte(1);
        s.Position = 0;
        Assert.Throws<InvalidDataException>(() => IPCStream.ReadString(s));
    }
}
