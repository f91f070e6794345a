/*
 * Turns each public method into one JSON command to the licence server and shapes the reply for
 * the caller. Three private helpers carry every call. Call returns the raw reply only when it
 * reports success. CallValue converts the reply's value to a typed result, or falls back to a
 * default the caller gives. CallResponse maps the whole reply onto a Response subtype whatever its
 * success flag. All of them go through SendRequest and read the Config given at construction on
 * each call, and the Task-returning methods only move the same blocking call onto the thread pool.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LicenseManagerLib.Controller.Log;
using LicenseManagerLib.Model.License;
using LicenseManagerLib.Model.Requests;
using LicenseManagerLib.Model.Responses;
using LicenseManagerLib.Model.Subscription;
using LicenseManagerLib.Model.User;
using Newtonsoft.Json.Linq;

namespace LicenseManagerLib.Controller.ServerConnector.Executor
{
    /// <summary>
    /// Connector for the licence server's public JSON API: every call posts {Method, value} to
    /// Configuration.PublicAPIUrl and reads {success, message, value}. It never throws to the
    /// caller: a failed or refused call gives false, null, an empty list or a response with
    /// success false and the server's message.
    /// </summary>
    public class DornezoServerAPIConnector : AbstractExecutorConnector
    {
        /// <summary>
        /// DistributiveID and CAMVersion go into Authorize and fill RequestTrial's dist when it is
        /// null; the ApiKey values travel inside request bodies as apiKey, not as HTTP headers.
        /// </summary>
        public class Config
        {
            public string DistributiveID { get; set; }
            public string CAMVersion { get; set; }
            public string PublicAPIUrl { get; set; }
            public string CheckDeletedLicensesApiKey { get; set; }
            public string OAuthGetUserDataApiKey { get; set; }
            public string OAuthGetUserDataUrl { get; set; }
            public string GenereteLicenseFileApiKey { get; set; }
            public string DownloadLicenseUrl { get; set; }
            public string RevokeTokenUrl { get; set; }
            public string RevokeTokenApiKey { get; set; }
        }

        /// <summary>
        /// Set once in the constructor. Config is a class held by reference and read per call, so
        /// changing its properties later changes what later calls send.
        /// </summary>
        public Config Configuration { get; private set; }

        public DornezoServerAPIConnector(Config config)
        {
            Configuration = config;
        }

        /// <summary>
        /// Each member's name is sent verbatim as Method through ToString, so renaming or
        /// respelling a member changes which command the server is asked to run; the numeric values
        /// are not sent.
        /// </summary>
        public enum Commands
        {
            IsOnline,
            Authorize,
            OauthAuth,
            AuthorizeSocial,
            SignOut,
            Register,
            ResetPassword,
            LinkSocialToUser,
            UnlinkSocialFromUser,
            GetDongleUsers,
            GetRemoteLicense,
            GetRemoteLicenses,
            GetSubscriptionRemoteLicenses,
            GetSubUpdatedLicenses,
            GetRegistrationLicense,
            GetRemoteLicenseFromSubscription,
            GetSubscriptionLink,
            GetSubscriptionLastOrder,
            SyncSubscriptionLics,
            IsUpdatesDisabled,
            GenerateSoftLicenseFile,
            DownloadLicenseFile,
            CheckDeletedLicenses,
            GetDeletedLicenses,
            RequestTrial,
            SendSupportMessage
        }

        /// <summary>
        /// Serialized as {login, pass}; a null user sends both as null instead of throwing, unlike
        /// the methods that read user.Login directly.
        /// </summary>
        private static object Credentials(User user)
        {
            return new { login = user?.Login, pass = user?.Pass };
        }

        /// <summary>
        /// Posts one command; returns the reply when it says success, else null with the reason
        /// in message.
        /// </summary>
        private dynamic Call(Commands command, object value, int timeOutSec, ref string message, CancellationToken token = default(CancellationToken))
        {
            // SendRequest already turns transport and parse failures into null with message set;
            // this catch covers reading success and message off the dynamic reply, for example a
            // reply without a success field or one that is not a JSON object.
            try
            {
                var response = SendRequest(Configuration.PublicAPIUrl, new { Method = command.ToString(), value = value }, timeOutSec, ref message, token);
                if (response == null)
                    return null;
                // Example: {success:true, value:5} returns the whole reply; {success:false,
                // message:"x"} sets message to "x", logs it and falls through to null.
                if ((bool)response.success)
                    return response;
                message = (string)response.message ?? "";
                Logger.Log(command + ": " + message, LogMessageLevel.Error);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                message = ex.Message;
            }
            return null;
        }

        /// <summary>
        /// Example: the reply {success:true, value:[1,2]} with T = List&lt;long&gt; gives [1,2]. A
        /// missing or JSON-null value, a refused call, or a value that fails to convert to T
        /// (caught below) all give otherwise. The message from Call is dropped, so callers see only
        /// the fallback.
        /// </summary>
        private T CallValue<T>(Commands command, object value, int timeOutSec, T otherwise, CancellationToken token = default(CancellationToken))
        {
            string message = "";
            try
            {
                var response = Call(command, value, timeOutSec, ref message, token);
                if (response != null && response.value != null && ((JToken)response.value).Type != JTokenType.Null)
                    return ((JToken)response.value).ToObject<T>();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return otherwise;
        }

        /// <summary>
        /// Unlike Call, this maps the whole reply onto TResponse even when success is false, so the
        /// server's message and any extra fields reach the caller. A fresh TResponse is built only
        /// when no reply arrives or mapping fails. It carries whatever message SendRequest or the
        /// catch left, which may be empty.
        /// </summary>
        private TResponse CallResponse<TResponse>(Commands command, object value, int timeOutSec, CancellationToken token = default(CancellationToken)) where TResponse : Response, new()
        {
            string message = "";
            try
            {
                var response = SendRequest(Configuration.PublicAPIUrl, new { Method = command.ToString(), value = value }, timeOutSec, ref message, token);
                if (response != null)
                {
                    TResponse result = ((JObject)response).ToObject<TResponse>();
                    if (!result.success)
                        Logger.Log(command + ": " + result.message, LogMessageLevel.Error);
                    return result;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                message = ex.Message;
            }
            return new TResponse { success = false, message = message };
        }

        /// <summary>
        /// Uses a one-second timeout. It is true only when the server answers success with a value
        /// that casts to true; a missing or non-boolean value makes the cast throw and yields
        /// false.
        /// </summary>
        public bool IsOnline()
        {
            string message = "";
            var response = Call(Commands.IsOnline, null, 1, ref message);
            try
            {
                return response != null && (bool)response.value;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region Account

        /// <summary>
        /// Signs the user in; on success the user's data and IsAuthorized come from the reply.
        /// </summary>
        public AuthorizeResponse Authorize(User user, int timeOutSec)
        {
            // On a refused call the user is marked unauthorized here. On success ReadUser fills
            // the user and marks it authorized, and the reply's message is passed on.
            string message = "";
            var response = Call(Commands.Authorize, new { login = user.Login, pass = user.Pass, dist = Configuration.DistributiveID, version = Configuration.CAMVersion }, timeOutSec, ref message);
            if (response == null)
            {
                user.IsAuthorized = false;
                return new AuthorizeResponse { success = false, message = message };
            }
            ReadUser(user, (JToken)response.value);
            return new AuthorizeResponse { success = true, message = (string)response.message ?? "" };
        }

        /// <summary>
        /// Merges reply fields into the user. A missing or null Name, SecondName, FullName, Email
        /// or Country keeps the current value, while IsAdmin and IsDealer fall back to false.
        /// IsAuthorized is set even when value is not an object, so a successful reply without data
        /// still signs the user in.
        /// </summary>
        private static void ReadUser(User user, JToken value)
        {
            JObject data = value as JObject;
            if (data != null)
            {
                user.Name = (string)data["Name"] ?? user.Name;
                user.SecondName = (string)data["SecondName"] ?? user.SecondName;
                user.FullName = (string)data["FullName"] ?? user.FullName;
                user.Email = (string)data["Email"] ?? user.Email;
                user.Country = (string)data["Country"] ?? user.Country;
                user.IsAdmin = (bool?)data["IsAdmin"] ?? false;
                user.IsDealer = (bool?)data["IsDealer"] ?? false;
            }
            user.IsAuthorized = true;
        }

        /// <summary>
        /// waitMs travels to the server in the body, while the local limit is timeOutSec.
        /// Cancelling token aborts the HTTP request.
        /// </summary>
        public Task<AuthorizeSocialResponse> OauthAuth(User user, int provider, int timeOutSec, int waitMs, CancellationToken token)
        {
            return Task.Run(() => CallResponse<AuthorizeSocialResponse>(Commands.OauthAuth, new { login = user.Login, provider = provider, apiKey = Configuration.OAuthGetUserDataApiKey, waitMs = waitMs }, timeOutSec, token));
        }

        /// <summary>
        /// Runs the call on the calling thread and returns when it finishes or the token aborts it.
        /// </summary>
        public AuthorizeSocialResponse AuthorizeSocialAsync(OAUthProvider provider, string sessionId, int timeOutSec, CancellationToken token)
        {
            return CallResponse<AuthorizeSocialResponse>(Commands.AuthorizeSocial, new { cam = sessionId, provider = (int)provider, apiKey = Configuration.OAuthGetUserDataApiKey }, timeOutSec, token);
        }

        /// <summary>
        /// The reply is discarded and a failure is only logged; the local user object is not
        /// changed.
        /// </summary>
        public void SignOut(User user, int timeOutSec)
        {
            string message = "";
            Call(Commands.SignOut, Credentials(user), timeOutSec, ref message);
        }

        /// <summary>
        /// Registers a new account; the returned user is authorized only when the server accepted
        /// it, and message holds the server's word either way.
        /// </summary>
        public User Register(User user, RegistrationInfo info, int timeOutSec, ref string message)
        {
            // The request body is info itself. Login and pass are copied into user only on
            // success, so after a refused registration the user comes back unchanged and message
            // holds the reason Call gave.
            var response = Call(Commands.Register, info, timeOutSec, ref message);
            if (response != null)
            {
                user.Login = info.login;
                user.Pass = info.pass;
                ReadUser(user, (JToken)response.value);
                message = (string)response.message ?? "";
            }
            return user;
        }

        public ResetPasswordResponse ResetPassword(ResetPasswordInfo info, int timeOutSec)
        {
            return CallResponse<ResetPasswordResponse>(Commands.ResetPassword, info, timeOutSec);
        }

        /// <summary>
        /// Uses a fixed 10-second timeout and no cancellation; the OAuthUser is serialized whole
        /// into the social field.
        /// </summary>
        public Task<Response> LinkSocialToUser(User user, OAuthUser oAuthUser)
        {
            return Task.Run(() => CallResponse<Response>(Commands.LinkSocialToUser, new { login = user.Login, pass = user.Pass, social = oAuthUser }, 10));
        }

        public Task<Response> UnlinkSocialFromUser(User user, OAuthUser oAuthUser)
        {
            return Task.Run(() => CallResponse<Response>(Commands.UnlinkSocialFromUser, new { login = user.Login, pass = user.Pass, social = oAuthUser }, 10));
        }

        /// <summary>
        /// An unknown dongle, a refused call or a failure gives an empty list, not null.
        /// </summary>
        public List<string> GetDongleUsers(string dongleId)
        {
            return CallValue(Commands.GetDongleUsers, new { dongleId = dongleId }, 10, new List<string>()) ?? new List<string>();
        }

        #endregion

        #region Licences

        /// <summary>
        /// Gives null when the server returns no licence or the call fails.
        /// </summary>
        public RemoteLicense GetRemoteLicense(User user, long licId, int timeOutSec)
        {
            return CallValue<RemoteLicense>(Commands.GetRemoteLicense, new { login = user.Login, pass = user.Pass, licId = licId }, timeOutSec, null);
        }

        /// <summary>
        /// Shared by the list methods so each returns an empty list rather than null on any
        /// failure; the ?? keeps the result non-null whatever CallValue returns.
        /// </summary>
        private List<RemoteLicense> Licenses(Commands command, object value, int timeOutSec, CancellationToken token = default(CancellationToken))
        {
            return CallValue(command, value, timeOutSec, new List<RemoteLicense>(), token) ?? new List<RemoteLicense>();
        }

        public List<RemoteLicense> GetRemoteLicenses(User user, int timeOutSec)
        {
            return Licenses(Commands.GetRemoteLicenses, Credentials(user), timeOutSec);
        }

        /// <summary>
        /// The overloads that take a token use a fixed 60-second timeout.
        /// </summary>
        public List<RemoteLicense> GetRemoteLicenses(User user, CancellationToken token)
        {
            return Licenses(Commands.GetRemoteLicenses, Credentials(user), 60, token);
        }

        /// <summary>
        /// Shares its name with the other overloads but sends GetSubscriptionRemoteLicenses with
        /// the subscription id.
        /// </summary>
        public List<RemoteLicense> GetRemoteLicenses(int subscriptionId, User user, CancellationToken token)
        {
            return Licenses(Commands.GetSubscriptionRemoteLicenses, new { login = user.Login, pass = user.Pass, subscriptionId = subscriptionId }, 60, token);
        }

        public List<RemoteLicense> GetSubUpdatedLicenses(int subscriptionId, User user, int timeOutSec, CancellationToken token)
        {
            return Licenses(Commands.GetSubUpdatedLicenses, new { login = user.Login, pass = user.Pass, subscriptionId = subscriptionId }, timeOutSec, token);
        }

        public List<RemoteLicense> GetRegistrationLicense(User user, int timeOutSec, CancellationToken token)
        {
            return Licenses(Commands.GetRegistrationLicense, Credentials(user), timeOutSec, token);
        }

        public List<RemoteLicense> GetRemoteLicenseFromSubscription(User user, int subscriptionId, int timeOutSec, CancellationToken token)
        {
            return Licenses(Commands.GetRemoteLicenseFromSubscription, new { login = user.Login, pass = user.Pass, subscriptionId = subscriptionId }, timeOutSec, token);
        }

        public string GetSubscriptionLink(int subscriptionId, User user, int timeOutSec, CancellationToken token)
        {
            return CallValue<string>(Commands.GetSubscriptionLink, new { login = user.Login, pass = user.Pass, subscriptionId = subscriptionId }, timeOutSec, null, token);
        }

        /// <summary>
        /// A failed call gives a new default LastOrder rather than null.
        /// </summary>
        public LastOrder GetSubscriptionLastOrder(int subscriptionId)
        {
            return CallValue(Commands.GetSubscriptionLastOrder, new { subscriptionId = subscriptionId }, 10, new LastOrder()) ?? new LastOrder();
        }

        /// <summary>
        /// Gives false both when the server says false and when the call fails.
        /// </summary>
        public bool SyncSubscriptionLics(User user, int timeOutSec)
        {
            return CallValue(Commands.SyncSubscriptionLics, Credentials(user), timeOutSec, false);
        }

        /// <summary>
        /// A failed call reads as false, the same as updates not being disabled.
        /// </summary>
        public bool IsUpdatesDisabled(long licId)
        {
            return CallValue(Commands.IsUpdatesDisabled, new { licId = licId }, 10, false);
        }

        /// <summary>
        /// Asks the server to issue the software licence for this PC's machine code; true with
        /// the registration key only when the server issued it.
        /// </summary>
        public bool GenerateSoftLicenseFile(RemoteLicense license, User user, string cmCode, int timeOutSec, out string registrationKey)
        {
            // license?.Id lets a null licence send licId as null. An empty-string key counts as
            // failure just like null.
            registrationKey = CallValue<string>(Commands.GenerateSoftLicenseFile, new { login = user.Login, pass = user.Pass, licId = license?.Id, cmCode = cmCode, apiKey = Configuration.GenereteLicenseFileApiKey }, timeOutSec, null);
            return !string.IsNullOrEmpty(registrationKey);
        }

        /// <summary>
        /// Saves the licence file the server hands out for this licence at path; false when the
        /// server gives none.
        /// </summary>
        public bool DownloadLic(License license, string path)
        {
            // The server returns the file as a Base64 string; the 60-second timeout is fixed.
            string file = CallValue<string>(Commands.DownloadLicenseFile, new { licId = license.Id, apiKey = Configuration.GenereteLicenseFileApiKey }, 60, null);
            if (string.IsNullOrEmpty(file))
                return false;
            try
            {
                // Creates the target folder first. A path without a directory part, bad Base64 or
                // a write error is caught below and gives false.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, Convert.FromBase64String(file));
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Asks which of these licence ids the server has deleted; IsSuccess only on the
        /// server's success.
        /// </summary>
        public CheckDeletedLicensesResult CheckDeletedLicenses(List<long> ids)
        {
            // IsSuccess stays at its default unless a list arrives. An empty list from the server
            // is a success with no deletions.
            var result = new CheckDeletedLicensesResult();
            List<long> deleted = CallValue<List<long>>(Commands.CheckDeletedLicenses, new { ids = ids, apiKey = Configuration.CheckDeletedLicensesApiKey }, 20, null);
            if (deleted != null)
            {
                result.IsSuccess = true;
                result.DeletedLicenseIDs = deleted;
            }
            return result;
        }

        /// <summary>The given local licences the server has deleted, null when it can't tell.</summary>
        public List<LocalLicense> GetDeletedLicenses(List<LocalLicense> localLicenses, int timeOutSec)
        {
            // Sends only the ids; the result keeps, in their original order, the local objects
            // whose id the server listed. Example: local ids [1,2,2,3] and a server answer [2]
            // give both licences with id 2. Contains scans the whole list for each licence, so the
            // cost grows with both counts.
            List<long> deleted = CallValue<List<long>>(Commands.GetDeletedLicenses, new { ids = localLicenses.Select(l => l.Id).ToList(), apiKey = Configuration.CheckDeletedLicensesApiKey }, timeOutSec, null);
            return deleted == null ? null : localLicenses.Where(l => deleted.Contains(l.Id)).ToList();
        }

        public Response RequestTrial(User user, RequestTrialInfo info)
        {
            // Writes login and pass into the caller's info object, which stays changed after the
            // call; dist is filled only when the caller left it null.
            info.login = user.Login;
            info.pass = user.Pass;
            info.dist = info.dist ?? Configuration.DistributiveID;
            return CallResponse<Response>(Commands.RequestTrial, info, 20);
        }

        /// <summary>
        /// Sends whatever credentials info already holds; only dist gets a default.
        /// </summary>
        public Response RequestTrial(RequestTrialInfo info, int timeOutSec)
        {
            info.dist = info.dist ?? Configuration.DistributiveID;
            return CallResponse<Response>(Commands.RequestTrial, info, timeOutSec);
        }

        /// <summary>
        /// Every field of info goes into the body as it is, with no credentials or API key added.
        /// </summary>
        public Response SendSupportMessage(SupportMessageInfo info, int timeOutSec)
        {
            return CallResponse<Response>(Commands.SendSupportMessage, info, timeOutSec);
        }

        #endregion
    }
}
