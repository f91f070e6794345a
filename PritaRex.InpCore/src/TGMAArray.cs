/*
 * Keeps an ordered list of axis IDs with double values in a growable array. Axes are added first,
 * and their values are then set by the indices that AddMultiAxis returns.
 */
using System;

using PritaRex.STInpCLDataInterface;

namespace PritaRex.InpCore
{
  public class TGMAArray : IInpCLDMultiAxesArray
  {
    //=========================================
    private struct TAxisValue
    {
      public string ID;
      public double Value;
    };
    //------------------------------------------
    private TAxisValue[]          fAxes;
    /// <summary>
    /// Holds the number of axes in use; fAxes may hold more slots.
    /// </summary>
    private int                   fCount;
    //=========================================
    public TGMAArray()
    {
      fAxes = null;
      fCount = 0;
    }
    public int AxesCount { get => fCount;}
    public string GetAxisID(int Index)
    {
      if (Index >= 0 && Index < fCount)
        return fAxes[Index].ID.ToString();
      return "";
    }
    public double GetAxisValue(int Index)
    {
      if (Index >= 0 && Index < fCount)
        return fAxes[Index].Value;
      return 0.0;
    }
    //=========================================
    public int AddMultiAxis(string AxisID)
    {
      // Capacity starts at 10 and doubles when full, so the eleventh axis grows it to 20 and gets
      // index 10 with value 0.
      if (fAxes == null)
        fAxes = new TAxisValue[10];
      else
        if (fCount + 1 > fAxes.Length)
        {
          TAxisValue[] fNewAxes = new TAxisValue[fAxes.Length * 2];
          for (int i = 0; i < fAxes.Length; i++)
            fNewAxes[i] = fAxes[i];
          fAxes = fNewAxes;
        }
      fAxes[fCount].ID = AxisID;
      fAxes[fCount].Value = 0.0;
      fCount++;
      return fCount - 1;
    }
    public void BeginFillMultiAxesValues()
    {
    }
    /// <summary>
    /// Drops all axes and starts again with capacity 10; the other Begin and End calls do nothing.
    /// </summary>
    public void BeginInitMultiAxes()
    {
      fAxes = new TAxisValue[10];
      fCount = 0;
    }
    public void EndFillMultiAxesValues()
    {
    }
    public void EndInitMultiAxes()
    {
    }
    /// <summary>
    /// Indices outside 0..count-1 are ignored, just as the getters return empty or 0.0 for them.
    /// </summary>
    public void SetMultiAxisValue(int AxisIndex, double AxisValue)
    {
      if (AxisIndex >= 0 && AxisIndex < fCount)
        fAxes[AxisIndex].Value = AxisValue;
    }
  }
}
