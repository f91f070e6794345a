/*
 * Lets a custom axial shape tool be read as planar curve spans by casting it to
 * IMTI_PlanarCurveReader and handing it to TPlanarCurveReader.
 */
using System.Collections.Generic;
using PritaRex.STTypes;
using PritaRex.MachinigToolsImportTypes;

namespace PritaRex.STMachiningToolsImportHelper
{
    public static class IMTI_CustomAxialShapeToolExtension
    {
        public static TPlanarCurveSpan GetPlanarCurveSpan(this IMTI_CustomAxialShapeTool tool, int index) 
        {      
            // If the cast fails, the reader gets null and returns a default span with every field
            // zeroed.
            return TPlanarCurveReader.GetCurveStruct(tool as IMTI_PlanarCurveReader, index);
        }
        
        public static List<TPlanarCurveSpan> GetPlanarCurvesSpanList(this IMTI_CustomAxialShapeTool tool) 
        {         
            // Gives an empty list rather than null when the tool is not a curve reader.
            return TPlanarCurveReader.GetCurvesList(tool as IMTI_PlanarCurveReader);
        }

        public static int GetPlanarCurvesCount(this IMTI_CustomAxialShapeTool tool) 
        {         
            // Returns 0 for a tool without the reader interface, matching the empty list above.
            return (tool as IMTI_PlanarCurveReader)?.Count ?? 0;
        }
    }
}
