/*
 * Defines the one-byte command codes that STGeWatch writes at the start of each buffered command
 * sent to the viewer.
 */
namespace PritaRex.GeWatchDNClient
{
    /// <summary>
    /// Values are implicit, counting up from gwNone = 0, so inserting or reordering members changes
    /// the codes the receiver reads.
    /// </summary>
    internal enum TGeWatchCommand: byte
    {
        gwNone,
        gwOpenObject,
        gwCloseObject,
        gwStartCurve,
        gwStopCurve,
        gwCutTo,
        gwArcTo,
        gwPoint,
        gwArrow,
        gwBox,
        gwSetProperty,
        gwSetFormat,
        gwClear,
        gwClearImmediate,
        gwLine,
        gwCircle,
        gwArc,
        gwLineColor,
        gwLineWidth,
        gwStartCurve3d,
        gwStopCurve3d,
        gwCutTo3d,
        gwPoint3d,
        gwArrow3d,
        gwStartTriangles,
        gwAddTriangleVertex,
        gwSetVertexNormal,
        gwCloseTriangles,
        gwCube,
        gwSetObjectLCS,
        gwGlBegin,
        gwGlEnd,
        gwGlVertex,
        gwGlNormal,
        gwGlEnable,
        gwGlDisable
    }
}
