using CommonServiceLocator;
using CommonServiceLocator.NinjectAdapter;
using Ninject;
using DRALAVO.Common.Logging;
using DRALAVO.Mims.Common.License;
using DRALAVO.Mims.Office.Configuration.Core;

namespace DRALAVO.Mims.Office.Configuration.Application.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelLocator"/> class.
        /// </summary>
        public ViewModelLocator()
        {
           
            IKernel kernel = new StandardKernel();

            // Singleton scope makes every resolution of IConfigurationHost from this kernel return
            // one MainViewModel, so all bindings share its state.
            kernel.Bind<IConfigurationHost>().To<MainViewModel>().InSingletonScope();
                 

            // Replaces the process-wide locator, so constructing a second ViewModelLocator makes
            // Main resolve from that new kernel and its own singleton instead.
            ServiceLocator.SetLocatorProvider(() => new NinjectServiceLocator(kernel));
           
        }

        public IConfigurationHost Main
        {
            get
            {
                return ServiceLocator.Current.GetInstance<IConfigurationHost>();
            }
        }


        /// <summary>
        /// Does nothing, so callers release no view models here.
        /// </summary>
        public static void Cleanup()
        {
            }



    }
}
