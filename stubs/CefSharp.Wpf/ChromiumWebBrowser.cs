// Stand-in for CefSharp.Wpf.ChromiumWebBrowser (the CefSharp package is not served): the embedded
// browser is WPF's own WebBrowser control; Address navigates it and LoadingStateChanged reports
// the start and the end of each page load.
using System;
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : ContentControl
    {
        private readonly WebBrowser browser = new WebBrowser();
        private string address;

        public ChromiumWebBrowser()
        {
            Content = browser;
            browser.Navigating += (s, e) => OnLoadingStateChanged(true);
            browser.LoadCompleted += (s, e) => OnLoadingStateChanged(false);
        }

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public string Address
        {
            get => address;
            set
            {
                address = value;
                if (!string.IsNullOrEmpty(value))
                {
                    browser.Navigate(new Uri(value));
                }
            }
        }

        private void OnLoadingStateChanged(bool isLoading)
        {
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(isLoading));
        }
    }
}
