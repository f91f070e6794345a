/*
 * Fills a milling page's single drop-down with one MillingAxesPresenter per MillingAxes value and
 * binds the page to a MillingMachinePresenter.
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
    /// Логика взаимодействия для MillingMachine.xaml
    /// </summary>
    public partial class MillingMachine : Page
    {
        /// <summary>
        /// None of the names has an explicit value, so GetValues yields them in declaration order,
        /// _25 first and _6 last.
        /// </summary>
        public enum MillingAxes
        {
            _25, _3, _4, _4_3plus1, _5, _5_3plus2, _6
        }

        public MillingMachinePresenter MillingMachinePresenter = new MillingMachinePresenter();

        public MillingMachine()
        {
            InitializeComponent();
            this.CbMillingAxesCount.ItemsSource = this.LoadMillingAxesCount();
            DataContext = MillingMachinePresenter;
        }

        private IEnumerable<MillingAxesPresenter> LoadMillingAxesCount()
        {
            var millingAxesCountList = new List<MillingAxesPresenter>();
            App.ExceptError(() =>
            {
                foreach (MillingAxes millingAxesCount in MillingAxes.GetValues(typeof(MillingAxes)))
                {
                    millingAxesCountList.Add(new MillingAxesPresenter(millingAxesCount));
                }
            });
            return millingAxesCountList;
        }

        /// <summary>
        /// Only one box exists here, so this call simply gives it keyboard focus.
        /// </summary>
        public void MakeFocusForWatermark()
        {
            this.CbMillingAxesCount.Focus();
        }
    }
}
