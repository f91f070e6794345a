/*
 * Moves an AuthorizedUser between JSON and the DLL's LoadUserData, SaveUserData and ClearUserData
 * entry points. A negative return code or an exception, including a missing DLL, is logged as an
 * extended message. It then turns into null from LoadUser or false from SaveUser, and
 * ClearUserData swallows it.
 */
using System;
using System.Runtime.InteropServices;
using LicenseManagerLib.Controller.Log;
using LicenseManagerLib.Model.User;
using LorraVik;
using Newtonsoft.Json;

namespace LicenseManagerLib.Controller.NativeConnector
{
    /// <summary>
    /// The signed-in user's saved data, which the native licence manager DornezoLM.dll keeps
    /// protected. Without the DLL nothing is loaded or saved.
    /// </summary>
    public class SCKernelConnector
    {
        [DllImport("DornezoLM.dll", EntryPoint = "LoadUserData")]
        private static extern int LoadUserData(out IST_GETSTRING JSONObj);

        [DllImport("DornezoLM.dll", EntryPoint = "SaveUserData")]
        private static extern int SaveUserData(ref IST_GETSTRING JSONObj);

        [DllImport("DornezoLM.dll", EntryPoint = "ClearUserData")]
        private static extern int ClearUserDataNative();

        public static AuthorizedUser LoadUser()
        {
            try
            {
                IST_GETSTRING val;
                // A negative status or a null string gives null. JSON that fails to deserialize is
                // caught below and also gives null.
                if (LoadUserData(out val) < 0 || val == null)
                    return null;
                return JsonConvert.DeserializeObject<AuthorizedUser>(val.GetString());
            }
            catch (Exception e)
            {
                Logger.ExtendedLog("LoadUserData failed: " + e.Message);
                return null;
            }
        }

        public static bool SaveUser(AuthorizedUser user)
        {
            try
            {
                IST_GETSTRING json = new DelphiStringProvider(JsonConvert.SerializeObject(user));
                // Any non-negative status counts as saved.
                return SaveUserData(ref json) >= 0;
            }
            catch (Exception e)
            {
                Logger.ExtendedLog("SaveUserData failed: " + e.Message);
                return false;
            }
        }

        public static void ClearUserData()
        {
            try
            {
                // The return code is ignored; only an exception from the call is logged.
                ClearUserDataNative();
            }
            catch (Exception e)
            {
                Logger.ExtendedLog("ClearUserData failed: " + e.Message);
            }
        }
    }
}
