using System;
using System.Runtime.InteropServices;
using static PritaRex.STDefLib.STDef;

namespace PritaRex.VecMatrLib
{
  /// <summary>
  /// Матрица преобразования системы координат: vX, vY, vZ - образы осей (столбцы поворота),
  /// vT - начало координат. A point p maps to vT + p.X*vX + p.Y*vY + p.Z*vZ.
  /// Unmanaged: GeWatch receives its raw bytes in the field order vX, vY, vZ, vT.
  /// </summary>
  [ComVisible(true)]
  [StructLayout(LayoutKind.Sequential)]
  public struct T3DMatrix
  {
    public T3DPoint vX;
    public T3DPoint vY;
    public T3DPoint vZ;
    public T3DPoint vT;

    public T3DMatrix(T3DPoint vT, T3DPoint vX, T3DPoint vY, T3DPoint vZ)
    {
      this.vX = vX;
      this.vY = vY;
      this.vZ = vZ;
      this.vT = vT;
    }

    /// <summary>
    /// Coordinate system at P whose Z axis is vZ: the shortest turn that takes the Z axis to vZ
    /// (a half turn about X when vZ points along -Z). A zero vZ gives the unit axes.
    /// </summary>
    public T3DMatrix(T3DPoint P, T3DPoint vZ)
    {
      T3DMatrix m = Unit;
      if (T3DPoint.TryNorm(ref vZ, 1e-12))
      {
        T3DPoint axis = T3DPoint.VxV(T3DPoint.UnitZ, vZ);
        double angle = ArcTan2(axis.Length, vZ.Z);
        if (T3DPoint.TryNorm(ref axis, 1e-12))
          m = FromAxisAngle(P, angle * axis);
        else if (vZ.Z < 0)
          m = MakeRotMatrix(Math.PI, 1, T3DPoint.Zero);
      }
      this.vX = m.vX;
      this.vY = m.vY;
      this.vZ = m.vZ;
      this.vT = P;
    }

    public static readonly T3DMatrix Unit = new T3DMatrix(T3DPoint.Zero, T3DPoint.UnitX, T3DPoint.UnitY, T3DPoint.UnitZ);

    private T3DPoint RotateVector(T3DPoint v)
    {
      return v.X * vX + v.Y * vY + v.Z * vZ;
    }

    /// <summary>
    /// a * b applies a first, then b.
    /// </summary>
    public static T3DMatrix operator *(T3DMatrix a, T3DMatrix b)
    {
      return new T3DMatrix(b.RotateVector(a.vT) + b.vT, b.RotateVector(a.vX), b.RotateVector(a.vY), b.RotateVector(a.vZ));
    }

    /// <summary>
    /// Makes the axes orthonormal again: vZ keeps its direction, vX stays in the plane of vZ and
    /// the old vX, vY completes the right-handed set.
    /// </summary>
    static public T3DMatrix Refine(T3DMatrix m)
    {
      T3DPoint z = T3DPoint.Norm(m.vZ);
      T3DPoint y = T3DPoint.Norm(T3DPoint.VxV(z, m.vX));
      T3DPoint x = T3DPoint.VxV(y, z);
      return new T3DMatrix(m.vT, x, y, z);
    }

    /// <summary>
    /// Right-handed rotation by Angle (radians) about the axis 1 = X, 2 = Y, 3 = Z that passes
    /// through Origin.
    /// </summary>
    static public T3DMatrix MakeRotMatrix(double Angle, int Axis, T3DPoint Origin)
    {
      double c = Math.Cos(Angle);
      double s = Math.Sin(Angle);
      T3DMatrix m;
      switch (Axis)
      {
        case 1:
          m = new T3DMatrix(T3DPoint.Zero, T3DPoint.UnitX, new T3DPoint(0, c, s), new T3DPoint(0, -s, c));
          break;
        case 2:
          m = new T3DMatrix(T3DPoint.Zero, new T3DPoint(c, 0, -s), T3DPoint.UnitY, new T3DPoint(s, 0, c));
          break;
        case 3:
          m = new T3DMatrix(T3DPoint.Zero, new T3DPoint(c, s, 0), new T3DPoint(-s, c, 0), T3DPoint.UnitZ);
          break;
        default:
          throw new EVecMatrLibError("MakeRotMatrix: unavailable axis");
      }
      m.vT = Origin - m.RotateVector(Origin);
      return m;
    }

