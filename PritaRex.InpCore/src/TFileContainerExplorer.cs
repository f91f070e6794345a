/*
 * Reads files stored inside container archives through a shell returned by the static GetShell
 * delegate, which must be assigned before LoadFile runs. IsContainerPath and
 * ExtractContainerFileName work on the path text alone. LoadFile pulls a whole file into memory,
 * and LoadFileBytes turns that into an array.
 */
using PritaRex.STDefLib;
using PritaRex.STInpCLDataCommands;
using PritaRex.STInpCLDataInterface;
using System;
using System.IO;
using System.Linq;

namespace PritaRex.InpCore
{
    using STStream = System.Runtime.InteropServices.ComTypes.IStream;
    internal class TFileContainerExplorer
    {
        public static TGetInpCLDShell GetShell;

        public static bool IsContainerPath(string path)
        {
            // Only forward-slash separators are matched, so a path with a backslash after the
            // extension returns false.
            if (string.IsNullOrEmpty(path))
                return false;
            else
                return path.Contains(".stfc/", StringComparison.CurrentCultureIgnoreCase)
                    || path.Contains(".stc/", StringComparison.CurrentCultureIgnoreCase);

        }
        public static string ExtractContainerFileName(string fullName, string containerExt = "")
        {
            string result = "";
            // A null fullName throws here. With the default empty extension the search is for the
            // first "/", and the EndsWith branch is skipped.
            var lowerCaseName = fullName.ToLower();
            var lowerCaseExt = containerExt.ToLower();

            var ind = STDef.Pos(lowerCaseExt + "/", lowerCaseName);
            if (ind>=0)
            {
                result = STDef.Copy(fullName, 0, ind+lowerCaseExt.Length-1);
            }
            else
            if (!String.IsNullOrEmpty(lowerCaseExt) && lowerCaseName.EndsWith(lowerCaseExt))
            {
                // A name that ends in the extension with no inner path is itself the container;
                // otherwise the result stays empty.
                result = fullName;
            }
            return result;
            
        }
        unsafe public static MemoryStream LoadFile(string fileName)
        {
            MemoryStream resultStream = null;

            // Throws if GetShell was never assigned, while a null shell yields a null result.
            var shell = GetShell();
            if (shell == null)
                return resultStream;

            IStream shellStream = shell.GetContainerFileReadStream(fileName); 

            if (shellStream != null)
            {
                System.Runtime.InteropServices.ComTypes.IStream iStream = (System.Runtime.InteropServices.ComTypes.IStream)shellStream;

                int readCount = 0;
                const int bufferLength = (10 * 1024) * 1024;
                var buffer = new byte[bufferLength];
                // Reading stops after the first short read. A 25 MiB file takes reads of 10, 10
                // and 5 MiB, and a file of exactly 20 MiB needs a final zero-byte read.
                do
                {
                    // Taking readCount's address needs the unsafe context; as a stack local it
                    // needs no pinning.
                    iStream.Read(buffer, bufferLength, new IntPtr(&readCount));
                    if (readCount > 0)
                    {
                        // The stream is created only on the first non-empty read, so an empty or
                        // missing file returns null rather than an empty stream.
                        if (resultStream == null)
                            resultStream = new MemoryStream();
                        resultStream.Write(buffer, 0, readCount);
                    }

                } while (readCount >= bufferLength);


                // Rewinds so callers read from the start.
                if (resultStream != null)
                    resultStream.Position = 0;
            }
            return resultStream;
        }

        public static byte[] LoadFileBytes(string fileName)
        {
            byte[] resultBytes = null;

            // The using block accepts the null that LoadFile can return, and resultBytes then
            // stays null.
            using (var memStream = LoadFile(fileName))
            {
                if (memStream != null)
                    resultBytes = memStream.ToArray();
            }
            return resultBytes;
        }
    }

}
