// Stand-in for the vendor's web API (not available): a small HTTP server on 127.0.0.1 that
// answers the public JSON commands (POST .../ApiPublic, {"cmd"|"Method": name, "value": {...}})
// and stores multipart uploads (POST .../UploadStatisticData, .../UploadSupportAttachment) with
// their form fields under DataFolder. Callers reach it only through their own URL settings.
// To serve another call, add an entry to Commands or Uploads (GET downloads: Downloads).
// The mechanism library (Assembly-CSharp's remote library) is the packages stored as DataFolder/Mechanisms/<guid>.mmm.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VendorWebApiStandIn
{
    public class StandInServer
    {
        /// <summary>One stored upload: its form fields and the file kept in DataFolder.</summary>
        public class StoredUpload
        {
            public long Id { get; set; }
            public string Endpoint { get; set; }
            public Dictionary<string, string> Fields { get; set; }
            public string FileName { get; set; }
            public string StoredPath { get; set; }
            public long Size { get; set; }
            public string Hash { get; set; }
        }

        private readonly object sync = new object();
        private HttpListener listener;
        private long lastId;

        public string DataFolder { get; private set; }
        public string BaseUrl { get; private set; }
        public TextWriter Log { get; set; }
        public List<StoredUpload> StoredUploads { get; } = new List<StoredUpload>();

        /// <summary>ApiPublic commands by name; the handler gets "value" and returns the reply.</summary>
        public Dictionary<string, Func<JToken, JObject>> Commands { get; }

        /// <summary>Upload endpoints by the last segment of the path; the handler gets the stored upload.</summary>
        public Dictionary<string, Func<StoredUpload, JObject>> Uploads { get; }

        /// <summary>GET endpoints by the last segment of the path; the handler gets the query and returns the bytes (null: not found).</summary>
        public Dictionary<string, Func<System.Collections.Specialized.NameValueCollection, byte[]>> Downloads { get; }

        /// <summary>The mechanism library: one package (zip) per mechanism, named by its guid.</summary>
        public string MechanismsFolder => Path.Combine(DataFolder, "Mechanisms");

        public StandInServer(string dataFolder)
        {
            DataFolder = dataFolder;
            Commands = new Dictionary<string, Func<JToken, JObject>>(StringComparer.OrdinalIgnoreCase)
            {
                { "IsOnline", v => Reply(true, true) },
                { "GetStatisticData", GetStatisticData },
                { "sendSupportMessagePublic_v2", v => Reply(true, StoreMessage("sendSupportMessagePublic_v2", "SUP-", v)) },
                { "SendPostprocessorRequestPublic", v => Reply(true, StoreMessage("SendPostprocessorRequestPublic", "PP-", v)) },
                // The licence server calls of LicenseManagerGUI (LicenseManagerLib's DornezoServerAPIConnector): each is
                // refused. Those with "licen" in their name (GetRemoteLicenses, GenerateSoftLicenseFile,
                // CheckDeletedLicenses, ...) are refused by the rule in Handle before this table is read.
                { "Authorize", v => Reply(false, null, "Sign-in refused: the licence server stand-in has no accounts") },
                { "OauthAuth", v => Reply(false, null, "Social sign-in refused: the licence server stand-in has no accounts") },
                { "AuthorizeSocial", v => Reply(false, null, "Social sign-in refused: the licence server stand-in has no accounts") },
                { "Register", v => Reply(false, null, "Registration refused: the licence server stand-in creates no accounts") },
                { "ResetPassword", v => Reply(false, null, "Password reset refused: the licence server stand-in has no accounts") },
                { "LinkSocialToUser", v => Reply(false, null, "Link refused: the licence server stand-in has no accounts") },
                { "UnlinkSocialFromUser", v => Reply(false, null, "Unlink refused: the licence server stand-in has no accounts") },
                { "SignOut", v => Reply(false, null, "Not signed in") },
                { "GetDongleUsers", v => Reply(false, new JArray(), "Dongle users refused") },
                { "GetSubscriptionLink", v => Reply(false, null, "Subscriptions refused") },
                { "GetSubscriptionLastOrder", v => Reply(false, null, "Subscriptions refused") },
                { "SyncSubscriptionLics", v => Reply(false, false, "Subscriptions refused") },
                { "IsUpdatesDisabled", v => Reply(false, false, "Refused") },
                { "RequestTrial", v => Reply(false, null, "Trial request refused: the licence server stand-in issues no trials") },
                { "GetAllMechanisms", v => Reply(true, new JArray(MechanismPackages().Select(DescribeMechanism))) },
                { "GetMechanismParameters", GetMechanismParameters },
            };
            Downloads = new Dictionary<string, Func<System.Collections.Specialized.NameValueCollection, byte[]>>(StringComparer.OrdinalIgnoreCase)
            {
                { "GetMechanismPreview", q => ReadMechanismEntry(q["mechanismguid"], "mechanism_preview.png") },
                { "DownloadMechanismFile", q => MechanismPackage(q["mechanismguid"]) is string f ? File.ReadAllBytes(f) : null },
            };
            Uploads = new Dictionary<string, Func<StoredUpload, JObject>>(StringComparer.OrdinalIgnoreCase)
            {
                { "UploadStatisticData", u => Reply(true, u.Id) },
                { "UploadSupportAttachment", u => Reply(true, u.Id) },
            };
        }

        public static JObject Reply(bool success, object value, string message = null)
        {
            var reply = new JObject { { "success", success }, { "value", value == null ? JValue.CreateNull() : JToken.FromObject(value) } };
            if (message != null) reply.Add("message", message);
            return reply;
        }

        /// <summary>A port that was free on 127.0.0.1 a moment ago.</summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Start(int port)
        {
            Directory.CreateDirectory(DataFolder);
            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            var thread = new Thread(Listen) { IsBackground = true, Name = "VendorWebApiStandIn" };
            thread.Start(listener);
        }

        public void Stop()
        {
            var l = listener;
            listener = null;
            if (l != null) l.Close();
        }

        private void Listen(object state)
        {
            var l = (HttpListener)state;
            while (l.IsListening)
            {
                HttpListenerContext context;
                try { context = l.GetContext(); }
                catch (Exception) { break; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var endpoint = request.Url.AbsolutePath.TrimEnd('/').Split('/').Last();
            JObject reply;
            int statusCode = 200;
            try
            {
                if (request.HttpMethod == "GET" && Downloads.ContainsKey(endpoint))
                {
                    var bytes = Downloads[endpoint](request.QueryString);
                    WriteLog("GET " + request.Url.PathAndQuery + " -> " + (bytes == null ? "not found" : bytes.Length + " bytes"));
                    context.Response.StatusCode = bytes == null ? 404 : 200;
                    context.Response.ContentType = "application/octet-stream";
                    bytes = bytes ?? new byte[0];
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                    return;
                }
                if (request.HttpMethod != "POST")
                {
                    statusCode = 405;
                    reply = Reply(false, null, "POST only");
                }
                else if (endpoint.Equals("ApiPublic", StringComparison.OrdinalIgnoreCase))
                {
                    string body;
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                    var json = JObject.Parse(body);
                    var command = (string)(json["cmd"] ?? json["Method"] ?? json["name"]);
                    Func<JToken, JObject> handler;
                    if (command != null && command.IndexOf("licen", StringComparison.OrdinalIgnoreCase) >= 0)
                        reply = Reply(false, null, "Licence refused");
                    else if (command != null && Commands.TryGetValue(command, out handler))
                        reply = handler(json["value"] ?? json["parameters"]);
                    else
                        reply = Reply(false, null, "Unknown command: " + command);
                    WriteLog("POST " + request.Url.AbsolutePath + " " + command + " -> " + reply.ToString(Formatting.None));
                }
                else if (Uploads.ContainsKey(endpoint))
                {
                    var upload = StoreUpload(endpoint, request);
                    reply = Uploads[endpoint](upload);
                    WriteLog("POST " + request.Url.AbsolutePath + " stored " + upload.FileName + " (" + upload.Size + " bytes, fields " + string.Join(",", upload.Fields.Keys) + ")");
                }
                else
                {
                    statusCode = 404;
                    reply = Reply(false, null, "Not found");
                }
            }
            catch (Exception e)
            {
                statusCode = 400;
                reply = Reply(false, null, e.GetBaseException().Message);
                WriteLog("POST " + request.Url.AbsolutePath + " failed: " + e.GetBaseException().Message);
            }

            try
            {
                var bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
                context.Response.StatusCode = statusCode;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client went away.
            }
        }

        private void WriteLog(string line)
        {
            var log = Log;
            if (log != null) lock (sync) log.WriteLine(line);
        }

        private long NextId()
        {
            return Interlocked.Increment(ref lastId);
        }

        private string StoreMessage(string command, string keyPrefix, JToken value)
        {
            long id = NextId();
            var folder = Path.Combine(DataFolder, command);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, id + ".json"), (value ?? new JObject()).ToString(), Encoding.UTF8);
            return keyPrefix + id;
        }

        /// <summary>Reads the multipart form: text parts become fields, the part with a file name is stored.</summary>
        private StoredUpload StoreUpload(string endpoint, HttpListenerRequest request)
        {
            var content = new StreamContent(request.InputStream);
            content.Headers.ContentType = MediaTypeHeaderValue.Parse(request.ContentType);
            var parts = content.ReadAsMultipartAsync().Result;

            var upload = new StoredUpload { Id = NextId(), Endpoint = endpoint, Fields = new Dictionary<string, string>() };
            var folder = Path.Combine(DataFolder, endpoint, upload.Id.ToString());
            Directory.CreateDirectory(folder);
            foreach (var part in parts.Contents)
            {
                var disposition = part.Headers.ContentDisposition;
                var name = disposition != null && disposition.Name != null ? disposition.Name.Trim('"') : "";
                var fileName = disposition != null && disposition.FileName != null ? disposition.FileName.Trim('"') : null;
                if (fileName == null)
                {
                    upload.Fields[name] = part.ReadAsStringAsync().Result;
                    continue;
                }
                upload.FileName = Path.GetFileName(fileName);
                upload.StoredPath = Path.Combine(folder, upload.FileName);
                File.WriteAllBytes(upload.StoredPath, part.ReadAsByteArrayAsync().Result);
            }
            if (upload.StoredPath == null)
                throw new InvalidDataException("The form holds no file");

            upload.Fields["apikey"] = request.Headers["apikey"];
            File.WriteAllText(Path.Combine(folder, "fields.json"), JsonConvert.SerializeObject(upload.Fields), Encoding.UTF8);
            Describe(upload);
            lock (sync) StoredUploads.Add(upload);
            return upload;
        }

        private static void Describe(StoredUpload upload)
        {
            upload.Size = new FileInfo(upload.StoredPath).Length;
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(upload.StoredPath))
                upload.Hash = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
        }

        /// <summary>
        /// value {apiKey, licId, startAt, size}: the stored statistic uploads of that licence
        /// (all when it sent no licId field) as records {id, parentId, name, path, size, hash}.
        /// </summary>
        private JObject GetStatisticData(JToken value)
        {
            var licId = value == null ? null : (string)value["licId"];
            int startAt = value == null || value["startAt"] == null ? 0 : (int)value["startAt"];
            int size = value == null || value["size"] == null ? int.MaxValue : (int)value["size"];
            List<StoredUpload> uploads;
            lock (sync) uploads = StoredUploads.Where(u => u.Endpoint.Equals("UploadStatisticData", StringComparison.OrdinalIgnoreCase)).OrderBy(u => u.Id).ToList();

            string field;
            var records = uploads
                .Where(u => licId == null || !u.Fields.TryGetValue("licId", out field) || field == licId)
                .Skip(startAt).Take(size)
                .Select(u => new JObject
                {
                    { "id", u.Id },
                    { "parentId", u.Fields.TryGetValue("parentId", out field) && long.TryParse(field, out var parent) ? parent : 0 },
                    { "name", u.FileName },
                    { "path", u.Fields.TryGetValue("path", out field) ? field : u.FileName },
                    { "size", u.Size },
                    { "hash", u.Hash },
                });
            return Reply(true, new JArray(records));
        }

        /// <summary>The stored packages, by guid order.</summary>
        private IEnumerable<string> MechanismPackages()
        {
            return Directory.Exists(MechanismsFolder)
                ? Directory.GetFiles(MechanismsFolder, "*.mmm").OrderBy(f => f, StringComparer.OrdinalIgnoreCase)
                : Enumerable.Empty<string>();
        }

        /// <summary>The package of a guid; null for an unknown guid or one that is not a plain file name.</summary>
        private string MechanismPackage(string guid)
        {
            if (string.IsNullOrEmpty(guid) || guid.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || guid.Contains("..")) return null;
            var file = Path.Combine(MechanismsFolder, guid + ".mmm");
            return File.Exists(file) ? file : null;
        }

        private static byte[] ReadEntry(string package, string entryName)
        {
            using (var archive = ZipFile.OpenRead(package))
            {
                var entry = archive.GetEntry(entryName);
                if (entry == null) return null;
                using (var stream = entry.Open())
                using (var copy = new MemoryStream())
                {
                    stream.CopyTo(copy);
                    return copy.ToArray();
                }
            }
        }

        private byte[] ReadMechanismEntry(string guid, string entryName)
        {
            var package = MechanismPackage(guid);
            return package == null ? null : ReadEntry(package, entryName);
        }

        /// <summary>A package's params entry (JSON, UTF-8 with or without a byte order mark).</summary>
        private static JObject ReadParams(string package)
        {
            var bytes = ReadEntry(package, "mechanism_params.json");
            if (bytes == null) return new JObject();
            using (var reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true))
                return JObject.Parse(reader.ReadToEnd());
        }

        /// <summary>A package's params entry (written by the app when it saves a mechanism) as a library record.</summary>
        private static JObject DescribeMechanism(string package)
        {
            var meta = ReadParams(package);
            return new JObject
            {
                { "Guid", Path.GetFileNameWithoutExtension(package) },
                { "Type", meta["MechanismClass"] ?? "" },
                { "Brand", meta["MechanismType"] ?? "" },
                { "Model", meta["MechanismCaption"] ?? "" },
                { "AxesCount", meta["AxesCount"] ?? 0 },
                { "SupportedVersion", meta["ProgramVersion"] ?? "" },
                { "LastUpdate", new DateTimeOffset(File.GetLastWriteTimeUtc(package)).ToUnixTimeSeconds() },
            };
        }

        /// <summary>value {guid}: the package's params entry as a list of {Name, Value}.</summary>
        private JObject GetMechanismParameters(JToken value)
        {
            var package = MechanismPackage(value == null ? null : (string)value["guid"]);
            if (package == null) return Reply(false, null, "Unknown mechanism");
            var meta = ReadParams(package);
            return Reply(true, new JArray(meta.Properties().Select(p => new JObject { { "Name", p.Name }, { "Value", p.Value.ToString() } })));
        }
    }
}
