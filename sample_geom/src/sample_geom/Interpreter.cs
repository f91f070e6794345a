/*
 * Hands the host a new TInterpreter on each request, and forces a full garbage collection that
 * waits for finalizers.
 */
using System;
using FentaDor;

namespace sample_geom
{
  public class Interpreter : MarshalByRefObject
  {
    public INCT_Interpreter NCT_GetInterface()
    {
      return new TInterpreter();
    }

    public void NCT_FreeMemory()
    {
      System.GC.Collect();
      System.GC.WaitForPendingFinalizers();
    }
  }
}
