// Stand-in for the dialog settings and results of MahApps.Metro.Controls.Dialogs (MahApps.Metro,
// not served by any registry).
using System.Windows;

namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative,
        AffirmativeAndNegative
    }

    public enum MessageDialogResult
    {
        Negative,
        Affirmative
    }

    public class MetroDialogSettings
    {
        public string AffirmativeButtonText { get; set; } = "OK";
        public string NegativeButtonText { get; set; } = "Cancel";
        public string FirstAuxiliaryButtonText { get; set; }
        public MessageDialogResult DefaultButtonFocus { get; set; } = MessageDialogResult.Negative;
    }

    /// <summary>
    /// Attached property by which a view names the context it shows dialogs for.
    /// </summary>
    public static class DialogParticipation
    {
        public static readonly DependencyProperty RegisterProperty =
            DependencyProperty.RegisterAttached("Register", typeof(object), typeof(DialogParticipation), new PropertyMetadata(null));

        public static object GetRegister(DependencyObject element)
        {
            return element.GetValue(RegisterProperty);
        }

        public static void SetRegister(DependencyObject element, object context)
        {
            element.SetValue(RegisterProperty, context);
        }
    }
}
