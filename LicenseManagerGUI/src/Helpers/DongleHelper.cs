/*
 * Polls the number of USB device addresses on a background task and tells a caller when that
 * number changes. StartScanForDongle runs PeriodicCheckForNewUsbDevices, which updates the shared
 * static State on every poll and returns true at the first change. The caller's callback then
 * decides whether a new scan starts.
 */
using System;
using System.Linq;
using LicenseManagerLib.Helpers;
using System.Threading;
using System.Threading.Tasks;

namespace LicenseManagerGUI.Helpers {
    public class DongleHelper
    {
        public static UsbPortState State { get; private set; }

        /// <summary>
        /// Each scan runs on its own task. When the callback returns false, the method calls itself
        /// to start a fresh scan. A null callback or a true result ends scanning.
        /// </summary>
        public static void StartScanForDongle(Func<bool> UsbDonglePluggedCallBack_CanIStop) {
            TaskEx.Run(() =>
            {
                if (PeriodicCheckForNewUsbDevices(TimeSpan.FromSeconds(1), new CancellationTokenSource().Token)) 
                {
                    if (UsbDonglePluggedCallBack_CanIStop != null) 
                    {
                        if (!UsbDonglePluggedCallBack_CanIStop()) 
                        {
                            StartScanForDongle(UsbDonglePluggedCallBack_CanIStop);
                        }
                    }
                }
            });
        }

        static bool PeriodicCheckForNewUsbDevices(TimeSpan interval, CancellationToken cancellationToken) {
            using (CancellationTokenSource tokenSource =
                CancellationTokenSource.CreateLinkedTokenSource(cancellationToken)) 
            {
                int deviceCount = 0;
                while (!cancellationToken.IsCancellationRequested) 
                {
                    var newDeviceCount = UsbBrowser.LookUpUsbDeviceAddresses().Count();
                    // Pluged is set only when the count rose since the last poll; an equal or
                    // lower count gives Unplugged.
                    State = newDeviceCount > deviceCount ? UsbPortState.Pluged : UsbPortState.Unplugged;
                    
                    // A previous count of 0 is never compared, so the first poll only sets the
                    // baseline and a change from 0 devices is not reported; for example, 2 then 3
                    // devices returns true.
                    if (deviceCount != 0 && newDeviceCount != deviceCount) {
                        tokenSource.Cancel();
                        return true;
                    }

                    deviceCount = newDeviceCount;
                    TaskEx.Delay(interval, cancellationToken);
                    // The half-second sleep is what paces the loop between polls.
                    Thread.Sleep(500);
                }
            }

            return false;
        }
    }
}
