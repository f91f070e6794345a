/*
 * Fills a lathe page's four drop-down boxes and binds the page to a LatheMachinePresenter. Three
 * boxes get one UnitInstalledPresenter per UnitInstalled value, and the revolvers box gets one
 * RevolversInstalledPresenter per value of the nested enum. Each Load method follows the same
 * steps: create a list, add one presenter per enum value inside App.ExceptError, and return the
 * list. The remaining handlers force the Y-axis and drive-unit lists open on mouse or focus
 * events, and MakeFocusForWatermark visits each box in turn.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ObmeMex.Model.Presenters;
using static ObmeMex.Model.Machine;
using ObmeMex.Controller;
using ObmeMex.Model.Presenters.EnumPresenters;
using ObmeMex.Model;

namespace ObmeMex.View.ChildPages
{
    /// <summary>
    /// Логика взаимодействия для LatheMachine.xaml
    /// </summary>
    public partial class LatheMachine : Page
    {
        /// <summary>
        /// Values offered in the revolvers box. Enum.GetValues returns them in underlying-value
        /// order, so the box lists One, then Two.
        /// </summary>
        public enum RevolversInstalled
        {
            One, Two
        }

        /// <summary>
        /// Created with the page and made the DataContext as the last constructor step, so data
        /// bindings on the page resolve against this instance.
        /// </summary>
        public LatheMachinePresenter LatheMachinePresenter = new LatheMachinePresenter();

        public LatheMachine()
        {
            InitializeComponent();
            // Item sources are set after InitializeComponent because the named boxes are only
            // created when the markup loads.
            this.CbLatheDriveUnits.ItemsSource = this.LoadDriveUnitsItems();
            this.CbLatheYAxis.ItemsSource = this.LoadAxisYItems();
            this.CbLatheCounterSpindle.ItemsSource = this.LoadCounterSpindleItems();
            this.CbLatheRevolversInstalled.ItemsSource = this.LoadRevolversInstalledItems();
            DataContext = LatheMachinePresenter;
        }

        /// <summary>
        /// GetValues here is Enum.GetValues reached through the enum type, so the presenters come
        /// out in the order of the underlying values.
        /// </summary>
        private IEnumerable<UnitInstalledPresenter> LoadDriveUnitsItems()
        {
            var loadDriveUnitsItemsInstalledList = new List<UnitInstalledPresenter>();
            App.ExceptError(() =>
            {
                foreach (UnitInstalled driveUnitsInstalled in UnitInstalled.GetValues(typeof(UnitInstalled)))
                {
                    loadDriveUnitsItemsInstalledList.Add(new UnitInstalledPresenter(driveUnitsInstalled));
                }
            });
            return loadDriveUnitsItemsInstalledList;
        }
        /// <summary>
        /// Builds the same sequence as LoadDriveUnitsItems, but each call creates new presenter
        /// objects, so the two boxes share no items.
        /// </summary>
        private IEnumerable<UnitInstalledPresenter> LoadAxisYItems()
        {
            var loadAxisYItemsInstalledList = new List<UnitInstalledPresenter>();
            App.ExceptError(() =>
            {
                foreach (UnitInstalled yAxisInstalled in UnitInstalled.GetValues(typeof(UnitInstalled)))
                {
                    loadAxisYItemsInstalledList.Add(new UnitInstalledPresenter(yAxisInstalled));
                }
            });
            return loadAxisYItemsInstalledList;
        }

        private IEnumerable<UnitInstalledPresenter> LoadCounterSpindleItems()
        {
            var loadCounterSpindleItemsInstalledList = new List<UnitInstalledPresenter>();
            App.ExceptError(() =>
            {
                foreach (UnitInstalled counterSpindleInstalled in UnitInstalled.GetValues(typeof(UnitInstalled)))
                {
                    loadCounterSpindleItemsInstalledList.Add(new UnitInstalledPresenter(counterSpindleInstalled));
                }
            });
            return loadCounterSpindleItemsInstalledList;
        }

        /// <summary>
        /// Same pattern as the UnitInstalled lists, but over RevolversInstalled, giving exactly two
        /// presenters.
        /// </summary>
        private IEnumerable<RevolversInstalledPresenter> LoadRevolversInstalledItems()
        {
            var revolversInstalledList = new List<RevolversInstalledPresenter>();
            App.ExceptError(() =>
            {
                foreach (RevolversInstalled revolverInstall in RevolversInstalled.GetValues(typeof(RevolversInstalled)))
                {
                    revolversInstalledList.Add(new RevolversInstalledPresenter(revolverInstall));
                }
            });
            return revolversInstalledList;
        }

        /// <summary>
        /// Each Focus call moves keyboard focus, so every box receives it once in turn and only the
        /// revolvers box keeps it at the end.
        /// </summary>
        public void MakeFocusForWatermark()
        {
            this.CbLatheDriveUnits.Focus();
            this.CbLatheYAxis.Focus();
            this.CbLatheCounterSpindle.Focus();
            this.CbLatheRevolversInstalled.Focus();
        }

        /// <summary>
        /// Sets IsDropDownOpen to true without toggling, so a press while the list is already open
        /// leaves it open.
        /// </summary>
        private void CbLatheDriveUnitsOnMouseDown(object sender, RoutedEventArgs e)
        {
            this.CbLatheDriveUnits.IsDropDownOpen = true;
        }

        private void CbLatheYAxis_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.CbLatheYAxis.IsDropDownOpen = true;
        }

        /// <summary>
        /// Between them, the Y-axis handlers open its list on a mouse press and on both logical and
        /// keyboard focus.
        /// </summary>
        private void CbLatheYAxis_GotFocus(object sender, RoutedEventArgs e)
        {
            this.CbLatheYAxis.IsDropDownOpen = true;
        }

        private void CbLatheYAxis_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.CbLatheYAxis.IsDropDownOpen = true;
        }

        private void CbLatheYAxis_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            this.CbLatheYAxis.IsDropDownOpen = true;
        }
    }
}
