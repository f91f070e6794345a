/*
 * Extension get/set pairs for common tool attributes, each reached by casting the
 * IMTI_MachiningToolsItem to a capability interface with "as". If the cast fails, getters fall
 * back: string getters return null, numeric and enum getters return the type default, and setters
 * leave the tool untouched. A caller therefore cannot tell from a returned default whether the
 * attribute is unsupported or really holds that value. The tool and magazine numbers share one
 * interface, so a tool supports both or neither.
 */
using PritaRex.MachinigToolsImportTypes;
using PritaRex.STTypes;

namespace PritaRex.STMachiningToolsImportHelper
{
    public static class IMTI_MachiningToolsItemExtension
    {
        public static string GetName(this IMTI_MachiningToolsItem tool) 
        {
            // Null means either no name interface or a null stored name.
            return (tool as IMTI_MachiningToolsItemWithName)?.Name;
        }
      
        public static void SetName(this IMTI_MachiningToolsItem tool, string name )
        {
            // A null name is ignored, so the existing name stays; passing null cannot clear it.
            if (name != null)
            {
                if (tool as IMTI_MachiningToolsItemWithName != null)
                {
                    (tool as IMTI_MachiningToolsItemWithName).Name = name;
                }
            }
        }

        public static TMTI_LinearUnits GetUnits(this IMTI_MachiningToolsItem tool) 
        {
            // Without the units interface this is the enum's zero value, not a value read from the
            // tool.
            return (tool as IMTI_MachiningToolItemWithUnits)?.Units ?? default;
        }

        public static void SetUnits(this IMTI_MachiningToolsItem tool, TMTI_LinearUnits units)
        {
            if (tool as IMTI_MachiningToolItemWithUnits != null)
            {
                (tool as IMTI_MachiningToolItemWithUnits).Units = units;
            }
        }

        public static string GetIdentifier(this IMTI_MachiningToolsItem tool) 
        {
            return (tool as IMTI_MachiningToolItemWithIdentifier)?.ItemID;
        }
   
        public static void SetIdentifier(this IMTI_MachiningToolsItem tool, string id)
        {
            // As with SetName, a null id leaves the current ItemID in place.
            if (id != null)
            {
                if (tool as IMTI_MachiningToolItemWithIdentifier != null)
                {
                    (tool as IMTI_MachiningToolItemWithIdentifier).ItemID = id;
                }
            }
        }

        public static double GetDurability(this IMTI_MachiningToolsItem tool) 
        {
            // Returns 0.0 when durability is not supported.
            return (tool as IMTI_MachiningToolItemWithDurability)?.Durability ?? default;
        }
   
        public static void SetDurability(this IMTI_MachiningToolsItem tool, double value)
        {
            if (tool as IMTI_MachiningToolItemWithDurability != null)
            {
                (tool as IMTI_MachiningToolItemWithDurability).Durability = value;
            }
        }

        public static int GetToolNumber(this IMTI_MachiningToolsItem tool) 
        {
            // Returns 0 when the tool has no numbers interface.
            return (tool as IMTI_MachiningToolsItemWithNumbers)?.ToolNumber ?? default;
        }

        public static void SetToolNumber(this IMTI_MachiningToolsItem tool, int number)
        {
            if (tool as IMTI_MachiningToolsItemWithNumbers != null)
            {
                (tool as IMTI_MachiningToolsItemWithNumbers).ToolNumber = number;
            }
        }

        public static int GetMagazineNumber(this IMTI_MachiningToolsItem tool) 
        {
            // Comes from the same interface as the tool number.
            return (tool as IMTI_MachiningToolsItemWithNumbers)?.MagazineNumber ?? default;
        }
   
        public static void SetMagazineNumber(this IMTI_MachiningToolsItem tool, int number)
        {
            if (tool as IMTI_MachiningToolsItemWithNumbers != null)
            {
                (tool as IMTI_MachiningToolsItemWithNumbers).MagazineNumber = number;
            }
        }

        public static string GetCADModelAdapterPath(this IMTI_MachiningToolsItem tool) 
        {
            return (tool as IMTI_MachiningToolCADModelAdapter)?.CADModelFileName;
        }
   
        public static void SetCADModelAdapterPath(this IMTI_MachiningToolsItem tool, string path)
        {
            // A null path is skipped, so CADModelFileName keeps its previous value.
            if (path != null)
            {
                if (tool as IMTI_MachiningToolCADModelAdapter != null)
                {
                    (tool as IMTI_MachiningToolCADModelAdapter).CADModelFileName = path;
                }
            }
        }

        /// <summary>
        /// Returns null unless the tool itself implements the cutting conditions interface.
        /// </summary>
        public static IMTI_MachiningToolCuttingConditions GetCuttingConditions(this IMTI_MachiningToolsItem tool) 
        {         
            return tool as IMTI_MachiningToolCuttingConditions;
        }
    }
}
