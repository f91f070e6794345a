/*
 * Library exception; MakeRotMatrix throws it when the axis number is not 1, 2 or 3.
 */
using System;
using System.Runtime.InteropServices;

namespace PritaRex.VecMatrLib
{
  /// <summary>
  /// Ошибка библиотеки VecMatrLib
  /// </summary>
  [ComVisible(true)]
  public class EVecMatrLibError : Exception
  {
    public EVecMatrLibError(string message) : base(message)
    {
    }
  }
}
