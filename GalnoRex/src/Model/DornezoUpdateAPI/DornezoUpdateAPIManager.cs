/*
 * Asks a remote JSON API whether one local module needs updating. checkIfNeedUpdateLocalModule
 * serializes an UpdateModuleRequest, passes the text to getUpdatingModulesResponse for an HTTP
 * POST, and parses the reply with UpdateModulesResponse. The answer starts as false and changes
 * only when a parsed reply has an empty Error.
 */
using System;
using System.Net;
using System.IO;
using GalnoRex.Model.Local;
using GalnoRex.Model.Logger;

namespace GalnoRex.Model.DornezoUpdateAPI
{
    public class DornezoUpdateAPIManager
    {
        public static bool checkIfNeedUpdateLocalModule(LocalModule localModule)
        {
            bool needUpdate = false;
            UpdateModuleRequest request = new UpdateModuleRequest(localModule);
            UpdateModulesResponse response = new UpdateModulesResponse();
            String requestJsonString =request.getJsonString();
            // An empty request string means serialization produced nothing, so no call is made and
            // false is returned.
            if (requestJsonString != ""){
                try {
                    String responseJsonString = getUpdatingModulesResponse(requestJsonString);
                    response = UpdateModulesResponse.getUpdateModulesResponseFromJson(responseJsonString);
                    if (response.isValid()) {
                        // if response is valid we rely on it
                        needUpdate = response.NeedUpdate;
                    }
                    else {
                        // A reply with a non-empty Error leaves needUpdate false; only the error
                        // text is logged.
                        GalnoRex.Model.Logger.FileLogger.writeLog(PublicConstants.logFn, "DornezoUpdateApi returned error: " + response.Error);
                    }
                }
                catch (Exception e) {
                    // Exceptions from the request or the parsing are logged and also leave the
                    // answer false.
                    GalnoRex.Model.Logger.FileLogger.writeLog(PublicConstants.logFn, "Error in DornezoUpdateApiManager: " + e.Message);
                }
            }
            return needUpdate;
        }

        /// <summary>
        /// Posts the request JSON and returns the whole response body. Any failure shows a message
        /// box with the exception text and returns an empty string, which the caller still hands to
        /// the parser.
        /// </summary>
        static private String getUpdatingModulesResponse(String requestString)
        {
            try
            {
                var httpWebRequest = (HttpWebRequest)WebRequest.Create("https://updates.example/Changelog/UpdateJSONApi");
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Method = "POST";

                // The body has to be fully written and the stream closed before GetResponse is
                // called, because that call sends the request.
                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(requestString);
                    streamWriter.Flush();
                    streamWriter.Close();
                }

                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    var result = streamReader.ReadToEnd();
                    if (result != null)
                    {
                        return result;
                    }
                }
                return "";
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                return "";
            }
        }
    }
}
