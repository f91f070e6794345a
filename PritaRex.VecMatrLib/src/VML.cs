using System;
using PritaRex.STDefLib;
using static PritaRex.STDefLib.STDef;
using System.Runtime.InteropServices;

namespace PritaRex.VecMatrLib
{
  /// <summary>
  /// Содержит функции для рассчета матриц и векторов
  /// </summary>
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  public static class VML
  {
    static private ISTGeWatchClient fGeWatch;
    static public ISTGeWatchClient GeWatch
    {
      get
      {
        // With no client assigned, a shared stub is returned, so callers never get null; an
        // assigned client is started lazily on first access.
        if (fGeWatch == null) return GeWatchStub.Singletone;
        if (!fGeWatch.IsRunning()) fGeWatch.Run();
        return fGeWatch;
      }
      set
      {
        fGeWatch = value;
      }
    }

    static public bool IsGeWatchAssigned(out ISTGeWatchClient gw)
    {
      // Unlike the getter, this neither substitutes the stub nor starts the client.
      gw = fGeWatch;
      return (gw != null);
    }

    /// <summary>
    /// Returns T3DPoint
    /// </summary>
    /// <param name="X">X</param>
    /// <param name="Y">Y</param>
    /// <param name="Z">Z</param>
    /// <returns></returns>
    static public T3DPoint p3d(double X, double Y, double Z)
    {
      return new T3DPoint(X, Y, Z);
    }// p3d


    /// <summary>
    /// Returns T3DPoint on T2DPoint based
    /// </summary>
    /// <param name="p">T2DPoint</param>
    /// <param name="Z">Z</param>
    /// <returns></returns>
    static public T3DPoint p3d(T2DPoint p, double Z)
    {
      return new T3DPoint(p.X, p.Y, Z);
    }//p3d

    /// <summary>
    /// Returns T2DPoint
    /// </summary>
    /// <param name="X">X</param>
    /// <param name="Y">Y</param>
    /// <returns></returns>
    static public T2DPoint p2d(double X, double Y)
    {
      return new T2DPoint(X, Y);
    }// p2d

    /// <summary>
    /// Distance to line
    /// </summary>
    /// <param name="point">Point</param>
    /// <param name="lineStartPoint">Start point of line</param>
    /// <param name="lineEndPoint">End point of line</param>
    /// <returns></returns>
    static public double PointLineDist(T3DPoint point, T3DPoint lineStartPoint, T3DPoint lineEndPoint)
    {
      T3DPoint AB = lineEndPoint - lineStartPoint;
      double ABLen = AB.Length;
      // A zero-length line is treated as a point, so the distance falls back to the start point.
      if (IsZeroD(ABLen, 1E-12)) return T3DPoint.Distance(point, lineStartPoint);
      else return (T3DPoint.VxV(point - lineStartPoint, AB)).Length / ABLen;
    }//PointLineDist

    /// <summary>
    /// Distance to ray
    /// </summary>
    /// <param name="point"></param>
    /// <param name="rayStartPoint"></param>
    /// <param name="rayDirectionVec"></param>
    /// <returns></returns>
    static public double PointRayDist(T3DPoint point, T3DPoint rayStartPoint, T3DPoint rayDirectionVec)
    {
      // This is a true distance only when rayDirectionVec is unit length; otherwise it is scaled
      // by its length.
      return (T3DPoint.VxV(point - rayStartPoint, rayDirectionVec)).Length;
    }

    static public double PointPlaneDist(T3DPoint point, T3DPoint planePoint, T3DPoint planeNormal)
    {
      // Signed, and a true distance only for a unit normal; the sign tells which side of the plane
      // the point lies on.
      return T3DPoint.VmV(point - planePoint, planeNormal);
    }//PointPlaneDist

    static public T3DPoint ProjectPointPlane(T3DPoint point, T3DPoint planePoint, T3DPoint planeNormal)
    {
      double Dist = PointPlaneDist(point, planePoint, planeNormal);    
      return point - Dist*planeNormal;
    }//ProjectPointPlane

    //Проекция vector на плоскость с нормалью planeNormal
    static public T3DPoint ProjectVectorOnPlane(T3DPoint vector, T3DPoint planeNormal)
    {
      // (n×v)×n equals v − (v·n)n for a unit n, removing the normal component; for a non-unit n it
      // is scaled by |n|².
      return T3DPoint.VxV(T3DPoint.VxV(planeNormal, vector), planeNormal);
    }//ProjectVectorOnPlane

    // Расчет углов для простейщего поворота
    //Возвращает верно ли определен поворот, для вырожденных углов поворот не определен
    //если поворот не верно определен, то возвращается false
    //ang1 - угол поворота по первой оси
    //ang2 - угол поворота по второй оси
    static public bool CalcVectorAngles(T3DPoint vZ, int axis1, int axis2, out double ang1, out double ang2)
    {
      bool result = false;
      ang1 = 0;
      ang2 = 0;
      // A vector shorter than 1e-6 has no direction, so false is returned with both angles zero.
      if (!T3DPoint.TryNorm(ref vZ, 1e-6)) return result;
      // Equal axes cannot define a two-axis rotation.
      if (axis1 == axis2) return result;
      result = true;
      T3DPoint vX, vN;
      double t1, t2;
      if (axis1 == 1)
      {
        if (axis2 == 2)
        {
          vX = ProjectVectorOnPlane(vZ, T3DPoint.UnitY);
          // If the projection vanishes, vZ lies along the second axis, so the second angle is
          // undefined and set to zero; the first is ±π/2 depending on the side.
          if (!T3DPoint.TryNorm(ref vX, 1e-6))
          {
            if (T3DPoint.VmV(vZ, T3DPoint.UnitY) < 0)
            {
              ang1 = Math.PI / 2.0;
            }
            else
            {
              ang1 = -Math.PI / 2.0;
            }
            ang2 = 0;
          }
          else
          {
            t1 = -Sgn(T3DPoint.VmV(vZ, T3DPoint.UnitY)) * (T3DPoint.VxV(vX, vZ)).Length;
            t2 = T3DPoint.VmV(vX, vZ);
            ang1 = ArcTan2(t1, t2);
            vN = T3DPoint.VxV(T3DPoint.UnitZ, vX);
            t1 = Sgn(T3DPoint.VmV(vN, T3DPoint.UnitY)) * vN.Length;
            t2 = T3DPoint.VmV(T3DPoint.UnitZ, vX);
            ang2 = ArcTan2(t1, t2);
          }
        }
        else
        {
          vX = ProjectVectorOnPlane(vZ, T3DPoint.UnitZ);
          // vZ parallel to Z: the tilt is 0 or π and the spin around Z is undefined, so it is
          // zero.
          if (!T3DPoint.TryNorm(ref vX, 1e-6))
          {
            if (T3DPoint.VmV(vZ, T3DPoint.UnitZ) < 0)
            {
              ang1 = Math.PI;
            }
            else
            {
              ang1 = 0;
            }
            ang2 = 0;
          }
          else
          {
            t1 = (T3DPoint.VxV(T3DPoint.UnitZ, vZ)).Length;
            t2 = T3DPoint.VmV(T3DPoint.UnitZ, vZ);
            ang1 = ArcTan2(t1, t2);
            vN = T3DPoint.VxV(-T3DPoint.UnitY, vX);
            t1 = Sgn(T3DPoint.VmV(vN, T3DPoint.UnitZ)) * vN.Length;
            t2 = T3DPoint.VmV(-T3DPoint.UnitY, vX);
            ang2 = ArcTan2(t1, t2);
          }
        }
      }
      else if (axis1 == 2)
      {
        if (axis2 == 1)
        {
          vX = ProjectVectorOnPlane(vZ, T3DPoint.UnitX);
          if (!T3DPoint.TryNorm(ref vX, 1e-6))
          {
            if (T3DPoint.VmV(vZ, T3DPoint.UnitX) > 0)
            {
              ang1 = Math.PI / 2.0;
            }
            else
            {
              ang1 = -Math.PI / 2.0;
            }
            ang2 = 0;
          }
          else
          {
            t1 = Sgn(T3DPoint.VmV(vZ, T3DPoint.UnitX)) * (T3DPoint.VxV(vZ, vX)).Length;
            t2 = T3DPoint.VmV(vZ, vX);
            ang1 = ArcTan2(t1, t2);
            vN = T3DPoint.VxV(T3DPoint.UnitZ, vX);
            t1 = Sgn(T3DPoint.VmV(vN, T3DPoint.UnitX)) * vN.Length;
            t2 = T3DPoint.VmV(T3DPoint.UnitZ, vX);
            ang2 = ArcTan2(t1, t2);
          }
        }
        else
        {
          vX = ProjectVectorOnPlane(vZ, T3DPoint.UnitZ);
          if (!T3DPoint.TryNorm(ref vX, 1e-6))
          {
            if (T3DPoint.VmV(vZ, T3DPoint.UnitZ) < 0)
            {
              ang1 = Math.PI;
            }
            else
            {
              ang1 = 0;
            }
            ang2 = 0;
          }
          else
          {
            t1 = (T3DPoint.VxV(T3DPoint.UnitZ, vZ)).Length;
            t2 = T3DPoint.VmV(T3DPoint.UnitZ, vZ);
            ang1 = ArcTan2(t1, t2);
            vN = T3DPoint.VxV(T3DPoint.UnitX, vX);
            t1 = Sgn(T3DPoint.VmV(vN, T3DPoint.UnitZ)) * vN.Length;
            t2 = T3DPoint.VmV(T3DPoint.UnitX, vX);
            ang2 = ArcTan2(t1, t2);
          }
        }
      }
      else
      {
        // Only axis1 values 1 and 2 are handled; anything else throws.
        throw new EVecMatrLibError("CalcVectorAngles: unavailable case");
      }
      return result;
    }//CalcVectorAngles

    /// <summary>
    ///  Computes the angle between two unit-vectors.
    /// </summary>
    /// <param name="v1">v1</param>
    /// <param name="v2">v2</param>
    /// <returns></returns>
    static public double CalcUnitVecsAngle(T3DPoint v1, T3DPoint v2)
    {
      double Inn = T3DPoint.VmV(v1, v2);
      // ArcTan2 of |v1×v2| and v1·v2 stays accurate near 0 and π, where acos loses precision; the
      // result lies in [0, π].
      return ArcTan2((T3DPoint.VxV(v1, v2)).Length, Inn);
    }//CalcUnitVecsAngle

    /// <summary>
    /// Calcs vas angle between two vectors
    /// </summary>
    /// <param name="v1"></param>
    /// <param name="v2"></param>
    /// <returns></returns>
    static public double CalcVecsAngle(T3DPoint v1, T3DPoint v2)
    {
      // Both inputs are normalised first, so any nonzero lengths give the same angle.
      return CalcUnitVecsAngle(v1.Norm(), v2.Norm());
    }//CalcVecsAngle

    /// <summary>
    /// Returns the length of the path along the arc of a circle
    /// </summary>
    /// <param name="P1">Start point of arc</param>
    /// <param name="P2">End point of arc</param>
    /// <param name="Pc">Center of arc</param>
    /// <param name="Nc">Normal of arc</param>
    /// <param name="Rc">Radius (if negative, then the orientation will negative)</param>
    /// <param name="IsCircle">If IsCircle = True, it is a circle and P1=P2</param>
    /// <returns></returns>
    static public double CalcArcLength(T3DPoint P1, T3DPoint P2, T3DPoint Pc, T3DPoint Nc, double Rc, bool IsCircle)
    {
      double result = 0.0;
      T3DPoint P12 = P2 - P1;
      double PInSt = T3DPoint.VmV(P12, Nc);
      if (Rc == 0.0)
      {
        // For a zero radius only the rise along Nc is counted, not the full chord.
        result = Abs(PInSt);
        return result;//вырожденная дуга
      }
      T3DPoint nc1 = VML.ProjectPointPlane(P1, Pc, Nc) - Pc;
      T3DPoint nc2 = VML.ProjectPointPlane(P2, Pc, Nc) - Pc;
      P12 = T3DPoint.VxV(nc1, nc2);
      double Inn = P12.Length;
      if (!IsZeroD(Inn, 1e-12))
        Inn = (Inn / STDef.Sqr(Rc)) * STDef.Sgn(T3DPoint.VmV(P12, Nc)) * STDef.Sgn(Rc);
      if (Inn > 1.0) Inn = 1.0;
      if (Inn < -1.0) Inn = -1.0;
      // Within 1e-4 of a zero sine on a circle, the sweep is taken as a full 2π; ArcTan2 would
      // otherwise give 0 or π.
      if (IsZeroD(Abs(Inn), 0.0001) & IsCircle)
      {
        result = Math.PI * 2.0;
      }
      else
      {
        double Outt = T3DPoint.VmV(nc1, nc2) / STDef.Sqr(Rc);
        if (Outt > 1.0) Outt = 1.0;
        if (Outt < -1.0) Outt = -1.0;
        result = STDef.ArcTan2(Inn, Outt);
        if (result < 0.0) result += Math.PI * 2.0;
      }
      // Helical length: the arc length |R|·θ and the rise along the normal are combined as legs of
      // a right triangle; for example R = 1, θ = π, rise 2 gives about 3.72.
      result = Sqrt(Sqr(Abs(Rc) * result) + Sqr(PInSt));
      return result;
    }//CalcArcLength
  }
}
