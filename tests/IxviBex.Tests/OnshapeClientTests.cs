/*
 * Drives OnshapeClient and the OAuth helper against LoopbackServer instances that play the sign-in
 * host and the API host, then checks both the data returned and the requests recorded: method,
 * path, body and Authorization header. Most tests build their client through Client, which points
 * only the API address at the server with the fixed access token "tok", so every API request is
 * expected to carry "Bearer tok". The refresh-token test writes the "tn" registry value and puts
 * the earlier value back in a finally block, even when an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using OnshapeWPF.Api.Client;
using OnshapeWPF.Api.ConsoleApp;
using Xunit;
using Reply = IxviBex.Tests.LoopbackServer.Reply;

namespace IxviBex.Tests
{
    /// <summary>
    /// The Onshape client as the windows use it, against a loopback server standing in for Onshape.
    /// </summary>
    public class OnshapeClientTests
    {
        /// <summary>
        /// BaseUri is left unset, so only API calls reach the server; the sign-in tests configure
        /// the token host themselves.
        /// </summary>
        private static OnshapeClient Client(LoopbackServer server) =>
            new OnshapeClient { ApiUri = server.BaseUri, AccessToken = "tok", ClientId = "id", ClientSecret = "secret" };

        [Fact]
        public async Task SignIn_StoredRefreshTokenGivesAccessToken_SignOutClearsIt()
        {
            // The earlier value is saved first so that the finally block can restore it.
            string saved = Utils.GetRegistry("tn");
            try
            {
                Utils.SetRegistry("tn", "refresh-1");
                // Separate token and API servers let each side's requests be checked with
                // Single().
                using (var server = new LoopbackServer(r => Reply.Json("{\"access_token\":\"access-2\",\"refresh_token\":\"refresh-2\"}")))
                using (var api = new LoopbackServer(r => Reply.Json("{\"name\":\"Ann\"}")))
                {
                    var client = new OnshapeClient { BaseUri = server.BaseUri, ApiUri = api.BaseUri, RefreshToken = Utils.GetRegistry("tn"), ClientId = "id", ClientSecret = "secret" };
                    // The refreshed token is assigned back to AccessToken inside the assertion;
                    // GetUserCompact below relies on that assignment to send "Bearer access-2".
                    Assert.Equal("access-2", client.AccessToken = await client.GetRefreshedOAuthToken());
                    Assert.Equal("refresh-2", client.RefreshToken);
                    Assert.Equal("Ann", (await client.GetUserCompact()).name);
                    var request = server.Requests.Single();
                    Assert.Equal("POST /oauth/token", request.Method + " " + request.PathAndQuery);
                    Assert.Contains("grant_type=refresh_token", request.Body);
                    // The request carries the token that was stored before the call, "refresh-1",
                    // not the one returned.
                    Assert.Contains("refresh_token=refresh-1", request.Body);
                    Assert.Equal("/api/v6/users/sessioninfo Bearer access-2", api.Requests.Single().PathAndQuery + " " + api.Requests[0].Authorization);
                }
                // Signing out is modelled as storing an empty string, which must read back as "".
                Utils.SetRegistry("tn", "");
                Assert.Equal("", Utils.GetRegistry("tn"));
            }
            finally
            {
                Utils.SetRegistry("tn", saved);
            }
        }

        [Fact]
        public void SignIn_BrowserLoginExchangesTheCodeTheBrowserBringsBack()
        {
            using (var server = new LoopbackServer(r => Reply.Json("{\"access_token\":\"access-1\",\"refresh_token\":\"refresh-1\"}")))
            {
                // RedirectUri is a second free loopback address, where the OAuth helper receives
                // the browser's return; the callback below plays the browser.
                var oauth = new OnshapeAPI.OnshapeOAuth(server.BaseUri, "id", "secret") { RedirectUri = LoopbackServer.FreeAddress() };
                string shown = null;
                // The browser: shows the sign-in page, then Onshape sends it back to the redirect address.
                oauth.Authenticate(page =>
                {
                    shown = page;
                    // The state is everything after "&state=", which is 7 characters long, so the
                    // test relies on state being the last parameter of the page address.
                    string state = page.Substring(page.IndexOf("&state=") + 7);
                    // The redirect request is sent from another task so the callback returns at
                    // once; the assertions after Authenticate expect the code C1 to have been
                    // exchanged by the time it returns.
                    Task.Run(() => new HttpClient().GetStringAsync(oauth.RedirectUri + "?code=C1&state=" + state));
                });
                Assert.StartsWith(server.BaseUri + "/oauth/authorize?response_type=code&client_id=id", shown);
                Assert.Equal(OnshapeAPI.OnshapeOAuthStatus.Authenticated, oauth.Status);
                Assert.Equal("refresh-1", oauth.RefreshToken);
                Assert.Contains("grant_type=authorization_code&code=C1", server.Requests.Single().Body);
            }
        }

        [Fact]
        public async Task OpenDocument_ListsWorkspaceElementsAndMarksProjects()
        {
            // Requests are told apart by path: a path ending in "/workspaces" gets the workspace
            // list, every other path gets the element list.
            using (var server = new LoopbackServer(r => r.PathAndQuery.EndsWith("/workspaces")
                ? Reply.Json("[{\"id\":\"W0\",\"name\":\"Old\"},{\"id\":\"W1\",\"name\":\"Main\"}]")
                : Reply.Json("[{\"id\":\"E1\",\"name\":\"Part Studio 1\",\"elementType\":\"PARTSTUDIO\"}," +
                             "{\"id\":\"E2\",\"name\":\"TelbeRaProject.stc\",\"elementType\":\"BLOB\"}," +
                             "{\"id\":\"E3\",\"name\":\"TelbeRaProject.png\",\"elementType\":\"BLOB\"}]")))
            {
                var client = Client(server);
                var workspaces = await client.GetWorkspaces("D");
                // Last() picks W1, and the second expected path confirms that this id is the one
                // used.
                var elements = await client.GetWorkspaceElements("D", workspaces.Last().id);
                Assert.Equal(new[] { "PARTSTUDIO", "BLOB", "BLOB" }, elements.Select(e => e.elementType));
                // Only the BLOB named with ".stc" counts as a project; the part studio and the
                // ".png" blob do not.
                Assert.Equal(new[] { false, true, false }, elements.Select(e => e.isTelbeRaProject));
                Assert.Equal(new[] { "/api/v6/documents/d/D/workspaces", "/api/v6/documents/d/D/w/W1/elements" },
                    server.Requests.Select(r => r.PathAndQuery));
                Assert.All(server.Requests, r => Assert.Equal("Bearer tok", r.Authorization));
            }
        }

        [Fact]
        public async Task SendPartStudio_FollowsTheExportRedirectWithTheToken()
        {
            byte[] parasolid = Encoding.ASCII.GetBytes("**PARASOLID**");
            // The export path answers 307 with a relative Location; the client has to follow it to
            // the external-data path and still send the bearer token there, which is checked
            // below.
            using (var server = new LoopbackServer(r => r.PathAndQuery.EndsWith("/parasolid")
                ? new Reply { Status = 307, Location = "/api/v6/documents/d/D/externaldata/X" }
                : new Reply { ContentType = "application/octet-stream", Body = parasolid }))
            {
                Stream stream = await Client(server).ExportPartstudioToParasolid("D", "w", "W", "E");
                // The stream's length is checked after ProcessContentStream, and it is rewound
                // before the content is read back.
                await Utils.ProcessContentStream(stream);
                Assert.Equal(parasolid.Length, stream.Length);
                stream.Seek(0, SeekOrigin.Begin);
                // ReadBytes(100) asks for more than the 13 payload bytes and returns only what is
                // there, so the equality also shows nothing extra was appended.
                Assert.Equal(parasolid, new BinaryReader(stream).ReadBytes(100));
                Assert.Equal(new[] { "/api/v6/partstudios/d/D/w/W/e/E/parasolid", "/api/v6/documents/d/D/externaldata/X" },
                    server.Requests.Select(r => r.PathAndQuery));
                Assert.Equal("Bearer tok", server.Requests[1].Authorization);
            }
        }

        [Fact]
        public async Task DownloadProject_ReturnsTheBlobContent()
        {
            using (var server = new LoopbackServer(r => new Reply { ContentType = "application/octet-stream", Body = new byte[] { 1, 2, 3 } }))
            {
                Stream stream = await Client(server).DownloadBlobelement("D", "w", "W", "E");
                Assert.Equal(3, stream.Length);
                Assert.Equal("GET /api/v6/blobelements/d/D/w/W/e/E", server.Requests[0].Method + " " + server.Requests[0].PathAndQuery);
            }
        }

        [Fact]
        public async Task Export_UploadsNewAndReplacesExistingBlob()
        {
            using (var server = new LoopbackServer(r => Reply.Json("{}")))
            {
                var client = Client(server);
                await client.CreateBlobelement("D", "W", null, "TelbeRaProject.stc", Encoding.ASCII.GetBytes("project-bytes"));
                await client.UpdateBlobelement("D", "W", "E", null, "TelbeRaProject.png", Encoding.ASCII.GetBytes("png-bytes"));
                Assert.Equal(new[] { "POST /api/v6/blobelements/d/D/w/W", "POST /api/v6/blobelements/d/D/w/W/e/E" },
                    server.Requests.Select(r => r.Method + " " + r.PathAndQuery));
                // The upload body is checked only for containing the file name and content, not
                // for its exact layout.
                Assert.Contains("filename=TelbeRaProject.stc", server.Requests[0].Body);
                Assert.Contains("project-bytes", server.Requests[0].Body);
                Assert.Contains("png-bytes", server.Requests[1].Body);
            }
        }

        [Fact]
        public async Task DeleteDocument_SendsDelete_AndAFailureThrows()
        {
            // Only the path ending "/GONE" gets 404, so the first delete succeeds and the second
            // fails.
            using (var server = new LoopbackServer(r => new Reply { Status = r.PathAndQuery.EndsWith("/GONE") ? 404 : 200 }))
            {
                var client = Client(server);
                await client.DeleteDocument("D");
                Assert.Equal("DELETE /api/v6/documents/D", server.Requests[0].Method + " " + server.Requests[0].PathAndQuery);
                // A non-success status reaches the caller as HttpRequestException.
                await Assert.ThrowsAsync<HttpRequestException>(() => client.DeleteDocument("GONE"));
            }
        }

        [Theory]
        [InlineData(200, true)]
        [InlineData(404, false)]
        public async Task ElementThumbnail_IsSavedOnlyWhenOnshapeHasOne(int status, bool saved)
        {
            // A unique temporary file name for each run, so a file left by an earlier run cannot
            // make the check pass.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".jpg");
            using (var server = new LoopbackServer(r => new Reply { Status = status, ContentType = "image/jpeg", Body = new byte[] { 9, 9 } }))
            {
                Assert.Equal(saved, await Client(server).DownloadElementThumbnail("D", "W", "E", "300x170", path));
                Assert.Equal("/api/v6/thumbnails/d/D/w/W/e/E/s/300x170", server.Requests[0].PathAndQuery);
            }
            // Checked after the server is disposed: on 404 no file may be written; File.Delete
            // does not throw when the file is missing.
            Assert.Equal(saved, File.Exists(path));
            File.Delete(path);
        }
    }
}
