/*
 * Holds a progress percentage for data binding: setting Percent stores the value and raises
 * PropertyChanged for "Percent", so a bound progress bar refreshes, even when the value has not
 * changed.
 */
using System.ComponentModel;

namespace IxviBex.Common
{
    public class PBarPropertyChanger : INotifyPropertyChanged
    {
        private long percent;

        public long Percent { get => percent;
            set
            {
                percent = value;
                NotifyPropertyChange("Percent");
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
