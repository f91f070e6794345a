using System;
using System.Runtime.InteropServices;

namespace PritaRex.VecMatrLib
{
  /// <summary>
  /// Точка (вектор) на плоскости
  /// </summary>
  [ComVisible(true)]
  [StructLayout(LayoutKind.Sequential)]
  public struct T2DPoint
  {
    public double X;
    public double Y;

    public T2DPoint(double X, double Y)
    {
      this.X = X;
      this.Y = Y;
    }
  }

  /// <summary>
  /// Точка (вектор) в пространстве. Unmanaged: GeWatch receives its raw 24 bytes X, Y, Z.
  /// </summary>
  [ComVisible(true)]
  [StructLayout(LayoutKind.Sequential)]
  public struct T3DPoint
  {
    public double X;
    public double Y;
    public double Z;

    public T3DPoint(double X, double Y, double Z)
    {
      this.X = X;
      this.Y = Y;
      this.Z = Z;
    }

    public static readonly T3DPoint Zero = new T3DPoint(0, 0, 0);
    public static readonly T3DPoint UnitX = new T3DPoint(1, 0, 0);
    public static readonly T3DPoint UnitY = new T3DPoint(0, 1, 0);
    public static readonly T3DPoint UnitZ = new T3DPoint(0, 0, 1);

    public double Length
    {
      get { return Math.Sqrt(X * X + Y * Y + Z * Z); }
    }

    public static T3DPoint operator +(T3DPoint a, T3DPoint b)
    {
      return new T3DPoint(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
    }

    public static T3DPoint operator -(T3DPoint a, T3DPoint b)
    {
      return new T3DPoint(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
    }

    public static T3DPoint operator -(T3DPoint a)
    {
      return new T3DPoint(-a.X, -a.Y, -a.Z);
    }

    public static T3DPoint operator *(double k, T3DPoint a)
    {
      return new T3DPoint(k * a.X, k * a.Y, k * a.Z);
    }

    static public double Distance(T3DPoint a, T3DPoint b)
    {
      return (b - a).Length;
    }

    /// <summary>
    /// Векторное произведение a × b
    /// </summary>
    static public T3DPoint VxV(T3DPoint a, T3DPoint b)
    {
      return new T3DPoint(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
    }

    /// <summary>
    /// Скалярное произведение a · b
    /// </summary>
    static public double VmV(T3DPoint a, T3DPoint b)
    {
      return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
    }

    /// <summary>
    /// Normalises v in place; a vector shorter than Eps is left as it is and false is returned.
    /// </summary>
    static public bool TryNorm(ref T3DPoint v, double Eps)
    {
      double len = v.Length;
      if (len < Eps) return false;
      v = (1.0 / len) * v;
      return true;
    }

    /// <summary>
    /// Unit vector of the same direction; the zero vector stays zero.
    /// </summary>
    public T3DPoint Norm()
    {
      return Norm(this);
    }

    static public T3DPoint Norm(T3DPoint v)
    {
      double len = v.Length;
      if (len == 0.0) return v;
      return (1.0 / len) * v;
    }
  }

  /// <summary>
  /// Точка и направление (5 координат)
  /// </summary>
  [ComVisible(true)]
  [StructLayout(LayoutKind.Sequential)]
  public struct T5DPoint
  {
    public T3DPoint P;
    public T3DPoint N;

    public T5DPoint(T3DPoint P, T3DPoint N)
    {
      this.P = P;
      this.N = N;
    }
  }

  /// <summary>
  /// Отрезок
  /// </summary>
  [ComVisible(true)]
  public struct T3DCut
  {
    /// <summary>
    /// Point at parameter t (0..1) of the segment p1-p2.
    /// </summary>
    static public T3DPoint GetPoint(T3DPoint p1, T3DPoint p2, double t)
    {
      return p1 + t * (p2 - p1);
    }
  }
}
