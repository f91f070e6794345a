using LicenseManagerLib.Model.Settings;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace LicenseManagerGUI.Model.Filter
{
    /// <summary>
    /// Filter menu item
    /// </summary>
    public class FilterMenuItem: INotifyPropertyChanged
    {
        /// <summary>
        /// Call back
        /// </summary>
        /// <param name="text">text</param>
        public delegate void FilterCallBack(string text);
        /// <summary>
        /// Is checked
        /// </summary>
        private bool isChecked;
        /// <summary>
        /// Property Changed EventHandler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does RaisePropertryChanged
        /// </summary>
        /// <param name="e">args</param>
        public void OnPropertyChanged(PropertyChangedEventArgs e) {
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Gets / Sets Header
        /// </summary>
        public string Header { get; set; } = "";
        /// <summary>
        /// Gets / Sets Name
        /// </summary>
        public string Name { get; set; } = "";

        /// <summary>
        /// Filter menu item
        /// </summary>
        /// <param name="type">type</param>
        /// <param name="header">header</param>
        /// <param name="filterChecked">filer checed</param>
        /// <param name="callBack">calback</param>
        public FilterMenuItem(FilterType type, string header, bool filterChecked, FilterCallBack callBack) {
            // The lower-cased type name is also the text that CustomFilter.NeedShowLic looks for
            // in a licence's type, protection or status, so renaming a FilterType value changes
            // what the filter matches.
            Name = type.ToString().ToLower();
            Header = header;
            Type = type;
            // The saved choice overrides filterChecked, which only applies when nothing has been
            // saved for this type yet.
            isChecked = Settings.LoadFilterValue(type.ToString(), filterChecked);
            Command = new FilterCommand(callBack);
        }

        /// <summary>
        /// Gets / Sets Type
        /// </summary>
        public FilterType Type { get; set; }
        /// <summary>
        /// Gest / Sets Command
        /// </summary>
        public ICommand Command { get; set; }
        /// <summary>
        /// Gets Visble
        /// </summary>
        public Visibility Visible { 
            get 
            {
                
                // Only the OnlyMy item depends on the current user; every other item is always
                // visible.
                if (Type == FilterType.OnlyMy) 
                {
                    // The item is shown only to an authorized admin; Hidden keeps its place in the
                    // menu instead of collapsing it.
                    if (!App.Instance.User.IsAuthorized || !App.Instance.User.IsAdmin) 
                    {
                        return Visibility.Hidden;
                    }

                    return Visibility.Visible;
                }

                return Visibility.Visible;
            } 
        }

        /// <summary>
        /// Gets / Sets IsChecked
        /// </summary>
        public bool IsChecked {
            get { return isChecked; }
            set {
                isChecked = value;
                // Every change is saved straight away, keyed by the type name, so the choice
                // survives a restart. No PropertyChanged is raised here; callers use
                // RaiseRefreshed.
                Settings.SaveFilterValue(Type.ToString(), isChecked);
            }
        }

        /// <summary>
        /// Does RaiseRefreshed
        /// </summary>
        public void RaiseRefreshed() {
            // The names raised here are fixed strings, so bindings must use these exact names to
            // get refreshed.
            OnPropertyChanged(new PropertyChangedEventArgs("Description"));
            OnPropertyChanged(new PropertyChangedEventArgs("IsChecked"));
            OnPropertyChanged(new PropertyChangedEventArgs("Visible"));
        }
    }
}
