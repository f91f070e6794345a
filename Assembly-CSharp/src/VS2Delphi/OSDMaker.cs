/*
 * Wraps a native library, loaded at runtime as "OSDMaker.dll", whose exports are bound to managed
 * delegates. ConnectDLL loads the library, builds the wrapper and calls Initialize. Callers then
 * use Load, ConvertTo, MergeOSDFiles and the other calls, and finish with DisconnectDLL, which
 * calls Finalize and frees the library. Every wrapper checks its delegate for null first and
 * reports failure, or -1 for progress, instead of calling a missing export.
 */
using System;
using System.Runtime.InteropServices;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.NativeConnectors;
// ReSharper disable InconsistentNaming

namespace VS2Delphi
{
    internal class OSDMaker
    {
        /// <summary>
        /// This is the module handle returned by LoadLibrary. DisconnectDLL frees it but leaves the
        /// field set.
        /// </summary>
        public IntPtr DllHandle;

        // https://stackoverflow.com/questions/4195841/invoke-dll-loaded-at-runtime-using-pinvoke

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public delegate void TInitializeFunc(int VisTolerancePercent);

        /// <summary>
        /// Only TInitializeFunc carries an explicit StdCall and Unicode attribute. These later
        /// delegates have none, so they use the marshaller's default convention, and their bool
        /// parameters are marshalled as 4-byte Win32 BOOL values.
        /// </summary>
        public delegate void TClearFunc();

        public delegate int TLoadFunc([MarshalAs(UnmanagedType.LPWStr)] string FileName);

        public delegate int TConvertToFunc(
            [MarshalAs(UnmanagedType.LPWStr)] string FileName,
            bool UseSimplifiedModel);

        public delegate int TConvertToExplorerFunc(
            [MarshalAs(UnmanagedType.LPWStr)] string DirName,
            [MarshalAs(UnmanagedType.LPWStr)] string ModelID,
            bool UseSimplifiedModel);

        public delegate void TFinalizeFunc();
        
        public delegate int TMergeOSDFilesFunc(
            [MarshalAs(UnmanagedType.LPWStr)] string JSONParam);
        
        public delegate double TGetProgressFunc();

        /// <summary>
        /// Each field is bound once in the constructor and may be null when the export is not
        /// found.
        /// </summary>
        private readonly TInitializeFunc fInitializeFunc;
        private readonly TClearFunc fClearFunc;
        private readonly TLoadFunc fLoadFunc;
        private readonly TConvertToFunc fConvertToFunc;
        private readonly TConvertToExplorerFunc fConvertToExplorerFunc;
        private readonly TFinalizeFunc fFinalizeFunc;
        private readonly TMergeOSDFilesFunc fMergeOSDFilesFunc;
        private readonly TGetProgressFunc fGetProgressFunc;

        /// <summary>
        /// The native Initialize returns nothing, so true here only means the export was present
        /// and called.
        /// </summary>
        public bool InitializeDLL(int VisTolerancePercent = 40)
        {
            bool Result = false;
            if (fInitializeFunc != null)
            {
                fInitializeFunc(VisTolerancePercent);
                Result = true;
            }

            return Result;
        }

        public bool Clear()
        {
            bool Result = false;
            if (fClearFunc != null)
            {
                fClearFunc();
                Result = true;
            }

            return Result;
        }

        public bool Load(string FileName)
        {
            // The native functions return an int that is treated as a flag: any nonzero value
            // means success.
            return (fLoadFunc != null) && (fLoadFunc(FileName) != 0);
        }

        public bool ConvertTo(string FileName, bool UseSimplifiedModel = false)
        {
            return (fConvertToFunc != null) && (fConvertToFunc(FileName, UseSimplifiedModel) != 0);
        }

        public bool ConvertToExplorer(
            string DirName, string ModelID = "", bool UseSimplifiedModel = false)
        {
            return (fConvertToExplorerFunc != null)
                   && (fConvertToExplorerFunc(DirName, ModelID, UseSimplifiedModel) != 0);
        }

        public bool FinalizeDLL()
        {
            if (fFinalizeFunc != null)
            {
                fFinalizeFunc();
                return true;
            }

            return false;
        }

        public bool MergeOSDFiles(string JSONParam)
        {
            return (fMergeOSDFilesFunc != null) && fMergeOSDFilesFunc(JSONParam)!=0;
        }

        /// <summary>
        /// A result of -1 means the export is unavailable, so callers can tell it apart from a
        /// progress value the library reports.
        /// </summary>
        public double GetProgress()
        {
            if (fGetProgressFunc != null)
                return fGetProgressFunc();
            return -1;
        }

        /// <summary>
        /// On success ResObj is connected and initialised. If the library cannot be loaded, ResObj
        /// stays null. If Initialize is missing, the library is finalised and freed again, and
        /// ResObj is reset to null.
        /// </summary>
        public static bool ConnectDLL(out OSDMaker ResObj, int VisTolerancePercent = 40)
        {
            bool Result = false;
            ResObj = null;
            IntPtr Handle = AbstractNativeConnector.LoadLibrary("OSDMaker.dll");
            if (Handle != IntPtr.Zero)
            {
                ResObj = new OSDMaker(Handle);
                if (ResObj.InitializeDLL(VisTolerancePercent))
                    Result = true;
                else
                {
                    DisconnectDLL(ResObj);
                    ResObj = null;
                }
            }

            return Result;
        }

        /// <summary>
        /// Finalize is called before FreeLibrary, because the delegates point into the module that
        /// FreeLibrary releases. A null argument does nothing.
        /// </summary>
        public static void DisconnectDLL(OSDMaker Obj)
        {
            if (Obj != null)
            {
                Obj.FinalizeDLL();
                AbstractNativeConnector.FreeLibrary(Obj.DllHandle);
            }
        }

        /// <summary>
        /// Each delegate is bound by export name on the given handle. The export names must match
        /// the native library exactly.
        /// </summary>
        public OSDMaker(IntPtr Handle)
        {
            DllHandle = Handle;
            fInitializeFunc = AbstractNativeConnector.GetFuncDelegate<TInitializeFunc>(DllHandle, "Initialize");
            fClearFunc = AbstractNativeConnector.GetFuncDelegate<TClearFunc>(DllHandle, "Clear");
            fLoadFunc = AbstractNativeConnector.GetFuncDelegate<TLoadFunc>(DllHandle, "Load");
            fConvertToFunc = AbstractNativeConnector.GetFuncDelegate<TConvertToFunc>(DllHandle, "ConvertTo");
            fConvertToExplorerFunc = AbstractNativeConnector.GetFuncDelegate<TConvertToExplorerFunc>(
                DllHandle, "ConvertToExplorer");
            fFinalizeFunc = AbstractNativeConnector.GetFuncDelegate<TFinalizeFunc>(DllHandle, "Finalize");
            fMergeOSDFilesFunc = AbstractNativeConnector.GetFuncDelegate<TMergeOSDFilesFunc>(DllHandle, "MergeOSDFiles");
            fGetProgressFunc = AbstractNativeConnector.GetFuncDelegate<TGetProgressFunc>(DllHandle, "GetProgress");
        }
    }
}
