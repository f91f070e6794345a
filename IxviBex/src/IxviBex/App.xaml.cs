using System.Windows;
using OnshapeWPF;

namespace IxviBex
{
    /// <summary>
    /// The program's start. Given the path of a TelbeRa project (.stc), it opens ExportWindow,
    /// which uploads that project and its .png preview to Onshape; without an argument it opens
    /// MainWindow, which browses the user's Onshape documents.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (e.Args.Length > 0)
            {
                var window = new ExportWindow();
                window.exportedElement = new ExportWindow.ExportedElement(e.Args[0]);
                window.Show();
            }
            else
            {
                new MainWindow().Show();
            }
        }
    }
}
