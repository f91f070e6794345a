/*
 * Static helpers write primitive values, strings and primitive arrays to a Stream and read them
 * back in the same layout. Request and response handlers use this layout on the shared-memory
 * views. Numbers use the machine's native byte order through BitConverter, and strings and arrays
 * carry an Int32 count prefix. No type tags are stored, so a reader must call the Read methods in
 * exactly the order the writer called the Write methods.
 */
using System;
using System.IO;
using System.Text;

namespace PritaRex.SharedMemIPC
{
	public delegate void DelayedProcedure();
	/// <summary>
	/// Server-side callback: it reads Request and writes Response, and it may set DelayedProc to
	/// work that the server runs after it has signalled the response.
	/// </summary>
	public delegate void HandleRequestProc(Stream Request, Stream Response, ref DelayedProcedure DelayedProc);
	public delegate void HandleStreamProc(Stream stream);

	public static class IPCStream
    {
		// adding data to a stream

		public static void WriteByte(Stream stream, byte Value)
        {
			stream.WriteByte(Value);
		}

        public static void WriteBool(Stream stream, bool Value)
        {
			byte[] bytes = BitConverter.GetBytes(Value);
			stream.Write(bytes, 0, bytes.Length);
		}

        /// <summary>
        /// Writes two bytes: 0x0000 for false and 0xFFFF for true, unlike WriteBool's single byte.
        /// </summary>
        public static void WriteWordBool(Stream stream, bool Value)
        {
			ushort v = 0;
			if(Value)
				v = 0xFFFF;
			byte[] bytes = BitConverter.GetBytes(v);
			stream.Write(bytes, 0, bytes.Length);
        }

        public static void WriteInt(Stream stream, Int32 Value)
        {
			byte[] bytes = BitConverter.GetBytes(Value);
			stream.Write(bytes, 0, bytes.Length);
        }

        public static void WriteDouble(Stream stream, double Value)
        {
			byte[] bytes = BitConverter.GetBytes(Value);
			stream.Write(bytes, 0, bytes.Length);
		}

        /// <summary>
        /// Writes an Int32 count of UTF-8 bytes, then the bytes, so "héllo" gives a count of 6
        /// because é takes two bytes. An empty string writes only the count 0.
        /// </summary>
        public static void WriteString(Stream stream, string Value)
        {
			byte[] utf8 = Encoding.UTF8.GetBytes(Value);
			WriteInt(stream, utf8.Length);
			if(utf8.Length != 0)
			{
				stream.Write(utf8, 0, utf8.Length);
			}
        }

		/// <summary>
		/// The prefix is the character count, not the byte count, and the payload is UTF-16
		/// little-endian, so "abc" writes 3 followed by 6 bytes. Null and empty both write 0.
		/// </summary>
		public static void WriteUnicodeString(Stream stream, string Value)
        {
			int Len = 0;
			if(!string.IsNullOrEmpty(Value))
				Len = Value.Length;
			WriteInt(stream, Len);
			if(Len > 0)
			{
				byte[] Unicode = Encoding.Unicode.GetBytes(Value);
				stream.Write(Unicode, 0, Unicode.Length);
			}
		}

		// reading back data from a stream

		public static byte ReadByte(Stream stream)
        {
			return (byte) stream.ReadByte();
        }

		public static bool ReadBool(Stream stream)
        {
			byte[] bytes = new byte[1];
			stream.Read(bytes, 0, bytes.Length);
			return BitConverter.ToBoolean(bytes);
		}

		public static Int32 ReadInt(Stream stream)
        {
			byte[] bytes = new byte[4];
			stream.Read(bytes, 0, bytes.Length);
			return BitConverter.ToInt32(bytes);
        }

		public static double ReadDouble(Stream stream)
        {
			byte[] bytes = new byte[8];
			stream.Read(bytes, 0, bytes.Length);
			return BitConverter.ToDouble(bytes);
        }

		/// <summary>
		/// Rejects a count above int.MaxValue and, on a seekable stream, a count beyond the bytes
		/// left. With Length 100 and Position 96, a Size of 8 throws before anything is allocated.
		/// </summary>
		private static int CheckLength(Stream stream, long Size)
		{
			if(Size > int.MaxValue || (stream.CanSeek && Size > stream.Length - stream.Position))
				throw new InvalidDataException("IPCStream: length exceeds available data");
			return (int) Size;
		}

		public static string ReadString(Stream stream)
        {
			int Size = ReadInt(stream);
			if(Size > 0)
			{
				byte[] utf8 = new byte[CheckLength(stream, Size)];
				stream.Read(utf8, 0, utf8.Length);
				return Encoding.UTF8.GetString(utf8);
			}
			else
			{
				return "";
			}

		}

		public static string ReadUnicodeString(Stream stream)
        {
			int Size = ReadInt(stream);
			if(Size > 0)
			{
				// The long multiply stops a count like 1,500,000,000 from wrapping into a negative
				// int, so CheckLength can reject it.
				byte[] unicode = new byte[CheckLength(stream, (long) Size * 2)]; // 2 bytes per character
				stream.Read(unicode, 0, unicode.Length);
				return Encoding.Unicode.GetString(unicode);
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// ElementSize is the byte size of T and the prefix is the element count, so int[] {1,2,3}
		/// with ElementSize 4 writes 3 followed by 12 bytes. Buffer.BlockCopy copies raw bytes and
		/// only accepts arrays of primitive types.
		/// </summary>
		public static void WriteArray<T>(Stream stream, int ElementSize, T[] Value) where T : struct
        {
			int Len = Value.Length;
			WriteInt(stream, Len);
			if(Len < 1)
				return;
			Len *= ElementSize;
			byte[] bytes = new byte[Len];
			Buffer.BlockCopy(Value, 0, bytes, 0, Len);
			stream.Write(bytes, 0, bytes.Length);
        }

		public static T[] ReadArray<T>(Stream stream, int ElementSize) where T : struct
        {
			int Len = ReadInt(stream);
			// A count of zero or less gives null rather than an empty array.
			if(Len < 1)
				return null;
			int ByteLen = CheckLength(stream, (long) Len * ElementSize);
			T[] Result = new T[Len];
			byte[] bytes = new byte[ByteLen];
			stream.Read(bytes, 0, bytes.Length);
			Buffer.BlockCopy(bytes, 0, Result, 0, ByteLen);
			return Result;
        }
    }
}
