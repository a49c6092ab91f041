/*
 * Tests configuration loading and saving: add-in package files in a plain form and a schema form,
 * enum display text converters, XML round trips of configuration classes and of a derived portal
 * address, token paths when reading configuration files, and stored credentials. The credential
 * tests write to a fixed folder under the user's local application data, read and delete those
 * files directly, and move an older license archive into the named-user credentials.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRALAVO.Common.Configuration;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Common.Configuration;
using DRALAVO.Mims.Common.Configuration.Gateway;
using DRALAVO.Mims.Common.Configuration.Mobile;
using Xunit;
using RootConfiguration = DRALAVO.Mims.Common.Configuration.BaseConfiguration;

namespace DRALAVO.Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// The credential classes save and load here without taking a path, so the tests build the
        /// same path to inspect and delete the files.
        /// </summary>
        private static string RuntimeConfigurationFolder =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MIMS", "Runtime", "Configuration");

        [Fact]
        public void AddInPackageFilesLoadInBothForms()
        {
            using (var folder = new TestFolder())
            {
                // A package written with Serialize, then read back with Load, checks the first
                // form of the add-in file.
                var package = new MimsAddInConfigurationFile();
                package.Metadata.Name = "Maps";
                package.Metadata.Version = "1.2.0.0";
                package.AddIns.Add(new MimsAddIn { Configuration = new MimsAddInConfiguration { AssemblyName = "Maps.dll", ClassName = "Maps.Product", Sequence = 3 } });
                var file = folder.File("MimsAddIn.xml", MimsAddInConfigurationFile.Serialize(package));
                var loaded = MimsAddInConfigurationFile.Load(file);
                Assert.Equal("Maps", loaded.Metadata.Name);
                // TypeName is made of the assembly name without ".dll", then a comma, then the
                // class name: "Maps" and "Maps.Product" give "Maps,Maps.Product".
                Assert.Equal("Maps,Maps.Product", loaded.AddIns.Single().Configuration.TypeName);
                Assert.Null(MimsAddInConfigurationFile.Load(folder.File("none.xml")));
                // A missing file and XML with an unclosed root element both make Load return null
                // instead of throwing.
                Assert.Null(MimsAddInConfigurationFile.Load(folder.File("bad.xml", "<MimsAddInConfiguration>")));

                var xsd = folder.File("AddIn.xml",
                    "<MimsAddInConfiguration xmlns=\"http://schemas.soltevo.com/Mims/AddIns\"><Name>Maps</Name><Version>1.0</Version>" +
                    "<Targets><Target name=\"MimsMobileConfiguration\" version=\"2\" /></Targets>" +
                    "<AddIn library=\"Maps.dll\" canDelete=\"true\"><Configuration><Extensions><Extension /></Extensions></Configuration><Snapshot><id>parcels</id></Snapshot></AddIn></MimsAddInConfiguration>");
                // The schema form is read by a different class; the target name becomes an enum
                // value while the target version stays a string.
                var configuration = MimsAddInConfiguration.Load(xsd);
                Assert.Equal("Maps", configuration.Name);
                Assert.Equal(ST_Product.MimsMobileConfiguration, configuration.Targets.Single().name);
                Assert.Equal("2", configuration.Targets.Single().version);
                Assert.Equal("Maps.dll", configuration.AddIn.library);
                // The AddIn element keeps its child elements in Items in document order, so
                // Configuration comes first and Snapshot later.
                Assert.IsType<CT_Configuration>(configuration.AddIn.Items.First());
                Assert.Equal("parcels", configuration.AddIn.Items.OfType<CT_Snapshot>().Single().Items.Single());

                // With a null first argument and no add-in paths, the filtered product list stays
                // empty after loading, filtering and cleanup.
                var manager = new AddInManager(null, new IAddInPath[0], MimsAddInType.MimsConfiguration);
                manager.LoadAddIns();
                manager.FilterText = "maps";
                manager.CleanupAddIns();
                Assert.Empty(manager.FilteredAddInProducts);
            }
        }

        [Fact]
        public void EnumDescriptionsConvertBothWays()
        {
            // The enum converters turn values into their display text and back, so each direction
            // is checked once.
            var converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(MimsAddInType));
            Assert.Equal("MIMS Configuration", converter.ConvertToString(MimsAddInType.MimsConfiguration));
            Assert.Equal(ST_Product.MimsMobileEditingConfiguration, System.ComponentModel.TypeDescriptor.GetConverter(typeof(ST_Product)).ConvertFromString("MIMS Mobile Editing Configuration"));
        }

        [Fact]
        public void ConfigurationXmlRoundTrips()
        {
            var runtime = new RuntimeConfiguration { Layers = new List<RuntimeConfigurationLayer> { new RuntimeConfigurationLayer { Name = "Poles" } } };
            var runtimeBack = RootConfiguration.Deserialize<RuntimeConfiguration>(RootConfiguration.Serialize(runtime));
            Assert.Equal("Poles", runtimeBack.Layers.Single().Name);
            // The layer's Type was never set, yet it comes back as ImageService after the round
            // trip.
            Assert.Equal(LayerType.ImageService, runtimeBack.Layers.Single().Type);
            var search = new SearchConfiguration { Symbols = new SearchConfigurationSymbols { LineSymbol = "<line/>", FillSymbol = "", MarkerSymbol = "<marker/>" } };
            var searchBack = RootConfiguration.Deserialize<SearchConfiguration>(RootConfiguration.Serialize(search));
            // An empty fill symbol survives as an empty string, and symbols that hold XML text
            // come back unchanged.
            Assert.Equal(new[] { "<line/>", "", "<marker/>" }, new[] { searchBack.Symbols.LineSymbol, searchBack.Symbols.FillSymbol, searchBack.Symbols.MarkerSymbol });
            var tracing = new TracingGraphicsConfiguration();
            // A new tracing configuration already carries a symbol definition by default, and the
            // round trip keeps its solution line the same.
            Assert.Contains("esriSMS", tracing.SourcePoint);
            Assert.Equal(tracing.SolutionLine, RootConfiguration.Deserialize<TracingGraphicsConfiguration>(RootConfiguration.Serialize(tracing)).SolutionLine);

            var general = new ArcGISRuntimeConfigurationGeneral { HostName = "portal.local", InstanceName = "arcgis", UseSSL = true };
            Assert.Equal("https://portal.local/arcgis/sharing/rest", general.PortalURI);
            // PortalURI is built on each read from the scheme, host name and instance name, so
            // switching UseSSL afterwards changes the scheme from https to http.
            general.UseSSL = false;
            Assert.Equal("http://portal.local/arcgis/sharing/rest", general.PortalURI);

            using (var folder = new TestFolder())
            {
                folder.File("mobile.xml", "<text/>");
                Paths.SetLocalPath(ConfigurationWords.DataRoot, folder.Path);
                var mobile = new DRALAVO.Mims.Common.Configuration.Mobile.BaseConfiguration();
                // The $data token resolves to the test folder and the file's raw text ends up in
                // SerializedConfiguration.
                mobile.ReadFromFile("$data/mobile.xml");
                Assert.Equal("<text/>", mobile.SerializedConfiguration);
                // A missing file throws FileNotFoundException rather than leaving the previous
                // text in place.
                Assert.Throws<FileNotFoundException>(() => mobile.ReadFromFile("$data/none.xml"));

                var export = new NetworkExportConfiguration();
                export.Networks.Add(new NetworkElement { Source = new NetworkSourceElement { NetworkName = "Electric" } });
                // Serialize writes to the given path and the static Deserialize reads the same
                // file back.
                export.Serialize(folder.File("export.xml"));
                Assert.Equal("Electric", NetworkExportConfiguration.Deserialize(folder.File("export.xml")).Networks.Single().Source.NetworkName);
            }
        }

        [Fact]
        public void CredentialsAreSavedEncryptedAndTakeOverTheLegacyArchive()
        {
            using (new TestFolder())
            {
                new NamedUserCredentials { PortalURI = "https://portal/", PortalUserName = "ann", PortalPassword = "plain-secret", UserAuthenticationMode = UserAuthenticationMode.UserPass }.Serialize();
                var file = Path.Combine(RuntimeConfigurationFolder, "NamedUserCredentials.xml");
                // The password must not appear in plain text in the saved file, yet Deserialize
                // below restores it.
                Assert.DoesNotContain("plain-secret", File.ReadAllText(file));
                var loaded = NamedUserCredentials.Deserialize();
                Assert.Equal("plain-secret", loaded.PortalPassword);
                Assert.True(loaded.IsValidLicense);
                // Delete reports true and removes the file, which leaves no named-user file for
                // the archive takeover further down.
                Assert.True(NamedUserCredentials.Delete());
                Assert.False(File.Exists(file));

                new ServerNamedUserCredentials { PortalURI = "https://server/", PortalUserName = "bob", PortalPassword = "server-secret" }.Serialize();
                Assert.Equal("server-secret", ServerNamedUserCredentials.Deserialize().PortalPassword);
                Assert.True(ServerNamedUserCredentials.Delete());

                var archivePath = Path.Combine(RuntimeConfigurationFolder, "ArcGISRuntimeLicense.xml");
                // Writes an older license archive in encrypted form where the credential classes
                // look for it.
                new FileModelPersistence().SerializeEncrypted(new ArcGISRuntimeLicenseArchive { PortalURI = "https://old/", PortalUserName = "old", PortalPassword = "old-secret" }, archivePath);
                // A directory that takes the server credentials file's path stops its Deserialize
                // from reading a file there; it returns null and leaves the archive in place.
                var blocked = Directory.CreateDirectory(Path.Combine(RuntimeConfigurationFolder, "ServerNamedUserCredentials.xml"));
                Assert.Null(ServerNamedUserCredentials.Deserialize());
                Assert.True(File.Exists(archivePath));
                blocked.Delete();
                Assert.Equal("old", ArcGISRuntimeLicenseArchive.Deserialize().PortalUserName);
                // With no named-user file present, Deserialize takes its values from the archive,
                // sets UserPass mode and deletes the archive file.
                var migrated = NamedUserCredentials.Deserialize();
                Assert.Equal("old-secret", migrated.PortalPassword);
                Assert.Equal(UserAuthenticationMode.UserPass, migrated.UserAuthenticationMode);
                Assert.False(File.Exists(archivePath));
                // Clears the migrated credentials so the fixed folder holds no named-user file
                // after the test.
                NamedUserCredentials.Delete();
            }
        }
    }
}
