using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Security;
using DRALAVO.Common.Logging;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Common.License;

namespace DRALAVO.Mims.Client.RestAPI
{
    /// <summary>
    /// Class for Mims Gateway REST client
    /// </summary>
    public class MimsGatewayClient : IDisposable
    {
        /// <summary>
        /// Get/Set the Connection
        /// </summary>
        public MimsGatewayConnection Connection { get; set; }

        /// <summary>
        /// Loads saved settings. When there are none, it uses defaults that point at this machine.
        /// </summary>
        public MimsGatewayClient() : this(GetConnection())
        {
        }

        /// <summary>
        /// Create a REST client
        /// </summary>
        /// <param name="connection"></param>
        public MimsGatewayClient(MimsGatewayConnection connection)
        {
            Connection = connection;

            // A zero or negative timeout is replaced with 5 minutes, and the change is written
            // back to the shared Connection object.
            if (Connection.TimeoutInMinutes <= 0)
            {
                Log.InfoFormat("Invalid timeout received: {0}    Defaulting to 5 minutes", Connection.TimeoutInMinutes);
                Connection.TimeoutInMinutes = 5;
            }

            // Setup rest of the gateways that utilize the client
            Files = new MimsGatewayFiles(this);
            // Each area gets this client. They all reach the API through it, so they can only make
            // calls after InitializeAsync.
            ControlledTasks = new MimsGatewayControlledTasks(this);
            Configuration = new MimsGatewayConfiguration(this);
            CrewLocations = new MimsGatewayCrewLocations(this);
            Geodata = new MimsGatewayGeodata(this);
            Users = new MimsGatewayUsers(this);
            Devices = new MimsGatewayDevices(this);
            AddIns = new MimsGatewayAddIns(this);
        }

        ~MimsGatewayClient()
        {
            Dispose(false);
        }

        /// <summary>
        /// Get the files gateway
        /// </summary>
        public MimsGatewayFiles Files { get; }

        /// <summary>
        /// Get the controlled tasks gateway
        /// </summary>
        public MimsGatewayControlledTasks ControlledTasks { get; }

        /// <summary>
        /// Get the configuration gateway
        /// </summary>
        public MimsGatewayConfiguration Configuration { get; }

        /// <summary>
        /// Get the crew locations gateway
        /// </summary>
        public MimsGatewayCrewLocations CrewLocations { get; }

        /// <summary>
        /// Get the Geodata gateway
        /// </summary>
        public MimsGatewayGeodata Geodata { get; }

        /// <summary>
        /// Get the users gateway
        /// </summary>
        public MimsGatewayUsers Users { get; }

        /// <summary>
        /// Get the devices gateway
        /// </summary>
        public MimsGatewayDevices Devices { get; }

        /// <summary>
        /// Get the Add ins gateway
        /// </summary>
        public MimsGatewayAddIns AddIns { get; }

