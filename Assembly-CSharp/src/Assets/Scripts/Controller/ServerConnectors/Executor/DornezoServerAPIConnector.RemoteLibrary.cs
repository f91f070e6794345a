/*
 * Fetches mechanism data from a remote library over HTTP. The two list methods build an anonymous
 * request holding a command name and parameters, send it to the public API address through
 * SendRequest, and convert the response's value array into typed lists. The preview and file
 * downloads instead fetch from a URL formed by appending the guid. Each method catches its own
 * exceptions and logs them through MLogger. It then returns an empty list, an empty array or
 * false, so callers must treat an empty result as failure.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Assets.Scripts.Controller.ServerConnectors.Executor
{
    public partial class DornezoServerAPIConnector : AbstractExecutorConnector
    {
        public class AnsTemplateValue
        {
            public bool isSupported;
        }

        /// <summary>
        /// Response shape with a success flag, a payload whose isSupported flag is read, and a
        /// message that defaults to an empty string rather than null.
        /// </summary>
        public class AnsTemplate
        {
            public bool success;
            public AnsTemplateValue value;
            public string message = "";
        }

        public class SimpleResponse
        {
            public bool success { get; set; }
            public string message { get; set; }
        }

        public static async Task<List<RemoteMechanismInfo>> GetAllMechanismsFromRemoteLibrary(string version, int timeOutSec = 10)
        {
            // Created before the try so that the method returns an empty list, never null, when
            // the request fails or throws.
            List<RemoteMechanismInfo> mechanisms = new List<RemoteMechanismInfo>();

            try
            {
                var request = new
                {
                    name = Commands.GetAllMechanisms.ToString(),
                    parameters = new { command = PublicConstants.DORNEZO_SERVER_API_GET_ALL_MECHANISMS, version = version }
                };

                if (PublicConstants.IsExtendedLog)
                    MLogger.Log("GetAllMechanismsFromRemoteLibrary send request");

                dynamic response = await SendRequest(PublicConstants.DORNEZO_SERVER_API_PUBLIC_URL, request, timeOutSec);
                // A null response or one with success false goes to the else branch, which logs
                // the text built by GetResponseMsg.
                if (response != null && (bool)response.success)
                {
                    // The cast assumes value is a JSON array of mechanism records; any other shape
                    // throws, and the catch logs it.
                    List<RemoteMechanismInfo> mechs = ((JArray)response.value).ToObject<List<RemoteMechanismInfo>>();
                    if (mechs != null)
                        mechanisms.AddRange(mechs);
                }
                else
                {
                    MLogger.Log(GetResponseMsg(response));
                }
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }

            return await Task.FromResult(mechanisms);
        }

        public static async Task<List<MechanismParameter>> GetMechanismCustomParameters(string guid, int timeOutSec = 10)
        {
            // Empty list returned unchanged on a failed request, as in
            // GetAllMechanismsFromRemoteLibrary.
            List<MechanismParameter> parameters = new List<MechanismParameter>();

            try
            {
                var request = new
                {
                    name = Commands.GetMechanismParameters.ToString(),
                    parameters = new { command = PublicConstants.DORNEZO_SERVER_API_GET_MECHANISM_PARAMETERS, guid = guid }
                };

                dynamic response = await SendRequest(PublicConstants.DORNEZO_SERVER_API_PUBLIC_URL, request, timeOutSec);
                if (response != null && (bool)response.success)
                {
                    List<MechanismParameter> prms = ((JArray)response.value).ToObject<List<MechanismParameter>>();
                    if (prms != null)
                        parameters.AddRange(prms);
                }
                else
                {
                    MLogger.Log(GetResponseMsg(response));
                }
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }

            return parameters;
        }

        public static async Task<byte[]> GetMechanismPreviewContent(string guid)
        {
            // Starts empty, and the catch resets it, so a failure always yields a zero-length
            // array.
            byte[] imageArray = new byte[0];

            try
            {
                // A null guid throws a NullReferenceException at this check, which the same catch
                // logs.
                if (guid.Length == 0)
                    throw new Exception("[DownloadMechanism] Incorrect guid");

                string downloadPath = PublicConstants.DOWNLOAD_MECHANISM_PREVIEW_URL + guid;

                using (WebClient client = new WebClient())
                {
                    // DownloadData is synchronous, so the whole download finishes, blocking the
                    // caller, before the method returns its task.
                    imageArray = client.DownloadData(downloadPath);
                    client.Dispose();
                }
            }
            catch (Exception e)
            {
                MLogger.Error(e);
                imageArray = new byte[0];
            }

            return await Task.FromResult(imageArray);
        }

        public static bool DownloadMechanism(string guid, string pathToFile)
        {
            try
            {
                if (guid.Length == 0)
                    throw new Exception("[DownloadMechanism] Incorrect guid");

                // Removes any earlier copy so that the File.Exists result below reflects only this
                // download.
                if (File.Exists(pathToFile))
                    File.Delete(pathToFile);

                string downloadPath = PublicConstants.DOWNLOAD_MECHANISM_URL + guid;

                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(downloadPath, pathToFile);
                    client.Dispose();
                }

                // True only when DownloadFile has left a file at pathToFile.
                return File.Exists(pathToFile);
            }
            catch (Exception e)
            {
                MLogger.Error(e);
                return false;
            }
        }
    }
}
