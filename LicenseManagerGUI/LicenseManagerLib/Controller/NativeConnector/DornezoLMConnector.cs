/*
 * Every public method runs its native call through Call and then parses the returned JSON with
 * Newtonsoft. A load error, a negative return code or unreadable JSON all end in the same empty
 * result: "" for strings, null for one licence, an empty list, or false. Load and call errors are
 * logged through Logger.ExtendedLog, parse errors through Logger.Error. The methods are static and
 * keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LicenseManagerLib.Controller.Log;
using LicenseManagerLib.Model.Dongle;
using LicenseManagerLib.Model.License;
using LicenseManagerLib.Model.User;
using LorraVik;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LicenseManagerLib.Controller.NativeConnector
{
    /// <summary>
    /// The native licence manager DornezoLM.dll, called as SCStatistic calls it: strings go in and
    /// JSON comes back through IST_GETSTRING, a negative return code is a failure. Where the DLL
    /// can't be loaded each call answers as if nothing were found: no licence file is read, no
    /// dongle is seen, no machine code is made, nothing is activated.
    /// </summary>
    public class DornezoLMConnector
    {
        #region Unmanaged Native methods

        /// <summary>
        /// Each entry point returns an int status. The wrappers read the out string only when that
        /// status is not negative and otherwise hand null to Call.
        /// </summary>
        [DllImport("DornezoLM.dll", EntryPoint = "GetAlias")]
        private static extern int GetAlias(ref IST_GETSTRING InPath, out IST_GETSTRING JSONObj);

        [DllImport("DornezoLM.dll", EntryPoint = "GetDealerInfo")]
        private static extern int GetDealerInfo(out IST_GETSTRING JSONObj);

        [DllImport("DornezoLM.dll", EntryPoint = "GetLicenseInfo")]
        private static extern int GetLicenseInfo(ref IST_GETSTRING FileName, ref IST_GETSTRING UserJSON, out IST_GETSTRING JSONObj);

        [DllImport("DornezoLM.dll", EntryPoint = "FindLics")]
        private static extern int FindLics(int OnlyCAM, out IST_GETSTRING JSONObj);

        [DllImport("DornezoLM.dll", EntryPoint = "GenerateCMcode")]
        private static extern int GenerateCMcodeNative(out IST_GETSTRING Code);

        [DllImport("DornezoLM.dll", EntryPoint = "ActiveCMdata")]
        private static extern int ActiveCMdataNative(ref IST_GETSTRING RegistrationKey);

        [DllImport("DornezoLM.dll", EntryPoint = "SetActiveLicense")]
        private static extern int SetActiveLicenseNative(ref IST_GETSTRING FileName);

        [DllImport("DornezoLM.dll", EntryPoint = "CollectDongleInfo")]
        private static extern int CollectDongleInfoNative(out IST_GETSTRING JSONObj);

        #endregion

        /// <summary>
        /// A null argument becomes "", so the DLL always receives a string provider.
        /// </summary>
        private static IST_GETSTRING Str(string value)
        {
            return new DelphiStringProvider(value ?? "");
        }

        /// <summary>Runs a native call; null when it fails or the DLL is missing.</summary>
        private static string Call(string name, Func<IST_GETSTRING> call)
        {
            // Any exception is caught here, including the DllNotFoundException or
            // EntryPointNotFoundException of a missing DLL. The delegate's own null, meaning a
            // failed status, also comes out as null.
            try
            {
                IST_GETSTRING val = call();
                return val == null ? null : val.GetString();
            }
            catch (Exception e)
            {
                Logger.ExtendedLog("DornezoLM " + name + " failed: " + e.Message);
                return null;
            }
        }

        public static string GetAliasInfo(string InPath)
        {
            return Call("GetAlias", () =>
            {
                IST_GETSTRING par = Str(InPath), val;
                // On failure the null falls through to the "?? """ below, so callers get "" rather
                // than null.
                return GetAlias(ref par, out val) < 0 ? null : val;
            }) ?? "";
        }

        public static string GetDistributiveId()
        {
            string json = Call("GetDealerInfo", () =>
            {
                IST_GETSTRING val;
                return GetDealerInfo(out val) < 0 ? null : val;
            });
            try
            {
                // The key is read as spelled, "Distib_ID". A missing key gives "", and JSON that
                // can't be parsed is logged and also gives "".
                return json == null ? "" : ((string)JObject.Parse(json)["Distib_ID"] ?? "");
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return "";
            }
        }

        private static T ReadLicense<T>(string path, User user) where T : LocalLicense
        {
            string json = Call("GetLicenseInfo", () =>
            {
                // The user is sent as JSON with exactly two properties. A null user sends
                // {"Login":null,"IsAuthorized":null}.
                IST_GETSTRING file = Str(path), owner = Str(JsonConvert.SerializeObject(new { user?.Login, user?.IsAuthorized })), val;
                return GetLicenseInfo(ref file, ref owner, out val) < 0 ? null : val;
            });
            try
            {
                // FileName is set from path after deserializing, replacing any value in the JSON,
                // so each licence remembers which file it came from.
                T license = json == null ? null : JsonConvert.DeserializeObject<T>(json);
                if (license != null)
                    license.FileName = path;
                return license;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public static CAMLicense GetCAMLicenseFromFile(string path, User user)
        {
            return ReadLicense<CAMLicense>(path, user);
        }

        public static ContainerLicense GetContainerLicenseFromFile(string path, User user)
        {
            return ReadLicense<ContainerLicense>(path, user);
        }

        private static List<LocalLicense> Find(int onlyCam)
        {
            var result = new List<LocalLicense>();
            string json = Call("FindLics", () =>
            {
                IST_GETSTRING val;
                return FindLics(onlyCam, out val) < 0 ? null : val;
            });
            try
            {
                if (json != null)
                {
                    // An item whose IsContainer is true becomes a ContainerLicense. An item where
                    // it is false, null or missing becomes a CAMLicense.
                    foreach (JObject item in JArray.Parse(json))
                        result.Add((bool?)item["IsContainer"] == true ? (LocalLicense)item.ToObject<ContainerLicense>() : item.ToObject<CAMLicense>());
                }
            }
            catch (Exception e)
            {
                // When parsing fails partway, the licences added before the error are still
                // returned.
                Logger.Error(e);
            }
            return result;
        }

        public static List<LocalLicense> FindCAMLics()
        {
            return Find(1);
        }

        /// <summary>This PC's machine code for an offline licence request; "" without the DLL.</summary>
        public static string GenerateCMcode()
        {
            return Call("GenerateCMcode", () =>
            {
                IST_GETSTRING val;
                return GenerateCMcodeNative(out val) < 0 ? null : val;
            }) ?? "";
        }

        public static bool ActiveCMdata(string registrationKey)
        {
            return Call("ActiveCMdata", () =>
            {
                IST_GETSTRING key = Str(registrationKey);
                // Str("ok") is only a non-null marker, so Call returns non-null and the method
                // returns true. A negative status or an exception gives false.
                return ActiveCMdataNative(ref key) < 0 ? null : Str("ok");
            }) != null;
        }

        public static bool SetActiveLicense(string fileName)
        {
            return Call("SetActiveLicense", () =>
            {
                IST_GETSTRING file = Str(fileName);
                return SetActiveLicenseNative(ref file) < 0 ? null : Str("ok");
            }) != null;
        }

        public static List<Dongle> CollectDongleInfo()
        {
            string json = Call("CollectDongleInfo", () =>
            {
                IST_GETSTRING val;
                return CollectDongleInfoNative(out val) < 0 ? null : val;
            });
            try
            {
                // A JSON body of "null" deserializes to null and is turned into an empty list.
                return (json == null ? null : JsonConvert.DeserializeObject<List<Dongle>>(json)) ?? new List<Dongle>();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Dongle>();
            }
        }
    }
}
