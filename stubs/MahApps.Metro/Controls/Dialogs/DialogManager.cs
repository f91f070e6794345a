// Stand-in for MahApps.Metro.Controls.Dialogs.DialogManager and ProgressDialogController
// (MahApps.Metro, not served by any registry): message dialogs are plain WPF message boxes,
// the progress dialog is a small owned window with a progress bar.
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.Controls.Dialogs
{
    public static class DialogManager
    {
        public static Task<MessageDialogResult> ShowMessageAsync(MetroWindow window, string title, string message,
            MessageDialogStyle style = MessageDialogStyle.Affirmative, MetroDialogSettings settings = null)
        {
            settings = settings ?? new MetroDialogSettings();
            MessageBoxButton buttons = style == MessageDialogStyle.Affirmative ? MessageBoxButton.OK : MessageBoxButton.OKCancel;
            MessageBoxResult defaultResult = settings.DefaultButtonFocus == MessageDialogResult.Affirmative ? MessageBoxResult.OK : MessageBoxResult.Cancel;
            // Unlike MahApps, which shows the dialog inside the window and completes the task once
            // a button is pressed, this stub blocks on a system message box, and the button texts
            // in the settings are never used.
            MessageBoxResult result = window != null
                ? MessageBox.Show(window, message, title, buttons, MessageBoxImage.None, defaultResult)
                : MessageBox.Show(message, title, buttons, MessageBoxImage.None, defaultResult);
            return Task.FromResult(result == MessageBoxResult.OK ? MessageDialogResult.Affirmative : MessageDialogResult.Negative);
        }

        public static Task<ProgressDialogController> ShowProgressAsync(MetroWindow window, string title, string message,
            bool isCancelable = false, MetroDialogSettings settings = null)
        {
            return Task.FromResult(new ProgressDialogController(window, title, message, isCancelable, settings ?? new MetroDialogSettings()));
        }
    }

    public class ProgressDialogController
    {
        private readonly Window dialog;
        private readonly ProgressBar progressBar = new ProgressBar { Height = 12, Minimum = 0, Maximum = 1 };

        public event EventHandler Canceled;

        internal ProgressDialogController(Window owner, string title, string message, bool isCancelable, MetroDialogSettings settings)
        {
            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 8) });
            panel.Children.Add(progressBar);
            if (isCancelable)
            {
                var cancel = new Button { Content = settings.NegativeButtonText, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
                cancel.Click += (s, e) => Canceled?.Invoke(this, EventArgs.Empty);
                panel.Children.Add(cancel);
            }
            // In MahApps the progress dialog is an overlay inside the owner window; this stub
            // opens a separate owned window instead.
            dialog = new Window
            {
                Title = title,
                Content = panel,
                Width = 360,
                SizeToContent = SizeToContent.Height,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                WindowStartupLocation = owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen,
                Owner = owner
            };
            dialog.Show();
        }

        public void SetIndeterminate()
        {
            dialog.Dispatcher.Invoke(() => progressBar.IsIndeterminate = true);
        }

        public Task CloseAsync()
        {
            dialog.Dispatcher.Invoke(() => dialog.Close());
            return Task.CompletedTask;
        }
    }
}
