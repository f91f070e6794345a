/*
 * Exposes a bindable Visibility for an info button, starting Hidden; setVisibility maps true to
 * Visible and false to Hidden and raises PropertyChanged for "ShowButton" so bound controls
 * update.
 */
using System.ComponentModel;
using System.Windows;

namespace IxviBex.view
{
    public class InfoButtonHider : INotifyPropertyChanged
    {

        private Visibility visibility = Visibility.Hidden;

        public Visibility ShowButton
        {
            get => visibility;
            set
            {
                visibility = value;
                NotifyPropertyChange("ShowButton");
            }
        }

        public void setVisibility(bool flag)
        {
            if(flag)
            {
                this.ShowButton = Visibility.Visible;
            } else
            {
                // Hidden rather than Collapsed, so the button keeps its layout space while
                // invisible.
                this.ShowButton = Visibility.Hidden;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
