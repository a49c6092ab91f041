/*
 * Finds add-in packages on disk, creates the product classes they declare for one MimsAddInType,
 * and exposes the results as observable collections for binding. LoadAddIns() replaces AddIns and
 * AddInProducts with new collections and then walks each configured path recursively. A folder
 * that holds MimsAddIn.xml becomes one AddIn, and the assembly of each matching entry is loaded
 * and its class created. Each product added raises CollectionChanged, which rebuilds
 * FilteredAddInProducts from FilterText, so the filtered view follows both loads and filter edits.
 * Assembly-load and creation failures are logged and sent to the host; initialization and cleanup
 * of products are separate calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight;
using DRALAVO.Common.Logging;

namespace DRALAVO.Mims.Common.Configuration
{
    public class AddInManager : ObservableObject, IAddInManager
    {
        #region Private Fields
        /// <summary>
        /// Passed to each product by InitializeAddInProduct, and used to send load failures to the
        /// user.
        /// </summary>
        private IAddInHost host;
        private ObservableCollection<IAddIn> addIns;
        private ObservableCollection<IAddInProduct> addInProducts;
        /// <summary>
        /// Replaced by a new collection on every refresh rather than edited in place, so a binding
        /// sees a property change.
        /// </summary>
        private ObservableCollection<IAddInProduct> filteredAddInProducts;
        /// <summary>
        /// Starts as null; null and empty both mean that no filter applies.
        /// </summary>
        private string filterText;
        private readonly ILogger2 log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Constructor
        /// <summary>
        /// With MimsAddInType.None, GetAddInClass matches no case and returns null, so packages
        /// still appear in AddIns but no products are created.
        /// </summary>
        public AddInManager(IAddInHost host, IEnumerable<IAddInPath> paths)
            : this(host, paths, MimsAddInType.None) { }

        public AddInManager(IAddInHost host, IEnumerable<IAddInPath> paths, MimsAddInType addInType)
        {
            this.host = host;
            AddInPaths = paths;
            AddInType = addInType;
        }
        #endregion

        /// <summary>
        /// Type of add-ins being managed
        /// </summary>
        public MimsAddInType AddInType { get; private set; }

        #region AddIn Properties
        /// <summary>
        /// Collection of add-ins.
        /// </summary>
        public ObservableCollection<IAddInProduct> AddInProducts
        {
            get
            {
                return addInProducts;
            }

            private set
            {
                // Set returns true only when the reference differs, so assigning the same
                // collection again skips the refresh and the subscription.
                if (Set(() => AddInProducts, ref addInProducts, value))
                {
                    // When FilterText is already empty, Set returns false and no refresh runs
                    // there, so the list is refreshed here.
                    this.FilterText = string.Empty;
                    this.RefreshFilteredProducts();

                    if (AddInProducts != null)
                    {
                        // From here on, each Add made during loading triggers a full rebuild; for
                        // example, loading three products means three rebuilds.
                        this.AddInProducts.CollectionChanged += AddInProductsCollectionChanged;
                    }
                }
            }
        }

        /// <summary>
        /// List of add-ins installed
        /// </summary>
        public ObservableCollection<IAddIn> AddIns
        {
            get
            {
                return addIns;
            }

            private set
            {
                Set(() => AddIns, ref addIns, value);
            }
        }
        #endregion

        /// <summary>
        /// Products that meet the filter criteria
        /// </summary>
        public ObservableCollection<IAddInProduct> FilteredAddInProducts
        {
            get
            {
                return filteredAddInProducts;
            }

            private set
            {
                Set(() => FilteredAddInProducts, ref filteredAddInProducts, value);
            }
        }

        /// <summary>
        /// Filter applied to Products (based on product name)
        /// </summary>
        public string FilterText
        {
            get { return filterText; }
            set
            {
                // Each change of text, for example from "" to "map", rebuilds the filtered list;
                // setting the same value does nothing.
                if (Set(() => FilterText, ref filterText, value))
                {
                    this.RefreshFilteredProducts();
                }
            }
        }

        /// <summary>
        /// List of paths to find add-in packages (filename = MimsAddIn.xml)
        /// </summary>
        public IEnumerable<IAddInPath> AddInPaths { get; private set; }

        #region Public Methods

        /// <summary>
        /// Load add-ins
        /// </summary>
        public void LoadAddIns()
        {
            try
            {
                log.Enter("LoadAddIns");
                // New collections on each call, so a second call discards earlier results instead
                // of appending; products from the earlier call are not cleaned up here.
                this.AddIns = new ObservableCollection<IAddIn>();
                this.AddInProducts = new ObservableCollection<IAddInProduct>();

                // Paths are visited in the given order, so products with equal Sequence keep path
                // order and then folder-enumeration order.
                foreach (AddInPath p in AddInPaths)
                {
                    this.LoadAddIns(p.Path, p.Development);
                }

                // The AddInProducts setter has already made FilterText empty, so Set returns false
                // here and no extra refresh runs.
                this.FilterText = "";
            }
            finally
            {
                log.Exit("LoadAddIns");
            }
        }

        /// <summary>
        /// Load add-ins
        /// </summary>
        public void LoadAddIns(string directory)
        {
            try
            {
                log.Enter("LoadAddIns");
                // Adds to the existing AddIns and AddInProducts, so the parameterless LoadAddIns
                // must already have created them; the packages found are marked as
                // non-development.
                this.LoadAddIns(directory, false);
            }
            finally
            {
                log.Exit("LoadAddIns");
            }
        }

        /// <summary>
        /// Clean up all loaded add-in products
        /// </summary>
        public void CleanupAddIns()
        {
            try
            {
                log.Enter("CleanupAddIns");
                // Returns without effect when nothing is loaded or cleanup already ran, so a
                // second call does nothing.
                if (this.AddInProducts == null)
                {
                    return;
                }

                foreach (var prod in this.AddInProducts)
                {
                    // If one Cleanup throws, the loop stops, the exception leaves the method, and
                    // AddInProducts stays set.
                    prod.Cleanup();
                }

                // Setting null here empties the filtered list until LoadAddIns runs again.
                this.AddInProducts = null;
            }
            finally
            {
                log.Exit("CleanupAddIns");
            }
        }

        /// <summary>
        /// Initialize an AddInProduct. Use when adding new add-ins
        /// </summary>
        public void InitializeAddInProduct(IAddInProduct addinProduct)
        {
            try
            {
                log.Enter("InitializeAddInProduct");
                // Exceptions from Initialize are logged and swallowed, not sent to the host the
                // way load failures are; a null argument ends here as a NullReferenceException.
                addinProduct.Initialize(this.host);
            }
            catch (Exception ex)
            {
                log.LogException(ex);
            }
            finally
            {
                log.Exit("InitializeAddInProduct");
            }
        }
        #endregion

        #region Event Handlers
        private void AddInProductsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove or reset rebuilds the whole filtered list.
            this.RefreshFilteredProducts();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Refresh the filtered products list
        /// </summary>
        private void RefreshFilteredProducts()
        {
            try
            {
                log.Enter("RefreshFilteredProducts");
                // After CleanupAddIns this yields an empty collection rather than null.
                if (this.AddInProducts == null)
                {
                    this.FilteredAddInProducts = new ObservableCollection<IAddInProduct>();
                }
                else if (string.IsNullOrEmpty(this.FilterText))
                {
                    // OrderBy is a stable sort, so products with equal Sequence stay in load
                    // order.
                    this.FilteredAddInProducts = new ObservableCollection<IAddInProduct>(this.AddInProducts.OrderBy(s => s.Sequence));
                }
                else
                {
                    // Case-insensitive substring match on Name: the filter "map" keeps "Map Tools"
                    // and "Sitemap" but drops "Editor", and the result is ordered by Sequence.
                    this.FilteredAddInProducts = new ObservableCollection<IAddInProduct>(
                        from p in AddInProducts
                        where p.Name.Contains(this.FilterText, StringComparison.OrdinalIgnoreCase)
                        orderby p.Sequence
                        select p);
                }
            }
            finally
            {
                log.Exit("RefreshFilteredProducts");
            }
        }

        /// <summary>
        /// Load add-ins
        /// </summary>
        private void LoadAddIns(string directory, bool development = false)
        {
            try
            {
                log.Enter("LoadAddIns");
                // Missing paths are skipped with no log entry and no notification.
                if (!Directory.Exists(directory))
                {
                    return;
                }

                string packageConfigFileName = Path.Combine(directory, "MimsAddIn.xml");
                // A folder with MimsAddIn.xml counts as one package: its subfolders are not
                // searched, and the method returns after it whatever the outcome.
                if (File.Exists(packageConfigFileName))
                {
                    var addInConfig = MimsAddInConfigurationFile.Load(packageConfigFileName);

                    // Do not read invalid-configuration files or files where the package doesn't contain our product.
                    if (addInConfig == null)
                    {
                        log.InfoFormat(
                            "'{0}' is not a valid MimsAddIn.xml, ignoring",
                            packageConfigFileName);
                        return;
                    }
                    // HasProductAddIn returns true for every type, so every file that deserializes
                    // passes this check.
                    if (!addInConfig.HasProductAddIn(this.AddInType))
                    {
                        return;
                    }

                    // Image is read as a relative URI, and DevelopmentBuild comes from the path
                    // entry, not from the file.
                    var addIn = new AddIn()
                    {
                        Name = addInConfig.Metadata.Name,
                        Author = addInConfig.Metadata.Author,
                        Description = addInConfig.Metadata.Description,
                        DevelopmentBuild = development,
                        Version = addInConfig.Metadata.Version,
                        CanDelete = addInConfig.Metadata.CanDelete,
                        Filename = addInConfig.Metadata.Filename,
                        ImagePath = new BitmapImage(new Uri(addInConfig.Metadata.Image, UriKind.Relative))
                    };

                    // Products hold a reference to addIn and join AddInProducts as they load,
                    // before addIn itself is added to AddIns.
                    this.LoadAddInProducts(addIn, addInConfig, directory);
                    this.AddIns.Add(addIn);

                    return;
                }

                // Otherwise each child folder is searched with the same development flag, at any
                // depth; for example, root/a/b/MimsAddIn.xml is found two levels down.
                var childDirectories = Directory.GetDirectories(directory);
                foreach (var childDirectory in childDirectories)
                {
                    this.LoadAddIns(childDirectory, development);
                }
            }
            finally
            {
                log.Exit("LoadAddIns");
            }
        }

        /// <summary>
        /// Load add-in products represented in the configuration file
        /// </summary>
        /// <param name="config">configuaration file describing the add-in</param>
        /// <param name="directory">path to add-in</param>
        private void LoadAddInProducts(IAddIn addIn, MimsAddInConfigurationFile config, string directory)
        {
            try
            {
                log.Enter("LoadAddInProducts");
                // Entries are handled in file order, and a failure skips only its own entry.
                foreach (var addInEntry in config.AddIns)
                {
                    // Picks the section that matches this manager's AddInType; an entry without
                    // that section gives null and is skipped.
                    var mimsAddInClass = this.GetAddInClass(addInEntry);

                    if (mimsAddInClass != null)
                    {
                        // For directory C:\AddIns\Foo and AssemblyName Foo.dll, this tries
                        // C:\AddIns\Foo\Foo.dll first and then C:\AddIns\Foo\Install\Foo.dll.
                        string assemblyFileName = Path.Combine(directory, mimsAddInClass.AssemblyName);
                        if (!File.Exists(assemblyFileName))
                        {
                            assemblyFileName = Path.Combine(directory, "Install");
                            assemblyFileName = Path.Combine(assemblyFileName, mimsAddInClass.AssemblyName);
                        }

                        if (!File.Exists(assemblyFileName))
                        {
                            // A missing or unloadable assembly, like a missing class, only skips
                            // its own entry.
                            continue;
                        }

                        var assembly = this.SafeLoadAssembly(assemblyFileName);
                        if (assembly == null)
                        {
                            continue;
                        }

                        // Assembly.GetType looks up the namespace-qualified name, so ClassName
                        // needs its namespace; a miss is only logged as a warning, with no
                        // notification.
                        var classType = assembly.GetType(mimsAddInClass.ClassName);
                        if (classType == null)
                        {
                            log.WarnFormat("'{0}' could not be loaded", mimsAddInClass.ClassName);
                        }
                        else
                        {
                            // Created through the public parameterless constructor; a type that
                            // does not implement IAddInProduct gives null and is dropped without a
                            // log entry.
                            mimsAddInClass.Instance = this.SafeLoadType(classType) as IAddInProduct;
                            if (mimsAddInClass.Instance != null)
                            {
                                // Values from the config entry overwrite whatever the constructor
                                // set on the instance, and the instance also stays on the config
                                // object.
                                mimsAddInClass.Instance.Sequence = mimsAddInClass.Sequence;
                                mimsAddInClass.Instance.Description = mimsAddInClass.Description;
                                mimsAddInClass.Instance.AddIn = addIn;
                                mimsAddInClass.Instance.RequiredRole = mimsAddInClass.RequiredRole;
                                // Raises CollectionChanged, so the filtered list is rebuilt once
                                // for each product.
                                this.AddInProducts.Add(mimsAddInClass.Instance);
                                addIn.Products.Add(mimsAddInClass.Instance);
                            }
                        }
                    }
                }

                return;
            }
            finally
            {
                log.Exit("LoadAddInProducts");
            }
        }

        /// <summary>
        /// Gets an AddIn class from the AddIn object
        /// </summary>
        /// <param name="mimsAddIn">addIn information</param>
        /// <returns>instance of the AddIn class</returns>
        private MimsAddInClass GetAddInClass(MimsAddIn mimsAddIn)
        {
            MimsAddInClass mimsAddInClass = null;

            // Only five types are mapped; None and any value not listed leave null, and the Mobile
            // section is never selected here.
            switch (this.AddInType)
            {
                case MimsAddInType.MimsConfiguration:
                    mimsAddInClass = mimsAddIn.Configuration;
                    break;
                case MimsAddInType.MimsControlledTask:
                    mimsAddInClass = mimsAddIn.ControlledTask;
                    break;
                case MimsAddInType.MimsMobileConfiguration:
                    mimsAddInClass = mimsAddIn.MobileConfiguration;
                    break;
                case MimsAddInType.MimsMobileEditConfiguration:
                    mimsAddInClass = mimsAddIn.MobileEditConfiguration;
                    break;
                case MimsAddInType.MimsSnapshot:
                    mimsAddInClass = mimsAddIn.Snapshot;
                    break;
            }

            return mimsAddInClass;
        }

        /// <summary>
        /// Loads an assembly but logs and handles any exceptions that occur
        /// </summary>
        /// <param name="fileName">assembly file path</param>
        /// <returns>the loaded object, or null if an exception occurred</returns>
        private Assembly SafeLoadAssembly(string fileName)
        {
            try
            {
                // Any failure, such as an unreadable file or one that is not a .NET assembly,
                // becomes null after HandleException.
                return Assembly.LoadFrom(fileName);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return null;
            }
        }

        /// <summary>
        /// Load a type form an assembly, but handle any exceptions that occur
        /// </summary>
        /// <param name="type">type to load</param>
        /// <returns>the loaded object.  Null if an exception occurred</returns>
        private object SafeLoadType(Type type)
        {
            try
            {
                // Activator.CreateInstance wraps constructor exceptions in
                // TargetInvocationException, so the message sent to the host is the wrapper's
                // message, not the inner one.
                return Activator.CreateInstance(type);
            }
            catch (Exception ex)
            {

                this.HandleException(ex);
                return null;
            }
        }

        /// <summary>
        /// Log and send a notification for a fatal exception
        /// </summary>
        /// <param name="ex">exception to handle</param>
        private void HandleException(Exception ex)
        {
            // Each assembly-load or creation failure reaches the user through a host notification
            // as well as the log.
            log.LogException(ex);
            this.host.SendNotification(ex.Message, true);
        }
        #endregion
    }
}
