using System;
using System.Runtime.InteropServices;

namespace FentaDor
{
    /// <summary>
    /// Three doubles back to back, 24 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TNC3DPoint
    {
        public double X;
        public double Y;
        public double Z;
    }

    /// <summary>
    /// Toolpath store for interpreters that compute the geometry themselves.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("86013BD3-829B-474D-ACF5-DA3FFEC77302")]
    public interface INCT_GeomCLData
    {
        void OutStandardFeed([In] TNCFeedType Feed);

        void OutFeed([In] TNCFeedType Feed, [In] double Value, [In] bool mpm);

        void SetCurrentPlane([In] TNCPlaneType Plane);

        void CutTo3d([In] TNC3DPoint P);

        /// <summary>
        /// N is the tool axis direction.
        /// </summary>
        void CutTo5d([In] TNC3DPoint P, [In] TNC3DPoint N);

        /// <summary>
        /// R sign gives direction, negative meaning clockwise; CanBeFull allows a full circle when
        /// start equals end.
        /// </summary>
        void ArcTo2d([In] TNC3DPoint Pe, [In] TNC3DPoint Pc, [In] TNCPlaneType Plane, [In] double R, [In] bool CanBeFull);

        void GetLastPosition(out TNC3DPoint P, out TNC3DPoint N);

        bool WasMovement();
    }
}