        /// <summary>
        /// Determine if the REST server has been disposed
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Initialize the Gateway
        /// </summary>
        public async Task InitializeAsync()
        {
            try
            {
                Log?.Enter(nameof(InitializeAsync));
                if (!string.IsNullOrEmpty(Connection.JwtToken))
                {
                    DateTime utc = DateTime.UtcNow;
                    var jwtToken = new JwtSecurityToken(Connection.JwtToken);
                    // A stored token that is valid at this moment is used as it is: the API is
                    // created with it and no new token is requested.
                    if (jwtToken.ValidFrom <= utc && jwtToken.ValidTo >= utc)
                    {
                        Log.Debug("JWT token is valid");
                        API = new MimsGatewayRestAPI(Connection);
                        return; // we have a valid JWT token
                    }

                    Log.Debug("JWT token has expired - nulling so a new one can be got using the refresh token");
                    // Clearing the expired token lets the string.IsNullOrEmpty checks below
                    // request a new one.
                    Connection.JwtToken = null;
                }

                // No valid JWT token currently stored, lets get one
                if (Connection.PortalAuthenticationMode == PortalAuthenticationMode.AGOL)
                {
                    if (Connection.MimsAuthenticationType == MimsAuthenticationType.Oauth)
                    {
                        // Do we already have a MIMS access and refresh token
                        try
                        {
                            if (string.IsNullOrEmpty(Connection.JwtToken))
                            {
                                // Tries the saved OAuth access and refresh tokens with the gateway
                                // first, so the interactive sign-in below runs only when this
                                // yields nothing.
                                Connection.JwtToken = await JwtHttpRequest(Connection.Url + "api/users/updateAuth?access_token={0}&refresh_token={1}&username={2}", Connection.OAuthToken, Connection.OAuthRefreshToken, Connection.UserName);
                            }
                        }
                        catch
                        {
                            // Any failure is treated as having no token, so the code moves on to
                            // the interactive sign-in.
                            Connection.JwtToken = null;
                        }

                        if (string.IsNullOrEmpty(Connection.JwtToken))
                        {
                            // do the Oauth authentication
                            OAuthTokenCredential oauthTokenCredential = await new OAuthorization().OAuthAuthorize(this.Connection.PortalURL, this.Connection.ClientAppID, this.Connection.RedirectUri);
                            this.Connection.OAuthToken = oauthTokenCredential.Token;
                            this.Connection.OAuthRefreshToken = oauthTokenCredential.OAuthRefreshToken;
                            //Now tell MIMS (which creates, saves and returns the JWT token for future use) to use the access and refresh tokens we obtained
                            Connection.JwtToken = await JwtHttpRequest(Connection.Url + "api/users/updateAuth?access_token={0}&refresh_token={1}&username={2}", Connection.OAuthToken, Connection.OAuthRefreshToken, Connection.UserName);
                        }
                    }
                    else if (Connection.MimsAuthenticationType == MimsAuthenticationType.NTLM) // Non-token but needs session
                    {
                        // Get an ArcGIS token and exchange it for a JWT token using the UserName we used to connect to the gateway
                        var token = await this.GetArcGISToken();
                        // The portal token is added to the URL as a literal. The URL has no
                        // placeholders, so the Format call inside only substitutes UserName into
                        // nothing.
                        Connection.JwtToken = await JwtHttpRequest(Connection.Url + "api/users/updateAuth?access_token=" + token.token + "&username=" + Connection.UserName, Connection.UserName);
                    }
                    else if (Connection.MimsAuthenticationType == MimsAuthenticationType.UsernameOnly)
                    {
                        //This is where we are using Username Only.  Really only used for testing. 
                        if (string.IsNullOrEmpty(Connection.JwtToken))
                        {
                            // call MIMSPortalSecurityHandler to get a JWT token using the UserName we used to connect ot the gateway
                            Connection.JwtToken = await JwtHttpRequest(Connection.Url + "api/users/updateAuth?username={0}", Connection.UserName);
                        }
                    }
                }
                else if (Connection.PortalAuthenticationMode == PortalAuthenticationMode.ENTERPRISE)
                {
                    if (Connection.MimsAuthenticationType == MimsAuthenticationType.NTLM)
                    {
                        if (string.IsNullOrEmpty(Connection.JwtToken))
                        {
                            // The empty access and refresh tokens fill placeholders {0} and {1},
                            // which this URL does not contain; {2} takes the user name. Only the
                            // password makes the handler send explicit credentials.
                            Connection.JwtToken = await JwtHttpRequest(Connection.Url + "api/users/updateAuth?username={2}", "", "", Connection.UserName, Connection.Password);
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(Connection.JwtToken))
                        {
                            Connection.JwtToken = await JwtHttpRequest(Connection.Url + "api/users/updateAuth?username={0}", Connection.UserName);
                        }
                    }
                }
                // Finally, with the JWT token stored - create the API
                API = new MimsGatewayRestAPI(Connection);
            }
            finally
            {
                Log?.Exit(nameof(InitializeAsync));
            }
        }


        internal MimsGatewayRestAPI API { get; set; }

        /// <summary>
        /// Dispose the REST client
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Create a connection and load settings from local persistence
        /// </summary>
        private static MimsGatewayConnection GetConnection()
        {
            // Settings are read encrypted from the application's model store. A null result means
            // nothing is saved.
            MimsGatewayConnection connection = new ApplicationFileModelPersistence().DeserializeEncrypted<MimsGatewayConnection>("MimsGatewayConnection.xml");
            if (connection == null)
            {
                connection = new MimsGatewayConnection
                {
                    ServerName = Environment.MachineName,
                    MimsAuthenticationType = MimsAuthenticationType.UsernameOnly,
                    TimeoutInMinutes = 5,
                    Url = $"https://{Environment.MachineName}/mims/rest/",
                    PortalAuthenticationMode = PortalAuthenticationMode.ENTERPRISE,
                };
            }
            return connection;
        }


