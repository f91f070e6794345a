/*
 * Wraps a delay record whose delay length is slot 1 of the CLD array, returned as a double.
 */
using System;
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDDelayCommand : CLDCommand, ICLDDelayCommand
  {
    public CLDDelayCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    public double TimeSpan
    {
      get
      {
        return CLD[1];
      }
    }
  }
}
