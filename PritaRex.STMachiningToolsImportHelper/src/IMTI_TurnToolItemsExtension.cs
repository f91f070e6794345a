/*
 * Exposes the optional parts of a turning tool (directions, overhang, tooling points, dimensions,
 * hand) by casting it with "as". Each accessor returns null when the tool lacks that interface.
 * Callers must therefore null-check every result before reading from it.
 */
using PritaRex.MachinigToolsImportTypes;
using PritaRex.STTypes;
namespace PritaRex.STMachiningToolsImportHelper
{
    public static class IMTI_TurnToolItemsExtension
    {
        public static IMTI_TurnToolDirections GetDirections(this IMTI_TurnToolItems tool) 
        {         
            return tool as IMTI_TurnToolDirections;
        }

        /// <summary>
        /// Unlike the axial GetOverhang, this returns the overhang interface itself, not a number.
        /// </summary>
        public static IMTI_TurnToolOverhang GetOverhang(this IMTI_TurnToolItems tool) 
        {         
            return tool as IMTI_TurnToolOverhang;
        }

        public static IMTI_TurnToolToolingPoints GetToolingPoints(this IMTI_TurnToolItems tool) 
        {         
            return tool as IMTI_TurnToolToolingPoints;
        }

        public static IMTI_TurnToolDimensions GetDimensions(this IMTI_TurnToolItems tool) 
        {         
            return tool as IMTI_TurnToolDimensions;
        }

        /// <summary>
        /// Returns the hand interface, or null for a tool that does not implement it.
        /// </summary>
        public static IMTI_TurnToolHand GetHandType(this IMTI_TurnToolItems tool) 
        {         
            return tool as IMTI_TurnToolHand;
        }
    }
}
