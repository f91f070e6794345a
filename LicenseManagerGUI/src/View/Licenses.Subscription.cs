/*
 * Shows a subscription button and opens its link. SetSubButton stores the link and callback, a
 * click passes OpenSubscription to that callback, and OpenSubscription logs the link and starts
 * it. The link is read only when it is opened, so a later SetSubButton changes where an earlier
 * button leads.
 */
using System;
using System.Diagnostics;
using System.Windows;
using LicenseManagerGUI.ViewModel;
using LicenseManagerLocalizer.Properties;
using Log = LicenseManagerLib.Controller.Log;

namespace LicenseManagerGUI.View
{
    public partial class Licenses
    {
        private string subLink;
        private Action<SimpleDataEventHandler> subButtonCallback;

        /// <summary>
        /// Shows the subscription button for this link; a click hands the callback the handler
        /// that opens the link in the browser.
        /// </summary>
        public void SetSubButton(string link, Action<SimpleDataEventHandler> callback)
        {
            subLink = link;
            subButtonCallback = callback;
            BtnSub.Content = Strings.LabelSubManagement;
            BtnSub.ToolTip = link;
            BtnSub.Visibility = Visibility.Visible;
        }

        private void BtnSub_Click(object sender, RoutedEventArgs e)
        {
            // Before SetSubButton the callback is null and a click does nothing. The callback
            // decides whether OpenSubscription runs, and with which id.
            App.ExceptError(() => subButtonCallback?.Invoke(OpenSubscription));
        }

        private void OpenSubscription(int subscriptionId, bool needShowSubscriptionExpired)
        {
            Log.Logger.Log("Open subscription " + subscriptionId + " (expired: " + needShowSubscriptionExpired + "): " + subLink, Log.LogMessageLevel.Info);
            Process.Start(new ProcessStartInfo(subLink));
        }
    }
}
