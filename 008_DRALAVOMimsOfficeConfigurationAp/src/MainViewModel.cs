/*
 * Drives the main window of a WPF configuration client: it holds the server and sign-in settings
 * the view binds to, signs in to a REST gateway, keeps the local add-in folder in step with the
 * server, and switches between the login screen, the add-in list and one add-in's view. The
 * Initialize command runs first: it loads saved settings, asks the server which sign-in methods it
 * expects and subscribes to add-in error messages. Login then runs a fixed chain of server query,
 * optional OAuth, probe, gateway client creation, role check, self-update, add-in sync and load,
 * permission refresh and log upload, and an exception anywhere in it is shown by HandleException
 * as a red notification. The server fields feed ServerURL, and the auth flags, view flags and
 * GatewayClient are shared state that most methods read. CloseWindow cleans up add-ins, saves
 * settings and uploads the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Net.Http;
using System.Net.Security;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.CommandWpf;
using Squirrel;

using DRALAVO.Common.Logging;

using DRALAVO.Mims.Office.Configuration.Core;
using DRALAVO.Mims.Common.Configuration;
using DRALAVO.Mims.Client.RestAPI;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Common.Model;
using System.Windows.Input;
using Newtonsoft.Json;
using System.Windows.Media;
using System.Windows.Controls;
using DRALAVO.Mims.Common.License;
using DRALAVO.Common.Configuration.Core;
using DRALAVO.Common.Manifest.Core;

namespace DRALAVO.Mims.Office.Configuration.Application.ViewModel
{
	/// <summary>
	/// Acts as host for both configuration and add-ins: LoadAddInManager hands this instance to the
	/// AddInManager, and add-ins report errors back through the Messenger subscription made in
	/// DoInitialize.
	/// </summary>
	public class MainViewModel : ViewModelBase, IConfigurationHost, IAddInHost
	{
		#region Class Variables
		/// <summary>
		/// Methods bracket their work with log.Enter and log.Exit, mostly with Exit in a finally
		/// block so it is logged even when an exception leaves the method.
		/// </summary>
		private ILogger2 log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		private const string MIMSCONFIGURATIONTEXT = "MIMS Configuration";

		private bool showAddIns = false;
		/// <summary>
		/// Starts true so the window opens on the login screen; the three Show flags are kept
		/// mutually exclusive by their setters.
		/// </summary>
		private bool showLoginScreen = true;
		private bool showSpecificAddIn = false;
		private string portalUrl = "";
		/// <summary>
		/// Standard OAuth 2.0 out-of-band redirect URI, passed to OAuthAuthorize in DoOauth.
		/// </summary>
		private const string OAuthRedirectUrl = "urn:ietf:wg:oauth:2.0:oob";

		private string serverURL;
		private string serverName;
		private string instanceName;
		private bool useSSL = false;
		private bool useBasicAuth = false;
		private bool useWindowsAuth = false;
        private bool useOauthAuth = false;
        private bool saveUserNameAndPassword = false;
        private string userName;
        private string password;
        private Control addInControl;
        private string notificationMessage;
        private SolidColorBrush notificationColor;
        /// <summary>
        /// Fixed brushes that SendNotification picks between, red for errors and blue for
        /// information; both are created in the constructor.
        /// </summary>
        private SolidColorBrush notificationErrorColor;
        private SolidColorBrush notificationInformationColor;
        private string windowText;
        private IAddInProduct selectedAddInProduct;
		/// <summary>
		/// True while DoLogin runs; LoginEnabled reads it so the Login command cannot start a
		/// second login before the first one finishes.
		/// </summary>
		private bool loggingIn = false;
		private string loginTooltip = string.Empty;
		private string oauthToken = string.Empty;
		private string oauthRefreshToken = string.Empty;
		private PortalAuthenticationMode portalAuthenticationMode;
		private bool showOAuthDetails = false;
        #endregion Class Variables

        #region Class Methods
        public ICommand OAuthCommand { get; }

        public ICommand OAuthClearCommand { get; }

        /// <summary>
        /// Defaults are set through the property setters so their side effects run; exceptions here
        /// are shown as a notification instead of escaping the constructor.
        /// </summary>
        public MainViewModel()
		{
			try
			{
				log.Enter();
				// useSSL already holds false, so Set reports no change and no URL is built yet;
				// ServerURL stays null until ServerName is assigned below.
				UseSSL = false;

				// Windows auth is the default: its setter clears the other two modes and fills
				// UserName with the current Windows account name, so the two false assignments
				// after it change nothing.
				UseWindowsAuth = true;
				UseBasicAuth = false;
				UseOauthAuth = false;

				// Each of these two setters calls UpdateServerURL; after the first, InstanceName
				// is still null, leaving an empty path segment, and the second assignment
				// completes the URL.
				ServerName = "servername";
				InstanceName = "mims";

				PortalURL = "";
				AppClientID = "";

				notificationErrorColor = new SolidColorBrush(Colors.Red);
				notificationInformationColor = new SolidColorBrush(Colors.Blue);

                #region Command Delegates
                // CanExecute runs LoginEnabled, which also sets LoginTooltip to say why the button
                // is disabled.
                Login = new RelayCommand(() =>
				{
					DoLogin();
				},() => 
				{
					return LoginEnabled();
				});
				Logout = new RelayCommand(() =>
				{
					DoLogout();
				});
                CloseWindow = new RelayCommand(async () =>
                {
                    await DoCloseWindow();
                });
                Initialize = new RelayCommand(async () =>
                {
                    await DoInitialize();
                });
				#endregion Command Delegates

				// With no add-in shown and the placeholder server name still set, this yields the
				// bare title.
				SetWindowText();
				
				// Only creates the manager for the local add-ins folder; add-ins are loaded later
				// by DoLogin or AddNewAddIn.
				LoadAddInManager();
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
			finally
			{
				log.Exit();
			}
        }

        #region Commands

        public ICommand Login { get; private set; }
        public ICommand Logout { get; private set; }
        public string JwtToken { get; set; }
		public ICommand CloseWindow { get; private set; }
		public ICommand Initialize { get; private set; }

		#endregion Commands

		#region Public Properties

		/// <summary>
		/// Null until Authenticate succeeds; UploadLogFile checks for null, while SynchronizeAddIns
		/// and RefreshAddInProductsEnabled use it directly and so need a prior login.
		/// </summary>
		public MimsGatewayClient GatewayClient { get; private set; }

		public IAddInManager AddInManager { get; private set; }
		
		public IList<IAddInPath> AddInPaths { get; private set; }

		/// <summary>
		/// Has no backing field or setter; UpdateServerURL raises its change notification whenever
		/// ServerName may have changed.
		/// </summary>
		public string HostName
        {
            get
            {
                return ServerName;
            }
        }

        public Control AddInControl
        {
            get { return addInControl; }
            private set
            {
                Set(() => AddInControl, ref addInControl, value);
            }
        }

		public string ServerURL
		{
			get { return serverURL; }
			private set
			{
				Set(() => ServerURL, ref serverURL, value);
			}
		}

		/// <summary>
		/// Filled from the server's authorization information; DoOauth may rewrite it into a full
		/// sharing REST URL before Authenticate passes it to the gateway connection.
		/// </summary>
		public string PortalURL
		{
			get { return portalUrl; }
			set
			{
				Set(() => PortalURL, ref portalUrl, value);
			}
		}

		private string appClientId = "";
		public string AppClientID
		{
			get { return appClientId; }
			set
			{
				Set(() => AppClientID, ref appClientId, value);
			}
		}

		/// <summary>
		/// Set by DoOauth and passed, together with the refresh token, into the gateway connection
		/// built in Authenticate.
		/// </summary>
		public string OAuthToken
		{
			get { return oauthToken; }
			set
			{
				Set(() => OAuthToken, ref oauthToken, value);
			}
		}

		public string OAuthRefreshToken
		{
			get { return oauthRefreshToken; }
			set
			{
				Set(() => OAuthRefreshToken, ref oauthRefreshToken, value);
			}
		}

		public string ServerName
		{
			get { return serverName; }
			set
			{
				// Set returns true only when the value really changed, so the URL is rebuilt only
				// on a real change.
				if (Set(() => ServerName, ref serverName, value))
				{
					UpdateServerURL();
				}
			}
		}

		public string InstanceName
		{
			get { return instanceName; }
			set
			{
				if (Set(() => InstanceName, ref instanceName, value))
				{
					UpdateServerURL();
				}
			}
		}

		public bool UseSSL
		{
			get { return useSSL; }
			set
			{
				if (Set(() => UseSSL, ref useSSL, value))
				{
					UpdateServerURL();
				}
			}
		}

		/// <summary>
		/// Only the change to true has side effects: it switches the other two modes off and hides
		/// the OAuth panel through RefreshOAuthDetails. Setting it false turns no other mode on.
		/// </summary>
		public bool UseBasicAuth
		{
			get { return useBasicAuth; }
			set 
			{ 
				if (Set(() => UseBasicAuth, ref useBasicAuth, value))
				{
					if (UseBasicAuth )
					{
						UseWindowsAuth = false;
						UseOauthAuth = false;

						MimsAuthenticationType = MimsAuthenticationType.ConfigurationAuth;

						RefreshOAuthDetails();
					}
				}
			}
		}

        /// <summary>
        /// Choosing Windows auth replaces the user name with the current Windows account, empties
        /// the password and turns off credential saving, so SaveSettings will not store them.
        /// </summary>
        public bool UseWindowsAuth
        {
			get { return useWindowsAuth; }
            set
            {
                if (Set(() => UseWindowsAuth, ref useWindowsAuth, value))
                {
                    if (UseWindowsAuth)
                    {
                        UseBasicAuth = false;
                        UseOauthAuth = false;

                        SaveUserNameAndPassword = false;

                        UserName = WindowsIdentity.GetCurrent().Name;
                        Password = "";

						MimsAuthenticationType = MimsAuthenticationType.Windows;

						RefreshOAuthDetails();
					}
				}
            }
        }

		/// <summary>
		/// Also clears credentials and credential saving when turned on; unlike the other two mode
		/// setters, RefreshOAuthDetails runs on both transitions, so switching OAuth off also hides
		/// the OAuth details panel.
		/// </summary>
		public bool UseOauthAuth
		{
			get { return useOauthAuth; }
			set
			{
				if (Set(() => UseOauthAuth, ref useOauthAuth, value))
				{
					if (UseOauthAuth)
					{
						UseBasicAuth = false;
						UseWindowsAuth = false;

						SaveUserNameAndPassword = false;

						UserName = "";
						Password = "";

						MimsAuthenticationType = MimsAuthenticationType.Oauth;
					}

					RefreshOAuthDetails();
				}
			}
		}

		/// <summary>
		/// Plain auto-property with no change notification; written by the three mode setters and
		/// DoLogin, read by PortalAuthenticationMode and Authenticate.
		/// </summary>
		public MimsAuthenticationType MimsAuthenticationType
        {
			get;
			set;
        }

		/// <summary>
		/// When the server reports mode All while OAuth is the current type, the setter falls back
		/// to Windows auth; UpdateLoginWithServerInformation sets this before it may turn OAuth
		/// back on from the user authentication mode.
		/// </summary>
		public PortalAuthenticationMode PortalAuthenticationMode
		{
			get { return portalAuthenticationMode; }
			set
			{
				if (Set(() => PortalAuthenticationMode, ref portalAuthenticationMode, value))
				{
					if (PortalAuthenticationMode == PortalAuthenticationMode.All)
					{
						if (MimsAuthenticationType == MimsAuthenticationType.Oauth)
						{
							UseWindowsAuth = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Read by SaveSettings; the Windows and OAuth setters force it to false.
		/// </summary>
		public bool SaveUserNameAndPassword
        {
            get { return saveUserNameAndPassword; }
            set
            {
                Set(() => SaveUserNameAndPassword, ref saveUserNameAndPassword, value);
            }
        }

        public string UserName
        {
            get { return userName; }
            set
            {
                Set(() => UserName, ref userName, value);
            }
        }

        public string Password
        {
            get { return password; }
            set
            {
                Set(() => Password, ref password, value);
            }
        }

        /// <summary>
        /// ShowAddIns, ShowLoginScreen and ShowSpecificAddIn act as one choice: setting one true
        /// clears the other two and refreshes the title, while setting one false changes nothing
        /// else, which can leave all three false.
        /// </summary>
        public bool ShowAddIns
        {
            get { return showAddIns; }
            set
            {
                if (Set(() => ShowAddIns, ref showAddIns, value))
                {
                    if (ShowAddIns)
                    {
                        ShowLoginScreen = false;
                        ShowSpecificAddIn = false;

                        SetWindowText();
                    }
                }
            }
        }

		public bool ShowLoginScreen
        {
            get { return showLoginScreen; }
            set
            {
                if (Set(() => ShowLoginScreen, ref showLoginScreen, value))
                {
                    if (ShowLoginScreen)
                    {
                        ShowAddIns = false;
                        ShowSpecificAddIn = false;

                        SetWindowText();
                    }
                }
            }
        }

        public bool ShowSpecificAddIn
        {
            get { return showSpecificAddIn; }
            set
            {
                if (Set(() => ShowSpecificAddIn, ref showSpecificAddIn, value))
                {
                    if (ShowSpecificAddIn)
                    {
                        ShowAddIns = false;
                        ShowLoginScreen = false;

						SetWindowText();
                    }
                }
            }
        }

        /// <summary>
        /// ShowAddIn runs only when the selection changes, so picking the already selected product
        /// again neither reopens nor refreshes it; setting null clears the selection without
        /// changing the view.
        /// </summary>
        public IAddInProduct SelectedAddInProduct
        {
            get { return selectedAddInProduct; }
            set
            {
                if (Set(() => SelectedAddInProduct, ref selectedAddInProduct, value))
                {
                    ShowAddIn(selectedAddInProduct);
                }
            }
        }

        public string NotificationMessage
        {
            get
            {
                return notificationMessage;
            }
            set
            {
                Set(() => NotificationMessage, ref notificationMessage, value);
            }
        }

        public SolidColorBrush NotificationColor
        {
            get { return notificationColor; }
            set
            {
                Set(() => NotificationColor, ref notificationColor, value);
            }
        }

        public string WindowText
        {
            get { return windowText; }
            set
            {
                Set(() => WindowText, ref windowText, value);
            }
		}

		public string LoginTooltip
		{
			get { return loginTooltip; }
			set
			{
				Set(() => LoginTooltip, ref loginTooltip, value);
			}
		}

		/// <summary>
		/// Same folder that GetConfigurationPath returns, but this getter does not create it.
		/// </summary>
		public string LocalConfigurationFolderPath
		{
			get 
			{
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MIMS\\Configuration");
			}
		}

		protected string AppPath
		{
			get
			{
				return Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file:///", string.Empty));
			}
		}

		/// <summary>
		/// Holds the downloaded add-in packages beside one GUID-named folder per extraction;
		/// SynchronizeAddIns prunes both.
		/// </summary>
		private string AddInsFolder
		{
			get
			{
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MIMS\\Configuration\\AddIns");
			}
		}

		public bool ShowOAuthDetails
		{
			get { return showOAuthDetails; }
			set
			{
				Set(() => ShowOAuthDetails, ref showOAuthDetails, value);
			}
		}
		#endregion Public Properties

		#region Public Methods
		/// <summary>
		/// Installs a local add-in package: rejects a missing file, a name not ending in mimsAddIn
		/// in any letter case, and a file name already loaded; then copies the package into
		/// AddInsFolder, overwriting a file of that name, extracts it into a new GUID folder, loads
		/// just that folder and refreshes permissions. Exceptions are not caught here and reach the
		/// caller.
		/// </summary>
		public async Task<bool> AddNewAddIn(string fileName)
		{
			try
			{
				log.Enter();

				if (!File.Exists(fileName))
				{
					throw new FileNotFoundException(fileName);
				}

				string addInFilename = Path.GetFileName(fileName);
				if (!fileName.EndsWith("mimsAddIn", StringComparison.InvariantCultureIgnoreCase))
				{
					throw new ArgumentException(string.Format("{0} is not a mimsAddIn", addInFilename));
				}

				// Duplicates are matched on the exact file name only, not on content or source
				// path.
				if (AddInManager.AddIns.FirstOrDefault(p => p.Filename == addInFilename) != null)
				{
					throw new ArgumentException(string.Format("{0} already exists", addInFilename));
				}

				string localFile = Path.Combine(AddInsFolder, addInFilename);
				File.Copy(fileName, localFile, true);

				// The package is unzipped from the caller's source path; the returned folder name
				// is relative, so it is combined with AddInsFolder for loading.
				string addInFolder = ExtractAddIn(addInFilename, fileName);

				AddInManager.LoadAddIns(Path.Combine(AddInsFolder, addInFolder));
				// Calls GatewayClient for any product that has a required role, so in that case a
				// completed login is needed.
				await RefreshAddInProductsEnabled();

				return true;
			}
			finally
			{
				log.Exit();
			}
		}
        #endregion Public Methods

        #region SendNotification
        public void SendNotification(string notification, bool error)
        {
            if (error)
            {
                NotificationColor = notificationErrorColor;
            }
            else
            {
                NotificationColor = notificationInformationColor;
            }

            // Clearing first makes Set see a change even when the same message is sent twice in a
            // row, so a repeated notification still raises PropertyChanged.
            NotificationMessage = string.Empty;
            NotificationMessage = notification;
        }
        #endregion SendNotification

        #region Private Methods

        #region LoadAddInManager
        /// <summary>
        /// Registers a single add-in path, the local AddIns folder, and gives this view model to
        /// the manager as its host; nothing is loaded yet.
        /// </summary>
        private void LoadAddInManager()
        {
            try
            {
                log.Enter();

                AddInPaths = new List<IAddInPath>();
                AddInPaths.Add(new AddInPath(AddInsFolder, false));

                AddInManager = new AddInManager(this, AddInPaths, MimsAddInType.MimsConfiguration);
            }
            finally
            {
                log.Exit();
            }
        }
        #endregion LoadAddInManager

        #region SetWindowText
        /// <summary>
        /// Picks the title from the current view: product view gives title, server and product
        /// name; add-in list gives title and server; login screen gives the bare title while
        /// ServerName still contains the placeholder, otherwise title and server. The product
        /// branch needs SelectedAddInProduct set, and the login branch reads the serverName field
        /// directly, so it needs it non-null.
        /// </summary>
        private void SetWindowText()
        {
            try
            {
                log.Enter();

                if (ShowSpecificAddIn)
                {
					WindowText = string.Format("{0} - {1} - {2}", MIMSCONFIGURATIONTEXT, ServerName, SelectedAddInProduct.Name);
                }
                else
                {
                    if (ShowAddIns)
                    {
                        WindowText = string.Format("{0} - {1}", MIMSCONFIGURATIONTEXT, ServerName);
                    }
                    else
                    {
                        if (serverName.Contains("servername"))
                        {
							WindowText = string.Format("{0}", MIMSCONFIGURATIONTEXT);
						}
						else
						{
							if (!ShowAddIns)
							{
								WindowText = string.Format("{0} - {1}", MIMSCONFIGURATIONTEXT, ServerName);
							}
						}
                    }
                }
            }
            finally
            {
                log.Exit();
            }
        }
        #endregion SetWindowText

        #region UpdateServerURL
        private void UpdateServerURL()
        {
            try
            {
                log.Enter();

                string protocol = "http";

                if (UseSSL)
                {
                    protocol += "s";
                }

                ServerURL = string.Format(@"{0}://{1}/{2}/rest/", protocol, ServerName, InstanceName);

                RaisePropertyChanged("HostName");
            }
            finally
            {
                log.Exit();
            }
        }
        #endregion UpdateServerURL

        #region DoLogin
        /// <summary>
        /// Runs the login chain in a fixed order: server information first so OAuth can be switched
        /// on, the token before the probe and the gateway client, and the self-update before the
        /// add-in sync, since an update ends the process. An exception stops the chain and is shown
        /// by HandleException; a missing role shows a message box and stops without an error.
        /// loggingIn is reset in finally on every path.
        /// </summary>
        private async void DoLogin()
		{
            try
            {
                log.Enter();

				// Disables the Login command through LoginEnabled while the chain runs.
				loggingIn = true;

				// Queries the server synchronously; it may switch to OAuth and fills PortalURL and
				// AppClientID, which the OAuth step below needs.
				UpdateLoginWithServerInformation();

                if (UseOauthAuth)
                {
					MimsAuthenticationType = MimsAuthenticationType.Oauth;
					await DoOauth();
                }

                // The probe itself throws on 401 and other non-404 failures, which skips this
                // message and goes straight to HandleException.
                if (!await IsServerAlive())
                {
                    throw new Exception(string.Format("Unable to connect to '{0}'", ServerName));
                }

				if (!await Authenticate())
				{
					return;
				}

				// The user must hold the configuration role on the server; this is checked once
				// per login.
				bool userHasRole = (await GatewayClient.Configuration.IsUserAssignedRole("mims-configuration")).Bool;
				if (!userHasRole)
				{
					MessageBox.Show("You do not have permissions to access this server, please contact your Administrator", "No permissions", MessageBoxButton.OK);
					return;
				}

				// May not return: if a different release was installed, UpdateApplication restarts
				// the process.
				await UpdateApplication();
				await SynchronizeAddIns();

				// Loads the add-ins from the registered path after the sync has left only this
				// run's extractions.
				AddInManager.LoadAddIns();
				await RefreshAddInProductsEnabled();

				// Failures here are handled inside UploadLogFile, so the switch to the add-in list
				// still happens.
				await UploadLogFile();
				ShowAddIns = true;
			}
			catch (Exception ex)
            {
                HandleException(ex);
			}
			finally
            {
				loggingIn = false;
				log.Exit();
            }
        }
		#endregion DoLogin

		#region RefreshAddInProductsEnabled
		/// <summary>
		/// Checks the products one after another, with one server call per product that names a
		/// role; an empty or whitespace role grants access without asking the server.
		/// </summary>
		private async Task RefreshAddInProductsEnabled()
		{
			try
			{
				log.Enter();
				foreach (IAddInProduct addInProduct in AddInManager.AddInProducts)
				{
					if (string.IsNullOrWhiteSpace(addInProduct.RequiredRole))
					{
						addInProduct.UserHasPermissions = true;
					}
					else
					{
						bool hasRole = (await GatewayClient.Configuration.IsUserAssignedRole(addInProduct.RequiredRole)).Bool;
						addInProduct.UserHasPermissions = hasRole;
					}
				}

			}
			finally
			{
				log.Exit();
			}
		}
		#endregion RefreshAddInProductsEnabled

		#region LoginEnabled
		/// <summary>
		/// Checks run in a fixed order and the first failure sets the tooltip, e.g. an empty server
		/// name during a running login still shows the logging-in text. User name and password are
		/// required only for basic auth; Windows and OAuth logins need neither.
		/// </summary>
		private bool LoginEnabled()
		{
			if (loggingIn)
			{
				LoginTooltip = "Currently logging in";
				return false;
			}

			if (string.IsNullOrEmpty(ServerName))
			{
				LoginTooltip = "Server name has not been set";
				return false;
			}

			if (string.IsNullOrEmpty(InstanceName))
			{
				LoginTooltip = "Instance name has not been set";
				return false;
			}

			if (UseBasicAuth)
			{
				if (string.IsNullOrEmpty(UserName))
				{
					LoginTooltip = "User name has not been set";
					return false;
				}

				if (string.IsNullOrEmpty(Password))
				{
					LoginTooltip = "Password has not been set";
					return false;
				}
			}

			return true;
		}
		#endregion LoginEnabled

		#region DoLogout
		/// <summary>
		/// Cleans up the loaded add-ins before returning to the login screen; GatewayClient and the
		/// tokens are left as they were.
		/// </summary>
		private void DoLogout()
        {
            try
            {
                log.Enter();

                AddInManager.CleanupAddIns();

                ShowLoginScreen = true;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                log.Exit();
            }
        }
        #endregion DoLogout

        #region DoCloseWindow
        /// <summary>
        /// Add-ins are cleaned up, settings saved, then the log uploaded while GatewayClient may
        /// still exist; an exception from SaveSettings skips the upload and is shown as a
        /// notification.
        /// </summary>
        private async Task DoCloseWindow()
        {
			try
			{
				log.Enter();

				AddInManager.CleanupAddIns();

				SaveSettings();

				await UploadLogFile();
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
			finally
			{
				log.Exit();
			};
		}
		#endregion DoCloseWindow

		#region DoInitialize
		/// <summary>
		/// Saved settings are loaded first so the server query uses the saved server, and the OAuth
		/// panel is then updated for whatever mode results.
		/// </summary>
		private async Task DoInitialize()
		{
			try
			{
				log.Enter();

				LoadSettings();
				UpdateLoginWithServerInformation();
				RefreshOAuthDetails();

				// Register for errors from AddIns
				Messenger.Default.Register<ExceptionMessage>(this, (em) =>
				{
					if (em != null)
						HandleException(em.Content);
				});

				// Gives the method an await; everything above runs synchronously.
				await Task.Yield();
			}
			finally
			{
				log.Exit();
			}
		}
		#endregion DoInitialize

		#region UploadLogFile
		/// <summary>
		/// Sends the local log file to a server sync set found by name and deletes the local copy
		/// afterwards. Does nothing when the log file is missing, when there is no GatewayClient
		/// yet or when the sync set is not found; other failures are shown but not rethrown.
		/// </summary>
		private async Task UploadLogFile()
		{
			try
			{
				log.Enter();

				string logFilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
				logFilePath = Path.Combine(logFilePath, "MIMS\\Configuration\\logs\\MimsConfiguration_log.xml");

				if (!File.Exists(logFilePath) || GatewayClient == null)
                {
					return;
                }

				MimsSyncSet mimsSyncSet = (await GatewayClient.Files.GetSyncSetsByNameAsync("MIMS Gateway Logs")).FirstOrDefault();
				if (mimsSyncSet == null)
                {
					return;
                }

				FileInfo fi = new FileInfo(logFilePath);

				// The metadata and checksum describing the upload are taken from the file as it is
				// before sending.
				MimsSyncSetFileState fileState = new MimsSyncSetFileState()
				{
					ID = Guid.NewGuid(),
					SyncSetID = mimsSyncSet.ID,
					MimsSyncSet = mimsSyncSet,
					Filename = Path.GetFileName(logFilePath),
					ModifiedDate = fi.LastWriteTimeUtc,
					Filesize = fi.Length,
					Checksum = FileChecksum.GetChecksum(logFilePath)
				};

				await GatewayClient.Files.UploadFileAsync(fileState, logFilePath, System.Environment.MachineName, null);
				// The local log is removed only after the upload call returned without an
				// exception.
				DRALAVO.Common.Configuration.Core.Files.SafeDeleteFile(logFilePath);
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
			finally
			{
				log.Exit();
			}
		}
		#endregion UploadLogFile

		#region UpdateLoginWithServerInformation
		/// <summary>
		/// Downloads the server's authorization information using the current Windows credentials
		/// and adopts its portal URL, app ID and portal mode; a server user mode of OAuth switches
		/// this view model to OAuth. Runs synchronously on the caller's thread. An empty reply
		/// changes nothing, and any failure, such as an unreachable server, is only logged, so
		/// login goes on with the current settings.
		/// </summary>
		private void UpdateLoginWithServerInformation()
        {
            log.Enter();

			string serverReturn = "";

            try
			{
				using (WebClient wc = new WebClient())
				{
					wc.UseDefaultCredentials = true;

					// Sets TLS 1.2 for the whole process through ServicePointManager before the
					// request.
					ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

					string url = ServerURL + "api/Xml/authorization";

					serverReturn = wc.DownloadString(url);
				}

				if (!string.IsNullOrEmpty(serverReturn))
				{
					// Infer User authentication type by the returned information
					AuthorizationInformation authInfo = JsonConvert.DeserializeObject<AuthorizationInformation>(serverReturn);
					PortalURL = authInfo.PortalUri;
					AppClientID = authInfo.AppId;
					PortalAuthenticationMode = authInfo.PortalAuthenticationMode;

					if (authInfo.UserAuthenticationMode == UserAuthenticationMode.OAuth)
					{
						UseOauthAuth = true;
					}
				}
			}
			catch (Exception ex)
            {
                log.LogException(ex);
            }
			finally
            {
                log.Exit();
            }
        }
		#endregion UpdateLoginWithServerInformation

		#region LoadSettings
		/// <summary>
		/// Prefers the encrypted XML settings and falls back to the older comma-separated text file
		/// only when the XML file is missing. Assignment order matters: the auth flags come before
		/// UserName and Password because the Windows setter overwrites both, and UseBasicAuth
		/// follows UseWindowsAuth, so if both were saved true basic auth wins.
		/// </summary>
		private void LoadSettings()
        {
            try
            {
                log.Enter();
		
				string configurationPath = GetConfigurationPath();
				string settingsFile = Path.Combine(configurationPath, "PersistedSettings.xml");

				if (File.Exists(settingsFile))
				{
					ModelPersistence modelPersistence = new ModelPersistence();
					PersistedSettings settings = modelPersistence.DeserializeEncrypted<PersistedSettings>(settingsFile);
					if (settings != null)
					{
						ServerName = settings.ServerName;
						InstanceName = settings.InstanceName;
						UseSSL = settings.UseSSL;
						UseWindowsAuth = settings.UseWindowsAuth;
						UseBasicAuth = settings.UseBasicAuth;
						UserName = settings.UserName;
						Password = settings.Password;
						SaveUserNameAndPassword = settings.SaveUserNameAndPassword;
					}
				}
				else
				{
					settingsFile = Path.Combine(configurationPath, "PersistedSettings.txt");
					LoadOldSettings(settingsFile);
				}
            }
            finally
            {
                log.Exit();
            }
        }
		#endregion LoadSettings

		#region LoadOldSettings
		/// <summary>
		/// Example: a file holding srv,inst,true,false,true sets ServerName srv, InstanceName inst,
		/// UseSSL true, UseWindowsAuth false and UseBasicAuth true; the fourth and fifth fields are
		/// optional. Convert.ToBoolean accepts true or false in any letter case and throws
		/// FormatException otherwise.
		/// </summary>
		private void LoadOldSettings(string file)
        {
            try
            {
                log.Enter();

                if (!File.Exists(file))
				{
					return;
				}

				string[] settings = File.ReadAllText(file).Split(new char[] {','});
				ServerName = settings[0];
				InstanceName = settings[1];
				UseSSL = Convert.ToBoolean(settings[2]);

				if (settings.Length > 3)
                {
					UseWindowsAuth = Convert.ToBoolean(settings[3]);
				}

				if (settings.Length > 4)
				{
					UseBasicAuth = Convert.ToBoolean(settings[4]);
				}
			}
            finally
            {
                log.Exit();
            }
        }
		#endregion LoadOldSettings

		#region SaveSettings
		/// <summary>
		/// Stores server, instance, SSL and the Windows and basic flags; the OAuth flag and tokens
		/// are not part of the saved settings, and user name and password are written only when
		/// SaveUserNameAndPassword is set.
		/// </summary>
		private void SaveSettings()
        {
            try
            {
                log.Enter();

                string configurationPath = GetConfigurationPath();
                string settingsFile = Path.Combine(configurationPath, "PersistedSettings.xml");

				PersistedSettings persistedSettings = new PersistedSettings();
				persistedSettings.ServerName = ServerName;
				persistedSettings.InstanceName = InstanceName;
				persistedSettings.UseSSL = UseSSL;
                persistedSettings.UseWindowsAuth = UseWindowsAuth;
				persistedSettings.UseBasicAuth = UseBasicAuth;
				persistedSettings.SaveUserNameAndPassword = SaveUserNameAndPassword;
                if (SaveUserNameAndPassword)
                {
                    persistedSettings.UserName = UserName;
                    persistedSettings.Password = Password;
                }

				FileModelPersistence fileModelPersistence = new FileModelPersistence();
				fileModelPersistence.SerializeEncrypted<PersistedSettings>(persistedSettings, settingsFile);
			}
            finally
            {
                log.Exit();
            }
        }
		#endregion SaveSettings

		#region GetConfigurationPath
		/// <summary>
		/// CreateDirectory does nothing when the folder already exists, so callers can always write
		/// into the returned path.
		/// </summary>
		private string GetConfigurationPath()
        {
            try
            {
                log.Enter();

                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MIMS\\Configuration");

                Directory.CreateDirectory(path);

                return path;
            }
            finally
            {
                log.Exit();
            }
        }
		#endregion GetConfigurationPath

		#region UpdateApplication
		/// <summary>
		/// Asks the server's apps/configuration feed, with the same scheme, server and instance as
		/// ServerURL, for a release through the update manager on a thread-pool thread. If
		/// Update.exe is not one level above the app directory, the update is skipped with an error
		/// log. When the installed release version differs from this executable's product version,
		/// the user is told, Update.exe is started to relaunch the app and the process exits.
		/// </summary>
		private async Task UpdateApplication()
        {
            try
            {
                log.Enter();

				string protocol = "http";

				if (UseSSL)
				{
					protocol += "s";
				}

				Assembly assembly = Assembly.GetExecutingAssembly();
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                var version = fileVersionInfo.ProductVersion;

                string updateURL = String.Format(@"{0}://{1}/{2}/apps/configuration", protocol, ServerName, InstanceName);
                string updateManagerExe = Path.Combine(AppPath, "..\\Update.exe");

                if (!File.Exists(updateManagerExe))
                {
                    log.ErrorFormat("'{0}' does not exist, not updating", updateManagerExe);
                    return;
                }

                ReleaseEntry entry = null;

                await Task.Run(async () =>
                {
                    using (var mgr = new UpdateManager(updateURL))
                    {
                        entry = await mgr.UpdateApp();
                    }
                });

                if (VersionsDiffer(version, entry))
                {
                    MessageBox.Show("Application has been updated, please press OK to restart", "Restart required", MessageBoxButton.OK);
                    Process.Start(updateManagerExe, String.Format("--processStart {0}", Path.GetFileName(assembly.Location)));
                    // Environment.Exit ends the process here, so the rest of DoLogin never runs.
                    Environment.Exit(0);
                }
            }
            finally
            {
                log.Exit();
            }
        }
		#endregion UpdateApplication

		#region VersionsDiffer
		private bool VersionsDiffer(string assemblyVersion, ReleaseEntry entry)
        {
            try
            {
                log.Enter();

                if (entry == null)
                {
                    return false;
                }

                if (entry.Version == null)
                {
                    return false;
                }

                if (entry.Version.Version == null)
                {
                    return false;
                }

                string appVersion = entry.Version.Version.ToString(4);

                log.DebugFormat("Current version '{0}'", assemblyVersion);
                log.DebugFormat("New version '{0}'", appVersion);

                return assemblyVersion != appVersion;
            }
            finally
            {
                log.Exit();
            }
        }
		#endregion VersionsDiffer
		
		#region ShowAddIn
		/// <summary>
		/// Initializes a product the first time it is shown; later shows ask its view model to
		/// refresh, waiting for RefreshUI through AsyncHelper.RunSync. The title set here is
		/// replaced by SetWindowText, which adds the server name, when ShowSpecificAddIn turns
		/// true; if that view was already showing, this shorter title stays.
		/// </summary>
		private void ShowAddIn(IAddInProduct addInProduct)
        {
			try
			{
				log.Enter();

				if (addInProduct == null)
				{
					return;
				}

				if (!addInProduct.IsInitialized)
				{
					AddInManager.InitializeAddInProduct(addInProduct);
				}
				else
				{
					IMimsConfigurationViewModel mimsConfigurationViewModel = addInProduct.UI.DataContext as IMimsConfigurationViewModel;
					if (mimsConfigurationViewModel != null)
					{
						AsyncHelper.RunSync(() => mimsConfigurationViewModel.RefreshUI());
					}
				}

				AddInControl = addInProduct.UI;

				WindowText = string.Format("{0} - {1}", MIMSCONFIGURATIONTEXT, addInProduct.Name);

				ShowSpecificAddIn = true;
			}
			finally
			{
				log.Exit();
			}
		}
		#endregion ShowAddIn
		
		#region SynchronizeAddIns
		/// <summary>
		/// Makes AddInsFolder match the server's configuration add-in list: downloads packages that
		/// are missing or whose checksum differs, extracts every listed package into a new GUID
		/// folder, then deletes every subfolder not created in this run and every file not on the
		/// list. Example: the server lists A and B, and A exists locally with a matching checksum;
		/// only B is downloaded, both are extracted afresh, and older extraction folders plus any
		/// unlisted package, including one added through AddNewAddIn, are deleted.
		/// </summary>
		private async Task SynchronizeAddIns()
        {
            try
            {
				log.Enter();

				if (!Directory.Exists(AddInsFolder))
				{
					log.InfoFormat("Creating addins folder: {0}", AddInsFolder);
					Directory.CreateDirectory(AddInsFolder);
				}

				IList<string> addInDirs = new List<string>();
				var addInFiles = await GatewayClient.AddIns.GetFileStatesAsync(AddInCategory.Configuration);

				foreach (var file in addInFiles)
				{
					bool addInsAreUpdated = true;

					string localFile = Path.Combine(AddInsFolder, file.FilenameOnly);
					if (File.Exists(localFile))
					{
						// Checksum
						var checksum = GetChecksum(localFile);
						if (checksum == file.Checksum)
						{
							addInsAreUpdated = false;
						}
					}

					if (addInsAreUpdated)
					{
						// Download
						await GatewayClient.Files.GetSyncSetFileAsync(file.SyncSetID, file.ID, localFile);
					}

					// Backslashes are stripped from the server file name before it is passed on.
					string fileNameOnly = file.FilenameOnly.Replace("\\", string.Empty);
					string addInFolder = ExtractAddIn(fileNameOnly, localFile);

					if (!string.IsNullOrWhiteSpace(addInFolder))
					{
						addInDirs.Add(addInFolder);
					}
				}

				// Check if there are other directories that should be removed
				var dirs = System.IO.Directory.GetDirectories(AddInsFolder);
				foreach (var dir in dirs)
				{
					string dirName = Path.GetFileName(dir);
					// Folders are compared by their GUID name, so each login's extraction folders
					// replace the previous ones.
					if (string.IsNullOrEmpty(addInDirs.FirstOrDefault(p => p == dirName)))
					{
						DeleteDirectoryIgnoreErrors(dir);
					}
				}


				// Check if there are other files that should be removed
				var addInNames = addInFiles.Select(p => p.FilenameOnly);
				var files = System.IO.Directory.GetFiles(AddInsFolder);

				foreach (var file in files)
				{
					string filenameOnly = Path.GetFileName(file);
					if (string.IsNullOrEmpty(addInNames.FirstOrDefault(p => p == filenameOnly)))
					{
						Files.SafeDeleteFile(file);
					}
				}
			}
			finally
            {
                log.Exit();
            }
        }
		#endregion SynchronizeAddIns
		
		#region ExtractAddIn
		/// <summary>
		/// Extracts the whole archive, with no file filter, into a new GUID-named folder under
		/// AddInsFolder and returns only that folder name; each call makes a new folder, even for
		/// the same package.
		/// </summary>
		private string ExtractAddIn(string addInFileName, string localFile)
        {
            try
            {
				log.Enter();

				string destinationFolder = System.Guid.NewGuid().ToString();
				string fullDestinationFolder = Path.Combine(AddInsFolder, destinationFolder);

                Directory.CreateDirectory(fullDestinationFolder);

				ICSharpCode.SharpZipLib.Zip.FastZip fastZip = new ICSharpCode.SharpZipLib.Zip.FastZip();
				fastZip.ExtractZip(localFile, fullDestinationFolder, null);

                return destinationFolder;
            }
			finally
            {
                log.Exit();
            }
        }
		#endregion ExtractAddIn
		
		#region DeleteDirectoryIgnoreErrors
		/// <summary>
		/// Deletes recursively; any exception is swallowed, so a folder that cannot be deleted
		/// simply stays until a later sync.
		/// </summary>
		private void DeleteDirectoryIgnoreErrors(string dir)
        {
            try
            {
                log.Enter();

                if (!Directory.Exists(dir))
                {
                    return;
                }

                Directory.Delete(dir, true);
            }
			catch
			{
				return;
			}
            finally
            {
                log.Exit();
            }
        }
		#endregion DeleteDirectoryIgnoreErrors
		
		#region IsServerAlive
		/// <summary>
		/// Probes the authorization endpoint under ServerURL with the credentials of the current
		/// mode; the result comes from ConfirmHttpRequest, which throws on failure.
		/// </summary>
		private async Task<bool> IsServerAlive()
        {
            bool serverAlive;

			try
            {
                log.Enter();

                string url = ServerURL + @"api/xml/authorization";

                serverAlive = await ConfirmHttpRequest(url, useWindowsAuth, UserName, Password);
            }
			finally
            {
                log.Exit();
            }

			return serverAlive;
		}
		#endregion IsServerAlive
		
		#region Authenticate
		/// <summary>
		/// Replaces any previous GatewayClient with one built from the current settings and a
		/// five-minute timeout; an exception from InitializeAsync propagates to DoLogin, otherwise
		/// the result is true.
		/// </summary>
		private async Task<bool> Authenticate()
        {
            try
            {
                log.Enter();

                MimsGatewayConnection mimsGatewayConnection = new MimsGatewayConnection()
                {
                    Url = ServerURL,
                    MimsAuthenticationType = MimsAuthenticationType,
                    UserName = UserName,
                    Password = Password,
					TimeoutInMinutes = 5,
					OAuthToken = OAuthToken,
					ClientAppID = AppClientID,
					PortalURL = PortalURL,
					OAuthRefreshToken = OAuthRefreshToken,
					PortalAuthenticationMode = PortalAuthenticationMode
                };

                GatewayClient = new MimsGatewayClient(mimsGatewayConnection);

				await GatewayClient.InitializeAsync();

				return true;
            }
            finally
            {
                log.Exit();
            }
		}
		#endregion Authenticate
		
		#region ConfirmHttpRequest
		/// <summary>
		/// A 404 counts as reachable, so only other failures throw: 401 with a credentials message
		/// and any other non-success status with its reason phrase. With Windows auth the handler
		/// sends the logged-on identity; otherwise it sends the given user name and password.
		/// </summary>
		private async Task<bool> ConfirmHttpRequest(string url, bool useWindowsAuth, string userName, string password)
        {
            try
            {
                log.Enter();

                HttpClientHandler httpClientHandler = new HttpClientHandler();

				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

				// Use Windows authentication - pass through identity; otherwise send the user's name and password
				httpClientHandler.UseDefaultCredentials = useWindowsAuth;
				if (!useWindowsAuth)
				{
					httpClientHandler.Credentials = new NetworkCredential(userName, password);
				}
			
				using (var client = new HttpClient(httpClientHandler))
                {
                    HttpResponseMessage httpResponseMessage = await client.GetAsync(url);

                    if (httpResponseMessage.StatusCode != HttpStatusCode.NotFound)
                    {
                        if (!httpResponseMessage.IsSuccessStatusCode)
                        {
                            if (httpResponseMessage.StatusCode == HttpStatusCode.Unauthorized)
                            {
                                throw new Exception("Incorrect username or password");
                            }

                            throw new Exception(httpResponseMessage.ReasonPhrase);
                        }
                    }
                }

                return true;
            }
            finally
            {
                log.Exit();
            }
        }
		#endregion ConfirmHttpRequest

		#region DoOauth
		/// <summary>
		/// Makes PortalURL point at the sharing REST path: a value without sharing in it is treated
		/// as a bare host and wrapped with the https scheme and the portal sharing rest path, and
		/// the rewritten value is stored, so a second login keeps it unchanged. The returned user
		/// name and tokens are what Authenticate later sends.
		/// </summary>
		private async Task DoOauth()
		{
			try
			{
				log.Enter();

				OAuthorization oAuthorization = new OAuthorization();

				if (!PortalURL.Contains("sharing"))
				{
					PortalURL = "https://" + PortalURL + "/portal/sharing/rest";
				}

				var cred = await oAuthorization.OAuthAuthorize(PortalURL, AppClientID, OAuthRedirectUrl);

				UserName = cred.UserName;
				OAuthToken = cred.Token;
				OAuthRefreshToken = cred.OAuthRefreshToken;
			}
			finally
			{
				log.Exit();
			}
		}
		#endregion DoOauth
		
		#region RefreshOAuthDetails
		/// <summary>
		/// The OAuth details panel is shown only in OAuth mode and only while the portal URL or the
		/// app client ID is still blank.
		/// </summary>
		private void RefreshOAuthDetails()
        {
            try
            {
                log.Enter();

                if (!UseOauthAuth)
                {
					// not enabled so ignore OAuth details
					ShowOAuthDetails = false;
					return;
                }

                if( string.IsNullOrWhiteSpace(PortalURL) || string.IsNullOrWhiteSpace(AppClientID) )
                {
					ShowOAuthDetails = true;
				}
				else
				{
					ShowOAuthDetails = false;
				}
			}
            finally
            {
                log.Exit();
            }
        }
		#endregion RefreshOAuthDetails
		
		#region GetChecksum
		/// <summary>
		/// Logs around FileChecksum.GetChecksum; SynchronizeAddIns compares its result with the
		/// checksum string from the server.
		/// </summary>
		private string GetChecksum(string file)
        {
            try
            {
                log.Enter();

                return FileChecksum.GetChecksum(file);
            }
            finally
            {
                log.Exit();
            }
        }
		#endregion GetChecksum

		#region HandleException
		/// <summary>
		/// Unwraps one level of InnerException so the user sees the message of the wrapped
		/// exception, then shows it in red and logs it; deeper nesting is not unwrapped.
		/// </summary>
		private void HandleException(Exception ex)
		{
			Exception e = ex;

			if (ex.InnerException != null)
			{
				e = ex.InnerException;
			}

			SendNotification(e.Message, true);
			log.LogException(e);
		}
		#endregion HandleException

		#endregion Private Methods
		#endregion Class Methods
	}
}
