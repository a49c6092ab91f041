namespace DRALAVO.Mims.Office.Configuration.Application
{
    /// <summary>
    /// The configuration application: its resources hold the <see cref="ViewModel.ViewModelLocator"/>,
    /// and it starts with the <see cref="MainWindow"/>.
    /// </summary>
    public partial class App : System.Windows.Application
    {
    }
}
