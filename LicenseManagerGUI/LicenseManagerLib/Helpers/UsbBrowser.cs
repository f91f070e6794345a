using System;
using System.Collections.Generic;
using System.Management;
using LicenseManagerLib.Controller.Log;

namespace LicenseManagerLib.Helpers
{
    public enum UsbPortState
    {
        Unplugged,
        Pluged
    }

    public static class UsbBrowser
    {
        /// <summary>
        /// Device ids of the USB devices Windows lists now; empty where WMI is not available.
        /// </summary>
        public static IEnumerable<string> LookUpUsbDeviceAddresses()
        {
            var result = new List<string>();
            try
            {
                // The LIKE 'USB%' filter keeps only entries whose device id begins with USB, so
                // Plug and Play entities on other buses are left out.
                using (var searcher = new ManagementObjectSearcher("SELECT DeviceID FROM Win32_PnPEntity WHERE DeviceID LIKE 'USB%'"))
                {
                    foreach (ManagementBaseObject device in searcher.Get())
                    {
                        result.Add((string)device["DeviceID"]);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged. Any ids gathered before it are still returned, so
                // callers get a partial or empty list and never an exception.
                Logger.ExtendedLog("USB lookup failed: " + ex.Message);
            }
            return result;
        }
    }
}
