/*
 * Computes these static fields once, in the order written, as part of type initialization. The
 * distributive flags only test suffixes of DISTRIBUTIVE_ID. An exception from any initializer
 * would leave the whole class failing with TypeInitializationException on every use, which is why
 * Setting swallows configuration errors instead of throwing.
 */
using System;
using System.Configuration;
using System.IO;
using LicenseManagerLib.Controller.NativeConnector;

namespace LicenseManagerLib.Model.Common
{
    /// <summary>
    /// The distributive's constants. Server addresses and API keys are not written here: each is
    /// read from the program's configuration (appSettings, key = the constant's name) and is empty
    /// when the configuration has none, which leaves the server calls offline. Folders and the
    /// distributive come from the native licence manager (DornezoLM.dll), as in SCStatistic.
    /// </summary>
    public class PublicConstants
    {
        /// <summary>
        /// Example: a missing key gives "" because AppSettings returns null for it; a configuration
        /// that fails to load is caught and also gives "".
        /// </summary>
        private static string Setting(string name)
        {
            try
            {
                return ConfigurationManager.AppSettings[name] ?? "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// These calls to DornezoLMConnector run during type initialization, before the first of
        /// these fields is read, even when the field read is a fixed string such as CAM_NAME.
        /// </summary>
        public static readonly string DISTRIBUTIVE_ID = DornezoLMConnector.GetDistributiveId();
        public static readonly string CAM_NAME = "TelbeRa";
        public static readonly string CAM_VERSION = DornezoLMConnector.GetAliasInfo("CAM_VERSION");
        public static readonly string INNER_CAM_VERSION = DornezoLMConnector.GetAliasInfo("INNER_CAM_VERSION");
        public static readonly string CAM_VERSION_FROM_VERSIONS_FOLDER = DornezoLMConnector.GetAliasInfo("CAM_VERSION_FROM_VERSIONS_FOLDER");
        public static readonly string LanguagesPath = DornezoLMConnector.GetAliasInfo("LANGUAGES_FOLDER");

        public static readonly string URL_SPRUTSERVERAPI_PUBLIC_ENCRYPTED = Setting("URL_SPRUTSERVERAPI_PUBLIC_ENCRYPTED");
        public static readonly string URL_OAUTH_GET_USER_DATA = Setting("URL_OAUTH_GET_USER_DATA");
        public static readonly string URL_DOWNLOAD_LICENSE_FILE = Setting("URL_DOWNLOAD_LICENSE_FILE");
        public static readonly string URL_REVOKE_TOKEN = Setting("URL_REVOKE_TOKEN");
        public static readonly string URL_OAUTH_START = Setting("URL_OAUTH_START");
        public static readonly string SUBSCRIBE_PROMO_PAGE = Setting("SUBSCRIBE_PROMO_PAGE");
        public static readonly string ORDER_PAY = Setting("ORDER_PAY");
        public static readonly string VIEW_SUBSCRIPTION = Setting("VIEW_SUBSCRIPTION");

        public static readonly string APIKEY_CHECK_DELETED_LICENSES = Setting("APIKEY_CHECK_DELETED_LICENSES");
        public static readonly string APIKEY_GET_OAUTH_USER_DATA = Setting("APIKEY_GET_OAUTH_USER_DATA");
        public static readonly string APIKEY_GENERETE_LICENSE_FILE = Setting("APIKEY_GENERETE_LICENSE_FILE");
        public static readonly string APIKEY_REVOKE_TOKEN = Setting("APIKEY_REVOKE_TOKEN");
        public static readonly string APIKEY_RESET_PASSWORD = Setting("APIKEY_RESET_PASSWORD");

        /// <summary>Licence folders: the native licence manager's, else under the common application data.</summary>
        public static readonly string CAM_LICENSES_DIR = Folder("CAM_LICENSES_DIR", "Licence");
        public static readonly string CONTAINER_LICENSES_DIR = Folder("CONTAINER_LICENSES_DIR", "Containers");
        public static readonly string CONTAINERS_MANAGER_FILENAME = "ContainersManager.exe";
        public static readonly string GETCLIENTLICS_ADDITIONALDATA_SEPARATOR = ";";
        public static readonly string REGISTRATION_CODE_VALUE = "registration";

        /// <summary>
        /// True when either suffix matches; an id ending in "_ROBOT" counts as well, because the
        /// comparison ignores case.
        /// </summary>
        public static bool IsDistSupportSubscription
        {
            get { return IsPractikDist || IsRobotDist; }
        }

        public static bool IsPractikDist
        {
            get { return DISTRIBUTIVE_ID.EndsWith("_practik", StringComparison.OrdinalIgnoreCase); }
        }

        public static bool IsRobotDist
        {
            get { return DISTRIBUTIVE_ID.EndsWith("_robot", StringComparison.OrdinalIgnoreCase); }
        }

        public static bool IS_DIST_STREGISTOR
        {
            get { return DISTRIBUTIVE_ID.EndsWith("_stregistor", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// Example: when the alias yields "", CAM_LICENSES_DIR becomes &lt;common application
        /// data&gt;\Dornezo Technology\Licence. A non-empty alias value is used as given, without
        /// checking that the folder exists.
        /// </summary>
        private static string Folder(string alias, string name)
        {
            string folder = DornezoLMConnector.GetAliasInfo(alias);
            if (folder.Length == 0)
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Dornezo Technology", name);
            }
            return folder;
        }
    }
}
