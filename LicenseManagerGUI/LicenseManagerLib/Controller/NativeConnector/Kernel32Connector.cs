/*
 * Reads the serial number of the volume that holds the Windows system folder through the Win32
 * GetVolumeInformation call. Errors are logged as extended messages, and every failure path ends
 * in "0".
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using LicenseManagerLib.Controller.Log;

namespace LicenseManagerLib.Controller.NativeConnector
{
    public class Kernel32Connector
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetVolumeInformation(string rootPathName, StringBuilder volumeNameBuffer, int volumeNameSize,
            out uint volumeSerialNumber, out uint maximumComponentLength, out uint fileSystemFlags,
            StringBuilder fileSystemNameBuffer, int fileSystemNameSize);

        /// <summary>
        /// The serial number of the system volume as a decimal string; "0" when it can't be read.
        /// </summary>
        public static string GetVolumeSN()
        {
            try
            {
                // The root of the system folder, e.g. "C:\Windows\System32" gives "C:\".
                string root = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System));
                uint serial, maxLength, flags;
                // Both name buffers are null with size 0 because only the serial is wanted. A
                // false return falls through to "0", like an exception.
                if (GetVolumeInformation(root, null, 0, out serial, out maxLength, out flags, null, 0))
                    return serial.ToString();
            }
            catch (Exception e)
            {
                Logger.ExtendedLog("GetVolumeInformation failed: " + e.Message);
            }
            return "0";
        }
    }
}
