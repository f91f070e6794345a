// Stand-in for MahApps.Metro.Controls.MetroProgressBar (MahApps.Metro, not served by any registry):
// a plain indeterminate WPF progress bar with the EllipseDiameter its callers set.
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.Controls
{
    public class MetroProgressBar : ProgressBar
    {
        public static readonly DependencyProperty EllipseDiameterProperty =
            DependencyProperty.Register("EllipseDiameter", typeof(double), typeof(MetroProgressBar), new PropertyMetadata(4d));

        public MetroProgressBar()
        {
            IsIndeterminate = true;
        }

        public double EllipseDiameter
        {
            get { return (double)GetValue(EllipseDiameterProperty); }
            set { SetValue(EllipseDiameterProperty, value); }
        }
    }
}
