/*
 * Turns drawing calls such as curves, points, arrows, triangles and GL-style primitives into a
 * byte stream, and sends it in batches over a named shared-memory channel to a separate GeWatch
 * viewer process. STGeWatch writes each command as a one-byte TGeWatchCommand code followed by its
 * arguments through GeWatchIPCStream. It brackets grouping calls with BeginObject/EndObject, so a
 * batch is normally sent when the outermost group closes. GeWatchIPCStream also sends early once
 * the buffer passes a size limit, keeping the unfinished last command for the next batch.
 * STGeWatchClient adds registration in VML.GeWatch, viewer detection and launching.
 */
using PritaRex.STDefLib;
using PritaRex.SharedMemIPC;
using PritaRex.VecMatrLib;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace PritaRex.GeWatchDNClient
{

    /// <summary>
    /// Holds the shared-memory client and two buffers that swap roles after each flush; fStartPos
    /// marks where the current command began, so a size-triggered flush always cuts at a command
    /// boundary.
    /// </summary>
    internal class GeWatchIPCStream : IDisposable
    {
        public const string SharedFileName = "GEWatchDirectIPC";
        public const int SharedMemSize = 1000 * 1000;
        /// <summary>
        /// Payload limit: Flush also writes two ints ahead of the payload into the 1,000,000-byte
        /// region, and this value leaves 64 bytes of it unused by payload.
        /// </summary>
        public const int MaxBufferSize = SharedMemSize - 64;
        public const int WaitTimeout = 2000;

        /// <summary>
        /// Request codes are written as the first int of each shared-memory request; they are
        /// separate from the TGeWatchCommand bytes carried inside a flushed payload.
        /// </summary>
        public const int cmdFlush = 1;
        public const int cmdIsGEWatchRunning = 2;

        private SharedMemClient fClient;
        private MemoryStream fBuffer;
        private MemoryStream fSecondBuffer;
        private long fStartPos;
        /// <summary>
        /// Group nesting depth. Flush happens when it falls from 1 to 0, so nested groups
        /// accumulate into one batch.
        /// </summary>
        private int fObjectsLevel;

        public GeWatchIPCStream()
        {
            fClient = new SharedMemClient(SharedFileName, SharedMemSize);
            fBuffer = new MemoryStream();
            fSecondBuffer = new MemoryStream();
            fObjectsLevel = 0;
        }

        ~GeWatchIPCStream()
        {
            Dispose();
        }

        public void Dispose()
        {
            // The null check makes Dispose idempotent, so the finalizer calling it after an
            // explicit Dispose does nothing.
            if(fClient != null)
            {
                fClient.Dispose();
                fClient = null;
                fBuffer.Dispose();
                fBuffer = null;
                fSecondBuffer.Dispose();
                fSecondBuffer = null;
            }
        }

        public bool IsGEWatchRunning()
        {
            bool res = false;
            // True only when SendRequest reports success within WaitTimeout and the reply says
            // true; if the reply callback never runs, res stays false.
            return fClient.SendRequest(
                stream => {
                    IPCStream.WriteInt(stream, cmdIsGEWatchRunning);
                },
                stream => {
                    res = IPCStream.ReadBool(stream);
                },
                WaitTimeout) && res;

        }

        public void BeginObject()
        {
            fObjectsLevel++;
        }

        public void EndObject()
        {
            // A close without a matching open is ignored rather than driving the level negative,
            // so it never triggers a flush.
            if(fObjectsLevel > 0)
            {
                fObjectsLevel--;
                if (fObjectsLevel == 0)
                    Flush(fBuffer.Length);
            }
        }

        /// <summary>
        /// Records the start before writing the command byte, then returns the buffer so callers
        /// can also write raw bytes; each call must be followed by EndWriteCommand.
        /// </summary>
        public Stream BeginWriteCommand(TGeWatchCommand cmd)
        {
            fStartPos = fBuffer.Position;
            IPCStream.WriteByte(fBuffer, (byte)cmd);
            return fBuffer;
        }

        public void EndWriteCommand()
        {
            // Once past the limit, sends only the bytes before the command just written; that
            // command stays buffered. Example: 999,930 bytes followed by a 40-byte command put
            // Position at 999,970 > 999,936, so Flush(999,930) sends the first part and carries 40
            // bytes.
            if(fBuffer.Position > MaxBufferSize)
                Flush(fStartPos);
            // After a flush the buffers have swapped and Position sits at the end of the carried
            // tail, so this marks where the next command starts.
            fStartPos = fBuffer.Position;
        }

        private void Flush(long size)
        {
            // An empty buffer (size 0) sends nothing and leaves both buffers as they are.
            if(size > 0)
            {
                // The SendRequest result is not checked; the sent bytes are dropped from the
                // buffer either way.
                fClient.SendRequest(stream => {
                    IPCStream.WriteInt(stream, cmdFlush);
                    IPCStream.WriteInt(stream, (int)size);

                    fBuffer.Position = 0;
                    // GetBuffer exposes the underlying array without copying; it may be longer
                    // than the data, so only the first size bytes are written.
                    stream.Write(fBuffer.GetBuffer(), 0, (int)size);
                }, null, WaitTimeout);

                fSecondBuffer.Position = 0;
                fBuffer.Position = size;

                size = fBuffer.Length - size;
                // Stream.CopyTo copies from the current position (size) to the end, so this moves
                // exactly the unsent tail into the spare buffer.
                if(size > 0)
                    fBuffer.CopyTo(fSecondBuffer, (int)size);
                // Trims the spare buffer to the tail just copied, discarding any older bytes
                // beyond it; with no tail its length becomes 0.
                fSecondBuffer.SetLength(fSecondBuffer.Position);

                fBuffer.Position = 0;
                fBuffer.SetLength(0);

                // The buffer holding the tail becomes active with Position at its end; the emptied
                // one becomes the spare and keeps its capacity.
                MemoryStream tmp = fBuffer;
                fBuffer = fSecondBuffer;
                fSecondBuffer = tmp;
            }
        }

        public void WriteByte(byte Value)
        {
            IPCStream.WriteByte(fBuffer, Value);
        }

        public void WriteBool(bool Value)
        {
            IPCStream.WriteWordBool(fBuffer, Value);
        }

        public void WriteInt(int Value)
        {
            IPCStream.WriteInt(fBuffer, Value);
        }

        public void WriteDouble(double Value)
        {
            IPCStream.WriteDouble(fBuffer, Value);
        }

        public void WriteString(string Value)
        {
            IPCStream.WriteUnicodeString(fBuffer, Value);
        }
    }

    /// <summary>
    /// Each public call emits one command. OpenObject, StartCurve, StartCurve3d, StartTriangles and
    /// glBegin raise the group level, and their closing calls lower it. Single-shape calls wrap
    /// themselves in BeginObject/EndObject, so they are sent at once when no group is open.
    /// </summary>
    public class STGeWatch: ISTGeWatch, IDisposable
    {
        private GeWatchIPCStream fGWS;
        /// <summary>
        /// Current 3D pen position, set by StartCurve3d and CutTo3d and used as the start of
        /// ArcTo3d; before any curve it holds the struct's default value.
        /// </summary>
        private T3DPoint fLastPoint;

        public STGeWatch()
        {
            fGWS = new GeWatchIPCStream();
        }

        ~STGeWatch()
        {
            Dispose();
        }

        public void Dispose()
        {
            if(fGWS != null)
            {
                fGWS.Dispose();
                fGWS = null;
            }
        }

        public bool IsGeWatchRunning()
        {
            return fGWS.IsGEWatchRunning();
        }

        public bool OpenObject(string Identifier)
        {
            return OpenObject(Identifier, true);
        }

        /// <summary>
        /// Returns true without waiting for or checking any delivery.
        /// </summary>
        public bool OpenObject(string Identifier, bool ReWrite)
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwOpenObject);
            fGWS.WriteString(Identifier);
            fGWS.WriteBool(ReWrite);
            fGWS.EndWriteCommand();
            return true;
        }

        /// <summary>
        /// The close command is written before EndObject so that it is already in the buffer when
        /// the outermost level flushes.
        /// </summary>
        public void CloseObject()
        {
            fGWS.BeginWriteCommand(TGeWatchCommand.gwCloseObject);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        /// <summary>
        /// Leaves the level raised until StopCurve, so CutTo/ArcTo segments in between are batched
        /// with the curve.
        /// </summary>
        public void StartCurve(double x, double y, string Name)
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwStartCurve);
            fGWS.WriteDouble(x);
            fGWS.WriteDouble(y);
            fGWS.WriteString(Name);
            fGWS.EndWriteCommand();
        }

        public void StopCurve(bool IsClosed)
        {
            fGWS.BeginWriteCommand(TGeWatchCommand.gwStopCurve);
            fGWS.WriteBool(IsClosed);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        /// <summary>
        /// Does not change the group level; outside any group it stays buffered until a later
        /// outermost close or the size limit sends it.
        /// </summary>
        public void CutTo(double x, double y)
        {
            fGWS.BeginWriteCommand(TGeWatchCommand.gwCutTo);
            fGWS.WriteDouble(x);
            fGWS.WriteDouble(y);
            fGWS.EndWriteCommand();
        }

        public void ArcTo(double x, double y, double xc, double yc, double r)
        {
            fGWS.BeginWriteCommand(TGeWatchCommand.gwArcTo);
            fGWS.WriteDouble(x);
            fGWS.WriteDouble(y);
            fGWS.WriteDouble(xc);
            fGWS.WriteDouble(yc);
            fGWS.WriteDouble(r);
            fGWS.EndWriteCommand();
        }

        public void Point(double x, double y, string Name)
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwPoint);
            fGWS.WriteDouble(x);
            fGWS.WriteDouble(y);
            fGWS.WriteString(Name);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        public void Arrow(double x, double y, double tx, double ty, string Name)
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwArrow);
            fGWS.WriteDouble(x);
            fGWS.WriteDouble(y);
            fGWS.WriteDouble(tx);
            fGWS.WriteDouble(ty);
            fGWS.WriteString(Name);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        public void Box(double xMin, double yMin, double xMax, double yMax, string Name)
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwBox);
            fGWS.WriteDouble(xMin);
            fGWS.WriteDouble(yMin);
            fGWS.WriteDouble(xMax);
            fGWS.WriteDouble(yMax);
            fGWS.WriteString(Name);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        public void SetProperty(string Name, double Value)
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwSetProperty);
            fGWS.WriteString(Name);
            fGWS.WriteDouble(Value);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        /// <summary>
        /// No BeginObject/EndObject here, so the command waits in the buffer for the next flush.
        /// </summary>
        public void SetFormat(int Attribute, int Value)
        {
            fGWS.BeginWriteCommand(TGeWatchCommand.gwSetFormat);
            fGWS.WriteInt(Attribute);
            fGWS.WriteInt(Value);
            fGWS.EndWriteCommand();
        }

        public void Clear()
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwClear);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        public void ClearImmediate()
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwClearImmediate);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        public void Line(double x1, double y1, double x2, double y2, string Name)
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwLine);
            fGWS.WriteDouble(x1);
            fGWS.WriteDouble(y1);
            fGWS.WriteDouble(x2);
            fGWS.WriteDouble(y2);
            fGWS.WriteString(Name);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        public void Circle(double xc, double yc, double r, string Name)
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwCircle);
            fGWS.WriteDouble(xc);
            fGWS.WriteDouble(yc);
            fGWS.WriteDouble(r);
            fGWS.WriteString(Name);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        public void Arc(double x1, double y1, double x2, double y2, double xc, double yc, double r, string Name)
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwArc);
            fGWS.WriteDouble(x1);
            fGWS.WriteDouble(y1);
            fGWS.WriteDouble(x2);
            fGWS.WriteDouble(y2);
            fGWS.WriteDouble(xc);
            fGWS.WriteDouble(yc);
            fGWS.WriteDouble(r);
            fGWS.WriteString(Name);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        public void LineColor(int Value)
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwLineColor);
            fGWS.WriteInt(Value);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        public void LineWidth(int Value)
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwLineWidth);
            fGWS.WriteInt(Value);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        public void StartCurve3d(T3DPoint p)
        {
            StartCurve3d(p, "Curve.#");
        }

        public void StartCurve3d(T3DPoint p, string Name)
        {
            StartCurve3d(p.X, p.Y, p.Z, Name);
        }

        public void StartCurve3d(double x, double y, double z, string Name)
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwStartCurve3d);
            fGWS.WriteDouble(x);
            fGWS.WriteDouble(y);
            fGWS.WriteDouble(z);
            fGWS.WriteString(Name);
            fGWS.EndWriteCommand();

            // Seeds the pen position so that a following ArcTo3d starts from the curve's first
            // point.
            fLastPoint = new T3DPoint(x, y, z);
        }

        public void StopCurve3d(bool IsClosed)
        {
            fGWS.BeginWriteCommand(TGeWatchCommand.gwStopCurve3d);
            fGWS.WriteBool(IsClosed);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        public void CutTo3d(T3DPoint p)
        {
            CutTo3d(p.X, p.Y, p.Z);
        }

        public void CutTo3d(double x, double y, double z)
        {
            fGWS.BeginWriteCommand(TGeWatchCommand.gwCutTo3d);
            fGWS.WriteDouble(x);
            fGWS.WriteDouble(y);
            fGWS.WriteDouble(z);
            fGWS.EndWriteCommand();

            fLastPoint = new T3DPoint(x, y, z);
        }

        /// <summary>
        /// Approximates the arc with straight CutTo3d segments: the count is GetLength divided by
        /// |radius| and by π/12, rounded, plus one, with a minimum of 5. Example: if GetLength
        /// returns 15.708 and radius is 10, then 15.708/10/0.2618 ≈ 6, giving 7 segments.
        /// </summary>
        public void ArcTo3d(T3DPoint endP, T3DPoint centerP, T3DPoint planeNormal, double radius)
        {
            T3DArc arc = new T3DArc(fLastPoint, endP, radius, centerP, planeNormal);

            int n = 5;
            // A radius within 1e-06 of zero skips the division and keeps 5 segments.
            if (!STDef.IsZeroD(radius, 1e-06))
            {
                n = STDef.Round(arc.GetLength() / STDef.Abs(radius) / (Math.PI / 12)) + 1;
                if (n < 5)
                    n = 5;
            }

            // Samples parameters 1/n up to 1; parameter 0 is skipped because the curve is already
            // at fLastPoint.
            for (int i = 1; i <= n; i++)
            {
                T3DPoint p = arc.GetPoint((double)i / n);
                CutTo3d(p);
            }

            // CutTo3d left fLastPoint at the last sampled point; this sets it to the requested
            // end, so the next segment starts exactly there.
            fLastPoint = endP;
        }

        /// <summary>
        /// Three-point form: builds the arc through the current position, middleP and endP, then
        /// segments it the same way using the computed radius Rc.
        /// </summary>
        public void ArcTo3d(T3DPoint middleP, T3DPoint endP)
        {
            T3DArc arc = T3DArc.Create(fLastPoint, middleP, endP, 1e-06);

            int n = 5;
            if (!STDef.IsZeroD(arc.Rc, 1e-06))
            {
                n = STDef.Round(arc.GetLength() / STDef.Abs(arc.Rc) / (Math.PI / 12)) + 1;
                if (n < 5)
                    n = 5;
            }

            for (int i = 1; i <= n; i++)
            {
                T3DPoint p = arc.GetPoint((double)i / n);
                CutTo3d(p);
            }

            fLastPoint = endP;
        }

        public void Point3d(T3DPoint p, string Name)
        {
            Point3d(p.X, p.Y, p.Z, Name);
        }

        public void Point3d(double x, double y, double z, string Name)
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwPoint3d);
            fGWS.WriteDouble(x);
            fGWS.WriteDouble(y);
            fGWS.WriteDouble(z);
            fGWS.WriteString(Name);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        public void Arrow3d(double x, double y, double z, double tx, double ty, double tz, string Name)
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwArrow3d);
            fGWS.WriteDouble(x);
            fGWS.WriteDouble(y);
            fGWS.WriteDouble(z);
            fGWS.WriteDouble(tx);
            fGWS.WriteDouble(ty);
            fGWS.WriteDouble(tz);
            fGWS.WriteString(Name);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        public void Arrow3d(T3DPoint p, T3DPoint tn, string Name)
        {
            Arrow3d(p.X, p.Y, p.Z, tn.X, tn.Y, tn.Z, Name);
        }

        /// <summary>
        /// Uses an axis length of 10.
        /// </summary>
        public void CoordSys(T3DMatrix cs, string Name)
        {
            CoordSys(cs, 10, Name);
        }

        /// <summary>
        /// Draws three arrows from origin cs.vT along vX, vY and vZ scaled by length, each in its
        /// own sub-object with its own SetFormat value. The finally ensures the outer CloseObject
        /// runs even if an inner call throws, which keeps the group level balanced.
        /// </summary>
        public void CoordSys(T3DMatrix cs, double length, string Name)
        {
            OpenObject(Name);
            try
            {
                SetFormat(5, 1);

                OpenObject("Axis X");
                SetFormat(2, 0xFF);
                Arrow3d(cs.vT, length * cs.vX, "X");
                CloseObject();

                OpenObject("Axis Y");
                SetFormat(2, 0xff00);
                Arrow3d(cs.vT, length * cs.vY, "Y");
                CloseObject();

                OpenObject("Axis Z");
                SetFormat(2, 0xff0000);
                Arrow3d(cs.vT, length * cs.vZ, "Z");
                CloseObject();
            }
            finally
            {
                CloseObject();
            }
        }

        /// <summary>
        /// Opens a group closed by CloseTriangles; AddTriangleVertex and SetVertexNormal calls in
        /// between are batched with it.
        /// </summary>
        public void StartTriangles()
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwStartTriangles);
            fGWS.EndWriteCommand();
        }

        public void AddTriangleVertex(double x, double y, double z)
        {
            fGWS.BeginWriteCommand(TGeWatchCommand.gwAddTriangleVertex);
            fGWS.WriteDouble(x);
            fGWS.WriteDouble(y);
            fGWS.WriteDouble(z);
            fGWS.EndWriteCommand();
        }

        public void SetVertexNormal(double x, double y, double z)
        {
            fGWS.BeginWriteCommand(TGeWatchCommand.gwSetVertexNormal);
            fGWS.WriteDouble(x);
            fGWS.WriteDouble(y);
            fGWS.WriteDouble(z);
            fGWS.EndWriteCommand();
        }

        public void CloseTriangles()
        {
            fGWS.BeginWriteCommand(TGeWatchCommand.gwCloseTriangles);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        public void Cube(double xMin, double yMin, double zMin, double xMax, double yMax, double zMax)
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwCube);
            fGWS.WriteDouble(xMin);
            fGWS.WriteDouble(yMin);
            fGWS.WriteDouble(zMin);
            fGWS.WriteDouble(xMax);
            fGWS.WriteDouble(yMax);
            fGWS.WriteDouble(zMax);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        public void SetObjectLCS(T3DMatrix M)
        {
            Stream stream = fGWS.BeginWriteCommand(TGeWatchCommand.gwSetObjectLCS);
            // Writes the matrix as its raw in-memory bytes (sizeof(T3DMatrix)) rather than through
            // WriteDouble, so the receiver must read the same struct layout.
            var span = MemoryMarshal.Cast<T3DMatrix, byte>(MemoryMarshal.CreateReadOnlySpan(ref M, 1));
            stream.Write(span);
            fGWS.EndWriteCommand();
        }

        /// <summary>
        /// Opens a group closed by glEnd; glVertex and glNormal calls in between do not change the
        /// level.
        /// </summary>
        public void glBegin(int pType)
        {
            fGWS.BeginObject();
            fGWS.BeginWriteCommand(TGeWatchCommand.gwGlBegin);
            fGWS.WriteInt(pType);
            fGWS.EndWriteCommand();
        }

        public void glEnd()
        {
            fGWS.BeginWriteCommand(TGeWatchCommand.gwGlEnd);
            fGWS.EndWriteCommand();
            fGWS.EndObject();
        }

        public void glVertex(T3DPoint p)
        {
            Stream stream = fGWS.BeginWriteCommand(TGeWatchCommand.gwGlVertex);
            // Same raw-bytes encoding as SetObjectLCS, writing the T3DPoint struct exactly as it
            // is laid out in memory.
            var span = MemoryMarshal.Cast<T3DPoint, byte>(MemoryMarshal.CreateReadOnlySpan(ref p, 1));
            stream.Write(span);
            fGWS.EndWriteCommand();
        }

        public void glNormal(T3DPoint p)
        {
            Stream stream = fGWS.BeginWriteCommand(TGeWatchCommand.gwGlNormal);
            var span = MemoryMarshal.Cast<T3DPoint, byte>(MemoryMarshal.CreateReadOnlySpan(ref p, 1));
            stream.Write(span);
            fGWS.EndWriteCommand();
        }

        public bool GetFlag(string name)
        {
            return false;
        }
    }

    /// <summary>
    /// Adds process-level helpers and the global registration on top of the command writer.
    /// </summary>
    public class STGeWatchClient: STGeWatch, ISTGeWatchClient
    {
        public static void Initialize()
        {
            VML.GeWatch = new STGeWatchClient();
        }

        public static void Free()
        {
            // Clears and disposes the registered client only if it is an STGeWatchClient; any
            // other implementation stays assigned. VML.GeWatch is cleared before Dispose runs.
            if (VML.IsGeWatchAssigned(out ISTGeWatchClient gwc))
            {
                if(gwc is STGeWatchClient gwc1)
                {
                    VML.GeWatch = null;
                    gwc1.Dispose();
                }
            }
        }

        /// <summary>
        /// Asks over shared memory first (this can wait up to WaitTimeout), then falls back to
        /// looking for a process named "GeWatch", so a viewer that is started but not yet answering
        /// still counts.
        /// </summary>
        public bool IsRunning()
        {
            if (IsGeWatchRunning())
                return true;

            Process[]? processes = Process.GetProcessesByName("GeWatch");
            return processes != null && processes.Length > 0;
        }
        
        /// <summary>
        /// Returns false for a missing file; otherwise true when Process.Start returns a process
        /// object.
        /// </summary>
        public bool Run(string GeWatchPath)
        {
            if (!File.Exists(GeWatchPath))
                return false;
            return Process.Start(GeWatchPath) != null;
        }

        /// <summary>
        /// Searches for the viewer in three places in turn: next to this assembly, then ..\Bin64,
        /// then a fixed relative path. The first existing file wins.
        /// </summary>
        public bool Run()
        {
            string path = Path.GetFullPath(Assembly.GetExecutingAssembly().Location);
            string fileName = Path.GetDirectoryName(path) + @"\GeWatch.exe";
            if (!File.Exists(fileName))
            {
                fileName = Path.GetDirectoryName(path) + @"\..\Bin64\GeWatch.exe";
            }
            if (!File.Exists(fileName))
            {
                fileName = Path.GetDirectoryName(path) + @"\..\..\..\..\..\..\TelbeRa40\Exe\Bin64\GeWatch.exe";
            }
            // If no candidate exists, returns false without starting anything.
            return File.Exists(fileName) && Run(fileName);
        }

        /// <summary>
        /// A null object is ignored; otherwise the object writes its own commands through this
        /// client.
        /// </summary>
        public void Watch(ISTGeWatchable obj)
        {
            if (obj is null)
                return;
            obj.SaveToWatch(this);
        }

        /// <summary>
        /// With a null or empty name, no wrapping object is opened. The finally keeps OpenObject
        /// and CloseObject paired even if SaveToWatch throws.
        /// </summary>
        public void Watch(ISTGeWatchable obj, string name) { 
            if(!string.IsNullOrEmpty(name))
                OpenObject(name, true);
            try
            {
                Watch(obj);
            }
            finally {
                if(!string.IsNullOrEmpty(name))
                    CloseObject();
            }
        }
    }
}
