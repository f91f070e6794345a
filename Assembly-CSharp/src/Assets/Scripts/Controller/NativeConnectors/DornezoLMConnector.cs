/*
 * Reads the server URL from a native library found in the same folder as the configured
 * executable. If that library cannot be loaded, or its exported function fails or returns a
 * non-zero code, the default URL from PublicConstants is returned. After a successful load the
 * library is freed in the finally block on both the success and error paths.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace Assets.Scripts.Controller.NativeConnectors
{
    public class DornezoLMConnector
    {
        /// <summary>
        /// StdCall with a BSTR out parameter, so the native side allocates the string and the
        /// marshaler turns it into a managed string after the call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int GetServerURLWideStrFunc([MarshalAs(UnmanagedType.BStr)] out string res);

        public static string GetServerURL()
        {
            var serverURL = PublicConstants.DORNEZO_SERVER_DEFAULT_URL;
            // The DLL path is built from the directory of the executable path in the settings, so
            // it only works when that setting points at an existing install folder.
            var handleLM = AbstractNativeConnector.LoadLibrary(Path.GetDirectoryName(SettingsContext.Instance.Settings.TelbeRaExeFilePath) + "\\DornezoLM.dll");
            if (handleLM == IntPtr.Zero)
            {
                MLogger.Error("Cannot get server URL from DornezoLM.dll! DornezoLM.dll is not found. Use default: " + serverURL);
                return serverURL;
            }
            try
            {
                var answerCode = AbstractNativeConnector.GetFuncDelegate<GetServerURLWideStrFunc>(handleLM, "GetServerURLWideStr").Invoke(out var res);
                // Only a zero return code replaces the default; any other code keeps
                // PublicConstants.DORNEZO_SERVER_DEFAULT_URL.
                if (answerCode == 0)
                {
                    serverURL = res;
                    MLogger.Log("Get server URL from DornezoLM.dll: " + serverURL, LogLevels.Info, true);
                }
                else
                    MLogger.Error("Cannot get server URL from DornezoLM.dll! GetServerURL answer code: " + answerCode + ". Use default: " + serverURL);
            }
            catch (Exception ex)
            {
                // The Win32 last error is read here, so it may reflect a failed function lookup
                // rather than the exception itself.
                var errorCode = AbstractNativeConnector.GetLastError();
                MLogger.Error($"DornezoLM: GetServerURL errorCode: {errorCode}. Exception: {ex.Message}");
            }
            finally
            {
                AbstractNativeConnector.FreeLibrary(handleLM);
            }

            return serverURL;
        }
    }
}
