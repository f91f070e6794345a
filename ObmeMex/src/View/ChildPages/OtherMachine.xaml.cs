/*
 * Shows a page that only loads its markup: no DataContext is set and no items are filled in code.
 */
using System.Windows;
using System.Windows.Controls;
using static ObmeMex.Model.Machine;
using ObmeMex.Model.Presenters;

namespace ObmeMex.View.ChildPages
{
    /// <summary>
    /// Логика взаимодействия для OtherMachine.xaml
    /// </summary>
    public partial class OtherMachine : Page
    {

        public OtherMachine()
        {
            InitializeComponent();
        }
    }
}
