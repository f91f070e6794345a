/*
 * Holds shared settings: the distributive id from the native library, server endpoints and file
 * names. Static initializers run in declaration order, so loading the type calls into the native
 * library: once through the SNameData getter for DISTRIBUTIVE_ID, and once for LOG_FOLDER.
 */
using SCStatistic.Controller.NativeConnector;
using SCStatistic.Model;

namespace SCStatistic.Model.Common
{
    public class PublicConstants
    {
        /// <summary>
        /// Backing cache for SNameData; null until the first read.
        /// </summary>
        private static SNameData snamedata { get; set; }
        public static SNameData SNameData
        {
            get
            {
                // Calls the native library only on the first read; later reads return the cached
                // object.
                if (snamedata == null)
                {
                    snamedata = DornezoLMConnector.GetSNameData();
                }
                return snamedata;
            }
        }
        /// <summary>
        /// True when DISTRIBUTIVE_ID equals one of three fixed ids, compared case-insensitively by
        /// lower-casing both sides.
        /// </summary>
        public static bool IsRuDist
        {
            get
            {
                foreach (string val in new string[] { "ru", "ru_practik", "ru_robot" })
                {
                    if (val.ToLower().Equals(DISTRIBUTIVE_ID.ToLower()))
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Gives the regional privacy page when IsRuDist is true, and the general one otherwise.
        /// </summary>
        public static string GetPrivacyURL
        {
            get
            {
                string res = "https://www.vendor.example/privacy-policy/";
                if (IsRuDist)
                {
                    res = "https://ru.vendor.example/privacy-policy/";
                }
                return res;
            }
        }

        /// <summary>
        /// Reads through the SNameData getter during type initialization, which triggers the native
        /// dealer-info call.
        /// </summary>
        public static readonly string DISTRIBUTIVE_ID = SNameData.Distib_ID;

        private static readonly string BASE_URL = "https://www.vendor.example/ServerApi";

        public static readonly string URL_SPRUTSERVERAPI_PUBLIC = BASE_URL + "/ApiPublic";

        public static readonly string URL_UPLOAD_STATISTIC = BASE_URL + "/UploadStatisticData";

        public static readonly string APIKEY_STATISTIC = "YOUR_API_KEY";

        public static readonly string INSTALLATOR_USAGE_STATS_FLAG_TEMP_FILE = "SCUsageStatsFlag.txt";

        public static readonly string SCSTATISTIC_TEMP_FOLDER = @"SCStatistic\";

        public static readonly string SC_LOG_EXTENSION = ".log";

        /// <summary>
        /// Yields "*.log", a wildcard for file searches.
        /// </summary>
        public static readonly string SC_LOG_EXTENSION_PATTERN = "*" + SC_LOG_EXTENSION;

        public static readonly string SC_CURRENT_LOG_NAME = "telbera" + SC_LOG_EXTENSION;

        public static readonly string SC_CURRENT_CONTAINER_LOG_NAME = "sccontainermanager" + SC_LOG_EXTENSION;

        /// <summary>
        /// Resolved through the native alias lookup; "" if that lookup throws.
        /// </summary>
        public static readonly string LOG_FOLDER = DornezoLMConnector.GetAliasInfo("Log_FOLDER");

        public class Dsk
        {
            /// <summary>
            /// Set by the nested class's own initializer, so this native lookup runs only when Dsk
            /// is first used.
            /// </summary>
            public static readonly string CAM_FILENAME = DornezoLMConnector.GetAliasInfo("DSK_FILE");

            public static readonly string STATISTIC_SECTION = "UsageStatistic";

            public static readonly string COLLECT_STATISTIC_KEY = "CollectStatistic";
        }
    }
}
