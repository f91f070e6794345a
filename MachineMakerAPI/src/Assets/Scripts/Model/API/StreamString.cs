/*
 * Frames strings on a stream as a two-byte big-endian length followed by that many bytes of UTF-16
 * text, so one side writes with WriteString and the other reads with ReadString.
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

            // High byte first: bytes 0x01 and 0x02 give a length of 258.
            len = ioStream.ReadByte() * 256;
            len += ioStream.ReadByte();
            byte[] inBuffer = new byte[len];
            ioStream.Read(inBuffer, 0, len);

            return streamEncoding.GetString(inBuffer);
        }

        public int WriteString(string outString)
        {
            byte[] outBuffer = streamEncoding.GetBytes(outString);
            int len = outBuffer.Length;
            // Caps the payload at 65535 bytes, the most a two-byte prefix can express.
            if (len > System.UInt16.MaxValue)
            {
                len = (int)System.UInt16.MaxValue;
            }
            ioStream.WriteByte((byte)(len / 256));
            ioStream.WriteByte((byte)(len & 255));
            ioStream.Write(outBuffer, 0, len);
            ioStream.Flush();

            return outBuffer.Length + 2;
        }
    }
}
