/*
 * Works out which licensed features are enabled and hands the result to a callback instead of
 * returning it. Inside the office network it reports a configuration with all features on.
 * Otherwise the executable must exist and the license DLL must pass a signature and MD5 check. The
 * DLL is then loaded, its CheckLicense export is bound into a shared field, and the check runs
 * asynchronously. The integer result becomes a LicenseConfiguration, and the library is freed in
 * the completion callback. Every failure path ends by passing null, which the implicit bool
 * operator reads as false.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using System;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine.Events;

namespace Assets.Scripts.Controller.NativeConnectors
{
    public class LicenseManager
    {
        /// <summary>
        /// Export name looked up in the loaded library by InitializeFunctions.
        /// </summary>
        private const string CheckLicFuncName = "CheckLicense";
        /// <summary>
        /// Expected lowercase hex MD5 of the library file, compared by IsCorrectDLL against
        /// CalculateFileMD5's output.
        /// </summary>
        private const string MMLM_MD5_HASH = "4bc0136720c253b066e05c35bf0cc7da";

        public static LicenseManager Instance = new LicenseManager();

        /// <summary>
        /// Shared state: assigned by InitializeFunctions and read by LoadLicenseConfiguration,
        /// including inside the async completion callback, so a second concurrent call could
        /// overwrite it.
        /// </summary>
        LicenseManager.CheckLicFunc CheckLicense;
        /// <summary>
        /// async void, so callers cannot await it; the outcome arrives only through
        /// loadConfigCallback, possibly on a thread-pool thread after the asynchronous native call.
        /// </summary>
        public async void LoadLicenseConfiguration(int TelbeRaLicId, string TelbeRaExePath, UnityAction<LicenseConfiguration> loadConfigCallback)
        {
            if (await ApplicationContext.CheckIsInsideDornezoOffice())
            {
                loadConfigCallback?.Invoke(new LicenseConfiguration(true, true, true));
                return;
            }

            // The executable path is only checked for existence; its directory is what the native
            // check receives.
            if (File.Exists(TelbeRaExePath))
            {
                string TelbeRaDir = Path.GetDirectoryName(TelbeRaExePath);
                IntPtr lmHandle;
                // Verification happens before LoadLibrary, so a library that fails the signature
                // or hash check is never loaded.
                if (IsCorrectDLL(PublicConstants.MachineMakerLMPath, MMLM_MD5_HASH))
                {
                    if (PublicConstants.IsExtendedLog)
                        MLogger.Log($"Start connect to  {PublicConstants.MachineMakerLMPath}", LogLevels.Info, true);

                    lmHandle = AbstractNativeConnector.LoadLibrary(PublicConstants.MachineMakerLMPath);
                    if (lmHandle != IntPtr.Zero)
                    {
                        try
                        {
                            if (PublicConstants.IsExtendedLog)
                                MLogger.Log($@"Get mmLM handle {lmHandle.ToString()}", LogLevels.Info, true);

                            if (InitializeFunctions(lmHandle))
                            {
                                if (PublicConstants.IsExtendedLog)
                                    MLogger.Log($"Working sc dir: {TelbeRaDir}", LogLevels.Info, true);

                                MLogger.Log("License check: start", LogLevels.Info, true);
                                // The library handle is freed inside the completion callback
                                // rather than here, because the native call may still be running.
                                // The return below skips the trailing null callback.
                                CheckLicense.BeginInvoke(TelbeRaDir,
                                                         asyncResult =>
                                                         {
                                                             // If the call did not complete, res stays 0, which
                                                             // maps to a configuration with every flag false.
                                                             int res = 0;
                                                             if (((System.Runtime.Remoting.Messaging.AsyncResult)
                                                                     asyncResult).IsCompleted)
                                                             {
                                                                 res = CheckLicense.EndInvoke(asyncResult);
                                                                 MLogger.Log(
                                                                     $"lic check status: {res}",
                                                                     LogLevels.Info, true);
                                                             }

                                                             MLogger.Log("License check: end", LogLevels.Info, true);
                                                             // For example, an answer of 1200 gives
                                                             // IsAppLicenseActive true, STMachines true and
                                                             // CNC_Milling false.
                                                             loadConfigCallback?.Invoke(new LicenseConfiguration(res));
                                                             AbstractNativeConnector.FreeLibrary(lmHandle);
                                                         }, null);
                                return;
                            }
                            else
                            {
                                if (PublicConstants.IsExtendedLog)
                                    MLogger.Log("Func not initialized", LogLevels.Info, true);

                                // The library is freed on this path and control falls through to
                                // the null callback at the end.
                                AbstractNativeConnector.FreeLibrary(lmHandle);
                            }
                        }
                        catch (Exception e)
                        {
                            MLogger.Error(e);
                            AbstractNativeConnector.FreeLibrary(lmHandle);
                        }
                    }
                }
            }

            // Reached on every path that did not hand the check off asynchronously or take the
            // office shortcut.
            loadConfigCallback?.Invoke(null);
        }

        /// <summary>
        /// Returns false and logs the Win32 last error when the export cannot be bound, leaving
        /// CheckLicense null.
        /// </summary>
        private bool InitializeFunctions(IntPtr handle)
        {
            bool funcSetInitialized = true;

            CheckLicense =
                AbstractNativeConnector.GetFuncDelegate<LicenseManager.CheckLicFunc>(handle, CheckLicFuncName);
            if (CheckLicense == null)
            {
                funcSetInitialized = false;
                uint errorCode = AbstractNativeConnector.GetLastError();
                MLogger.Error($"MMLM:InitializeFunctions {errorCode}");
            }

            return funcSetInitialized;
        }

        /// <summary>
        /// Requires a valid embedded signature, and when a hash is given, also a matching MD5. The
        /// &amp;= means the hash can only turn a passing signature result into a failure, never the
        /// reverse.
        /// </summary>
        private bool IsCorrectDLL(string pathToFile, string hash = null)
        {
            bool isCorrect = false;
            try
            {

                try
                {
                    isCorrect = Crypt32.CheckFileSign(pathToFile);
                }
                catch (Exception e)
                {
                    MLogger.Error(e);
                }

                if (hash != null)
                {
                    var calcHash = CalculateFileMD5(pathToFile);
                    isCorrect &= calcHash.Equals(hash);
                }
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }

            return isCorrect;
        }

        /// <summary>
        /// Returns lowercase hex without separators; for example, bytes 0xAB 0x01 format as "AB-01"
        /// and become "ab01". Returns an empty string when the file is missing or reading throws,
        /// so the comparison in IsCorrectDLL then fails.
        /// </summary>
        private string CalculateFileMD5(string fileName)
        {
            string result = "";

            try
            {
                if (File.Exists(fileName))
                {
                    using var md5 = System.Security.Cryptography.MD5.Create();

                    using var stream = File.OpenRead(fileName);
                    var hash = md5.ComputeHash(stream);
                    stream.Close();
                    return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
                }
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// Immutable set of feature flags; a flag not set by the chosen constructor stays false.
        /// </summary>
        public class LicenseConfiguration
        {
            public bool IsAppLicenseActive { get; private set; }
            public bool STMachines { get; private set; }
            public bool CNC_Milling { get; private set; }

            public LicenseConfiguration(bool isAppLicenseActive)
            {
                IsAppLicenseActive = isAppLicenseActive;
            }

            public LicenseConfiguration(bool isAppLicenseActive, bool stMachines, bool cnc_Milling)
            {
                IsAppLicenseActive = isAppLicenseActive;
                STMachines = stMachines;
                CNC_Milling = cnc_Milling;
            }

            /// <summary>
            /// Each flag is an independent threshold on the same native answer, so higher answers
            /// enable a superset of features.
            /// </summary>
            public LicenseConfiguration(int licManAnswer)
            {
                IsAppLicenseActive = licManAnswer >= 1091;
                STMachines = licManAnswer >= 1191;
                CNC_Milling = licManAnswer >= 1391;
            }

            public override string ToString()
            {
                // For example, app and STMachines enabled with CNC off formats as
                // "lic:1;stm:1;cnc_mill:0".
                return $"lic:{(IsAppLicenseActive ? 1 : 0)};stm:{(STMachines ? 1 : 0)};cnc_mill:{(CNC_Milling ? 1 : 0)}";
            }

            /// <summary>
            /// Tests only for null, so a non-null configuration with IsAppLicenseActive false still
            /// converts to true.
            /// </summary>
            public static implicit operator bool(LicenseConfiguration config)
            {
                return config != null;
            }

            /// <summary>
            /// A single shared instance with only IsAppLicenseActive set, and that set to false.
            /// </summary>
            public static LicenseConfiguration InvalidLicenseConfiguration = new LicenseConfiguration(false);
        }

        /// <summary>
        /// Cdecl, unlike the StdCall delegate in DornezoLMConnector; it receives the executable's
        /// directory as its string argument.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int CheckLicFunc(string request);
    }
}
