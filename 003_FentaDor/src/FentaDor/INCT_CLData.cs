using System;
using System.Runtime.InteropServices;

namespace FentaDor
{
    /// <summary>
    /// Embedded COM interop type; the GUID and method order must match the interpreter's vtable, so
    /// members cannot be reordered or removed.
    /// </summary>
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F1996BF5-89CA-49D4-A667-79846F9EB459")]
    [ComImport]
    [TypeIdentifier]
    public interface INCT_CLData
    {
        void OutStandardFeed([In] TNCFeedType Feed);

        void OutFeed([In] TNCFeedType Feed, [In] double Value, [In] bool mpm);

        void SetCurrentPlane([In] TNCPlaneType Plane);

        /// <summary>
        /// Returned as raw IUnknown; callers must cast or query for the concrete former interface
        /// themselves.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object CreateLinearMotionFormer();

        [return: MarshalAs(UnmanagedType.IUnknown)]
        object CreateCircularMotionFormer();
    }
}
