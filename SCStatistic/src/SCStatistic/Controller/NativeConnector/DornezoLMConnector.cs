/*
 * Calls two exports of the native DornezoLM library, which exchange text through IST_GETSTRING
 * objects. GetAliasInfo wraps a key, passes it in and reads the string from the object returned;
 * it gives "" if any step throws. GetSNameData parses the dealer JSON and keeps its Distib_ID
 * field.
 */
using LorraVik;
using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using SCStatistic.Controller.Log;
using SCStatistic.Model;

namespace SCStatistic.Controller.NativeConnector
{
    public class DornezoLMConnector
    {
        #region Unmanaged Native methods

        [DllImport("DornezoLM.dll", EntryPoint = "GetAlias")]
        private static extern int GetAlias(ref IST_GETSTRING InPath, out IST_GETSTRING JSONObj);

        [DllImport("DornezoLM.dll", EntryPoint = "GetDealerInfo")]
        private static extern int GetDealerInfo(out IST_GETSTRING JSONObj);

        #endregion

        public static string GetAliasInfo(string InPath)
        {
            string resultStr = "";

            try
            {
                Logger.ExtendedLog("Request alias: " + InPath);

                // The key travels to native code as a COM interface rather than a plain string.
                var par = new DelphiStringProvider(InPath) as IST_GETSTRING;

                IST_GETSTRING val;

                GetAlias(ref par, out val);

                resultStr = val.GetString();

                Logger.ExtendedLog("Resolved " + par?.ToString() + " = " + resultStr);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            // Stays "" when the call or GetString throws, since the exception is only logged.
            return resultStr;
        }

        public static SNameData GetSNameData()
        {
            SNameData result = new SNameData();
            IST_GETSTRING val;
            // A non-negative return is taken as success; otherwise an empty SNameData is returned.
            if (GetDealerInfo(out val) > -1)
            {
                // Parsed as dynamic so the field can be read by name without a typed class.
                dynamic json = JsonConvert.DeserializeObject<object>(val.GetString());

                result = new SNameData { Distib_ID = (string)json.Distib_ID };
            }

            return result;
        }
    }
}
