using System.Windows;

namespace DRALAVO.Mims.Office.Configuration.Application
{
    /// <summary>
    /// The main window, bound to the locator's Main view model: its Loaded event runs Initialize
    /// and its Closing event runs CloseWindow.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
