/*
 * Tests the add-in core base classes: a view model base that reads settings and credentials
 * through the gateway client, a locator that binds services once, and small helpers for basemaps,
 * value comparison, synchronous waits and resource text. One gateway fixture is shared by every
 * test in the class, so rows saved by one test stay in the gateway store for the others. The
 * locator test replaces the process-wide service locator provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using CommonServiceLocator.NinjectAdapter;
using DRALAVO.Mims.Client.RestAPI;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Common.Configuration;
using DRALAVO.Mims.Common.Geodata;
using DRALAVO.Mims.Common.Model;
using DRALAVO.Mims.Office.Configuration;
using DRALAVO.Mims.Office.Configuration.Core;
using Ninject;
using Xunit;

namespace DRALAVO.Tests
{
    /// <summary>
    /// xUnit builds a single GatewayFixture for the whole class and hands that instance to each
    /// test's constructor.
    /// </summary>
    public class AddInCoreTests : IClassFixture<GatewayFixture>
    {
        private readonly GatewayFixture gateway;

        public AddInCoreTests(GatewayFixture gateway)
        {
            this.gateway = gateway;
        }

        /// <summary>Stands in for the app's MainViewModel, which needs WPF.</summary>
        private class Host : IConfigurationHost
        {
            /// <summary>
            /// Collects every message passed to SendNotification so a test can check what the model
            /// reported.
            /// </summary>
            public readonly List<string> Notifications = new List<string>();

            public MimsGatewayClient GatewayClient { get; set; }

            /// <summary>
            /// Set by the SelectedAddInProduct setter; true only when the last value assigned was
            /// null.
            /// </summary>
            public bool ProductCleared;

            /// <summary>
            /// The getter always returns null; only the setter matters, because it records whether
            /// the model cleared the selection.
            /// </summary>
            public IAddInProduct SelectedAddInProduct { get => null; set => ProductCleared = value == null; }

            public bool ShowAddIns { get; set; }

            /// <summary>
            /// No add-in manager and a new, empty path list on each read, so nothing can be loaded
            /// through this host.
            /// </summary>
            public IAddInManager AddInManager => null;

            public IList<IAddInPath> AddInPaths => new List<IAddInPath>();

            public void SendNotification(string notification, bool error) => Notifications.Add(notification);

            public Task<bool> AddNewAddIn(string fileName) => Task.FromResult(false);
        }

        /// <summary>An add-in's view model, as an add-in author writes it.</summary>
        private class ServersViewModel : BaseModel
        {
            /// <summary>
            /// Publishes the protected BaseModel helpers as public methods so the tests can call
            /// them directly.
            /// </summary>
            public ServersViewModel(IConfigurationHost host) : base(host)
            {
            }

            public Task<NamedUserCredentials> NamedUser() => GetNamedUserCredentials();

            public Task<ServerNamedUserCredentials> ServerNamedUser() => GetServerNamedUserCredentials();

            public Task<MimsServerCapabilities> Capabilities() => GetServerCapabilities();

            public Task<IEnumerable<GeodataHost>> Endpoints(params MimsArcGISServer[] servers) => GetArcGISRestEndpoints(servers);

            public void Fail(string message) => HandleException(new InvalidOperationException(message));
        }

        private class Locator : BaseViewModelLocator
        {
            /// <summary>
            /// Makes the protected BindSingleInstance callable from the test.
            /// </summary>
            public void Bind<T>() => BindSingleInstance<T>();
        }

        /// <summary>
        /// An empty public type whose only job is to be bound and resolved by identity.
        /// </summary>
        public class Service
        {
        }


        [Fact]
        public async Task BaseModelReadsItsSettingsFromTheGateway()
        {
            // ShowAddIns starts false so the later assertion proves that CloseControl set it.
            var host = new Host { GatewayClient = gateway.Client(), ShowAddIns = false };
            var configuration = host.GatewayClient.Configuration;
            // Saved first because Capabilities reads its version back from the server
            // configuration held in the gateway.
            await configuration.SaveServerConfigurationAsync(new MimsServerConfiguration { ID = Guid.NewGuid(), Capabilities = new MimsServerCapabilities { MimsVersion = "10.3" } });
            var model = new ServersViewModel(host);
            var federated = new MimsArcGISServer { ID = Guid.NewGuid(), ArcGISServerName = "gis1", ArcGISServerURI = "https://gis1/arcgis", AuthenticationMode = ServerAuthenticationMode.Federated };
            // One federated server gives exactly one endpoint, before any credential XML has been
            // saved.
            Assert.Single(await model.Endpoints(federated));
            // Each credential object is stored as a configuration XML row whose Description is its
            // type name; NamedUser and ServerNamedUser below read these rows back.
            await configuration.SaveConfigurationXmlAsync(new MimsConfigurationXml { ID = Guid.NewGuid(), Description = "NamedUserCredentials", Xml = new NamedUserCredentials { PortalURI = "https://portal/", PortalUserName = "ann", PortalPassword = "p1" }.SerializeToXml() });
            await configuration.SaveConfigurationXmlAsync(new MimsConfigurationXml { ID = Guid.NewGuid(), Description = "ServerNamedUserCredentials", Xml = new ServerNamedUserCredentials { PortalUserName = "svc", PortalPassword = "p2", UserAuthenticationMode = UserAuthenticationMode.ServiceWide }.SerializeToXml() });

            Assert.Equal("p1", (await model.NamedUser()).PortalPassword);
            Assert.Equal("svc", (await model.ServerNamedUser()).PortalUserName);
            Assert.Equal("10.3", (await model.Capabilities()).MimsVersion);
            // The second server keeps the default authentication mode, yet both servers still
            // yield a host each, so the count is 2.
            var hosts = await model.Endpoints(federated, new MimsArcGISServer { ID = Guid.NewGuid(), ArcGISServerName = "gis2", ArcGISServerURI = "https://gis2/arcgis" });
            Assert.Equal(2, hosts.Count());

            // HandleException turns the exception's message into a notification through the host.
            model.Fail("boom");
            Assert.Equal("boom", host.Notifications.Single());
            // CloseControl must both clear the selected product and switch the host back to
            // showing add-ins.
            model.CloseControl.Execute(null);
            Assert.True(host.ProductCleared);
            Assert.True(host.ShowAddIns);
        }

        [Fact]
        public void LocatorBindsOnceAndTheFirstBindingWins()
        {
            var kernel = new StandardKernel();
            var first = new Service();
            // Replaces the process-wide provider; with a null key the adapter calls Kernel.Get for
            // the type.
            ServiceLocator.SetLocatorProvider(() => new NinjectServiceLocator(kernel));
            // Bound before the locator runs, so the locator's own binding must not replace this
            // constant.
            kernel.Bind<Service>().ToConstant(first);
            var locator = new Locator();
            locator.Bind<Service>();
            // Binding Locator twice checks that a repeat bind adds no second binding and that both
            // resolves return one shared instance.
            locator.Bind<Locator>();
            locator.Bind<Locator>();
            Assert.Same(first, ServiceLocator.Current.GetInstance<Service>());
            Assert.Same(ServiceLocator.Current.GetInstance<Locator>(), ServiceLocator.Current.GetInstance<Locator>());
            Assert.Single(kernel.GetBindings(typeof(Locator)));
        }

        [Fact]
        public void HelpersOfTheAddInCore()
        {
            // The file extension decides the type and is matched regardless of case: ".MMPK" still
            // gives a mobile map package.
            Assert.Equal(BasemapType.MobileMapPackage, new BasemapDataModel(new MimsSyncSetFileState { Filename = "maps/City.MMPK" }).BasemapType);
            Assert.Equal(BasemapType.VectorTilePackage, new BasemapDataModel(new MimsSyncSetFileState { Filename = "streets.vtpk" }).BasemapType);
            // An https address is read as an online basemap, while the ftp address below gives
            // None.
            Assert.Equal(BasemapType.OnlineBasemap, new BasemapDataModel(new MimsBasemap { Name = "Imagery", BasemapFilename = "https://tiles.local/imagery" }).BasemapType);
            Assert.Equal(BasemapType.None, new BasemapDataModel(new MimsBasemap { BasemapFilename = "ftp://tiles.local/x" }).BasemapType);

            // Compares by Name, then by Description; "a" sorts before "b" on the first key, so
            // Compare is negative.
            var comparer = new ValueComparer<MimsDevice>(d => d.Name, d => d.Description);
            var a = new MimsDevice { Name = "a", Description = "x" };
            Assert.True(comparer.Equals(a, new MimsDevice { Name = "a", Description = "x" }));
            Assert.Equal(comparer.GetHashCode(a), comparer.GetHashCode(new MimsDevice { Name = "a", Description = "x" }));
            Assert.True(comparer.Compare(a, new MimsDevice { Name = "b" }) < 0);

            // RunSync blocks until the async lambda finishes, even after it yields, and returns
            // its result.
            Assert.Equal(42, AsyncHelper.RunSync(async () => { await Task.Yield(); return 42; }));
            Assert.Equal("The gateway returned no response.", AssemblyResources.GetString("RestCallNullResponse"));
            // An unknown resource key throws rather than returning null or empty text.
            Assert.Throws<InvalidOperationException>(() => AssemblyResources.GetString("NoSuchKey"));
        }
    }
}
