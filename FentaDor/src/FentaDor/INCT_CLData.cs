/*
 * Declares the COM interface .NET code calls to emit control data to the interpreter: feeds,
 * working plane, spindle, coolant, stops, delays, tool loads and axis motions. Several methods
 * return former objects only as untyped IUnknown pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace FentaDor
{
    /// <summary>
    /// COM interface type; the GUID and method order must match the interpreter's vtable, so
    /// members cannot be reordered or removed.
    /// </summary>
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F1996BF5-89CA-49D4-A667-79846F9EB459")]
    [ComImport]
    public interface INCT_CLData
    {
        void OutStandardFeed([In] TNCFeedType Feed);

        void OutFeed([In] TNCFeedType Feed, [In] double Value, [In] bool mpm);

        void SetCurrentPlane([In] TNCPlaneType Plane);

        /// <summary>
        /// The result arrives as a plain object wrapping IUnknown, so callers must cast it to the
        /// specific former interface they expect before use.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object CreateLinearMotionFormer();

        [return: MarshalAs(UnmanagedType.IUnknown)]
        object CreateCircularMotionFormer();

        void AddSpindleSpeedOnRPM([In] double RPM, [In] int Range, [In] bool Direction);

        void AddSpindleOff();

        void AddStop();

        void AddOpStop();

        void AddCoolant([In] bool OnOff, [In] int PipeNumber);

        void AddDelay([In] double Value);

        void LoadTool([In] int ToolID);

        /// <summary>
        /// Only the method names pair OpenMultiMotion with CloseMultiMotion around AddMotion calls;
        /// the interface itself does not enforce that order.
        /// </summary>
        void OpenMultiMotion([In] TNCGotoMode Mode);

        void AddMotion([In] int AxisIndex, [In] double Value);

        void CloseMultiMotion();

        double GetAxisValue([In] int AxisIndex);

        [return: MarshalAs(UnmanagedType.IUnknown)]
        object CreateDrillingCycleFormer([In] TallaRex.TNCDrillingCycleType CycleType);
    }
}
