using LicenseManagerGUI.Notification;
using LicenseManagerGUI.Providers;
using LicenseManagerGUI.Sessions;
using LicenseManagerLib;
using LicenseManagerLib.Controller;
using LicenseManagerLib.Controller.Log;
using LicenseManagerLib.Model.Common;
using LicenseManagerLib.Model.Container;
using LicenseManagerLib.Model.Enum;
using LicenseManagerLib.Model.License;
using License = LicenseManagerLib.Model.License.License;
using LicenseManagerLib.Model.Machine;
using LicenseManagerLib.Model.Requests;
using LicenseManagerLib.Model.Responses;
using LicenseManagerLib.Model.Subscription;
using LicenseManagerLib.Model.User;
using LicenseManagerLocalizer.Properties;
using MahApps.Metro;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media.Animation;

namespace LicenseManagerGUI
{
  public partial class App : Application
  {
    private async void FavoriteSubscriptionView(int subscriptionId, bool needShowSubscriptionExpired)
    {
      string url = PublicConstants.SUBSCRIBE_PROMO_PAGE;
      // A subscription ID of zero or less keeps the promo page as the target.
      if (subscriptionId > 0)
      {
        if (needShowSubscriptionExpired)
        {
          LastOrder lastOrder = this.DornezoServerAPI.GetSubscriptionLastOrder(subscriptionId);
          // An order ID of zero or a null key cannot build a payment link, so the user falls back
          // to the subscription view page.
          if (lastOrder.OrderID != 0 && lastOrder.OrderKey != null)
            url = PublicConstants.ORDER_PAY + lastOrder.OrderID.ToString() + "/?pay_for_order=true&key=" + lastOrder.OrderKey + "&subscription_renewal=true";
          else
            url = PublicConstants.VIEW_SUBSCRIPTION + subscriptionId.ToString();
        }
        else
          url = PublicConstants.VIEW_SUBSCRIPTION + subscriptionId.ToString();
      }
      Process.Start(new ProcessStartInfo(url));
      // Only a pay-for-order page leads to a payment, so the license poll runs only then; the
      // promo and view-subscription pages return right after the browser opens.
      if (!url.Contains("pay_for_order"))
        return;
      await this.ProcessSubcriptionUpdatedLicenses();
    }

    private async Task ProcessSubcriptionUpdatedLicenses()
    {
      List<int> intList = new List<int>();
      foreach (License license in this.Licenses)
      {
        // Containers are skipped, and so are licenses with no positive subscription ID.
        if (license.RemoteLicense.SubscriptionId > 0 && !license.IsContainer())
          intList.Add(license.RemoteLicense.SubscriptionId);
      }
      CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
      if (intList.Count != 0)
      {
        // Only the first subscription ID found is polled; other subscriptions among the licenses
        // are not checked here.
        List<RemoteLicense> remoteLicenses = await App.Instance.GetSubUpdatedLicenses(intList.First<int>(), cancelTokenSource);
        if (remoteLicenses != null && remoteLicenses.Count != 0)
        {
          // IsSubPayed stays true only while the refresh and button updates run, and is reset
          // afterwards.
          App.IsSubPayed = true;
          await App.Instance.RefreshAllLicenses();
          MainWindow mainWindow = App.Instance.MainWindow as MainWindow;
          // The run button is enabled and shown only if an activated CAM license exists after the
          // refresh.
          if (App.Instance.IsActivatedLicenseForCAMExists())
          {
            mainWindow.EnableBtnRunTelbeRa();
            mainWindow.BtnRunTelbeRaVisibility(true);
          }
          App.IsSubPayed = false;
        }
        else
          Logger.Log("After Sub payed lics not found or operation was cancelled", LogMessageLevel.Error);
      }
      else
        Logger.Log("Failed to find subId in lics", LogMessageLevel.Error);
    }

    // Second copy of Authorize: the build uses the one in App.xaml.cs.
#if APP_SECOND_COPY
    public async Task<AuthorizeResponse> Authorize()
    {
      // Distributions that support subscriptions get a 60-second timeout instead of 10.
      int timeOutSec = 10;
      if (PublicConstants.IsDistSupportSubscription)
        timeOutSec = 60;
      AuthorizeResponse response = new AuthorizeResponse();
      await RunLongTask(new App.LongProc(() =>
      {
        // The flag is cleared before the call, so a failed or thrown Authorize leaves the user
        // unauthorized.
        this.User.IsAuthorized = false;
        response = this.DornezoServerAPI.Authorize(this.User, timeOutSec);
      }), true);
      return await TaskEx.FromResult<AuthorizeResponse>(response);
    }
#endif

