using System;
using System.Globalization;

namespace PritaRex.STDefLib
{
  /// <summary>
  /// Общие функции: сравнение вещественных чисел с допуском, простая математика и работа со строками.
  /// Used by VecMatrLib, SCPostprocessor, InpCore and GeWatchDNClient.
  /// </summary>
  public static class STDef
  {
    /// <summary>
    /// Tolerance of IsLtD and IsGtD.
    /// </summary>
    private const double DefEps = 1e-10;

    static public bool IsZeroD(double Value, double Eps)
    {
      return Math.Abs(Value) <= Eps;
    }

    /// <summary>
    /// True when A is less than B by more than the tolerance.
    /// </summary>
    static public bool IsLtD(double A, double B)
    {
      return A < B - DefEps;
    }

    /// <summary>
    /// True when A is greater than B by more than the tolerance.
    /// </summary>
    static public bool IsGtD(double A, double B)
    {
      return A > B + DefEps;
    }

    static public double Sqr(double X) { return X * X; }

    static public double Sqrt(double X) { return Math.Sqrt(X); }

    static public double Abs(double X) { return Math.Abs(X); }

    static public int Abs(int X) { return Math.Abs(X); }

    /// <summary>
    /// -1, 0 or 1.
    /// </summary>
    static public int Sgn(double X) { return Math.Sign(X); }

    static public double ArcTan2(double Y, double X) { return Math.Atan2(Y, X); }

    /// <summary>
    /// Rounds to the nearest integer; halves go to the even neighbour.
    /// </summary>
    static public int Round(double X) { return (int)Math.Round(X); }

    /// <summary>
    /// 0-based position of SubStr in S at or after Start; -1 when not found.
    /// </summary>
    static public int Pos(string SubStr, string S, int Start = 0)
    {
      if (SubStr == null || S == null || Start < 0 || Start > S.Length) return -1;
      return S.IndexOf(SubStr, Start, StringComparison.Ordinal);
    }

    /// <summary>
    /// Clamps instead of throwing: a negative start becomes 0 and an overlong count is cut to
    /// fit, so Copy("abc", 1, 9) gives "bc"; an out-of-range start gives "" and null input gives null.
    /// </summary>
    static public string Copy(string S, int Start, int Count)
    {
      if (S == null) return null;
      if (Start < 0) Start = 0;
      if (Start + Count > S.Length) Count = S.Length - Start;
      if (Start >= S.Length || Count < 1) return "";
      return S.Substring(Start, Count);
    }

    /// <summary>
    /// Case-insensitive comparison.
    /// </summary>
    static public bool SameText(this string S1, string S2)
    {
      return string.Equals(S1, S2, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Reads a number written with either '.' or ',' as the decimal separator.
    /// </summary>
    static public bool STTryStrToFloat(this string S, out double Value)
    {
      Value = 0;
      if (S == null) return false;
      return double.TryParse(S.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out Value);
    }

    /// <summary>
    /// Writes a number with '.' as the decimal separator; STTryStrToFloat reads it back.
    /// </summary>
    static public string STFloatToStr(this double Value)
    {
      return Value.ToString("R", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Value is changed only when S holds an integer.
    /// </summary>
    static public bool TryStrToInt(this string S, ref int Value)
    {
      if (S == null || !int.TryParse(S.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int res)) return false;
      Value = res;
      return true;
    }
  }
}
