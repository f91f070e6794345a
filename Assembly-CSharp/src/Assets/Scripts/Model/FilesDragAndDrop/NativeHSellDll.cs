/*
 * Managed copies of Win32 hook types: message structs, callback delegates and the hook-type enum.
 * HookType relies on implicit numbering from zero, so its order must follow the Windows WH_*
 * values, WH_JOURNALRECORD 0 to WH_MOUSE_LL 14.
 */
using System;

namespace Assets.Scripts.Model.FilesDragAndDrop
{
    public struct CWPSTRUCT
    {
        public IntPtr lParam;
        public IntPtr wParam;
        public WM message;
        public IntPtr hwnd;
    }

    public delegate bool EnumThreadDelegate(IntPtr Hwnd, IntPtr lParam);

    /// <summary>
    /// lParam arrives as a MSG passed by reference.
    /// </summary>
    public delegate IntPtr HookProc(int code, IntPtr wParam, ref MSG lParam);

    public enum HookType
    {
        WH_JOURNALRECORD,
        WH_JOURNALPLAYBACK,
        WH_KEYBOARD,
        WH_GETMESSAGE,
        WH_CALLWNDPROC,
        WH_CBT,
        WH_SYSMSGFILTER,
        WH_MOUSE,
        WH_HARDWARE,
        WH_DEBUG,
        WH_SHELL,
        WH_FOREGROUNDIDLE,
        WH_CALLWNDPROCRET,
        WH_KEYBOARD_LL,
        WH_MOUSE_LL
    }

    public struct MSG
    {
        public IntPtr hwnd;
        public WM message;
        public IntPtr wParam;
        public IntPtr lParam;
        public ushort time;
        public POINT pt;
    }
}
