/*
 * Host entry object: it hands out a new TInterpreter on each request and, on release, forces a
 * collection that waits for finalizers.
 */
using System;
using FentaDor;

namespace sample_geom_5x
{
    public class Interpreter : MarshalByRefObject
    {
        public FentaDor.INCT_Interpreter NCT_GetInterface()
        {
            return new TInterpreter();
        }
        public void NCT_FreeMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
