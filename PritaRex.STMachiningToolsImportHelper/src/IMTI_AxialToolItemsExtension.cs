/*
 * Extension methods that reach optional capabilities of an IMTI_AxialToolItems by casting it with
 * "as" to narrower interfaces. Each setter does nothing when the tool does not implement the
 * matching interface. Each getter then returns the type default instead, for example 0 teeth or
 * 0.0 overhang.
 */
using PritaRex.MachinigToolsImportTypes;
using PritaRex.STTypes;
namespace PritaRex.STMachiningToolsImportHelper
{
    public static class IMTI_AxialToolItemsExtension
    {
        public static void SetTeethsCount(this IMTI_AxialToolItems tool, int count)
        {
            if (tool as IMTI_AxialToolItemWithTeeth != null)
            {
                (tool as IMTI_AxialToolItemWithTeeth).TeethCount = count;
            }
        }
        
        public static int GetTeethsCount(this IMTI_AxialToolItems tool) 
        {
            // A result of 0 does not tell an unsupported tool apart from one whose stored count is
            // 0.
            return (tool as IMTI_AxialToolItemWithTeeth)?.TeethCount ?? default;
        }

        public static void SetMaxPlungeAngle(this IMTI_AxialToolItems tool, double angle)
        {
            if (tool as IMTI_AxialToolItemWithMaxPlungeAngle != null)
            {
                (tool as IMTI_AxialToolItemWithMaxPlungeAngle).MaxPlungeAngle = angle;
            }
        }

        public static double GetMaxPlungeAngle(this IMTI_AxialToolItems tool) 
        {
            return (tool as IMTI_AxialToolItemWithMaxPlungeAngle)?.MaxPlungeAngle ?? default;
        }

        public static void SetOverhang(this IMTI_AxialToolItems tool, double value)
        {
            if (tool as IMTI_AxialToolOverhang != null)
            {
                (tool as IMTI_AxialToolOverhang).AxialOverhang = value;
            }
        }
        
        public static double GetOverhang(this IMTI_AxialToolItems tool) 
        {
            return (tool as IMTI_AxialToolOverhang)?.AxialOverhang ?? default;
        }      

        /// <summary>
        /// Returns null when the tool is not a steps adapter, so callers must check before use.
        /// </summary>
        public static IMTI_AxialToolStepsAdapter GetStepsAdapter(this IMTI_AxialToolItems tool) 
        {         
            return tool as IMTI_AxialToolStepsAdapter;
        }

        public static IMTI_AxialToolToolingPoints GetToolingPoints(this IMTI_AxialToolItems tool) 
        {         
            // Returns null unless the tool implements IMTI_AxialToolToolingPoints.
            return tool as IMTI_AxialToolToolingPoints;
        }
    }
}