    // Left out of the build: SignIn calls a member no file holds, and nothing calls it.
#if APP_SECOND_COPY
    public async Task SignIn()
    {
      await RunLongTask(new App.LongProc(this.SignInProc), true);
    }
#endif

    public async Task InitProg()
    {
      await this.FirstScanDongles();
      if (!this.User.IsAuthorized)
      {
        // With no authorized dongle, the saved user is loaded and authorized only if remember-me
        // was set; a dongle user is always authorized.
        if (this.User.AuthorizedUserDongle == null)
        {
          await this.LoadUser();
          if (this.User.IsRememberMe)
            await this.Authorize();
        }
        else
          await this.Authorize();
      }
      // The sign-in page opens only when the user is still unauthorized and the server is online.
      if (this.User.IsAuthorized || !this.DornezoServerAPI.IsOnline())
        return;
      this.Navigate(this.SignInPage);
    }

    public async Task SignOut()
    {
      // The server sign-out runs first, while the local User still holds its credentials; the
      // local state is cleared afterwards.
      await TaskEx.Run((Action) (() => this.DornezoServerAPI.SignOut(this.User, 2)));
      this.User.SignOut();
      await this.SaveUser();
      if (this.OAuthUsersForLink != null)
        this.OAuthUsersForLink.Clear();
      await this.LoadLocalLicenses();
      this.LicensesPage.InvalidateLics(this.Licenses);
      this.LicensesPage.CheckForInvalidLics();
      Logger.Log("Run InvalidateAuthorization in SignOut - App", LogMessageLevel.Info);
      this.LicensesPage.InvalidateAuthorization(false);
    }

    public async Task<AuthorizeSocialResponse> AuthorizeSocial(OAUthProvider provider, CancellationTokenSource cts)
    {
      AuthorizeSocialResponse response = null;
      string providerStr = "";
      // Any other provider leaves the provider string empty, in both the URL and the dialog title.
      if (provider == OAUthProvider.Google)
        providerStr = "google";
      else if (provider == OAUthProvider.Facebook)
        providerStr = "facebook";
      await RunCancellableLongTaskShowDialog(new App.LongProcWithProgress(() =>
      {
        // A fresh GUID ties the browser login to this request, and the server is polled with it
        // for up to 300 under the caller's token.
        string str = Guid.NewGuid().ToString();
        Process.Start(PublicConstants.URL_OAUTH_START + "?cam=" + str + "&provider=" + providerStr);
        response = this.DornezoServerAPI.AuthorizeSocialAsync(provider, str, 300, cts.Token);
      }), Strings.MsgSignInWith + " " + providerStr, Strings.MsgCompleteLoginInBrowser, Strings.BtnCancel, cts);
      return await TaskEx.FromResult<AuthorizeSocialResponse>(response);
    }

    // Second copy of GetSubUpdatedLicenses: the build uses the one in App.xaml.cs.
#if APP_SECOND_COPY
    public async Task<List<RemoteLicense>> GetSubUpdatedLicenses(int subscriptionId, CancellationTokenSource cts)
    {
      List<RemoteLicense> remoteLicenses = null;
      await RunLongTaskShowProgress(new App.LongProcWithProgress(() =>
      {
        remoteLicenses = this.DornezoServerAPI.GetRemoteLicenses(subscriptionId, this.User, cts.Token);
      }), Strings.MsgGetSubUpdatedLicenses, cts);
      return await TaskEx.FromResult<List<RemoteLicense>>(remoteLicenses);
    }
#endif

    // Left out of the build: RunFirstTimeAuthWithMachines calls a member no file holds, and nothing calls it.
#if APP_SECOND_COPY
    public async Task RunFirstTimeAuthWithMachines()
    {
      await RunLongTask(new App.LongProc(this.FirstTimeAuthWithMachinesProc), true);
    }
#endif
  }
}
