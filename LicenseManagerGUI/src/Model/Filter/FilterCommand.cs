using System;
using System.Windows.Input;

namespace LicenseManagerGUI.Model.Filter
{
    /// <summary>
    /// Filter Commend
    /// </summary>
    public class FilterCommand : ICommand
    {
        /// <summary>
        /// Callback 
        /// </summary>
        private FilterMenuItem.FilterCallBack fCallBack;
        /// <summary>
        /// EventHandler
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Filter Command
        /// </summary>
        /// <param name="callBack">callback</param>
        public FilterCommand(FilterMenuItem.FilterCallBack callBack) { fCallBack = callBack; }
        /// <summary>
        /// Does CanExecute (true when a callback is set)
        /// </summary>
        /// <param name="parameter">parameter</param>
        public bool CanExecute(object parameter) {
            // A command made with a null callback stays disabled, so Execute is never reached
            // without a callback.
            return fCallBack != null;
        }

        /// <summary>
        /// Execute of the CallBack
        /// </summary>
        /// <param name="parameter">parameter</param>
        public void Execute(object parameter) {
            // The filter text is always passed as an empty string; the callback rereads the
            // checked states itself.
            fCallBack("");
        }
    }
}
