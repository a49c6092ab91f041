// Stand-in for the Ninject adapter of the Common Service Locator, which is not served: a small
// IServiceLocator that resolves from a Ninject kernel.
using System;
using System.Collections.Generic;
using Ninject;

namespace CommonServiceLocator.NinjectAdapter
{
    public class NinjectServiceLocator : ServiceLocatorImplBase
    {
        public NinjectServiceLocator(IKernel kernel)
        {
            Kernel = kernel;
        }

        public IKernel Kernel { get; }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return key == null ? Kernel.Get(serviceType) : Kernel.Get(serviceType, key);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return Kernel.GetAll(serviceType);
        }
    }
}
