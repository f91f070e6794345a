/*
 * Wraps the Onshape REST calls the windows use: each public method builds a path under ApiPath and
 * hands it to a private helper (GetJson, GetString, GetStream, PostJson, Upload), and every helper
 * goes through the three-argument Send. Send puts the bearer AccessToken on every attempt and
 * follows redirects itself. The helpers turn a non-success status into an HttpRequestException
 * through EnsureSuccessStatusCode, while DownloadElementThumbnail reports it as false. AccessToken
 * must be set before the first API call. GetRefreshedOAuthToken only returns a new token, so the
 * caller stores it. Each response is read fully and disposed inside its helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OnshapeWPF.Api.Client.Model;

namespace OnshapeWPF.Api.Client
{
    /// <summary>
    /// Client of the Onshape REST API. The API is served under ApiUri + "/api/v6", the token refresh
    /// by the sign-in server at BaseUri + "/oauth/token". Requests carry the OAuth access token.
    /// </summary>
    public class OnshapeClient
    {
        private const string ApiPath = "/api/v6/";
        /// <summary>
        /// One client serves all requests. Automatic redirects are off so that Send sees each 3xx
        /// answer and repeats the request itself, with the Authorization header.
        /// </summary>
        private readonly HttpClient http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });

        /// <summary>
        /// Read on every attempt in Send, redirects included, so a token assigned between calls
        /// applies from the next request on.
        /// </summary>
        public string AccessToken { get; set; }
        /// <summary>
        /// Sent by GetRefreshedOAuthToken and replaced there only when the server's answer carries
        /// a new refresh_token.
        /// </summary>
        public string RefreshToken { get; set; }
        /// <summary>
        /// Only the token refresh uses BaseUri; API calls go to ApiUri.
        /// </summary>
        public string BaseUri { get; set; }
        public string ApiUri { get; set; } = "https://cad.onshape.com";
        /// <summary>
        /// ClientId and ClientSecret are read only by GetRefreshedOAuthToken, which puts them in
        /// the form body rather than in a header.
        /// </summary>
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }

        /// <summary>
        /// Exchanges RefreshToken for a new access token and returns it. A new refresh token sent
        /// back by the server replaces RefreshToken.
        /// </summary>
        public async Task<string> GetRefreshedOAuthToken()
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "grant_type", "refresh_token" },
                { "refresh_token", RefreshToken },
                { "client_id", ClientId },
                { "client_secret", ClientSecret }
            });
            // Posted straight through the shared client rather than through Send: the token
            // endpoint lies outside ApiPath and gets no bearer header.
            using (HttpResponseMessage response = await http.PostAsync(BaseUri.TrimEnd('/') + "/oauth/token", form).ConfigureAwait(false))
            {
                // A rejected refresh throws here, before RefreshToken is changed.
                response.EnsureSuccessStatusCode();
                JObject token = JObject.Parse(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                if (token["refresh_token"] != null)
                {
                    RefreshToken = (string)token["refresh_token"];
                }
                // The access token is returned but not stored; assign it to AccessToken before the
                // next API call.
                return (string)token["access_token"];
            }
        }

        public Task<OnshapeUser> GetUserCompact()
        {
            return GetJson<OnshapeUser>("users/sessioninfo");
        }

        public Task<List<OnshapeDocument>> GetDocuments(int offset, int limit)
        {
            // offset and limit go into the query as they are: offset 40 and limit 20 give
            // "documents?offset=40&limit=20".
            return GetDocumentPage("documents?offset=" + offset + "&limit=" + limit);
        }

        public Task<List<OnshapeDocument>> GetDocumentsFilteredByName(OnshapeDocumentFilterType filter, string name, int offset = 0, int limit = 20)
        {
            // The name is percent-escaped, so "a b&c" becomes "a%20b%26c", and a null name
            // searches with an empty q. The filter is sent as the enum's number.
            return GetDocumentPage("documents?filter=" + (int)filter + "&q=" + Uri.EscapeDataString(name ?? "")
                + "&offset=" + offset + "&limit=" + limit);
        }

        public Task<OnshapeDocument> GetDocument(string documentId)
        {
            return GetJson<OnshapeDocument>("documents/" + documentId);
        }

        /// <summary>
        /// Saves the document's name and description.
        /// </summary>
        public Task UpdateDocument(OnshapeDocument document)
        {
            // Only name and description are sent; no other field of document goes into the body.
            return PostJson("documents/" + document.id, new JObject { { "name", document.name }, { "description", document.description } });
        }

        /// <summary>
        /// Creates a private document for a TelbeRa project; its description carries the "[stc] "
        /// mark and the project name, as the document list expects.
        /// </summary>
        public async Task<OnshapeDocument> CreateTelbeRaDocument(string name)
        {
            var body = new JObject
            {
                { "name", name },
                { "description", "[stc] " + OnshapeWPF.Common.NameParser.getOnlyProjectName(name) },
                { "isPublic", false }
            };
            string json = await PostJson("documents", body).ConfigureAwait(false);
            // Deserialized from the response body, so any field the body lacks stays null.
            return JsonConvert.DeserializeObject<OnshapeDocument>(json);
        }

        public Task DeleteDocument(string documentId)
        {
            // Any non-success status throws through the two-argument Send.
            return Send(HttpMethod.Delete, "documents/" + documentId);
        }

        public Task<List<OnshapeWorkspace>> GetWorkspaces(string documentId)
        {
            return GetJson<List<OnshapeWorkspace>>("documents/d/" + documentId + "/workspaces");
        }

        public Task<List<OnshapeElement>> GetWorkspaceElements(string documentId, string workspaceId)
        {
            return GetJson<List<OnshapeElement>>("documents/d/" + documentId + "/w/" + workspaceId + "/elements");
        }

        public Task DeleteElement(string documentId, string workspaceId, string elementId)
        {
            return Send(HttpMethod.Delete, "elements/d/" + documentId + "/w/" + workspaceId + "/e/" + elementId);
        }

        /// <summary>
        /// The part studio's parts as a Parasolid (.x_t) file, in a seekable stream.
        /// wvm is "w", "v" or "m" (workspace, version, microversion).
        /// </summary>
        public Task<Stream> ExportPartstudioToParasolid(string documentId, string wvm, string wvmId, string elementId)
        {
            // Send follows any redirect on the way, and GetStream then reads the whole body into
            // memory.
            return GetStream("partstudios/d/" + documentId + "/" + wvm + "/" + wvmId + "/e/" + elementId + "/parasolid");
        }

        /// <summary>
        /// The content of an uploaded file (blob element), in a seekable stream.
        /// </summary>
        public Task<Stream> DownloadBlobelement(string documentId, string wvm, string wvmId, string elementId)
        {
            return GetStream("blobelements/d/" + documentId + "/" + wvm + "/" + wvmId + "/e/" + elementId);
        }

        /// <summary>
        /// Uploads data as a new file (blob element) named fileName. mediaType may be null.
        /// </summary>
        public Task CreateBlobelement(string documentId, string workspaceId, string mediaType, string fileName, byte[] data)
        {
            return Upload("blobelements/d/" + documentId + "/w/" + workspaceId, mediaType, fileName, data);
        }

        /// <summary>
        /// Replaces the content of an existing blob element. mediaType may be null.
        /// </summary>
        public Task UpdateBlobelement(string documentId, string workspaceId, string elementId, string mediaType, string fileName, byte[] data)
        {
            return Upload("blobelements/d/" + documentId + "/w/" + workspaceId + "/e/" + elementId, mediaType, fileName, data);
        }

        /// <summary>
        /// Saves the document's thumbnail in the given size (e.g. "300x170") to filePath.
        /// </summary>
        public async Task DownloadDocumentThumbnail(string documentId, string size, string filePath)
        {
            // Unlike DownloadElementThumbnail, a failed request throws here and no file is
            // written.
            using (HttpResponseMessage response = await Send(HttpMethod.Get, "thumbnails/d/" + documentId + "/s/" + size, null).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                await SaveContent(response, filePath).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Saves the element's thumbnail to filePath; false when the element has none.
        /// </summary>
        public async Task<bool> DownloadElementThumbnail(string documentId, string workspaceId, string elementId, string size, string filePath)
        {
            using (HttpResponseMessage response = await Send(HttpMethod.Get, "thumbnails/d/" + documentId + "/w/" + workspaceId + "/e/" + elementId + "/s/" + size, null).ConfigureAwait(false))
            {
                // Any non-success status returns false without creating filePath.
                if (!response.IsSuccessStatusCode)
                {
                    return false;
                }
                await SaveContent(response, filePath).ConfigureAwait(false);
                return true;
            }
        }

        private async Task<List<OnshapeDocument>> GetDocumentPage(string path)
        {
            JObject page = JObject.Parse(await GetString(path).ConfigureAwait(false));
            // The paged answer holds the documents under "items"; without that key the result is
            // an empty list, not null.
            return page["items"]?.ToObject<List<OnshapeDocument>>() ?? new List<OnshapeDocument>();
        }

        private async Task<T> GetJson<T>(string path)
        {
            // A body of "null" gives default(T), which is null for the reference types used here.
            return JsonConvert.DeserializeObject<T>(await GetString(path).ConfigureAwait(false));
        }

        private async Task<string> GetString(string path)
        {
            using (HttpResponseMessage response = await Send(HttpMethod.Get, path, null).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                // The body is read before the using block disposes the response.
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }

        private async Task<Stream> GetStream(string path)
        {
            using (HttpResponseMessage response = await Send(HttpMethod.Get, path, null).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                // The body is copied into a MemoryStream at position 0, so the stream stays
                // readable and seekable after the response is disposed. A large export is
                // therefore held whole in memory.
                return new MemoryStream(await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
            }
        }

        private async Task<string> PostJson(string path, JObject body)
        {
            // The body is sent as compact JSON in UTF-8, with the application/json content type.
            var content = new StringContent(body.ToString(Formatting.None), Encoding.UTF8, "application/json");
            using (HttpResponseMessage response = await Send(HttpMethod.Post, path, content).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }

        private async Task Upload(string path, string mediaType, string fileName, byte[] data)
        {
            var file = new ByteArrayContent(data);
            // A null mediaType falls back to application/octet-stream.
            file.Headers.ContentType = new MediaTypeHeaderValue(mediaType ?? "application/octet-stream");
            // The form has two parts: the percent-escaped name as "encodedFilename", and the bytes
            // as "file" with fileName in its Content-Disposition. For example, "a b.stc" goes in
            // the first part as "a%20b.stc".
            var form = new MultipartFormDataContent
            {
                { new StringContent(Uri.EscapeDataString(fileName)), "encodedFilename" },
                { file, "file", fileName }
            };
            using (HttpResponseMessage response = await Send(HttpMethod.Post, path, form).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
            }
        }

        private async Task Send(HttpMethod method, string path)
        {
            // Used for calls whose body is not needed, the deletes: the response is only checked
            // and disposed.
            using (HttpResponseMessage response = await Send(method, path, null).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
            }
        }

        /// <summary>
        /// Sends an authorised request. Redirects (Onshape answers exports with one) are followed
        /// here, so that the access token goes along to the new address.
        /// </summary>
        private async Task<HttpResponseMessage> Send(HttpMethod method, string path, HttpContent content)
        {
            // On the first attempt path is relative to ApiPath; later attempts use the absolute
            // redirect target.
            string uri = ApiUri.TrimEnd('/') + ApiPath + path;
            for (int redirects = 0; ; redirects++)
            {
                // A new request message is built for each attempt, because a sent
                // HttpRequestMessage can't be sent again.
                var request = new HttpRequestMessage(method, uri) { Content = content };
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", AccessToken);
                request.Headers.Accept.ParseAdd("application/json, application/octet-stream, */*");
                HttpResponseMessage response = await http.SendAsync(request).ConfigureAwait(false);
                int status = (int)response.StatusCode;
                // 1xx, 2xx, 4xx and 5xx answers come back at once, and so does a 3xx without
                // Location. When redirects reaches 5, the sixth answer is returned even if it is a
                // 3xx, and a caller's EnsureSuccessStatusCode then throws.
                if (status < 300 || status >= 400 || response.Headers.Location == null || redirects == 5)
                {
                    return response;
                }
                uri = new Uri(new Uri(uri), response.Headers.Location).ToString();
                // Every follow-up request is a GET without a body, whatever the first method was.
                method = HttpMethod.Get;
                content = null;
                // Each redirect answer is disposed before the next attempt; only the last response
                // reaches the caller, which disposes it.
                response.Dispose();
            }
        }

        private static async Task SaveContent(HttpResponseMessage response, string filePath)
        {
            // File.Create overwrites an existing file, and the body is streamed into it.
            using (FileStream file = File.Create(filePath))
            {
                await response.Content.CopyToAsync(file).ConfigureAwait(false);
            }
        }
    }
}
