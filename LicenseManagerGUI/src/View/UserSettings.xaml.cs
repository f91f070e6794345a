/*
 * Settings page that shows the signed-in user's profile fields and lets them link or unlink Google
 * and Facebook accounts. On load it fills the name, email and phone boxes from App.Instance.User
 * and sets each provider's connect or remove button from the user's LinkedOAuthUsers list. The
 * four click handlers pass a provider to LinkProviderToUser or UnLinkProviderFromUser. These call
 * the App instance's async social-authorization and link or unlink methods, then update the
 * in-memory LinkedOAuthUsers list and the buttons so the page matches the server result.
 * GetOAuthUserByProvider is the shared lookup that decides whether a provider counts as already
 * linked.
 */
using LicenseManagerLib.Model.Responses;
using User = LicenseManagerLib.Model.User;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace LicenseManagerGUI.View
{
    /// <summary>
    /// Interaction logic for UserSettings.xaml
    /// </summary>
    public partial class UserSettings : Page
    {
        public UserSettings()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs each time the page loads and rebuilds the form from the shared App.Instance.User,
        /// so edits made elsewhere to that object show up on the next visit.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            App.HideMessage();
            // Resetting every provider to "not linked" first means an unauthorized user, or one
            // with no linked accounts, ends up with only the connect buttons showing; the loop
            // below then marks only the providers it finds.
            RefreshOauthButtons();
            if (App.Instance.User.IsAuthorized)
            {
                if (App.Instance.User.Name.Length > 0 || App.Instance.User.Email.Length > 0)
                {
                    // An empty separator array makes Split break on whitespace, and
                    // RemoveEmptyEntries drops runs of spaces. For example, "Anna  Maria Lee"
                    // gives ["Anna", "Maria", "Lee"], so the first-name box gets "Anna", the
                    // last-name box gets "Maria", and "Lee" is not shown.
                    string[] names = App.Instance.User.Name.Split(new char[0],StringSplitOptions.RemoveEmptyEntries);
                    if(names.Length > 0)
                    {
                        textBoxFirstName.Text = names[0];
                        if(names.Length > 1)
                        {
                            textBoxLastName.Text = names[1];
                        }
                        else
                        {
                            // A one-word name clears the last-name box so it does not keep text
                            // from before.
                            textBoxLastName.Text = "";
                        }
                    }
                    if(App.Instance.User.Email != null)
                    {
                        textBoxEmail.Text = App.Instance.User.Email;
                    }
                    if(App.Instance.User.Phone != null)
                    {
                        textBoxPhone.Text = App.Instance.User.Phone;
                    }
                }
                else if (App.Instance.User.LinkedOAuthUsers.Count > 0)
                {
                    textBoxFirstName.Text = App.Instance.User.LinkedOAuthUsers[0].Name;
                    textBoxEmail.Text = App.Instance.User.LinkedOAuthUsers[0].Email;
                }

                // Each linked entry switches its own provider's pair to show the remove button. An
                // entry whose provider is neither Google nor Facebook puts both pairs back to the
                // connect state.
                if(App.Instance.User.LinkedOAuthUsers.Count > 0)
                {
                    for (int i = 0; i < App.Instance.User.LinkedOAuthUsers.Count; i++)
                    {
                        if(App.Instance.User.LinkedOAuthUsers[i].Provider == User.OAUthProvider.Google)
                        {
                            BtnConnectGoogle.Visibility = Visibility.Hidden;
                            BtnRemoveConnectGoogle.Visibility = Visibility.Visible;
                        }
                        else if(App.Instance.User.LinkedOAuthUsers[i].Provider == User.OAUthProvider.Facebook)
                        {
                            BtnConnectFacebook.Visibility = Visibility.Hidden;
                            BtnRemoveConnectFacebook.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            BtnConnectGoogle.Visibility = Visibility.Visible;
                            BtnRemoveConnectGoogle.Visibility = Visibility.Hidden;

                            BtnConnectFacebook.Visibility = Visibility.Visible;
                            BtnRemoveConnectFacebook.Visibility = Visibility.Hidden;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts both providers into the unlinked state: the connect button shows and the remove
        /// button is hidden.
        /// </summary>
        private void RefreshOauthButtons()
        {
            BtnConnectGoogle.Visibility = Visibility.Visible;
            BtnRemoveConnectGoogle.Visibility = Visibility.Hidden;
            BtnConnectFacebook.Visibility = Visibility.Visible;
            BtnRemoveConnectFacebook.Visibility = Visibility.Hidden;
        }

        private void BtnConnectGoogle_Click(object sender, RoutedEventArgs e)
        {
            LinkProviderToUser(User.OAUthProvider.Google);
        }

        private void BtnRemoveConnectGoogle_Click(object sender, RoutedEventArgs e)
        {
            UnLinkProviderFromUser(User.OAUthProvider.Google);
        }

        private void BtnConnectFacebook_Click(object sender, RoutedEventArgs e)
        {
            LinkProviderToUser(User.OAUthProvider.Facebook);
        }

        private void BtnRemoveConnectFacebook_Click(object sender, RoutedEventArgs e)
        {
            UnLinkProviderFromUser(User.OAUthProvider.Facebook);
        }

        /// <summary>
        /// Links a provider in one of three ways, depending on local and server state. If no entry
        /// for the provider is in the local list, the user first goes through social authorization.
        /// The server may report that it has already added the link, and then no separate link call
        /// is made. Otherwise LinkSocialToUser is called with the returned OAuth user. Being async
        /// void, it must catch its own exceptions, which the surrounding try does by showing and
        /// logging them.
        /// </summary>
        async private void LinkProviderToUser(User.OAUthProvider provider)
        {
            try
            {
                App.HideMessage();
                // A non-null result here means the provider is already in the local list, so
                // authorization is skipped and the existing entry is sent to LinkSocialToUser.
                User.OAuthUser oAuthUserForLink = GetOAuthUserByProvider(App.Instance.User, provider);
                string tokenForSave = null;
                bool isAddedLinkDirectly = false;
                if (oAuthUserForLink == null)
                {
                    // The token source is created but never cancelled, so the authorization call
                    // runs until it finishes by itself.
                    System.Threading.CancellationTokenSource tokenSource = new System.Threading.CancellationTokenSource();
                    AuthorizeSocialResponse oauthResponse = await App.Instance.GetAuthorizeSocialResponse(provider, tokenSource);
                    if (oauthResponse != null && oauthResponse.IsAuthorized)
                    {
                        isAddedLinkDirectly = oauthResponse.IsAddedLink;
                        // The account is already linked elsewhere and the server did not add it
                        // now. Only a message is shown, and oAuthUserForLink stays null, so
                        // nothing below runs.
                        if (oauthResponse.IsAlreadyLinked == true && oauthResponse.IsAddedLink == false)
                        {
                            App.ShowMessageInForm(oauthResponse.OAuthUser.Email + " is already linked", true);
                        }
                        else
                        {
                            oAuthUserForLink = oauthResponse.OAuthUser;
                            tokenForSave = oauthResponse.Token;
                        }
                    }
                }
                if (oAuthUserForLink != null)
                {
                    Response linkResponse = null;
                    if (!isAddedLinkDirectly)
                    {
                        linkResponse = await App.Instance.LinkSocialToUser(oAuthUserForLink);
                    }
                    // A link counts as successful either when the server added it during
                    // authorization or when the explicit link call returned success.
                    if (isAddedLinkDirectly || (linkResponse != null && linkResponse.success))
                    {
                        String providerName = "";
                        if (provider == User.OAUthProvider.Google)
                        {
                            providerName = "google";
                        }
                        else if (provider == User.OAUthProvider.Facebook)
                        {
                            providerName = "facebook";
                        }

                        // The local list is updated here so that a later unlink click finds this
                        // entry through GetOAuthUserByProvider without reloading the user.
                        App.Instance.User.LinkedOAuthUsers.Add(oAuthUserForLink);
                        // A token exists only after a fresh authorization. It is stored as the
                        // login credential in the form "provider:token", e.g. "google:abc123",
                        // with the linked account's email as the login.
                        if (tokenForSave != null)
                        {
                            App.Instance.User.Login = oAuthUserForLink.Email;
                            App.Instance.User.Pass = providerName + ":" + tokenForSave;
                        }

                        App.ShowMessageInForm(oAuthUserForLink.Email + " successfully linked", false);
                        ChangeButtonVisibilityAfterLinkSocialToUser(provider, true);
                    }
                    else
                    {
                        App.ShowMessageInForm("Link user " + oAuthUserForLink.Email + " error: " + linkResponse.message, true);
                        ChangeButtonVisibilityAfterLinkSocialToUser(provider, false);
                    }
                }
                oAuthUserForLink = null;
                tokenForSave = null;
            }
            catch (Exception exLinkOauth)
            {
                App.ShowMessageInForm("Link error " + exLinkOauth.Message, true);
                LicenseManagerLib.Controller.Log.Logger.Error(exLinkOauth);
            }
        }

        /// <summary>
        /// Sets one provider's button pair to linked or unlinked. BeginInvoke queues the change on
        /// the page's UI thread instead of running it right away. Any provider other than Google is
        /// treated as Facebook.
        /// </summary>
        private void ChangeButtonVisibilityAfterLinkSocialToUser(User.OAUthProvider provider, bool linked)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (provider == User.OAUthProvider.Google)
                {
                    if (linked)
                    {
                        BtnConnectGoogle.Visibility = Visibility.Hidden;
                        BtnRemoveConnectGoogle.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        BtnConnectGoogle.Visibility = Visibility.Visible;
                        BtnRemoveConnectGoogle.Visibility = Visibility.Hidden;
                    }
                }
                else
                {
                    if (linked)
                    {
                        BtnConnectFacebook.Visibility = Visibility.Hidden;
                        BtnRemoveConnectFacebook.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        BtnConnectFacebook.Visibility = Visibility.Visible;
                        BtnRemoveConnectFacebook.Visibility = Visibility.Hidden;
                    }
                }
            }));
        }
        /// <summary>
        /// Unlinks a provider using the entry found in the local LinkedOAuthUsers list. If there is
        /// no such entry, nothing is sent to the server and only that provider's buttons are reset
        /// to connect. Any exception shows a generic error and is logged.
        /// </summary>
        async private void UnLinkProviderFromUser(User.OAUthProvider provider)
        {
            try
            {
                App.HideMessage();
                User.OAuthUser oAuthUserForLink = GetOAuthUserByProvider(App.Instance.User, provider);
                if (oAuthUserForLink == null)
                {
                    // With nothing to unlink, the buttons are corrected so the page stops offering
                    // a remove action for this provider.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (provider == User.OAUthProvider.Google)
                        {
                            BtnConnectGoogle.Visibility = Visibility.Visible;
                            BtnRemoveConnectGoogle.Visibility = Visibility.Hidden;
                        }
                        else
                        {
                            BtnConnectFacebook.Visibility = Visibility.Visible;
                            BtnRemoveConnectFacebook.Visibility = Visibility.Hidden;
                        }
                    }));
                    return;
                }
                Response unlinkResponse;
                if (oAuthUserForLink != null)
                {
                    unlinkResponse = await App.Instance.UnLinkSocialFromUser(oAuthUserForLink);

                    if (unlinkResponse.success)
                    {
                        // The entry is removed locally only after the server confirms, so on
                        // failure the list and buttons still show the account as linked.
                        App.Instance.User.LinkedOAuthUsers.Remove(oAuthUserForLink);

                        // The success message and button swap are queued on the UI thread
                        // together, so they appear at the same time.
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            App.ShowMessageInForm(oAuthUserForLink.Email + " successfully unlinked", false);
                            if (provider == User.OAUthProvider.Google)
                            {
                                BtnConnectGoogle.Visibility = Visibility.Visible;
                                BtnRemoveConnectGoogle.Visibility = Visibility.Hidden;
                            }
                            else
                            {
                                BtnConnectFacebook.Visibility = Visibility.Visible;
                                BtnRemoveConnectFacebook.Visibility = Visibility.Hidden;
                            }
                        }));
                    }
                    else
                    {
                        // The server's message is shown and the buttons are left as they were.
                        App.ShowMessageInForm("Unlink error: " + unlinkResponse.message, true);
                    }
                }
            }
            catch (Exception exUnLinkOAuthUser)
            {
                App.ShowMessageInForm("Unlink error", true);
                LicenseManagerLib.Controller.Log.Logger.Error(exUnLinkOAuthUser);
            }
        }

        /// <summary>
        /// Returns the first linked account whose provider matches, or null when the user has none
        /// for it. Callers treat null as "not linked".
        /// </summary>
        private User.OAuthUser GetOAuthUserByProvider(User.User user, User.OAUthProvider provider)
        {
            foreach (User.OAuthUser oAuthUser in user.LinkedOAuthUsers)
            {
                if (oAuthUser.Provider == provider)
                {
                    return oAuthUser;
                }
            }

            return null;
        }
    }
}
