/*
 * Obtains and applies an ArcGIS Runtime license, either from a configured license string or from a
 * named-user license fetched from a portal, and tracks the resulting status and level.
 * InitializeArcGISRuntime is the entry point. It needs Configuration set, initializes the runtime
 * once, then picks the license-string path or the named-user path from
 * Configuration.General.UseLicenseString. The named-user path builds a portal credential from
 * NamedUserCredentials (Windows, network, basic or OAuth), fetches license info from the portal,
 * keeps it as LicenseJson, writes it to a local file, and applies it through
 * LoadArcGISRuntimeLicense. LicenseStatus, LicenseLevel, IsInitialized and LicenseJson are shared
 * state updated along these paths; GetArcGISLicenseStatus can clear NamedUserCredentials and
 * LicenseJson.
 */
using Esri.ArcGISRuntime;
using Esri.ArcGISRuntime.Portal;
using Esri.ArcGISRuntime.Security;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using AuthenticationManager = Esri.ArcGISRuntime.Security.AuthenticationManager;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using DRALAVO.Common.Configuration;
using DRALAVO.Common.Configuration.Core;
using DRALAVO.Common.Logging;
using DRALAVO.Mims.Common.Configuration;
using DRALAVO.Mims.Common.License;

namespace DRALAVO.Mims.Common.License
{
    public class ArcGISLicenseManager
    {
        protected readonly ILogger2 log;

        #region Constructor

        public ArcGISLicenseManager()
        {
            this.log = LogManager.GetLogger(this.GetType());

            // Starts at Lite, so IsEditLicense reports false until a valid license sets the real
            // level.
            LicenseLevel = LicenseLevel.Lite;
        }

        #endregion Constructor

        #region Properties

        public bool IsInitialized { get; private set; }
        /// <summary>
        /// When true, a Lite license is reported as WrongUserLevel and the stored credentials and
        /// license JSON are cleared (see GetArcGISLicenseStatus).
        /// </summary>
        public bool EditLicenseRequired { get; set; }
        public ArcGISRuntimeConfiguration Configuration { get; set; }
        /// <summary>
        /// JSON form of the portal LicenseInfo. For an OAuth user, a non-empty value lets
        /// GetNamedUserLicense skip a new portal request. LoadArcGISRuntimeLicense treats an empty
        /// value as LoginRequired.
        /// </summary>
        public string LicenseJson { get; set; }
        public ArcGISLicenseStatus LicenseStatus { get; private set; }
        public IOAuthAuthorizeHandler OAuthAuthorizeHandler { get; set; }
        public LicenseLevel LicenseLevel { get; private set; }
        /// <summary>
        /// When set, GetNamedUserLicense fetches a new license from the portal instead of reusing
        /// LicenseJson.
        /// </summary>
        public bool RefreshLicense { get; set; }
        public NamedUserCredentials NamedUserCredentials { get; set; }


