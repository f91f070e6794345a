/*
 * Holds a robot machine's selections as presenter objects and reports, through IDataErrorInfo,
 * which ones are still unselected. Errors appear only while ValidationEnabled is true. Setting a
 * property does not itself raise PropertyChanged; RaiseRefreshed raises it for all four presenter
 * properties so bound views re-read both values and errors. EnableErrorValidation,
 * DisableErrorValidation and ClearFields each end with that refresh.
 */
using System.ComponentModel;
using ObmeMex.Model.Presenters.EnumPresenters;
using static ObmeMex.View.ChildPages.RobotMachine;
using ObmeMexLocalization.Properties;

namespace ObmeMex.Model.Presenters
{
    public class RobotMachinePresenter : IDataErrorInfo, INotifyPropertyChanged
    {
        public RTKTask RTKTask { get; set; }
        public RTKTaskPresenter RTKTaskPresenter { get; set; } = null;
        public Machine.UnitInstalled LinearAxis { get; set; }
        public UnitInstalledPresenter LinearAxisPresenter { get; set; } = null;
        public RobotAdditionalAxis RobotAdditionalAxis1 { get; set; }
        public RobotAdditionalAxisPresenter RobotAdditionalAxis1Presenter { get; set; } = null;

        public RobotAdditionalAxis RobotAdditionalAxis2 { get; set; }
        public RobotAdditionalAxisPresenter RobotAdditionalAxis2Presenter { get; set; } = null;

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises change events only for the four presenter properties, which are also the only
        /// names the indexer checks.
        /// </summary>
        public void RaiseRefreshed()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(RTKTaskPresenter)));
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(LinearAxisPresenter)));
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(RobotAdditionalAxis1Presenter)));
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(RobotAdditionalAxis2Presenter)));
        }

        /// <summary>
        /// No object-level error; errors are reported per property through the indexer.
        /// </summary>
        public string Error => null;

        public bool ValidationEnabled { get; set; } = false;

        /// <summary>
        /// Returns MsgValueIsNotSelected for a checked presenter that is null while validation is
        /// enabled; any other property name, or a selected value, gives an empty string.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string checkResult = string.Empty;
                switch (columnName)
                {
                    case nameof(RTKTaskPresenter):
                        if (ValidationEnabled && RTKTaskPresenter == null)
                            checkResult = Strings.MsgValueIsNotSelected;
                        break;
                    case nameof(LinearAxisPresenter):
                        if (ValidationEnabled && LinearAxisPresenter == null)
                            checkResult = Strings.MsgValueIsNotSelected;
                        break;
                    case nameof(RobotAdditionalAxis1Presenter):
                        if (ValidationEnabled && RobotAdditionalAxis1Presenter == null)
                            checkResult = Strings.MsgValueIsNotSelected;
                        break;
                    case nameof(RobotAdditionalAxis2Presenter):
                        if (ValidationEnabled && RobotAdditionalAxis2Presenter == null)
                            checkResult = Strings.MsgValueIsNotSelected;
                        break;
                }

                return checkResult;
            }
        }
        
        public void EnableErrorValidation()
        {
            ValidationEnabled = true;
            RaiseRefreshed();
        }

        public void DisableErrorValidation()
        {
            ValidationEnabled = false;
            RaiseRefreshed();
        }

        /// <summary>
        /// The presenters are nulled first, and then DisableErrorValidation's refresh notifies the
        /// view of the cleared values without showing "not selected" errors for them.
        /// </summary>
        public void ClearFields()
        {
            RTKTaskPresenter = null;
            LinearAxisPresenter = null;
            RobotAdditionalAxis1Presenter = null;
            RobotAdditionalAxis2Presenter = null;
            DisableErrorValidation();
        }
    }
}
