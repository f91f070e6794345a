/*
 * Checks a file's Authenticode signature: VerifyEmbeddedSignature wraps the file info in a
 * WinTrustData, whose constructor copies it into unmanaged memory, then passes that to
 * WinVerifyTrust with the generic verify action and frees both objects whatever the outcome.
 */
using System;
using System.Runtime.InteropServices;

namespace Assets.Scripts.Controller.NativeConnectors
{
    /// <summary>
    /// The WINTRUST_DATA structure for a file check, in native field order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal class WinTrustData
    {
        /// <summary>
        /// Holds the marshalled size of the whole class; the fields must keep this order because
        /// the layout is sequential.
        /// </summary>
        uint StructSize = (uint)Marshal.SizeOf(typeof(WinTrustData));
        IntPtr PolicyCallbackData = IntPtr.Zero;
        IntPtr SIPClientData = IntPtr.Zero;
        WinTrustDataUIChoice UIChoice = WinTrustDataUIChoice.None;
        WinTrustDataRevocationChecks RevocationChecks = WinTrustDataRevocationChecks.None;
        /// <summary>
        /// File choice: the pointer in the next field is read as the copied file info.
        /// </summary>
        WinTrustDataChoice UnionChoice = WinTrustDataChoice.File;
        IntPtr FileInfoPtr;
        WinTrustDataStateAction StateAction = WinTrustDataStateAction.Ignore;
        IntPtr StateData = IntPtr.Zero;
        string URLReference = null;
        uint ProvFlags = 0x00000040; // WTD_SAFER_FLAG
        WinTrustDataUIContext UIContext = WinTrustDataUIContext.Execute;

        public WinTrustData(WinTrustFileInfo fileInfo)
        {
            // Unmanaged copy of the file info, owned by this object until Dispose frees it.
            FileInfoPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(WinTrustFileInfo)));
            Marshal.StructureToPtr(fileInfo, FileInfoPtr, false);
        }

        public void Dispose()
        {
            // Zeroing the pointer after freeing makes a second Dispose do nothing.
            if (FileInfoPtr != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(FileInfoPtr);
                FileInfoPtr = IntPtr.Zero;
            }
        }
    }

    /// <summary>
    /// Authenticode check of a file's embedded signature through wintrust.dll.
    /// </summary>
    internal static class WinTrust
    {
        private static readonly Guid WINTRUST_ACTION_GENERIC_VERIFY_V2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");

        [DllImport("wintrust.dll", ExactSpelling = true, SetLastError = false, CharSet = CharSet.Unicode)]
        private static extern WinVerifyTrustResult WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, [In] WinTrustData pWVTData);

        public static bool VerifyEmbeddedSignature(string fileName)
        {
            var fileInfo = new WinTrustFileInfo(fileName);
            var data = new WinTrustData(fileInfo);
            try
            {
                // Any result other than Success, such as an unsigned or untrusted file, gives
                // false; -1 as the window handle means no interactive user.
                return WinVerifyTrust(new IntPtr(-1), WINTRUST_ACTION_GENERIC_VERIFY_V2, data) == WinVerifyTrustResult.Success;
            }
            finally
            {
                data.Dispose();
                fileInfo.Dispose();
            }
        }
    }
}
