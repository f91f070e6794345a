/*
 * Copies planar curve spans out of an IMTI_PlanarCurveReader into TPlanarCurveSpan values and
 * compares two such lists. Each span is built from four indexed reads (EP, CP, R, span type). A
 * null reader yields a zeroed span or an empty list instead of an error.
 */
using System;
using System.Collections.Generic;
using PritaRex.MachinigToolsImportTypes;

namespace PritaRex.STMachiningToolsImportHelper
{
    public static class TPlanarCurveReader
    {
        public static TPlanarCurveSpan GetCurveStruct(IMTI_PlanarCurveReader tool, int index)
        {
            TPlanarCurveSpan cs = new TPlanarCurveSpan();
            if (tool != null)
            {
                // The index is not range-checked here and goes straight to the reader.
                cs.EP = tool.get_EP(index);
                cs.CP = tool.get_CP(index);
                cs.R = tool.get_R(index);
                cs.SpanType = tool.get_CurveSpanType(index);
            }
            return cs;
        }

        public static List<TPlanarCurveSpan> 
        GetCurvesList(IMTI_PlanarCurveReader tool)
        {
            List<TPlanarCurveSpan> pcsList = new List<TPlanarCurveSpan>();
            if (tool != null)
            {
                // tool.Count is read again on each pass of the loop.
                for (int i = 0; i < tool.Count; i++)
                {
                    TPlanarCurveSpan cs = new TPlanarCurveSpan();
                    cs.EP = tool.get_EP(i);
                    cs.CP = tool.get_CP(i);
                    cs.R = tool.get_R(i);
                    cs.SpanType = tool.get_CurveSpanType(i);
                    pcsList.Add(cs);
                }
            }
            return pcsList;
        }

        /// <summary>
        /// Returns false for null or empty lists or differing counts. Otherwise each span of the
        /// first list must match some span of the second, with order ignored. Matches are not used
        /// up, so [A, A] against [A, B] gives true, since both A spans find the same A.
        /// </summary>
        public static bool 
        comparePlanarCurves( List<TPlanarCurveSpan> pcsList1, List<TPlanarCurveSpan> pcsList2)
        {      
            if (pcsList1 == null || pcsList2 == null || pcsList1.Count == 0 || pcsList2.Count == 0 || pcsList1.Count != pcsList2.Count)
            {
                return false;
            }
            foreach (TPlanarCurveSpan ppc1 in pcsList1)
            {
                bool findElement = false;
                foreach (TPlanarCurveSpan ppc2 in pcsList2)
                {
                    // R uses exact double equality, while the points rely on TST2DPoint.Equals.
                    if (ppc1.CP.Equals(ppc2.CP) && ppc1.EP.Equals(ppc2.EP) && ppc1.R == ppc2.R && ppc1.SpanType == ppc2.SpanType)
                    {
                        findElement = true;
                    }
                }
                if (!findElement)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
