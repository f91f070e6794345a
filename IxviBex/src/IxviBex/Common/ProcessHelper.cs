/*
 * Signals another application by window class: setFocusToTelbeRa finds the top-level window of
 * that class and sends it the private message WM_APP + 3, which is 0x8003, with zero parameters.
 */
using System;
using System.Runtime.InteropServices;

namespace IxviBex.common
{
    public class ProcessHelper
    {
        protected const int WM_APP = 0x8000;
        private const int UPDATE_MODEL = WM_APP + 3;
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(
        string lpClassName,
        string lpWindowName);


        public static void setFocusToTelbeRa()
        {
            SendMessage(FindWindow("TTelbeRa_50_Form", null), UPDATE_MODEL, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
