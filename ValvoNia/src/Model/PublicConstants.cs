/*
 * Server endpoint URLs, the upload API key and the local file names used for uploads. BASE_URL is
 * built from App.ServerURL when this class is first used, so later changes to App.ServerURL do not
 * reach URL_UPLOAD_SUPPORT_ATTACHMENT.
 */
using System.Security.Cryptography;

namespace ValvoNia.Model
{
	internal class PublicConstants
	{
        private static readonly string BASE_URL = App.ServerURL + "/DornezoServerApi";
		private static readonly string TEST_BASE_URL = @"http://203.0.113.153:8888/DornezoServerApi";
		private static readonly string JAVATEST_BASE_URL = @"http://testserver.example:8090/DornezoServerApi";
        public static readonly string URL_UPLOAD_SUPPORT_ATTACHMENT = BASE_URL + "/UploadSupportAttachment";
		public static readonly string DEBUG_URL_UPLOAD_SUPPORT_ATTACHMENT = TEST_BASE_URL + "/UploadSupportAttachment";
		public static readonly string JAVATEST_URL_UPLOAD_SUPPORT_ATTACHMENT = JAVATEST_BASE_URL + "/UploadSupportAttachment";
		public static readonly string APIKEY_UPLOAD_SUPPORT_ATTACHMENT = "YOUR_API_KEY";
		/// <summary>
		/// Relative folder name ending in a backslash, so UPLOADING_FILE_LIST_NAME can be appended
		/// to it directly.
		/// </summary>
		public static readonly string UPLOADING_FILE_LIST_TEMP_FOLDER = @"ValvoNia\";
		public static readonly string UPLOADING_FILE_LIST_NAME = @"current.txt";
	}
}
