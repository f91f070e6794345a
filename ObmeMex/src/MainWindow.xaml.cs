/*
 * Main window for the support tool. It builds the request pages for the chosen mode, fills the
 * request-type combo box and picks the initial entry. Each selection then navigates the frame to
 * the matching page and makes that page's presenter the window's DataContext. In crash-report
 * mode, it re-checks the server, hides the type, email and cancel controls and shrinks the window.
 * If the server is offline, it exits the process.
 */
using MahApps.Metro.Controls;
using ObmeMex.Controller;
using ObmeMex.Model;
using ObmeMex.Model.Presenters;
using ObmeMex.View.ParentPages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObmeMex
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    /// 

    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Copied from the constructor argument. It decides which pages exist and which page
        /// StopCurrentArchiving uses.
        /// </summary>
        private App.AppMode applicationMode = App.AppMode.SendSupportMessage;

        public DefaultRequest DefaultRequestPage { get; private set; }

        public MachineRequest MachineRequestPage { get; private set; }

        public ReportCrash ReportCrashPage { get; private set; }

        /// <summary>
        /// MainWindow constructor
        /// </summary>

        public MainWindow(InputParameters inputParameters, App.AppMode applicationMode, bool postProcessorRequestEnabled)
        {
            this.applicationMode = applicationMode;

            InitializeComponent();

            if (applicationMode == App.AppMode.CrashReport)
            {
                // Check dornezo online without full window
                bool serverOnline = ObmeMex.Utils.RequestSender.IsDornezoServerAPIOnline(PublicConstants.URL_API_PUBLIC);
                if (serverOnline)
                {
                    CbRequestTypeLabel.Visibility = Visibility.Collapsed;
                    CbRequestType.Visibility = Visibility.Collapsed;
                    TbEmailLabel.Visibility = Visibility.Collapsed;
                    TbEmail.Visibility = Visibility.Collapsed;
                    BtnCancel.Visibility = Visibility.Collapsed;

                    // Only ReportCrashPage is created in this mode. DefaultRequestPage and
                    // MachineRequestPage stay null.
                    ReportCrashPage = new ReportCrash(inputParameters, this);
                    Height = 360;
                    Width = 420;
                }
                else
                {
                    // ReportCrashPage is still null at this point, which is why
                    // StopCurrentArchiving uses the null-conditional call in crash mode.
                    // App.ShutDown then ends the process.
                    StopCurrentArchiving();
                    App.ShutDown(true);
                    return;
                }
            }
            else
            {
                // Both pages are created up front, so switching request types reuses them instead
                // of rebuilding them.
                DefaultRequestPage = new DefaultRequest(inputParameters, this);

                MachineRequestPage = new MachineRequest(inputParameters, this);
            }

            if (inputParameters.SelectSupportRequestType)
            {
                RequestTypePresenter.ChangeRequestTypeSupportHeader(ObmeMexLocalization.Properties.Strings.Feedback);
                // ItemsSource is assigned after this, and the block below sets SelectedItem again,
                // so that later assignment gives the final selection.
                CbRequestType.SelectedIndex = 0;
                CbRequestType.IsEnabled = false;
            }

            if(inputParameters.DisableMessageLimits)
            {
                SupportRequest.MessageMinLength = 0;
            }

            List<RequestTypePresenter> requestTypes = LoadRequestTypeItems(postProcessorRequestEnabled);
            CbRequestType.ItemsSource = requestTypes;
            if (requestTypes.Count > 0)
            {
                // The last entry is used only when the post-processor type was kept in the list.
                // The non-short-circuit & evaluates both operands, with no side effects.
                if (applicationMode == App.AppMode.RequestPostprocessor & postProcessorRequestEnabled)
                {
                    CbRequestType.SelectedItem = requestTypes[requestTypes.Count - 1];
                }
                else
                {
                    if (inputParameters.Crash || applicationMode == App.AppMode.CrashReport)
                    {
                        // Crash launches select the second entry, which is the enum's second value
                        // in declaration order.
                        CbRequestType.SelectedItem = requestTypes[1];
                    }
                    else
                    {
                        CbRequestType.SelectedItem = requestTypes[0];
                    }
                }
            }
        }

        private List<RequestTypePresenter> LoadRequestTypeItems(bool postProcessorRequestEnabled)
        {            
            List<RequestTypePresenter> requestTypes = new List<RequestTypePresenter>();

            App.ExceptError(() =>
            {
                // Entries follow the RequestType declaration order. A failure inside the loop is
                // swallowed by ExceptError, leaving a partial list.
                foreach (RequestType item in Enum.GetValues(typeof(RequestType)).Cast<RequestType>())
                {
                    // Without the Russian or post-processor condition, this type is left out, so
                    // it can never be selected.
                    if (!postProcessorRequestEnabled && item == RequestType.PostProcessorRequest) continue;
                    requestTypes.Add(new RequestTypePresenter(item));
                }
            });

            return requestTypes;
        }

        /// <summary>
        /// Cancel button click 
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            StopCurrentArchiving();
            App.ShutDown(true);
        }

        /// <summary>
        /// CbRequestType selection changed
        /// </summary>
        private void CbRequestType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores selection events that carry no RequestTypePresenter, such as clearing the
            // selection.
            if (e.AddedItems.Count > 0 && e.AddedItems[0] != null && e.AddedItems[0] is RequestTypePresenter)
            {
                RequestType type = ((RequestTypePresenter)e.AddedItems[0]).Value;
                if (type == RequestType.PostProcessorRequest)
                {
                    FrameMain.Navigate(MachineRequestPage);
                    // The window's bindings now resolve against this presenter, so the shared
                    // fields follow the visible page.
                    DataContext = MachineRequestPage.PostprocessorRequestPresenter;
                }
                else if(type == RequestType.BugInfo && applicationMode == App.AppMode.CrashReport)
                {
                    ReportCrashPage.SupportRequestPresener.SupportRequest.Type = type;
                    Title = ObmeMexLocalization.Properties.Strings.WindowTittleCrashReport;
                    FrameMain.Navigate(ReportCrashPage);
                    DataContext = ReportCrashPage.SupportRequestPresener;
                }
                else
                {
                    DefaultRequestPage.SupportRequestPresener.SupportRequest.Type = type;
                    FrameMain.Navigate(DefaultRequestPage);
                    DataContext = DefaultRequestPage.SupportRequestPresener;
                }
            }
        }


        /// <summary>
        /// TbEmail text changed
        /// </summary>
        private void TbEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            // In crash mode the email box is hidden, and the default and machine pages do not
            // exist, so nothing is done.
            if (applicationMode == App.AppMode.CrashReport)
            {
            }
            else
            {
                // Validation is switched on at the first edit of the email text and stays on, for
                // both request presenters.
                if (!DefaultRequestPage.SupportRequestPresener.EmailValidationEnabled)
                {
                    DefaultRequestPage.SupportRequestPresener.EnableMailValidation();
                }

                if (!MachineRequestPage.PostprocessorRequestPresenter.EmailValidationEnabled)
                {
                    MachineRequestPage.PostprocessorRequestPresenter.EnableMailValidation();
                }
            }
        }

        private void MetroWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the left button starts a window drag. Any exception from DragMove is logged
            // instead of propagated.
            App.ExceptError(() => { if (e.ChangedButton == MouseButton.Left) DragMove(); });
        }

        public void StopCurrentArchiving()
        {
            if (applicationMode == App.AppMode.CrashReport)
            {
                ReportCrashPage?.StopCurrentArchiving();
            }
            else
            {
                // Outside crash mode, DefaultRequestPage is created in the constructor, so it is
                // called directly here.
                DefaultRequestPage.StopCurrentArchiving();
            }
        }
    }
}
