/*
 * Holds a file path in unmanaged memory inside a sequential, Unicode-laid-out class with a leading
 * size field. Crypt32 reduces an embedded-signature check to a bool, treating failure and
 * exceptions alike.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Assets.Scripts.Controller.Common;

namespace Assets.Scripts.Controller.NativeConnectors
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal class WinTrustFileInfo
    {
        /// <summary>
        /// Computed from the marshaled size of this class, so adding or reordering fields changes
        /// the size it reports.
        /// </summary>
        uint StructSize = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
        IntPtr pszFilePath;
        IntPtr hFile = IntPtr.Zero;
        IntPtr pgKnownSubject = IntPtr.Zero;

        public WinTrustFileInfo(string _filePath)
        {
            // Allocated with CoTaskMem, so Dispose must be called explicitly to release it;
            // Dispose zeroes the pointer so a repeated call frees nothing.
            pszFilePath = Marshal.StringToCoTaskMemAuto(_filePath);
        }

        public void Dispose()
        {
            if (pszFilePath != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(pszFilePath);
                pszFilePath = IntPtr.Zero;
            }
        }
    }

    internal static class Crypt32
    {
        /// <summary>
        /// Returns true only when WinTrust.VerifyEmbeddedSignature succeeds; a failed verification
        /// or an exception both yield false.
        /// </summary>
        public static bool CheckFileSign(string pathToFile)
        {
            bool isCorrect = false;

            try
            {
                if (!WinTrust.VerifyEmbeddedSignature(pathToFile))
                    return isCorrect;
                return true;
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }

            return isCorrect;
        }
    }
}
