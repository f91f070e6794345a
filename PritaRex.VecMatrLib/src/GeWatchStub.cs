/*
 * Implements ISTGeWatchClient with bodies that do nothing. Queries report that no viewer is
 * running and no flag is set, while OpenObject reports success so an open, draw, close sequence
 * still runs through. Drawing, formatting and OpenGL-style calls discard their arguments, so no
 * state is kept and calls may come in any order.
 */
using System.Runtime.InteropServices;

namespace PritaRex.VecMatrLib
{
  /// <summary>
  /// GeWatch client that draws nothing. VML.GeWatch returns it while no real client is assigned,
  /// so debug drawing calls cost nothing and callers never get null.
  /// </summary>
  [ComVisible(true)]
  public sealed class GeWatchStub : ISTGeWatchClient
  {
    /// <summary>
    /// The stub holds no state, so this one shared instance serves every caller.
    /// </summary>
    static public readonly GeWatchStub Singletone = new GeWatchStub();

    /// <summary>
    /// Private, so Singletone stays the only instance.
    /// </summary>
    private GeWatchStub()
    {
    }

    /// <summary>
    /// Reports that no viewer is active; both Run overloads likewise report failure, whatever path
    /// is given.
    /// </summary>
    public bool IsRunning() { return false; }
    public bool Run() { return false; }
    public bool Run(string GeWatchPath) { return false; }
    /// <summary>
    /// Returns true, unlike Run and GetFlag, so code that checks the result goes on to its drawing
    /// calls, which then do nothing.
    /// </summary>
    public bool OpenObject(string Identifier) { return true; }
    public bool OpenObject(string Identifier, bool ReWrite) { return true; }
    /// <summary>
    /// No flag is ever set, so any switch read through here is off.
    /// </summary>
    public bool GetFlag(string name) { return false; }
    /// <summary>
    /// Nothing is drawn or stored, so the objects, points and matrices passed to these methods are
    /// never read.
    /// </summary>
    public void Watch(ISTGeWatchable obj) { }
    public void Watch(ISTGeWatchable obj, string name) { }
    public void CloseObject() { }
    public void StartCurve(double x, double y, string Name) { }
    public void StopCurve(bool IsClosed) { }
    public void CutTo(double x, double y) { }
    public void ArcTo(double x, double y, double xc, double yc, double r) { }
    public void Point(double x, double y, string Name) { }
    public void Arrow(double x, double y, double tx, double ty, string Name) { }
    public void Box(double xMin, double yMin, double xMax, double yMax, string Name) { }
    public void SetProperty(string Name, double Value) { }
    public void SetFormat(int Attribute, int Value) { }
    public void Clear() { }
    public void ClearImmediate() { }
    public void Line(double x1, double y1, double x2, double y2, string Name) { }
    public void Circle(double xc, double yc, double r, string Name) { }
    public void Arc(double x1, double y1, double x2, double y2, double xc, double yc, double r, string Name) { }
    public void LineColor(int Value) { }
    public void LineWidth(int Value) { }
    public void StartCurve3d(T3DPoint p) { }
    public void StartCurve3d(T3DPoint p, string Name) { }
    public void StartCurve3d(double x, double y, double z, string Name) { }
    public void StopCurve3d(bool IsClosed) { }
    public void CutTo3d(T3DPoint p) { }
    public void CutTo3d(double x, double y, double z) { }
    public void ArcTo3d(T3DPoint endP, T3DPoint centerP, T3DPoint planeNormal, double radius) { }
    public void ArcTo3d(T3DPoint middleP, T3DPoint endP) { }
    public void Point3d(T3DPoint p, string Name) { }
    public void Point3d(double x, double y, double z, string Name) { }
    public void Arrow3d(double x, double y, double z, double tx, double ty, double tz, string Name) { }
    public void Arrow3d(T3DPoint p, T3DPoint tn, string Name) { }
    public void CoordSys(T3DMatrix cs, string Name) { }
    public void CoordSys(T3DMatrix cs, double length, string Name) { }
    public void StartTriangles() { }
    public void AddTriangleVertex(double x, double y, double z) { }
    public void SetVertexNormal(double x, double y, double z) { }
    public void CloseTriangles() { }
    public void Cube(double xMin, double yMin, double zMin, double xMax, double yMax, double zMax) { }
    public void SetObjectLCS(T3DMatrix M) { }
    /// <summary>
    /// Begin and end calls need no matching here, so an unbalanced glEnd does no harm.
    /// </summary>
    public void glBegin(int pType) { }
    public void glEnd() { }
    public void glVertex(T3DPoint p) { }
    public void glNormal(T3DPoint p) { }
  }
}
