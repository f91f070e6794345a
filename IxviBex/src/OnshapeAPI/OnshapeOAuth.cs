using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace OnshapeAPI
{
    /// <summary>
    /// Onshape sign-in by the OAuth 2 authorization-code flow: the sign-in page opens in a
    /// browser, Onshape sends the browser back to RedirectUri on this machine with a code, and the
    /// code is exchanged for the access and refresh tokens at baseUri/oauth/token.
    /// The windows offer the embedded browser and the system browser at the same time, so one
    /// sign-in is shared: a second start while one waits opens the same page and gets the same
    /// tokens.
    /// </summary>
    public class OnshapeOAuth
    {
        private static readonly object sync = new object();
        private static Task<JObject> pendingTokens;
        private static string pendingPage;

        private readonly string baseUri;
        private readonly string clientId;
        private readonly string clientSecret;

        public OnshapeOAuth(string baseUri, string clientId, string clientSecret)
        {
            this.baseUri = baseUri.TrimEnd('/');
            this.clientId = clientId;
            this.clientSecret = clientSecret;
            Status = OnshapeOAuthStatus.Initialized;
        }

        /// <summary>
        /// The redirect address registered for the client id; a listener on it receives the code.
        /// </summary>
        public string RedirectUri { get; set; } = "http://localhost:8085/";
        public string AccessToken { get; private set; }
        public string RefreshToken { get; private set; }
        public OnshapeOAuthStatus Status { get; private set; }

        /// <summary>
        /// Opens the sign-in page in the system browser and blocks until the tokens are in.
        /// </summary>
        public void AuthenticateBlocking()
        {
            Authenticate(url => Process.Start(url));
        }

        /// <summary>
        /// Runs the flow with openPage showing the sign-in page (the system or embedded browser)
        /// and blocks until it ends. On failure Status is Error and the tokens stay null.
        /// </summary>
        internal void Authenticate(Action<string> openPage)
        {
            Status = OnshapeOAuthStatus.IsAuthenticating;
            try
            {
                Task<JObject> tokens;
                string page;
                lock (sync)
                {
                    if (pendingTokens == null || pendingTokens.IsCompleted)
                    {
                        string state = Guid.NewGuid().ToString("N");
                        var listener = new HttpListener();
                        listener.Prefixes.Add(RedirectUri);
                        listener.Start();
                        pendingPage = baseUri + "/oauth/authorize?response_type=code&client_id=" + Uri.EscapeDataString(clientId)
                            + "&redirect_uri=" + Uri.EscapeDataString(RedirectUri) + "&state=" + state;
                        pendingTokens = Task.Run(() => ReceiveTokens(listener, state));
                    }
                    tokens = pendingTokens;
                    page = pendingPage;
                }
                openPage(page);
                JObject token = tokens.Result;
                AccessToken = (string)token["access_token"];
                RefreshToken = (string)token["refresh_token"];
                Status = OnshapeOAuthStatus.Authenticated;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: Onshape sign-in failed: " + ex.Message);
                Status = OnshapeOAuthStatus.Error;
            }
        }

        /// <summary>
        /// Waits for the browser to come back with the code, answers it with a short page, and
        /// exchanges the code for the tokens.
        /// </summary>
        private JObject ReceiveTokens(HttpListener listener, string state)
        {
            string code;
            using (listener)
            {
                HttpListenerContext context = listener.GetContext();
                code = state.Equals(context.Request.QueryString["state"]) ? context.Request.QueryString["code"] : null;
                byte[] answer = Encoding.UTF8.GetBytes("<html><body>" + (code != null ? "Signed in to Onshape. You can close this page." : "Sign-in failed.") + "</body></html>");
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
            if (code == null)
            {
                throw new InvalidOperationException("Onshape sent no authorization code");
            }
            using (var http = new HttpClient())
            {
                var form = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "grant_type", "authorization_code" },
                    { "code", code },
                    { "client_id", clientId },
                    { "client_secret", clientSecret },
                    { "redirect_uri", RedirectUri }
                });
                HttpResponseMessage response = http.PostAsync(baseUri + "/oauth/token", form).Result;
                response.EnsureSuccessStatusCode();
                return JObject.Parse(response.Content.ReadAsStringAsync().Result);
            }
        }
    }
}
