using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using LicenseManagerLib;
using LicenseManagerLib.Controller.Log;
using LicenseManagerLib.Controller.Synchronization;
using LicenseManagerLib.Model.Common;
using LicenseManagerLib.Model.License;
using LicenseManagerLib.Model.Products;
using LicenseManagerLib.Model.Requests;
using LicenseManagerLib.Model.Responses;
using LicenseManagerLib.Model.User;
using LicenseManagerLib.ViewModel.Menu;
using LicenseManagerLocalizer.Properties;
using LicenseManagerGUI.LicenseDataGrid.ghTreeView;
using LicenseManagerGUI.LicenseDataGrid;
using LicenseManagerGUI.Dialogs;
using LicenseManagerGUI.Pages;
using LicenseManagerLib.Controller.ServerProtection;
using LicenseManagerGUI.Utils;
using LicenseManagerGUI.Properties;
using LicenseManagerLib.Controller;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using WebUpdater;
using LicenseManagerLib.Model.Web;


namespace LicenseManagerGUI
{
    /// <summary>
    /// Логика взаимодействия для App.xaml
    /// </summary>
    public partial class App : Application
    {

        private async Task<List<RemoteLicense>> RunCancellableLongTaskWithProgresShowDialog(int subscriptionId, CancellationTokenSource cts)
        {
            // Stays null if the call throws or is cancelled before assigning, so callers must
            // handle null.
            List<RemoteLicense> remoteLicenses = null;

            await RunCancellableLongTaskShowDialog(
                () =>
                {
                    // Waits up to 3600 (one hour) for licences created by the order the user is
                    // completing in the browser; the dialog's cancel button ends the wait through
                    // the token.
                    remoteLicenses = Instance.DornezoServerAPI.GetRemoteLicenseFromSubscription(User, subscriptionId, 3600, cts.Token);//3600 - 60min
                },
                Strings.MsgSubRenew,
                Strings.MsgCompleteOrderInBrowser, //Станица открыта в окне браузера. После оформления заказа, лицензии сами загрузятся.
                Strings.BtnCancel, //Отменить
                cts);

            return remoteLicenses;
        }



        /// <summary>
        /// Fetches only when the distribution supports subscriptions or no licences are held yet;
        /// otherwise it returns without any server call.
        /// </summary>
        public static async Task UpdateRemoteLicenses(User user)
        {
            if (PublicConstants.IsDistSupportSubscription || Instance.Licenses.Count == 0)
            {
                List<RemoteLicense> remoteLicenses = new List<RemoteLicense>();
                await RunLongTask(() => remoteLicenses = Instance.DornezoServerAPI.GetRemoteLicenses(user, 10), true);

                if (remoteLicenses != null)
                {
                    if (PublicConstants.IsDistSupportSubscription)
                    {
                        bool isSyncedSubLics = false;
                        string msg = "Sync lics by sub data:";
                        await RunLongTask(() =>
                        {
                            isSyncedSubLics = Instance.DornezoServerAPI.SyncSubscriptionLics(user, 60);
                        }, true);
                        Logger.Log(isSyncedSubLics ? msg + " SUCCESS" : msg + " FAIL", LogMessageLevel.Info);
                    }

                    // Fetched a second time so the list reflects whatever the subscription sync
                    // just changed; the first result is only used to decide whether to sync.
                    await RunLongTask(() => remoteLicenses = Instance.DornezoServerAPI.GetRemoteLicenses(user, 10), true);
                }

                // A null list means the fetch failed and is skipped; only an empty list triggers
                // the cancellable check for a registration licence.
                if (remoteLicenses != null && remoteLicenses.Count == 0)
                {
                    CancellationTokenSource cts = new CancellationTokenSource();
                    // This token source is never cancelled here, so cancelling is left to the
                    // dialog that receives it.
                    List<RemoteLicense> regRemoteLicenses = await Instance.GetRegistrationLicense(cts);
                    string msg = "Check for new reg lic. Get remote licenses for user:";
                    Logger.Log((regRemoteLicenses != null && regRemoteLicenses.Count > 0) ? msg + " SUCCESS" : msg + " FAIL OR CANCEL", LogMessageLevel.Info);
                }
            }
        }


