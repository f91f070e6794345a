using System.Runtime.InteropServices;

namespace PritaRex.VecMatrLib
{
  /// <summary>
  /// Поворот: углы A, B, C (и D) в порядке соглашения TComplexRotationConvention
  /// </summary>
  [ComVisible(true)]
  [StructLayout(LayoutKind.Sequential)]
  public struct TRotation
  {
    public double A;
    public double B;
    public double C;
    public double D;

    public TRotation(double A, double B, double C, double D)
    {
      this.A = A;
      this.B = B;
      this.C = C;
      this.D = D;
    }
  }

  /// <summary>
  /// Положение: точка P и поворот N
  /// </summary>
  [ComVisible(true)]
  [StructLayout(LayoutKind.Sequential)]
  public struct TLocation
  {
    public T3DPoint P;
    public TRotation N;

    public TLocation(double X, double Y, double Z, double A, double B, double C, double D)
    {
      P = new T3DPoint(X, Y, Z);
      N = new TRotation(A, B, C, D);
    }

    public TLocation(T3DPoint P, TRotation N)
    {
      this.P = P;
      this.N = N;
    }
  }

  /// <summary>
  /// Соглашение о поворотах: порядок осей, единицы углов и подвижные или неподвижные оси
  /// </summary>
  [ComVisible(true)]
  public struct TComplexRotationConvention
  {
    public TRotationConvention Convention;
    public bool AnglesInDegrees;
    public bool MovableAxes;
  }
}
