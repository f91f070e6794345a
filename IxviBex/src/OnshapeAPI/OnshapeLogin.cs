using IxviBex;
using OnshapeWPF;

namespace OnshapeAPI
{
    /// <summary>
    /// Onshape sign-in inside the program: the same OAuth flow as OnshapeOAuth, with the sign-in
    /// page shown in the embedded browser of the export window (exportWindow true) or of the
    /// main window.
    /// </summary>
    public class OnshapeLogin
    {
        private readonly OnshapeOAuth oauth;

        public OnshapeLogin(string baseUri, string clientId, string clientSecret)
        {
            oauth = new OnshapeOAuth(baseUri, clientId, clientSecret);
        }

        public string AccessToken => oauth.AccessToken;
        public string RefreshToken => oauth.RefreshToken;

        /// <summary>
        /// Blocks until the user has signed in (or the sign-in failed).
        /// </summary>
        public void DoAuthentication(bool exportWindow)
        {
            if (exportWindow)
            {
                oauth.Authenticate(url => ExportWindow.exportWindow.setAddressInBrowser(url));
            }
            else
            {
                oauth.Authenticate(url => MainWindow.mainWindow.setAddressInBrowser(url));
            }
        }
    }
}