    /// <summary>
    /// Coordinate system at P turned about the direction of Vec by the angle |Vec| (radians).
    /// </summary>
    static public T3DMatrix FromAxisAngle(T3DPoint P, T3DPoint Vec)
    {
      double angle = Vec.Length;
      T3DPoint k = Vec;
      if (!T3DPoint.TryNorm(ref k, 1e-15))
        return new T3DMatrix(P, T3DPoint.UnitX, T3DPoint.UnitY, T3DPoint.UnitZ);
      double c = Math.Cos(angle);
      double s = Math.Sin(angle);
      T3DPoint Rot(T3DPoint v) => c * v + s * T3DPoint.VxV(k, v) + ((1 - c) * T3DPoint.VmV(k, v)) * k;
      return new T3DMatrix(P, Rot(T3DPoint.UnitX), Rot(T3DPoint.UnitY), Rot(T3DPoint.UnitZ));
    }

    /// <summary>
    /// Origin, unit axis and angle in radians (0..pi) of the rotation; for no rotation the axis is Z.
    /// </summary>
    public void ToAxisAngle(out T3DPoint P, out T3DPoint Axis, out double Angle)
    {
      TQuaternion q = new TQuaternion(this);
      if (q.W < 0) q = new TQuaternion(-q.X, -q.Y, -q.Z, -q.W);
      Axis = new T3DPoint(q.X, q.Y, q.Z);
      Angle = 2 * ArcTan2(Axis.Length, q.W);
      if (!T3DPoint.TryNorm(ref Axis, 1e-15))
      {
        Axis = T3DPoint.UnitZ;
        Angle = 0;
      }
      P = vT;
    }
  }

  /// <summary>
  /// Кватернион поворота X, Y, Z, W (W - скалярная часть)
  /// </summary>
  [ComVisible(true)]
  [StructLayout(LayoutKind.Sequential)]
  public struct TQuaternion
  {
    public double X;
    public double Y;
    public double Z;
    public double W;

    public TQuaternion(double X, double Y, double Z, double W)
    {
      this.X = X;
      this.Y = Y;
      this.Z = Z;
      this.W = W;
    }

    /// <summary>
    /// Unit quaternion of the rotation part of m.
    /// </summary>
    public TQuaternion(T3DMatrix m)
    {
      double r00 = m.vX.X, r10 = m.vX.Y, r20 = m.vX.Z;
      double r01 = m.vY.X, r11 = m.vY.Y, r21 = m.vY.Z;
      double r02 = m.vZ.X, r12 = m.vZ.Y, r22 = m.vZ.Z;
      double tr = r00 + r11 + r22;
      double s;
      if (tr > 0)
      {
        s = Math.Sqrt(tr + 1) * 2;
        W = s / 4; X = (r21 - r12) / s; Y = (r02 - r20) / s; Z = (r10 - r01) / s;
      }
      else if (r00 > r11 && r00 > r22)
      {
        s = Math.Sqrt(1 + r00 - r11 - r22) * 2;
        W = (r21 - r12) / s; X = s / 4; Y = (r01 + r10) / s; Z = (r02 + r20) / s;
      }
      else if (r11 > r22)
      {
        s = Math.Sqrt(1 + r11 - r00 - r22) * 2;
        W = (r02 - r20) / s; X = (r01 + r10) / s; Y = s / 4; Z = (r12 + r21) / s;
      }
      else
      {
        s = Math.Sqrt(1 + r22 - r00 - r11) * 2;
        W = (r10 - r01) / s; X = (r02 + r20) / s; Y = (r12 + r21) / s; Z = s / 4;
      }
    }

    /// <summary>
    /// Rotation matrix of the quaternion (normalised first) with origin P; a zero quaternion
    /// gives the unit axes.
    /// </summary>
    public T3DMatrix ToMatrix(T3DPoint P)
    {
      double len = Math.Sqrt(X * X + Y * Y + Z * Z + W * W);
      if (len == 0.0) return new T3DMatrix(P, T3DPoint.UnitX, T3DPoint.UnitY, T3DPoint.UnitZ);
      double x = X / len, y = Y / len, z = Z / len, w = W / len;
      return new T3DMatrix(P,
        new T3DPoint(1 - 2 * (y * y + z * z), 2 * (x * y + z * w), 2 * (x * z - y * w)),
        new T3DPoint(2 * (x * y - z * w), 1 - 2 * (x * x + z * z), 2 * (y * z + x * w)),
        new T3DPoint(2 * (x * z + y * w), 2 * (y * z - x * w), 1 - 2 * (x * x + y * y)));
    }
  }
}
