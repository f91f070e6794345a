/*
 * Plain value holding the four fields TPlanarCurveReader reads for one span index; a new instance
 * starts with all of them at their defaults.
 */
using PritaRex.STTypes;
using PritaRex.MachinigToolsImportTypes;

namespace PritaRex.STMachiningToolsImportHelper
{
    public struct TPlanarCurveSpan
    {
        public double                                   R;
        public PritaRex.STTypes.TST2DPoint       EP;
        public PritaRex.STTypes.TST2DPoint       CP;
        public TMTI_CurveSpanType                       SpanType;
    }
}
