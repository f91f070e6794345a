using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using ObmeMex.Model.Presenters;
using ObmeMex.Model.Presenters.EnumPresenters;
using static ObmeMex.Model.Machine;

namespace ObmeMex.View.ChildPages
{
    /// <summary>
    /// Логика взаимодействия для RobotMachine.xaml
    /// </summary>
    public partial class RobotMachine : Page
    {
        /// <summary>
        /// Задача РТК; the order is that of RTKTaskPresenter's descriptions.
        /// </summary>
        public enum RTKTask
        {
            Milling, Cutting, Polishing, Welding, Cladding, HeatTreatment, JetCutting, Painting, KnifeCutting, SawCutting
        }

        /// <summary>
        /// Дополнительная ось; the order is that of RobotAdditionalAxisPresenter's descriptions.
        /// </summary>
        public enum RobotAdditionalAxis
        {
            Positioner1Axis, Positioner2Axes, StaticTable, CommentAboutRTK, Empty
        }

        public RobotMachinePresenter RobotMachinePresenter = new RobotMachinePresenter();

        public RobotMachine()
        {
            InitializeComponent();
            // Each call builds a fresh list, so the two additional-axis boxes get separate
            // presenter objects rather than one shared list. Enum.GetValues returns the values in
            // numeric order, which here is declaration order.
            this.CbRobotRTKTask.ItemsSource = LoadItems<RTKTask, RTKTaskPresenter>(v => new RTKTaskPresenter(v));
            this.CbRobotAdditionalAxis1.ItemsSource = LoadItems<RobotAdditionalAxis, RobotAdditionalAxisPresenter>(v => new RobotAdditionalAxisPresenter(v));
            this.CbRobotAdditionalAxis2.ItemsSource = LoadItems<RobotAdditionalAxis, RobotAdditionalAxisPresenter>(v => new RobotAdditionalAxisPresenter(v));
            this.CbRobotLinearAxis.ItemsSource = LoadItems<UnitInstalled, UnitInstalledPresenter>(v => new UnitInstalledPresenter(v));
            DataContext = RobotMachinePresenter;
        }

        private static IEnumerable<TPresenter> LoadItems<TEnum, TPresenter>(Func<TEnum, TPresenter> presenter)
        {
            var items = new List<TPresenter>();
            // If App.ExceptError returns after a failure, the list is returned holding only the
            // values added before it.
            App.ExceptError(() =>
            {
                foreach (TEnum value in Enum.GetValues(typeof(TEnum)).Cast<TEnum>())
                {
                    items.Add(presenter(value));
                }
            });
            return items;
        }

        public void MakeFocusForWatermark()
        {
            // Each box takes focus once, in this order, and CbRobotLinearAxis ends up holding it.
            this.CbRobotRTKTask.Focus();
            this.CbRobotAdditionalAxis1.Focus();
            this.CbRobotAdditionalAxis2.Focus();
            this.CbRobotLinearAxis.Focus();
        }
    }
}
