/*
 * Entry point that loads the import library and hands back its interface, kept in static fields
 * that every caller shares.
 */
using System;
using PritaRex.MachinigToolsImportTypes;

namespace PritaRex.STMachiningToolsImportHelper
{
    public static partial class MTIMachiningToolsImportHelper
    {
        static IntPtr fNativeHandle;            //  handle to instance of interface
        static IMTI_MachiningToolsImportLibrary fNativeLib; //  interface 

        public static string DllName = "MachinigToolsImport.dll";   

        public static IMTI_MachiningToolsImportLibrary 
        CreateImporter(string pathToMachinigToolsImportDll)
        {
            // Whatever LoadNativeLib leaves in the static fNativeLib is returned, so repeated
            // calls share that one field.
            LoadNativeLib(pathToMachinigToolsImportDll);
            return fNativeLib;
        }
    }
}