        /// <summary>
        /// Only Lite returns false; any other level, such as Basic, counts as an edit license.
        /// </summary>
        public bool IsEditLicense
        {
            get
            {
                switch (LicenseLevel)
                {
                    case LicenseLevel.Lite:
                        return false;

                    default:
                        return true;
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns MissingConfiguration without touching any state when Configuration is null. On a
        /// first call it sets the install path, initializes the runtime and acquires a license.
        /// IsInitialized becomes true only when that license is Valid, so a failed attempt runs the
        /// full sequence again on the next call. Once initialized, later calls only re-read the
        /// license already set in the runtime and re-evaluate its status.
        /// </summary>
        public async Task<ArcGISLicenseStatus> InitializeArcGISRuntime()
        {
            try
            {
                log.Enter("InitializeArcGISRuntime");

                if (Configuration == null)
                {
                    return ArcGISLicenseStatus.MissingConfiguration;
                }

                // Reset first, so a failure in a later step leaves the status Invalid rather than
                // a stale Valid from an earlier call.
                LicenseStatus = ArcGISLicenseStatus.Invalid;

                if (IsInitialized == false)
                {
                    log.Debug("IsInitialized == false, initializing ArcGIS Runtime");

                    // The install path is assigned only when this folder exists and the runtime
                    // environment has not been initialized yet.
                    string installPath = Paths.GetLocalPath(@"$pfmims\Runtime\bin");

                    //Note: For Local deployment install the ArcGIS Runtime SDK and specify the path to the installation directory below, e.g. @"C:\Program Files (x86)\ArcGIS\Runtime\Esri.ArcGISRuntime.100.1.0"
                    if (Directory.Exists(installPath) && !ArcGISRuntimeEnvironment.IsInitialized)
                    {
                        log.DebugFormat("'{0}' exists, setting ArcGISRuntimeEnvironment.InstallPath", installPath);
                        ArcGISRuntimeEnvironment.InstallPath = installPath;
                    }

                    // Any exception from runtime initialization is logged by
                    // SafeInitializeArcGISRuntime and reported as MissingRuntime. In that case
                    // IsInitialized stays false.
                    if (SafeInitializeArcGISRuntime() == false)
                    {
                        return ArcGISLicenseStatus.MissingRuntime;
                    }

                    if (this.Configuration.General.UseLicenseString)
                    {
                        log.Debug("Using license string");
                        LicenseStatus = GetLicenseKeyLicense();
                    }
                    else
                    {
                        log.Debug("Using named user");
                        LicenseStatus = await GetNamedUserLicense();
                    }

                    // The level is read from the license the runtime now holds. This means a
                    // license-key license and a portal license are both handled the same way here.
                    if (LicenseStatus == ArcGISLicenseStatus.Valid)
                    {
                        log.Debug("LicenseStatus is valid, initializing ArcGIS Runtime");

                        Esri.ArcGISRuntime.License license = ArcGISRuntimeEnvironment.GetLicense();

                        LicenseLevel = license.LicenseLevel;
                        IsInitialized = true;
                    }
                }
                else
                {
                    // Already initialized, so no new license is requested. The current runtime
                    // license is re-checked, which can still yield WrongUserLevel if
                    // EditLicenseRequired was turned on since.
                    Esri.ArcGISRuntime.License license = ArcGISRuntimeEnvironment.GetLicense();
                    LicenseStatus = GetArcGISLicenseStatus(license);
                    LicenseLevel = license.LicenseLevel;
                }

                log.DebugFormat("Returning a LicenseStatus of '{0}'", LicenseStatus);
                return LicenseStatus;
            }
            finally
            {
                log.Exit("InitializeArcGISRuntime");
            }
        }

        /// <summary>
        /// Turns any exception from ArcGISRuntimeEnvironment.Initialize into a logged false, so it
        /// does not propagate out of InitializeArcGISRuntime.
        /// </summary>
        private bool SafeInitializeArcGISRuntime()
        {
            try
            {
                ArcGISRuntimeEnvironment.Initialize();
                return true;
            }
            catch (Exception exception)
            {
                log.LogException(exception);
                return false;
            }
        }
        /// <summary>
        /// Acts only for OAuth users; other modes leave all state unchanged. It loads the saved
        /// OAuth tokens, refreshes them, copies the new token and refresh token into
        /// NamedUserCredentials, and persists both. It then requests the named-user license again
        /// and records the new level.
        /// </summary>
        public async Task UpdateCachedIdentityInformation()
        {
            try
            {
                log.Enter("UpdateCachedIdentityInformation");

                // If UserAuthenticationMode is OAuth, we need to cache the refreshed token.
                if (NamedUserCredentials.UserAuthenticationMode == UserAuthenticationMode.OAuth)
                {
                    OAuthorization oAuthorization = new OAuthorization();
                    OAuthTokenCredential oAuthTokenCredential = oAuthorization.LoadOAuthTokens();
                    // The refresh must complete before the token values are copied below, or the
                    // old token would be saved.
                    await oAuthTokenCredential.RefreshTokenAsync();

                    // Update named user credentials with refreshed OAuth info and save the new credentials
                    NamedUserCredentials.OauthToken = oAuthTokenCredential.Token;
                    NamedUserCredentials.OauthRefreshToken = oAuthTokenCredential.OAuthRefreshToken;
                    NamedUserCredentials.SerializeToXml();
                    await oAuthorization.WriteOAuthTokens(NamedUserCredentials.PortalURI);

                    // With LicenseJson non-empty and RefreshLicense false, GetNamedUserLicense
                    // reuses the cached JSON for this OAuth user instead of contacting the portal.
                    LicenseStatus = await GetNamedUserLicense();

                    Esri.ArcGISRuntime.License license = ArcGISRuntimeEnvironment.GetLicense();
                    LicenseLevel = license.LicenseLevel;
                    // Set whatever LicenseStatus the call above returned.
                    IsInitialized = true;
                }
            }
            finally
            {
                log.Exit("UpdateCachedIdentityInformation");
            }
        }



        /// <summary>
        /// Picks the key passed to SetLicense from Configuration.General.LicenseString. "basic"
        /// (any case) maps to a fixed key string plus extensions, and "developer" maps to developer
        /// mode without extensions. Any other value is used as the key itself, with extensions.
        /// </summary>
        private ArcGISLicenseStatus GetLicenseKeyLicense()
        {
            try
            {
                log.Enter("GetLicenseKeyLicense");

                // Falls back to an empty list when no extensions are configured, so SetLicense
                // never receives null.
                IList<string> extensions = new List<string>();

                if (Configuration.General.Extensions != null)
                {
                    extensions = Configuration.General.Extensions;
                }

                LicenseResult licenseResult = null;

                // LicenseString must not be null; Equals on a null value throws here.
                if (this.Configuration.General.LicenseString.Equals("basic", StringComparison.OrdinalIgnoreCase))
                {
                    licenseResult = ArcGISRuntimeEnvironment.SetLicense("YOUR_RUNTIME_LITE_LICENSE_KEY", extensions);
                }
                else if (this.Configuration.General.LicenseString.Equals("developer", StringComparison.OrdinalIgnoreCase))
                {
                    licenseResult = ArcGISRuntimeEnvironment.SetLicense("developer");
                }
                else
                {
                    licenseResult = ArcGISRuntimeEnvironment.SetLicense(this.Configuration.General.LicenseString, extensions);
                }

                if (licenseResult != null)
                {
                    // The cast maps by numeric value, so ArcGISLicenseStatus members correspond to
                    // the runtime's LicenseStatus members by their numbers.
                    return (ArcGISLicenseStatus)licenseResult.LicenseStatus;
                }

                return ArcGISLicenseStatus.Invalid;
            }
            finally
            {
                log.Exit("GetLicenseKeyLicense");
            }
        }

        /// <summary>
        /// Decides whether to contact the portal. A refresh happens when RefreshLicense is set,
        /// when LicenseJson is empty, or when the user is not using OAuth. Only an OAuth user with
        /// cached JSON and no refresh flag skips it. In every case that gets past the refresh, the
        /// result comes from LoadArcGISRuntimeLicense applying LicenseJson.
        /// </summary>
        private async Task<ArcGISLicenseStatus> GetNamedUserLicense()
        {
            Guid activityId = Guid.NewGuid();


            try
            {
                log.Enter("GetNamedUserLicense");

                // Examples: a Windows user with cached JSON still refreshes, while an OAuth user
                // with cached JSON and RefreshLicense false reuses the cache.
                if (RefreshLicense || string.IsNullOrEmpty(LicenseJson) || NamedUserCredentials.UserAuthenticationMode != UserAuthenticationMode.OAuth)
                {
                    log.Debug("Refreshing license.");

                    ArcGISLicenseStatus arcGISLicenseStatus = await UpdateArcGISRuntimeLicense();

                    // Non-Valid results such as LoginRequired are returned directly. On Valid,
                    // UpdateArcGISRuntimeLicense has already stored new LicenseJson, which is
                    // applied below.
                    if (arcGISLicenseStatus != ArcGISLicenseStatus.Valid)
                    {
                        log.DebugFormat("LicenseStatus is not valid: '{0}'", arcGISLicenseStatus);
                        return arcGISLicenseStatus;
                    }
                }
                else if ((RefreshLicense && NamedUserCredentials.UserAuthenticationMode == UserAuthenticationMode.OAuth) ||
                         (string.IsNullOrEmpty(LicenseJson) && NamedUserCredentials.UserAuthenticationMode == UserAuthenticationMode.OAuth))
                {
                    log.Debug("Refreshing Oauth license.");

                    OAuthorization oAuthorization = new OAuthorization();

                    if (OAuthAuthorizeHandler == null)
                    {
                        oAuthorization.OAuthAuthorizeHandler = new UnpromptedOAuthorizationHandler();
                    }

                    Credential credential = await oAuthorization.OAuthAuthorize(NamedUserCredentials.PortalURI,
                                                                                NamedUserCredentials.AppId,
                                                                                NamedUserCredentials.RedirectUri);

                    if(credential != null)
                    {
                        AuthenticationManager.Current.AddCredential(credential);
                    }

                    ArcGISPortal portal = await ArcGISPortal.CreateAsync(new Uri(NamedUserCredentials.PortalURI), credential);
                    LicenseInfo licenseInfo = await portal.GetLicenseInfoAsync();

                    LicenseJson = licenseInfo.ToJson();
                    SaveArcGISRuntimeLicense(LicenseJson);
                }

                return LoadArcGISRuntimeLicense();
            }
            finally
            {
                log.Exit("GetNamedUserLicense");
            }
        }

        /// <summary>
        /// Builds a portal credential for the current authentication mode, fetches named-user
        /// license info from the configured portal, and stores it in LicenseJson and on disk.
        /// Returns LoginRequired when the inputs for the chosen mode are missing or not allowed.
        /// Returns Invalid for any exception and logs its message. Valid only means a license was
        /// fetched and saved; its real status is decided when LoadArcGISRuntimeLicense applies it.
        /// </summary>
        private async Task<ArcGISLicenseStatus> UpdateArcGISRuntimeLicense()
        {
            try
            {
                log.Enter("UpdateArcGISRuntimeLicense");

                // Without stored credentials, it falls back to Windows authentication against the
                // configured portal and continues.
                if (this.NamedUserCredentials == null)
                {
                    this.NamedUserCredentials = new NamedUserCredentials()
                    {
                        UserAuthenticationMode = UserAuthenticationMode.Windows,
                        PortalURI = Configuration.General.PortalURI,
                    };

                    log.Debug("NamedUserCredentials is null, returning bad configuration");
                }

                Uri portalUri = new Uri(NamedUserCredentials.PortalURI);
                
                // Remove any existing Credentials.
                Credential cred = AuthenticationManager.Current.FindCredential(portalUri, AuthenticationType.Token);
                if (cred != null)
                {
                    AuthenticationManager.Current.RemoveCredential(cred);
                }

                // Both token and network credentials for the portal are removed, so the request
                // below uses only the credential built in this call.
                cred = AuthenticationManager.Current.FindCredential(portalUri, AuthenticationType.Network);
                if (cred != null)
                {
                    AuthenticationManager.Current.RemoveCredential(cred);
                }

                // For Windows authentication no credential is built, so the portal is created with
                // a null credential.
                cred = null;


                if (NamedUserCredentials.UserAuthenticationMode != UserAuthenticationMode.OAuth)
                {
                    // When the stored portal differs from the configured one, the stored URI is
                    // replaced and saved, and the checks below run against the configured portal.
                    if (NamedUserCredentials.PortalURI.Equals(Configuration.General.PortalURI, StringComparison.OrdinalIgnoreCase) == false)
                    {
                        log.DebugFormat("Configured PortalURL '{0}' and stored credentials PortalURL '{1}' differ. Forcing the user to login.",
                            Configuration.General.PortalURI, NamedUserCredentials.PortalURI);

                        NamedUserCredentials.PortalURI = Configuration.General.PortalURI;
                        NamedUserCredentials.Serialize();
                    }

                    // Make sure the portal tier isn't set to UserAuthenticationMode.Windows (should default to UserAuthenticationMode.Basic)
                    log.DebugFormat("PortalAuthenticationMode: '{0}'", Configuration.General.AuthenticationMode);
                    log.DebugFormat("UserAuthenticationMode: '{0}'", NamedUserCredentials.UserAuthenticationMode);

                    // In PortalTier mode, Windows authentication is accepted only when the process
                    // user is not a System account. Any other mode needs both a user name and a
                    // password, from which a token credential is generated.
                    if (Configuration.General.AuthenticationMode == PortalAuthenticationMode.PortalTier)
                    {
                        if (NamedUserCredentials.UserAuthenticationMode == UserAuthenticationMode.Windows)
                        {
                            if (IsRunningAsActualUser() == false)
                            {
                                log.Debug("UserAuthenticationMode.Windows set with PortalTier, which is not valid. Forcing the user to login.");
                                return ArcGISLicenseStatus.LoginRequired;
                            }

                            // Use Windows credentials to get at the Named User license
                            log.Debug("Using Windows authentication");
                        }
                        else
                        {
                            if (string.IsNullOrWhiteSpace(NamedUserCredentials.PortalUserName))
                            {
                                log.Debug("PortalUserName is not defined");
                                return ArcGISLicenseStatus.LoginRequired;
                            }

                            if (string.IsNullOrWhiteSpace(NamedUserCredentials.PortalPassword))
                            {
                                log.Debug("PortalPassword is not defined");
                                return ArcGISLicenseStatus.LoginRequired;
                            }

                            // Use password credentials to get at the Named User license
                            log.DebugFormat("Using Basic authentication with user '{0}'", NamedUserCredentials.PortalUserName);
                            cred = await AuthenticationManager.Current.GenerateCredentialAsync(portalUri,
                                                                                               NamedUserCredentials.PortalUserName,
                                                                                               NamedUserCredentials.PortalPassword);
                        }
                    }
                    else if (NamedUserCredentials.UserAuthenticationMode == UserAuthenticationMode.Net)
                    {
                        if (string.IsNullOrWhiteSpace(NamedUserCredentials.PortalUserName))
                        {
                            log.Debug("PortalUserName is not defined");
                            return ArcGISLicenseStatus.LoginRequired;
                        }

                        if (string.IsNullOrWhiteSpace(NamedUserCredentials.PortalPassword))
                        {
                            log.Debug("PortalPassword is not defined");
                            return ArcGISLicenseStatus.LoginRequired;
                        }

                        ArcGISNetworkCredential arcGISNetworkCredential;
                        cred = arcGISNetworkCredential = new ArcGISNetworkCredential { Credentials = new NetworkCredential(NamedUserCredentials.PortalUserName, NamedUserCredentials.PortalPassword) };
                        arcGISNetworkCredential.ServiceUri = portalUri;
                    }
                    else
                    {
                        // Remaining non-OAuth modes use the Windows identity of the process. A
                        // machine name equal to the user domain, or a user name ending in
                        // "System", returns LoginRequired.
                        log.DebugFormat("Machine Name: {0} {2}User Name: {1}{2}User Domain: {3}",
                            Environment.MachineName,
                            Environment.UserName,
                            Environment.NewLine,
                            Environment.UserDomainName);

                        if (Environment.MachineName.Equals(Environment.UserDomainName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            log.DebugFormat("Machine name {0}' and User Domain '{1}' are the same, indicates local user. Asking for new credentials", Environment.MachineName, Environment.UserDomainName);
                            return ArcGISLicenseStatus.LoginRequired;
                        }

                        if (IsRunningAsActualUser() == false)
                        {
                            log.Debug("UserAuthenticationMode.Windows set while using SYSTEM account, which is not valid. Forcing the user to login.");
                            return ArcGISLicenseStatus.LoginRequired;
                        }

                        // Use Windows credentials to get at the Named User license
                        log.Debug("Using Windows authentication");
                    }
                }

                // For OAuth, a changed portal also takes AppId and RedirectUri from configuration
                // before authorizing. A null OAuth credential gives LoginRequired.
                if (NamedUserCredentials.UserAuthenticationMode == UserAuthenticationMode.OAuth)
                {
                    log.Debug("Using OAuthentication");
                    OAuthorization oAuthorization = new OAuthorization();

                    if (NamedUserCredentials.PortalURI.Equals(Configuration.General.PortalURI, StringComparison.OrdinalIgnoreCase) == false)
                    {
                        log.DebugFormat("Configured PortalURL '{0}' and stored credentials PortalURL '{1}' differ. Forcing the user to login.",
                            Configuration.General.PortalURI, NamedUserCredentials.PortalURI);

                        NamedUserCredentials.PortalURI = Configuration.General.PortalURI;

                        NamedUserCredentials.AppId = Configuration.General.AppId;
                        NamedUserCredentials.RedirectUri = Configuration.General.RedirectUri;
                        NamedUserCredentials.Serialize();
                    }

                    OAuthTokenCredential oauthCredential = await oAuthorization.OAuthAuthorize(NamedUserCredentials.PortalURI,
                                                                                               NamedUserCredentials.AppId,
                                                                                               NamedUserCredentials.RedirectUri);
                    if (oauthCredential != null)
                    {
                        cred = oauthCredential;
                    }

                    if (cred == null)
                    {
                        return ArcGISLicenseStatus.LoginRequired;
                    }
                }

                if (cred != null)
                {
                    AuthenticationManager.Current.AddCredential(cred);
                }

                // Credential will now be retrieved with this request and a proper license type requested.
                ArcGISPortal arcGISPortal = await ArcGISPortal.CreateAsync(new Uri(Configuration.General.PortalURI), cred);
                // The portal URI here equals NamedUserCredentials.PortalURI after the checks
                // above, so the credentials removed and added earlier apply to this request.
                LicenseInfo licenseInfo = await arcGISPortal.GetLicenseInfoAsync();

                LicenseJson = licenseInfo.ToJson();
                SaveArcGISRuntimeLicense(LicenseJson);

                return ArcGISLicenseStatus.Valid;
            }
            catch (Exception exception)
            {
                if (exception.InnerException != null)
                {
                    log.Debug(exception.InnerException.Message);
                }

                log.InfoFormat("Failed to get a named user license from '{0}' with error '{1}'", Configuration.General.PortalURI, exception.Message);

                return ArcGISLicenseStatus.Invalid;
            }
            finally
            {
                log.Exit("UpdateArcGISRuntimeLicense");
            }
        }

        /// <summary>
        /// Returns false only when the process user name ends with "System", ignoring case (for
        /// example "SYSTEM"). Every other name returns true. The machine name is only logged.
        /// </summary>
        private bool IsRunningAsActualUser()
        {
            try
            {
                log.Enter("IsRunningAsActualUser");

                string userName = Environment.UserName;
                string machineName = Environment.MachineName;

                log.DebugFormat("Comparing user '{0}' with machine '{1}'", userName, machineName);

                if (userName.EndsWith("System", StringComparison.CurrentCultureIgnoreCase))
                {
                    return false;
                }

                return true;
            }
            finally
            {
                log.Exit("IsRunningAsActualUser");
            }
        }

        /// <summary>
        /// Applies LicenseJson to the runtime and reports the runtime's resulting status through
        /// GetArcGISLicenseStatus. Null or empty JSON returns LoginRequired without touching the
        /// runtime.
        /// </summary>
        private ArcGISLicenseStatus LoadArcGISRuntimeLicense()
        {
            try
            {
                log.Enter("LoadArcGISRuntimeLicense");

                if (string.IsNullOrEmpty(LicenseJson))
                {
                    return ArcGISLicenseStatus.LoginRequired;
                }

                ArcGISRuntimeEnvironment.SetLicense(LicenseInfo.FromJson(LicenseJson));

                Esri.ArcGISRuntime.License license = ArcGISRuntimeEnvironment.GetLicense();

                return GetArcGISLicenseStatus(license);
            }
            finally
            {
                log.Exit("LoadArcGISRuntimeLicense");
            }
        }

        /// <summary>
        /// If an edit license is required but the license is Lite, it clears NamedUserCredentials
        /// and LicenseJson and returns WrongUserLevel. The next named-user attempt therefore
        /// fetches again and, with no stored credentials, falls back to Windows authentication.
        /// Otherwise the runtime status is mapped by numeric value.
        /// </summary>
        private ArcGISLicenseStatus GetArcGISLicenseStatus(Esri.ArcGISRuntime.License license)
        {
            try
            {
                log.Enter("GetArcGISLicenseStatus");

                if (EditLicenseRequired && license.LicenseLevel == LicenseLevel.Lite)
                {
                    NamedUserCredentials = null;
                    LicenseJson = null;

                    return ArcGISLicenseStatus.WrongUserLevel;
                }

                return (ArcGISLicenseStatus)license.LicenseStatus;
            }
            finally
            {
                log.Exit("GetArcGISLicenseStatus");
            }
        }

        /// <summary>
        /// Per-user file under the local application data folder.
        /// </summary>
        public string LicenseFilePath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MIMS\\Runtime\\Configuration\\license.json");
            }
        }

        /// <summary>
        /// Non-empty JSON replaces the file: the old file is deleted first, and the new text is
        /// written only if that delete reports success. Empty or null JSON just deletes the file.
        /// Exceptions are swallowed here, so saving never fails the licensing call.
        /// </summary>
        private void SaveArcGISRuntimeLicense(string jsonLicense)
        {
            try
            {
                if (!string.IsNullOrEmpty(jsonLicense))
                {
                    if (Files.SafeDeleteFile(LicenseFilePath))
                    {
                        WriteArcGISRuntimeLicense(jsonLicense);
                    }
                }
                else
                {
                    Files.SafeDeleteFile(LicenseFilePath);
                }
            }
            catch (Exception)
            {
            }
        }

        private void WriteArcGISRuntimeLicense(string jsonLicense)
        {
            try
            {
                log.Enter("WriteArcGISRuntimeLicense");

                // Tries up to 10 times with a one-second pause after each failure. If all attempts
                // fail, nothing is written and no error is raised, after about 10 seconds.
                for (int i = 0; i < 10; i++)
                {
                    try
                    {
                        File.WriteAllText(LicenseFilePath, jsonLicense);
                        break;
                    }
                    catch
                    {
                        Thread.Sleep(1000);
                    }
                }
            }
            finally
            {
                log.Exit("WriteArcGISRuntimeLicense");
            }
        }

        #endregion Methods
    }
}
