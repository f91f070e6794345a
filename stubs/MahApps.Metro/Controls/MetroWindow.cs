// Stand-in for MahApps.Metro.Controls.MetroWindow (MahApps.Metro, not served by any registry):
// a plain WPF window; the dialogs of DialogManager are shown over it.
using System.Windows;

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
        public bool WindowTransitionsEnabled { get; set; }
    }
}
