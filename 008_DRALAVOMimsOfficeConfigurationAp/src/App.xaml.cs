using GalaSoft.MvvmLight.Threading;

namespace DRALAVO.Mims.Office.Configuration.Application
{
    /// <summary>
    /// The configuration application: its resources hold the <see cref="ViewModel.ViewModelLocator"/>,
    /// and it starts with the <see cref="MainWindow"/>. The add-ins' trees refresh through MVVM
    /// Light's <see cref="DispatcherHelper"/>, which is bound to the UI thread when the app starts.
    /// </summary>
    public partial class App : System.Windows.Application
    {
        static App()
        {
            DispatcherHelper.Initialize();
        }
    }
}
