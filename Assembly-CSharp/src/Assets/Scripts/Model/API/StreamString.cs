/*
 * Frames strings on a stream as a two-byte big-endian length followed by UTF-16 little-endian
 * bytes, and ReadString and WriteString mirror each other. For example, "Hi" encodes to 4 bytes
 * and is written as 0x00 0x04 followed by those 4 bytes.
 */
using System.IO;
using System.Text;

namespace Assets.Scripts.Model.API
{
    public class StreamString
    {
        private Stream ioStream;
        private UnicodeEncoding streamEncoding;

        public StreamString(Stream ioStream)
        {
            this.ioStream = ioStream;
            streamEncoding = new UnicodeEncoding();
        }

        public string ReadString()
        {
            int len = 0;
            // The high byte comes first: bytes 0x01 0x02 give len 258.
            len = ioStream.ReadByte() * 256;
            len += ioStream.ReadByte();
            byte[] inBuffer = new byte[len];
            // A single Read may return fewer bytes than len, so reading repeats until len bytes
            // have arrived or the stream ends.
            int offset = 0;
            while (offset < len)
            {
                int read = ioStream.Read(inBuffer, offset, len - offset);
                if (read <= 0)
                {
                    break;
                }
                offset += read;
            }

            return streamEncoding.GetString(inBuffer);
        }

        public int WriteString(string outString)
        {
            byte[] outBuffer = streamEncoding.GetBytes(outString);
            int len = outBuffer.Length;

            // The two-byte prefix can hold at most 65535, so a longer encoding is written as only
            // its first 65535 bytes.
            if (len > ushort.MaxValue)
            {
                len = ushort.MaxValue;
            }

            ioStream.WriteByte((byte)(len / 256));
            ioStream.WriteByte((byte)(len & 255));
            ioStream.Write(outBuffer, 0, len);
            ioStream.Flush();

            return outBuffer.Length + 2;
        }
    }
}
