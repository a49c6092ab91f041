/*
 * Base for view model locators that register types in the Ninject kernel behind the common service
 * locator. The kernel is taken from that locator only outside the designer, so in design mode it
 * stays null and registrations are skipped.
 */
using System.Linq;
using GalaSoft.MvvmLight;
using Ninject;
using Ninject.Syntax;
using CommonServiceLocator.NinjectAdapter;
using CommonServiceLocator;

namespace DRALAVO.Mims.Office.Configuration.Core
{
    public class BaseViewModelLocator
    {
        protected BaseViewModelLocator()
        {
            if (!ViewModelBase.IsInDesignModeStatic)
            {
                // Requires ServiceLocator.Current to be a NinjectServiceLocator whose kernel is a
                // StandardKernel.
                var serviceLocator = ServiceLocator.Current as NinjectServiceLocator;
                Kernel = serviceLocator.Kernel as StandardKernel;
            }
        }

        protected StandardKernel Kernel { get; private set; }

        protected void BindSingleInstance<T1>()
        {
            // A type that already has any binding keeps it, so calling this repeatedly for the
            // same type registers it once.
            if (Kernel != null && !Kernel.GetBindings(typeof(T1)).Any())
            {
                Kernel.Bind<T1>().ToSelf().InSingletonScope();
            }
        }
    }
}