        private async Task<List<RemoteLicense>> RunCancellableLongTask(CancellationTokenSource cts)
        {
            List<RemoteLicense> remoteLicenses = null;

            await RunCancellableLongTaskShowDialog(
                () =>
                {
                    remoteLicenses = Instance.DornezoServerAPI.GetRemoteLicenses(User, cts.Token);
                },
                Strings.MsgPleaseAwait,      //Пожалуйста подождите!
                Strings.MsgCheckForNewLics,  //Выполняется проверка наличия новых лицензий
                Strings.BtnCancel,           //Отменить
                cts);

            return remoteLicenses;
        }


        // Second copy of ResetPassword: the build uses the one in App.xaml.cs.
#if APP_SECOND_COPY
        public async Task<ResetPasswordResponse> ResetPassword(ResetPasswordInfo resetPassRequest)
        {
            // Pre-filled so that callers get an empty response rather than null if the call does
            // not assign one; the same holds for link and unlink.
            ResetPasswordResponse response = new ResetPasswordResponse();

            await RunLongTask(() =>
            {
                response = DornezoServerAPI.ResetPassword(resetPassRequest, 10);
            });

            return response;
        }
#endif

        // Second copy of LinkSocialToUser: the build uses the one in App.LicensesAndDongles.cs.
#if APP_SECOND_COPY
        public async Task<Response> LinkSocialToUser(OAuthUser oAuthUser)
        {
            Response response = new Response();

            await RunLongTask(() =>
            {
                response = DornezoServerAPI.LinkSocialToUser(User, oAuthUser, 10);
            });

            return response;
        }
#endif

        // Second copy of UnLinkSocialFromUser: the build uses the one in App.LicensesAndDongles.cs.
#if APP_SECOND_COPY
        public async Task<Response> UnLinkSocialFromUser(OAuthUser oAuthUser)
        {
            Response response = new Response();

            await RunLongTask(() =>
            {
                response = DornezoServerAPI.UnLinkSocialFromUser(User, oAuthUser, 10);
            });

            return response;
        }
#endif

        public async Task StartSocialAuthorization(OAUthProvider provider, CancellationTokenSource cts)
        {
            // An unknown provider leaves the prefix empty, so the password becomes ":" followed by
            // the token.
            string prefix = "";

            switch (provider)
            {
                case OAUthProvider.Google:
                    {
                        prefix = "google";
                        break;
                    }
                case OAUthProvider.Facebook:
                    {
                        prefix = "facebook";
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            AuthorizeSocialResponse response = await GetAuthorizeSocialResponse(provider, cts);

            if (response != null && response.IsAuthorized)
            {
                if (response.IsAlreadyLinked)
                {
                    User.Login = response.OAuthUser.Email;
                    // For an already linked account the password field carries "provider:token",
                    // e.g. "google:abc", instead of a real password.
                    User.Pass = prefix + ":" + response.Token;

                    await Authorize();

                    // Authorize may fail, so the user is saved and the licences page refreshed
                    // only once authorization is confirmed.
                    if (User.IsAuthorized)
                    {
                        if (User.IsRememberMe)
                        {
                            await SaveUser();
                        }

                        Logger.Log("Run InvalidateAuthorization in StartSocialAuthorization - App", LogMessageLevel.Info);
                        LicensesPage.InvalidateAuthorization(false);
                    }

                }
                else
                {
                    // The social account is kept so it can be linked after the user signs in or
                    // registers.
                    OAuthUsersForLink.Add(response.OAuthUser);

                    if (response.IsEmailAlreadyExists)
                    {
                        // The email is already registered, so the user must sign in with that
                        // account; social sign-in is hidden and the page is told to go on to
                        // licences afterwards.
                        SignInPage.NeedRedirectToLicensesPage = true;
                        SignInPage.ChangeConnectToSocialTextBlockVisibiliy(true);
                        SignInPage.ChangeSocialAuthVisibility(false);
                        Navigate(SignInPage);
                    }
                    else
                    {
                        // No account with this email exists yet, so the user goes to registration.
                        Navigate(RegisterPage);
                    }
                }
            }

        }



    }
}
