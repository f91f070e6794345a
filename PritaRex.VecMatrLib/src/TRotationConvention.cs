/*
 * Names the rotation conventions that can be chosen, as nineteen implicitly numbered enum members.
 */
using System.Runtime.InteropServices;
using PritaRex.STDefLib;
using static PritaRex.STDefLib.STDef;

namespace PritaRex.VecMatrLib
{
  /// <summary>
  /// Определяет вращение
  /// </summary>
  [ComVisible(true)]
  public enum TRotationConvention
  {
    /// <summary>
    /// Values run from 0 upward in declaration order, so inserting or reordering members changes
    /// any stored or COM-passed number.
    /// </summary>
    XYZ,
    XZY,
    YXZ,
    YZX,
    ZXY,
    ZYX,
    XYX,
    XZX,
    YXY,
    YZY,
    ZXZ,
    ZYZ,
    AxisAngle,
    AB,
    AC,
    BA,
    BC,
    QuaternionXYZW,
    NormalVector
  }
}
