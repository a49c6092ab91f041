/*
 * Registers identity information for a URL with the ArcGIS Runtime AuthenticationManager. The URL
 * and string overloads, and the token-credential overload via the credential's ServiceUri, first
 * look up an existing credential for the target URI and return null without changes when one is
 * found. The URL overload copies token settings from the first registered ServerInfo onto a new
 * ServerInfo for the URL. The token-credential overload adds a given OAuth token credential. The
 * string overload builds a token or network credential from a user name and password and adds it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Esri.ArcGISRuntime.Security;
using Esri.ArcGISRuntime.Portal;

using DRALAVO.Common.Logging;

namespace DRALAVO.Mims.Common.License
{
    public class ArcGISServerAuthenticationManager
    {
        protected readonly ILogger2 log;

        public ArcGISServerAuthenticationManager()
        {
            this.log = LogManager.GetLogger(this.GetType());
        }

        /// <summary>
        /// Copies the token settings of the first registered server (token type, owning system,
        /// OAuth client info, token service) onto a new ServerInfo for this URL. ServerInfos must
        /// hold at least one entry, since First() throws on an empty sequence. Returns null on both
        /// paths.
        /// </summary>
        public async Task<Credential> RegisterIdentityInformation(ArcGISLicenseManager arcGISLicenseManager, string url)
        {
            try
            {
                log.Enter("RegisterIdentityInformation");

                Uri uri = new Uri(url);

                Credential firstCredential = AuthenticationManager.Current.FindCredential(uri);

                if (firstCredential != null)
                {
                    return null;
                }

                ServerInfo existingServerInfo = AuthenticationManager.Current.ServerInfos.First();

                ServerInfo serverInfo = new ServerInfo(uri)
                {
                    TokenAuthenticationType = existingServerInfo.TokenAuthenticationType,
                    OwningSystemUri = existingServerInfo.OwningSystemUri,
                    OAuthClientInfo = existingServerInfo.OAuthClientInfo,
                    TokenServiceUri = existingServerInfo.TokenServiceUri
                };


                AuthenticationManager.Current.RegisterServer(serverInfo);

                return null;
            }
            finally
            {
                log.Exit("RegisterIdentityInformation");
            }
        }

        public async Task<Credential> RegisterIdentityInformation(AuthenticationType authenticationType, OAuthTokenCredential oAuthTokenCredential)
        {
            try
            {
                log.Enter("RegisterIdentityInformation");

                // Yields so the rest of the method continues asynchronously after control first
                // returns to the caller.
                await Task.Yield();

                // Looks up by the credential's own ServiceUri. If a credential is already
                // registered for it, null is returned and nothing is added.
                Credential credential = AuthenticationManager.Current.FindCredential(oAuthTokenCredential.ServiceUri);

                if (credential != null)
                {
                    return null;
                }

                if (authenticationType == AuthenticationType.Token && oAuthTokenCredential == null)
                {
                    return null;
                }

                // Add the credential to the AuthenticationManager.
                AuthenticationManager.Current.AddCredential(oAuthTokenCredential);

                return oAuthTokenCredential;
            }
            finally
            {
                log.Exit("RegisterIdentityInformation");
            }
        }

        /// <summary>
        /// Token mode needs both a user name and a password, otherwise it returns null; with both
        /// it generates an ArcGIS token credential. Network mode with both values wraps them in an
        /// ArcGISNetworkCredential for the URI. Any other case adds nothing and returns null.
        /// </summary>
        public async Task<Credential> RegisterIdentityInformation(AuthenticationType authenticationType, string url, string userName = "", string password = "")
        {
            try
            {
                log.Enter("RegisterIdentityInformation");

                Uri uri = new Uri(url);

                Credential firstCredential = AuthenticationManager.Current.FindCredential(uri);

                if (firstCredential != null)
                {
                    return null;
                }

                if (authenticationType == AuthenticationType.Token)
                {
                    if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
                    {
                        // This will happen for the initial server (for everything but OAuth authentication)
                        // Just return and wait for an authentication challenge that provides the correct tokenServiceUri
                        return null;
                    }
                }


                Credential credential = null;

                if (authenticationType == AuthenticationType.Token && !string.IsNullOrEmpty(userName))
                {
                    GenerateTokenOptions generateTokenOptions = new GenerateTokenOptions
                    {
                        TokenAuthenticationType = TokenAuthenticationType.ArcGISToken
                    };
                    credential = await AuthenticationManager.Current.GenerateCredentialAsync(uri, userName, password, generateTokenOptions);
                    AuthenticationManager.Current.AddCredential(credential);
                }
                else if (authenticationType == AuthenticationType.Network && !string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
                {
                    credential = new ArcGISNetworkCredential { Credentials = new System.Net.NetworkCredential(userName, password), ServiceUri = uri };

                    // Add the credential to the AuthenticationManager.
                    AuthenticationManager.Current.AddCredential(credential);
                }

                return credential;
            }
            finally
            {
                log.Exit("RegisterIdentityInformation");
            }
        }
    }
}