        protected readonly ILogger2 Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Create a Jwt Http Request for UserName
        /// </summary>
        /// <param name="url"></param>
        /// <param name="userName"></param>
        private async Task<string> JwtHttpRequest(string url, string userName)
        {
            try
            {
                Log?.Enter(nameof(JwtHttpRequest));

                // The format string fills placeholder {0} only. A URL without placeholders is
                // returned unchanged.
                url = String.Format(url, userName);
                // Default credentials make the handler sign in as the current Windows user.
                HttpClientHandler clientHandler = new HttpClientHandler { UseDefaultCredentials = true };
                using (var client = new HttpClient(clientHandler))
                {
                    var response = await client.GetAsync(url);
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new Exception(response.ReasonPhrase);
                    }

                    // The token comes from the AccessToken response header, not from the body. If
                    // the header is missing, GetValues throws and the catch returns null.
                    return response.Headers.GetValues("AccessToken").FirstOrDefault();
                }
            }
            catch
            {
                // Every failure returns null, so callers see failure only as an empty JwtToken.
                return null;
            }
            finally
            {
                Log?.Exit(nameof(JwtHttpRequest));
            }
        }


        /// <summary>
        /// Create a Jwt Http Request with an ArcGIS token, the UserName and an optional password (for NTLM).
        /// </summary>
        /// <param name="url"></param>
        /// <param name="token"></param>
        /// <param name="refreshToken"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        private async Task<string> JwtHttpRequest(string url, string token, string refreshToken, string userName, string password = "")
        {
            try
            {
                Log?.Enter(nameof(JwtHttpRequest));

                // Placeholders {0}, {1} and {2} take the token, refresh token and user name, in
                // that order.
                url = String.Format(url, token, refreshToken, userName);
                HttpClientHandler clientHandler = new HttpClientHandler { UseDefaultCredentials = true };

                // Set the UserName and Password for NTLM authentication
                if (!string.IsNullOrWhiteSpace(password))
                {
                    // An explicit credential takes the place of the current-user default
                    // credentials.
                    clientHandler.UseDefaultCredentials = false;
                    clientHandler.Credentials = new System.Net.NetworkCredential(userName, password);
                }

                using (var client = new HttpClient(clientHandler))
                {
                    var response = await client.GetAsync(url);
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new Exception(response.ReasonPhrase);
                    }

                    return response.Headers.GetValues("AccessToken").FirstOrDefault();
                }
            }
            catch
            {
                return null;
            }
            finally
            {
                Log?.Exit(nameof(JwtHttpRequest));
            }
        }

        /// <summary>
		/// Dispose managed and unmanaged resources
		/// </summary>
		/// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Runs only once and only from Dispose(). The finalizer passes false, so it releases
            // nothing.
            if (disposing && !IsDisposed)
            {
                if (API != null)
                {
                    API.Dispose();
                }
                IsDisposed = true;
            }
        }

        internal async Task<T> PostFormUrlEncoded<T>(HttpClient client, string url, IEnumerable<KeyValuePair<string, string>> postData)
        {
            var formatters = new MediaTypeFormatterCollection();
            // Adding text/plain lets a JSON body sent with that content type still be
            // deserialised.
            formatters.JsonFormatter.SupportedMediaTypes.Add(new MediaTypeHeaderValue("text/plain"));
            formatters.JsonFormatter.SupportedMediaTypes.Add(new MediaTypeHeaderValue("application/json"));
            using (var content = new FormUrlEncodedContent(postData))
            {
                // Clearing the headers and setting Content-Type again leaves the header without a
                // charset parameter.
                content.Headers.Clear();
                content.Headers.Add("Content-Type", "application/x-www-form-urlencoded");

                HttpResponseMessage response = await client.PostAsync(url, content);

                // The status code is not checked. An error body is deserialised into T like any
                // other response.
                return await response.Content.ReadAsAsync<T>(formatters);
            }
        }

        /// <summary>
        /// get an ArcGIS Token with which we will request a MIMS token.
        /// </summary>
        private async Task<TokenResponse> GetArcGISToken()
        {
            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(this.Connection.PortalURL + @"/");
            client.DefaultRequestHeaders.Add("f", "json");
            client.DefaultRequestHeaders.Add("referer", "http://arcgis.com/");
            client.DefaultRequestHeaders.Add("client", "referer");
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            IList<KeyValuePair<string, string>> postData = new List<KeyValuePair<string, string>>();
            postData.Add(new KeyValuePair<string, string>("username", this.Connection.UserName));
            postData.Add(new KeyValuePair<string, string>("password", this.Connection.Password));
            // The expiration value is in minutes: 43800 minutes = 730 hours, or about 30.4 days.
            postData.Add(new KeyValuePair<string, string>("expiration", "43800")); // default expiration is 60(minutes) - hence a whole month
            postData.Add(new KeyValuePair<string, string>("client", "referer")); // default is "referer"
            postData.Add(new KeyValuePair<string, string>("referer", "https://gateway-vendor.example/mims"));
            // The base address ends in '/', so this relative path is resolved under the portal
            // URL.
            return await PostFormUrlEncoded<TokenResponse>(client, @"generateToken/?f=json", postData);
        }
    }
}
