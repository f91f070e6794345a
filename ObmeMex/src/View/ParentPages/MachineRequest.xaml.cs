/*
 * Lets the user build a list of machines for a postprocessor request and send it. The constructor
 * copies the CAM name, e-mail and licence id into PostprocessorRequestPresenter and binds the
 * machine grid to its list. Choosing a type in CbMachineType swaps the parameter sub-page shown in
 * FrameMachineParams. AddMachine_Click validates CurrentMachine and the shown sub-page, gathers
 * that sub-page's choices as named parameters, stores a clone in the list and resets the inputs.
 * SendMachineRequest_Click refuses an empty list, checks the reply e-mail and runs the send as a
 * long task. The four sub-pages are created once and reused, so their entries survive type
 * switches until cleared after an add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using ObmeMex.View.ChildPages;
using ObmeMexLocalization.Properties;
using ObmeMex.Model;
using ObmeMex.Controller;
using ObmeMex.Model.Presenters.EnumPresenters;
using ObmeMex.Model.Presenters;
using MahApps.Metro.Controls.Dialogs;

namespace ObmeMex.View.ParentPages
{
    /// <summary>
    /// Логика взаимодействия для MachineRequest.xaml
    /// </summary>
    public partial class MachineRequest : Page
    {
        /// <summary>
        /// Assigned in the constructor and used only to focus the main window's e-mail box when the
        /// reply address fails validation.
        /// </summary>
        private readonly MainWindow MainWindow;
        public MillingMachine MillingMachinePage { get; private set; }
        public LatheMachine LatheMachinePage { get; private set; }
        public RobotMachine RobotMachinePage { get; private set; }
        public OtherMachine OtherMachinePage { get; private set; }
        /// <summary>
        /// The sub-page currently shown in FrameMachineParams; it keeps its previous value when a
        /// selected type matches no branch.
        /// </summary>
        private Page SelectedPage;
        /// <summary>
        /// Holds the machine being entered; a clone is added to the list on each successful add,
        /// then this instance is cleared and reused.
        /// </summary>
        public Machine CurrentMachine { get; private set; }


        /// <summary>
        /// Initialised inline, so it exists before the constructor body calls FillFields.
        /// </summary>
        public PostprocessorRequestPresenter PostprocessorRequestPresenter = new PostprocessorRequestPresenter();

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public MachineRequest(InputParameters inputParameters, MainWindow mainWindow)
        {
            // Must run first, because FillFields writes MachineListGrid.ItemsSource and that grid
            // exists only after the XAML is loaded.
            InitializeComponent();
            FillFields(inputParameters);
            MillingMachinePage = new MillingMachine();
            LatheMachinePage = new LatheMachine();
            RobotMachinePage = new RobotMachine();
            OtherMachinePage = new OtherMachine();
            MainWindow = mainWindow;
            CurrentMachine = new Machine();
            // Lets the XAML bindings resolve against this page's public properties, such as
            // CurrentMachine and PostprocessorRequestPresenter.
            this.DataContext = this;
            CbMachineType.ItemsSource = LoadMachineTypeItems();
        }

        /// <summary>
        /// Cоздает и заполняет список выбора типов станков
        /// </summary>
        private IEnumerable<MachineTypePresenter> LoadMachineTypeItems()
        {
            // One presenter per enum value, in the order Enum.GetValues returns them, which is
            // ascending underlying value.
            var machineTypeList = new List<MachineTypePresenter>();
            App.ExceptError(() =>
            {
                var result = Enum.GetValues(typeof(Machine.MachineType)).Cast<Machine.MachineType>();
                foreach (var e in result)
                {
                    machineTypeList.Add(new MachineTypePresenter(e));
                }
            });
            return machineTypeList;
        }

        /// <summary>
        /// Переключает вид окна параметров станков в зависимости от выбранного типа станка
        /// </summary>
        private void CbMachineType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Proceeds only when the first added item is a MachineTypePresenter; otherwise, for
            // example when the selection is cleared, the else branch shows OtherMachinePage.
            if (e.AddedItems.Count > 0 && e.AddedItems[0] != null && (e.AddedItems[0] is MachineTypePresenter))
            {
                MachineTypePresenter obj = (MachineTypePresenter)e.AddedItems[0];
                Machine.MachineType enumResult = obj.Value;
                // The chosen type is stored on CurrentMachine before the page switch, so the clone
                // made in AddMachine_Click carries it.
                CurrentMachine.MType = enumResult;
                if (enumResult == Machine.MachineType.Milling)
                {
                    SelectedPage = MillingMachinePage;
                }
                else if (enumResult == Machine.MachineType.TurnMilling || enumResult == Machine.MachineType.Lathe)
                {
                    // Lathe and TurnMilling share one sub-page, and AddMachine_Click reads the
                    // same four lathe combo boxes for both.
                    SelectedPage = LatheMachinePage;
                }
                else if (enumResult == Machine.MachineType.Robot)
                {
                    SelectedPage = RobotMachinePage;
                }
                else if (enumResult == Machine.MachineType.Other)
                {
                    SelectedPage = OtherMachinePage;
                }
                FrameMachineParams.Navigate(SelectedPage);
            }
            else
            {
                SelectedPage = OtherMachinePage;
                FrameMachineParams.Navigate(SelectedPage);
            }
        }

        /// <summary>
        /// Заполняет поля презентера параметрами входящего запроса
        /// </summary>
        private void FillFields(InputParameters inputParameters)
        {
            // The request presenter gets its identity fields once, at construction, from the
            // incoming InputParameters.
            PostprocessorRequestPresenter.AppName = inputParameters.CAMName;
            PostprocessorRequestPresenter.Email = inputParameters.Email;
            PostprocessorRequestPresenter.LicId = inputParameters.LicId;
            PostprocessorRequestPresenter.MachineList = new List<Machine>();
            // The grid and MachineList share one List instance. List<T> raises no change
            // notifications, so every add or remove is followed by Items.Refresh.
            MachineListGrid.ItemsSource = PostprocessorRequestPresenter.MachineList;
        }

        /// <summary>
        /// Добавляет станок в список и очищает поля
        /// </summary>
        private void AddMachine_Click(object sender, RoutedEventArgs e)
        {
            // Validation is switched on for the machine and for every parameter presenter up
            // front, so missing fields are marked on whichever sub-page is showing.
            // OtherMachinePage has no presenter here.
            CurrentMachine.EnableErrorValidation();
            MillingMachinePage.MillingMachinePresenter.EnableErrorValidation();
            LatheMachinePage.LatheMachinePresenter.EnableErrorValidation();
            RobotMachinePage.RobotMachinePresenter.EnableErrorValidation();
            var enumSelectedItem = CbMachineType.SelectedItem;
            // With no type selected the click does nothing.
            if (enumSelectedItem != null && enumSelectedItem is MachineTypePresenter)
            {
                var machineTypeSelected = (enumSelectedItem as MachineTypePresenter).Value;
                if (!CurrentMachine.IsValidMachineName() || !CurrentMachine.IsValidCncName())
                {
                    return;
                }
                // A new list is assigned instead of clearing the old one, so any reference to the
                // previous list keeps its contents. If a later check returns early, the parameter
                // list is left empty.
                CurrentMachine.MachineParameterList = new List<Machine.MachineParameter>();
                if (machineTypeSelected == Machine.MachineType.Milling)
                {
                    MillingMachinePage.MillingMachinePresenter.EnableErrorValidation();
                    // A null axes presenter means no axis count has been chosen, so nothing is
                    // added. The stored value comes from the combo box's SelectedItem, not the
                    // presenter.
                    if (MillingMachinePage.MillingMachinePresenter.MillingAxesPresenter == null)
                    {
                        return;
                    }
                    CurrentMachine.MachineParameterList.Add(new Machine.MachineParameter(PublicConstants.AMOCRMMILLINGAXESCOUNTFIELD, MillingMachinePage.CbMillingAxesCount.SelectedItem));
                    MillingMachinePage.MillingMachinePresenter.ClearFields();
                    MillingMachinePage.MakeFocusForWatermark();
                }
                else if (machineTypeSelected == Machine.MachineType.Lathe || machineTypeSelected == Machine.MachineType.TurnMilling)
                {
                    LatheMachinePage.LatheMachinePresenter.EnableErrorValidation();
                    // All four lathe choices must be made before the machine is added; any single
                    // null aborts the add.
                    if (!(LatheMachinePage.LatheMachinePresenter.DriveUnitsPresenter != null &&
                        LatheMachinePage.LatheMachinePresenter.AxisYPresenter != null &&
                        LatheMachinePage.LatheMachinePresenter.CounterSpindlePresenter != null &&
                        LatheMachinePage.LatheMachinePresenter.RevolversInstalledPresenter != null))
                    {
                        return;
                    }
                    CurrentMachine.MachineParameterList.Add(new Machine.MachineParameter(PublicConstants.AMOCRMLATHEDRIVEUNITSFIELD, LatheMachinePage.CbLatheDriveUnits.SelectedItem));
                    CurrentMachine.MachineParameterList.Add(new Machine.MachineParameter(PublicConstants.AMOCRMLATHEYAXISFIELD, LatheMachinePage.CbLatheYAxis.SelectedItem));
                    CurrentMachine.MachineParameterList.Add(new Machine.MachineParameter(PublicConstants.AMOCRMLATHECOUNTERSPINDLEFIELD, LatheMachinePage.CbLatheCounterSpindle.SelectedItem));
                    CurrentMachine.MachineParameterList.Add(new Machine.MachineParameter(PublicConstants.AMOCRMLATHEREVOLVERSINSTALLEDFIELD, LatheMachinePage.CbLatheRevolversInstalled.SelectedItem));
                    LatheMachinePage.LatheMachinePresenter.ClearFields();
                    LatheMachinePage.MakeFocusForWatermark();
                }
                else if (machineTypeSelected == Machine.MachineType.Robot)
                {
                    RobotMachinePage.RobotMachinePresenter.EnableErrorValidation();
                    // The robot type likewise needs all four choices. The Other type has no branch
                    // and adds the machine with an empty parameter list.
                    if (!(RobotMachinePage.RobotMachinePresenter.RTKTaskPresenter != null &&
                        RobotMachinePage.RobotMachinePresenter.LinearAxisPresenter != null &&
                        RobotMachinePage.RobotMachinePresenter.RobotAdditionalAxis1Presenter != null &&
                        RobotMachinePage.RobotMachinePresenter.RobotAdditionalAxis2Presenter != null))
                    {
                        return;
                    }
                    CurrentMachine.MachineParameterList.Add(new Machine.MachineParameter(PublicConstants.AMOCRMROBOTRTKTASKFIELD, RobotMachinePage.CbRobotRTKTask.SelectedItem));
                    CurrentMachine.MachineParameterList.Add(new Machine.MachineParameter(PublicConstants.AMOCRMROBOTADDITIONALAXIS1FIELD, RobotMachinePage.CbRobotAdditionalAxis1.SelectedItem));
                    CurrentMachine.MachineParameterList.Add(new Machine.MachineParameter(PublicConstants.AMOCRMROBOTADDITIONALAXIS2FIELD, RobotMachinePage.CbRobotAdditionalAxis2.SelectedItem));
                    CurrentMachine.MachineParameterList.Add(new Machine.MachineParameter(PublicConstants.AMOCRMROBOTLINEARAXISFIELD, RobotMachinePage.CbRobotLinearAxis.SelectedItem));
                    RobotMachinePage.RobotMachinePresenter.ClearFields();
                    RobotMachinePage.MakeFocusForWatermark();
                }
                // A clone is stored because CurrentMachine is cleared and reused on the next line.
                PostprocessorRequestPresenter.MachineList.Add((Machine)(CurrentMachine.Clone()));
                this.MachineListGrid.Items.Refresh();
                CurrentMachine.ClearFields();
                // Focus moves through the type box and settles on TbCncMachine, ready for the next
                // entry.
                CbMachineType.Focus();
                TbCncMachine.Focus();
            }
        }

        /// <summary>
        /// Событие нажатия на кнопку "удалить" в строке таблицы
        /// </summary>
        private void BtnRemove_Click(object sender, RoutedEventArgs e)
        {
            // Walks up the visual tree from the clicked button to find the DataGridRow that
            // contains it, whose Item is the bound Machine.
            for (Visual visual = sender as Visual; visual != null; visual = VisualTreeHelper.GetParent(visual) as Visual)
            {
                if (visual is DataGridRow)
                {
                    var row = (Machine)((DataGridRow)visual).Item;
                    // List.Remove drops the first element equal to the row's item.
                    PostprocessorRequestPresenter.MachineList.Remove(row);
                    // Refreshing recreates the rows, so MachineListGrid_LoadingRow runs again and
                    // renumbers the remaining machines.
                    MachineListGrid.Items.Refresh();
                }
            }
        }

        /// <summary>
        /// Событие создания запроса на добавление станков на сервере
        /// </summary>
        private async void SendMachineRequest_Click(object sender, RoutedEventArgs e)
        {
            Logger.Log("SendMachineRequest_Click", LogMessageLevel.Info);
            // Validation is enabled before any check, so the form shows errors even when sending
            // stops early.
            PostprocessorRequestPresenter.EnableErrorValidation();
            if (PostprocessorRequestPresenter.MachineList.Count == 0)
            {
                // An empty machine list only produces a notice, and nothing is sent.
                await App.ShowMetroMessageBox(ObmeMexLocalization.Properties.Strings.MsgCheckInformation, ObmeMexLocalization.Properties.Strings.MsgCheckAttachedMachineList, MessageDialogStyle.Affirmative, Strings.DialogAffermative);
            }
            else
            {
                if (!PostprocessorRequestPresenter.PostprocessorRequest.IsValidEmail())
                {
                    // Focus goes to the main window's e-mail box before the domain check.
                    MainWindow.TbEmail.Focus();
                    // When the e-mail is invalid, sending goes on only if IsTelberaDomain is true
                    // and the user confirms the address. If IsTelberaDomain is false, the method
                    // returns without a dialog because of short-circuit evaluation. A Negative
                    // answer also returns.
                    if (!PostprocessorRequestPresenter.PostprocessorRequest.IsTelberaDomain() || await App.ShowMetroMessageBox(ObmeMexLocalization.Properties.Strings.MsgCheckInformation, $"{ObmeMexLocalization.Properties.Strings.MsgcCheckReplyToEmail} {PostprocessorRequestPresenter.Email}. {ObmeMexLocalization.Properties.Strings.MsgIsCorrect}", MessageDialogStyle.AffirmativeAndNegative, ObmeMexLocalization.Properties.Strings.BtnYesSend, ObmeMexLocalization.Properties.Strings.BtnNoChange) == MessageDialogResult.Negative)
                    {
                        return;
                    }
                }
                try
                {
                    var request = PostprocessorRequestPresenter.PostprocessorRequest;
                    // Only the send sits inside try. Any exception it throws is shown by its
                    // message in an error dialog rather than propagating out of this async void
                    // handler.
                    await App.RunLongTaskShowDialog(request.SendRequest, Strings.DialogSendHeader, Strings.DialogSendContent);
                }
                catch(Exception ex)
                {
                    await App.ShowMetroMessageBox(ObmeMexLocalization.Properties.Strings.DialogErrorHeader, ex.Message, MessageDialogStyle.Affirmative, ObmeMexLocalization.Properties.Strings.DialogAffermative);
                }
            }
        }

        /// <summary>
        /// Событие создания номера строки в таблице список станков
        /// </summary>
        private void MachineListGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row gets RowIndex 1, the second 2, and so on.
            if (e.Row.Item != null && (e.Row.Item is Machine))
                ((Machine)e.Row.Item).RowIndex = e.Row.GetIndex() + 1;
        }
    }
}
