/*
 * Checks that ArcGISLicenseManager never reports a valid licence here, whatever configuration it
 * is given. Also checks that ArcGISServerAuthenticationManager registers credentials and server
 * info with the process-wide ArcGIS Runtime AuthenticationManager only once per server. The
 * licence test runs from no configuration, through several licence strings, to portal sign-in
 * without a password, with a password, and with a cached licence JSON.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Common.Configuration;
using DRALAVO.Mims.Common.License;
using Esri.ArcGISRuntime.Security;
using Xunit;

namespace DRALAVO.Tests
{
    public class LicenseTests
    {
        private static ArcGISRuntimeConfiguration Configuration(ArcGISRuntimeConfigurationGeneral general) => new ArcGISRuntimeConfiguration { General = general };

        [Fact]
        public async Task LicensingIsRefusedWhateverTheConfiguration()
        {
            using (new TestFolder())
            {
                // Without any Configuration the manager answers MissingConfiguration.
                Assert.Equal(ArcGISLicenseStatus.MissingConfiguration, await new ArcGISLicenseManager().InitializeArcGISRuntime());

                // Each licence string becomes a configuration; none may yield Valid, and the
                // manager must stay uninitialized and without an edit licence.
                foreach (var licence in new[] { "developer", "basic", "runtimelite,1000,rud000000000,none,XXXXXXXXXXXXXXXX" })
                {
                    var manager = new ArcGISLicenseManager { Configuration = Configuration(new ArcGISRuntimeConfigurationGeneral(licence)) };
                    Assert.NotEqual(ArcGISLicenseStatus.Valid, await manager.InitializeArcGISRuntime());
                    Assert.False(manager.IsInitialized);
                    Assert.False(manager.IsEditLicense);
                }

                var portal = new ArcGISRuntimeConfigurationGeneral { HostName = "portal.local", InstanceName = "arcgis", UseSSL = true, AuthenticationMode = PortalAuthenticationMode.PortalTier };
                var named = new ArcGISLicenseManager
                {
                    Configuration = Configuration(portal),
                    NamedUserCredentials = new NamedUserCredentials { PortalURI = portal.PortalURI, PortalUserName = "ann", UserAuthenticationMode = UserAuthenticationMode.UserPass }
                };
                // Username-and-password mode with no password answers LoginRequired; once a
                // password is set, the same manager answers Invalid.
                Assert.Equal(ArcGISLicenseStatus.LoginRequired, await named.InitializeArcGISRuntime());
                named.NamedUserCredentials.PortalPassword = "secret";
                Assert.Equal(ArcGISLicenseStatus.Invalid, await named.InitializeArcGISRuntime());
                Assert.False(named.IsInitialized);
                Assert.False(named.IsEditLicense);

                var cached = new ArcGISLicenseManager
                {
                    Configuration = Configuration(portal),
                    NamedUserCredentials = new NamedUserCredentials { PortalURI = portal.PortalURI, PortalUserName = "ann", UserAuthenticationMode = UserAuthenticationMode.OAuth },
                    LicenseJson = "{\"licenseString\":\"cached\"}"
                };
                // A cached licence JSON alone gives Invalid. Once an edit licence is required, the
                // same setup gives WrongUserLevel and the cached JSON is cleared to null.
                Assert.Equal(ArcGISLicenseStatus.Invalid, await cached.InitializeArcGISRuntime());
                cached.EditLicenseRequired = true;
                Assert.Equal(ArcGISLicenseStatus.WrongUserLevel, await cached.InitializeArcGISRuntime());
                Assert.Null(cached.LicenseJson);
            }
        }

        [Fact]
        public async Task ServerIdentitiesAreRegisteredOnce()
        {
            var manager = new ArcGISServerAuthenticationManager();
            // A random host keeps the URL unique, because AuthenticationManager.Current is shared
            // by the whole process and keeps what earlier tests registered.
            var url = "https://gis-" + Guid.NewGuid().ToString("N") + ".local/arcgis/rest/services";
            var credential = await manager.RegisterIdentityInformation(AuthenticationType.Network, url, "ann", "secret");
            // The credential is found for a service URL below the registered one.
            Assert.Same(credential, AuthenticationManager.Current.FindCredential(new Uri(url + "/Map/MapServer")));
            // Registering the same URL a second time returns null.
            Assert.Null(await manager.RegisterIdentityInformation(AuthenticationType.Network, url, "ann", "secret"));

            var tokenService = new Uri("https://portal.local/sharing/rest/generateToken");
            // After another server is registered with a token service, a new host is expected to
            // end up with that same TokenServiceUri.
            AuthenticationManager.Current.RegisterServer(new ServerInfo(new Uri("https://first.local/arcgis")) { TokenServiceUri = tokenService });
            var second = "https://second-" + Guid.NewGuid().ToString("N") + ".local/arcgis";
            Assert.Null(await manager.RegisterIdentityInformation(new ArcGISLicenseManager(), second));
            Assert.Equal(tokenService, AuthenticationManager.Current.ServerInfos.Single(s => s.ServerUri == new Uri(second)).TokenServiceUri);

            // Token authentication and OAuth authorization both end in InvalidOperationException.
            await Assert.ThrowsAsync<InvalidOperationException>(() => manager.RegisterIdentityInformation(AuthenticationType.Token, "https://token.local/arcgis", "ann", "secret"));
            await Assert.ThrowsAsync<InvalidOperationException>(() => new OAuthorization().OAuthAuthorize("https://portal.local/arcgis", "app", "urn:ietf:wg:oauth:2.0:oob"));
        }
    }
}
