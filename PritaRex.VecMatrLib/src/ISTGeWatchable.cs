using System.Runtime.InteropServices;

namespace PritaRex.VecMatrLib
{
  /// <summary>
  /// SaveToWatch with ISTGeWatch 
  /// </summary>
  [ComVisible(true)]
  public interface ISTGeWatchable
  {
    /// <summary>
    /// Выдает координаты в GeWatch
    /// </summary>
    /// <param name="gw">ISTGeWatch</param>
    void SaveToWatch(ISTGeWatch gw);
  }
}
