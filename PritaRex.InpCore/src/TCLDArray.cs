/*
 * Collects a CLD array's values and names, which are pushed in through the receiver interfaces;
 * both arrays are one-based, with slot 0 left unused.
 */
using System;
using PritaRex.SCPostprocessor;
using PritaRex.STInpCLDataInterface;

namespace PritaRex.InpCore
{
public class TCLDArray : CLDArray
            , IInpCLDFloatArrayReceiver
            , IInpCLDArrayNamesReceiver
{
  public TCLDArray()
  {
  }


  public void SetInitNamesProc(InitNamesProc proc)
  {
    fInitNamesProc = proc;
  }

  public void SetCount(int ACount)
  {
    // SetCount(3) allocates four slots, so SetValue(0, x) writes Values[1] and SetValue(3, x) is
    // ignored because 4 < 4 fails. A zero or negative count clears the array.
    if (ACount > 0)
      Values = new InpNumber[ACount + 1];
    else
      Values = null;
  }

  public void SetValue(int Index, double Value)
  {
    if (Values != null && Index >= 0 && Index + 1 < Values.Length)
        Values[Index + 1] = (InpNumber)Value;
  }

  void IInpCLDArrayNamesReceiver.SetCount(int ACount)
  { if (ACount > 0)
      Names = new string[ACount + 1];
    else
      Names = null;
  }

  void IInpCLDArrayNamesReceiver.SetName(int Index, string Name)
  { if (Names != null && Index >= 0 && Index + 1 < Names.Length)
      Names[Index + 1] = Name;
  }

    public InpNumber[] ToArray()
    {
        // The clone includes the unused slot 0.
        if (Values != null)
          return (InpNumber[])Values.Clone();
        return null;
    }

    public void Clear()
    {
      Values = null;
      Names = null;
    }
}
}
