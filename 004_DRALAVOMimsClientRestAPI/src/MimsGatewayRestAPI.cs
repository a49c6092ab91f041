/*
 * Wraps one HttpClient for JSON calls to the gateway REST API. It authenticates with Windows
 * credentials or a username and password, plus a JWT sent in an AccessToken header. Each call
 * follows the same steps: ConfirmJwt refreshes a missing or expired token, the request is sent, a
 * 401 or 403 leads to RefreshJwt and one resend, and ProcessResponse turns a failure status into
 * an exception before the body is deserialized. RefreshJwt gets the token from the
 * users/updateAuth endpoint, either after an OAuth sign-in or with just the user name. It writes
 * the token to the connection and to the client's default headers. PutFileAsync uploads a file as
 * multipart content and reports progress through the ProgressMessageHandler that sits between the
 * client and its credential handler.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Handlers;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using DRALAVO.Common.Logging;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Common.Configuration;
using DRALAVO.Mims.Common.License;
using Esri.ArcGISRuntime.Security;

namespace DRALAVO.Mims.Client.RestAPI
{
    /// <summary>
    /// One instance builds one HttpClient in its constructor and reuses it for every call; token
    /// state lives on the connection object rather than on this class.
    /// </summary>
    internal class MimsGatewayRestAPI : IDisposable
    {
        #region Private Properties

        /// <summary>
        /// Its default headers carry the Accept type and the current AccessToken, so header changes
        /// made in RefreshJwt apply to every later call.
        /// </summary>
        private HttpClient client;

        /// <summary>
        /// Innermost handler, holding the network credentials chosen in the constructor; the JWT
        /// travels separately as a header.
        /// </summary>
        private HttpClientHandler handler;

        /// <summary>
        /// Sees every request body sent through the client, not just uploads; UploadProcess ignores
        /// its events while uploadProgress is null.
        /// </summary>
        private ProgressMessageHandler progressHandler;

        /// <summary>
        /// Source of URL, credentials and timeout, and the place where RefreshJwt stores new OAuth
        /// tokens and JWTs.
        /// </summary>
        private MimsGatewayConnection connection;

        /// <summary>
        /// Non-null only while PutFileAsync runs; UploadProcess reports to it.
        /// </summary>
        private IProgress<MimsUploadProgress> uploadProgress;

        /// <summary>
        /// Next megabyte mark at which UploadProcess reports; it starts equal to the interval and
        /// grows by one interval per report.
        /// </summary>
        private long _progressReportCtr = 0;
        /// <summary>
        /// Megabytes between reports, chosen per file in PutFileAsync: 1 below 100 MB, 100 above 1
        /// GB, otherwise 10.
        /// </summary>
        private int _progressSizeInterval = 10;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the chain client -&gt; progressHandler -&gt; handler. When the type is not
        /// Windows and no username and password are given, UseDefaultCredentials stays true. The
        /// timeout applies to each request sent through the client.
        /// </summary>
        public MimsGatewayRestAPI(MimsGatewayConnection connection)
        {
            URL = connection.Url;
            handler = new HttpClientHandler();
            handler.UseDefaultCredentials = true;
            this.connection = connection;

            //Need to do this to handle the switch to TLS1.2
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            //https://www.safaribooksonline.com/library/view/c-cookbook/0596003390/ch18s14.html
            //The DefaultNetworkCredentials property returns the credentials of the current user.
            if (connection.MimsAuthenticationType == MimsAuthenticationType.Windows)
            {
                // Only reached for Windows authentication; any username and password on the
                // connection are then ignored.
                handler.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
            }
            //If + service then its its portal we are going to but for now just do the username and password
            else if (!string.IsNullOrEmpty(connection.UserName) && !string.IsNullOrEmpty(connection.Password))
            {
                // Turned off so the explicit NetworkCredential below is the one sent, rather than
                // the current user's credentials.
                handler.UseDefaultCredentials = false;
                handler.Credentials = new NetworkCredential(connection.UserName, connection.Password);
            }

            // Requests pass through progressHandler before reaching the credential handler, which
            // is what lets PutFileAsync watch bytes as they are sent.
            progressHandler = new ProgressMessageHandler();
            progressHandler.InnerHandler = handler;
            client = new HttpClient(progressHandler); 
            
            // Fragment URLs passed to the methods are resolved against this base by standard Uri
            // rules, so a base without a trailing slash loses its last path segment when a
            // fragment is joined to it.
            client.BaseAddress = new Uri(URL);
            // JSON is requested because each method reads the reply with ReadAsAsync.
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(
                        new MediaTypeWithQualityHeaderValue("application/json"));

            //Add only AccessToken, so that the API does not reject the request due to anti cross-site-scripting
            if (!string.IsNullOrEmpty(this.connection.JwtToken))
            {
                // Add appends to any existing value, so removing first keeps a single AccessToken.
                client.DefaultRequestHeaders.Remove("AccessToken");
                client.DefaultRequestHeaders.Add("AccessToken", this.connection.JwtToken);
            }

            //Set the timeout
            client.Timeout = TimeSpan.FromMinutes(connection.TimeoutInMinutes);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Copied from connection.Url; BaseAddress is set from it only in the constructor, so
        /// changing it later does not redirect requests.
        /// </summary>
        public string URL { get; set; }

        #endregion

        #region Public Methods

        public void Dispose()
        {
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Logger named after this class, found through the declaring type of the method running
        /// the field initializer.
        /// </summary>
        protected readonly ILogger2 Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Sends requestData as JSON by PUT and reads the reply as R. An UnauthorizedException
        /// thrown by ProcessResponse is not an HttpRequestException, so it passes the catch below
        /// unchanged.
        /// </summary>
        internal async Task<R> Put<T, R>(T requestData, string fragmentURL) where T : class where R : class
        {
            try
            {
                Log.Enter("Put");

                // The whole request body is serialized here just for the debug log, before any
                // token check.
                Log.Debug(JsonConvert.SerializeObject(requestData));
    
                // Refreshing before the first send avoids a round trip that would only come back
                // 401 or 403.
                await ConfirmJwt();

                var response = await client.PutAsJsonAsync(fragmentURL, requestData).ConfigureAwait(false);
              
                // If RefreshJwt finds the current token still inside its validity window it
                // returns without changing anything, so the resend carries the same header.
                if ((response.StatusCode == System.Net.HttpStatusCode.Forbidden) || (response.StatusCode == System.Net.HttpStatusCode.Unauthorized))
                {
                    await RefreshJwt();
      
                    response = await client.PutAsJsonAsync(fragmentURL, requestData).ConfigureAwait(false);
                }

                ProcessResponse(response);

                // Only reached for a success status; the body is deserialized into R by the
                // client's formatters.
                return await response.Content.ReadAsAsync<R>().ConfigureAwait(false);
            }
            catch (HttpRequestException rex)
            {
                //Check if the server rejected our credentials - means the server is configured to prevent anonymous editing
                if (IsUnauthorized(rex))
                {
                    // Maps a 401 carried inside a WebException to the gateway's own exception
                    // type; any other request failure is rethrown as is.
                    throw new UnauthorizedException();
                }

                throw;
            }
            finally
            {
                Log.Exit("Put");
            }
        }

        /// <summary>
        /// Same retry pattern as Put. When requiresAuth is false the token is not checked
        /// beforehand, but a 401 or 403 still triggers RefreshJwt and a resend.
        /// </summary>
        internal async Task<T> Get<T>(string fragmentUrl, bool requiresAuth) where T : class
        {
            try
            {
                Log.Enter("Get");
                Log.DebugFormat("Calling Get with - '{0}'", fragmentUrl);

                //Don't refresh the JWT on a request unless we have one and its about to expire
                //-- this will circumvent the entire token refresh process.
                //-- Yes we may get an invalid login access exception but it means that you have 
                //-- to establish a connection before performing actions which ideally is what people 
                //-- should be doing.
                if (requiresAuth)
                {
                    await ConfirmJwt();
                }
                // Sets TLS 1.2 again before each Get; the setting is process wide, as in the
                // constructor.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                var response = await client.GetAsync(fragmentUrl).ConfigureAwait(false);

                if ((response.StatusCode == System.Net.HttpStatusCode.Forbidden) || (response.StatusCode == System.Net.HttpStatusCode.Unauthorized))
                {
                    await RefreshJwt();

                    response = await client.GetAsync(fragmentUrl).ConfigureAwait(false);
                }

                ProcessResponse(response);

                return await response.Content.ReadAsAsync<T>().ConfigureAwait(false);
            }
            catch (HttpRequestException rex)
            {
                //Check if the server rejected our credentials - means the server is configured to prevent anonymous editing
                if (IsUnauthorized(rex))
                {
                    throw new UnauthorizedException();
                }

                throw;
            }
            finally
            {
                Log.Exit("Get");
            }
        }

        /// <summary>
        /// Downloads a response body straight to fileName. ResponseHeadersRead returns once the
        /// headers arrive, so the body is streamed to disk instead of being buffered in memory
        /// first.
        /// </summary>
        internal async Task GetFileAsync(string fragmentURL, string fileName)
        {
            try
            {
                Log.Enter("GetFileAsync");
      
                await ConfirmJwt();

                Log.DebugFormat("Calling GetFileAsync with - '{0}'", fragmentURL);

                var response = await client.GetAsync(fragmentURL, HttpCompletionOption.ResponseHeadersRead); 

                if ((response.StatusCode == System.Net.HttpStatusCode.Forbidden) || (response.StatusCode == System.Net.HttpStatusCode.Unauthorized))
                {
                    await RefreshJwt();
      
                    response = await client.GetAsync(fragmentURL, HttpCompletionOption.ResponseHeadersRead); 
                }

                // Runs before any file is touched, so a failed request creates no folder or file.
                ProcessResponse(response);
                //The 'as' seems to work via this method
                //https://forums.asp.net/t/1841570.aspx?How+to+download+file+via+web+api+and+client+app

                FileStream stream = null;

                try
                {
                    using (Stream streamToReadFrom = await response.Content.ReadAsStreamAsync())
                    {
                        // Creates any missing folders in the target path; FileMode.Create then
                        // overwrites an existing file of the same name.
                        Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                        stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
                        await streamToReadFrom.CopyToAsync(stream).ConfigureAwait(false);
                        stream.Close();
                    }
                }
                catch
                {
                    // FileShare.None locks the file while open, so it is closed here before the
                    // error is rethrown.
                    if (stream != null)
                    {
                        stream.Close();
                    }

                    throw;
                }
            }
            catch (HttpRequestException rex)
            {
                //Check if the server rejected our credentials - means the server is configured to prevent anonymous editing
                if (IsUnauthorized(rex))
                {
                    throw new UnauthorizedException();
                }

                throw;
            }
            finally
            {
                Log.Exit("GetFileAsync");
            }
        }

        /// <summary>
        /// Same as Get with authentication always required, but for value-type results, which the
        /// class constraint on Get excludes.
        /// </summary>
        internal async Task<T> GetStruct<T>(string fragmentURL) where T : struct
        {
            try
            {
                Log.Enter("GetStruct");

                await ConfirmJwt();

                Log.DebugFormat("Calling GetStruct with - '{0}'", fragmentURL);
                
                var response = await client.GetAsync(fragmentURL);

                if ((response.StatusCode == System.Net.HttpStatusCode.Forbidden) || (response.StatusCode == System.Net.HttpStatusCode.Unauthorized))
                {
                    await RefreshJwt();
      
                    response = await client.GetAsync(fragmentURL); 
                }

                ProcessResponse(response);

                return await response.Content.ReadAsAsync<T>().ConfigureAwait(false);
            }
            catch (HttpRequestException rex)
            {
                //Check if the server rejected our credentials - means the server is configured to prevent anonymous editing
                if (IsUnauthorized(rex))
                {
                    throw new UnauthorizedException();
                }

                throw;
            }
            finally
            {
                Log.Exit("GetStruct");
            }
        }

        /// <summary>
        /// Uploads a file together with a JSON description of it as multipart form data by PUT. The
        /// file part carries an attachment Content-Disposition with the bare file name, and the
        /// requestData JSON goes in a part named FileState. A 401 becomes UnauthorizedException
        /// through ProcessResponse, but an HttpRequestException is not mapped here.
        /// </summary>
        internal async Task PutFileAsync<T>(T requestData, string fragmentURL, string fileName, IProgress<MimsUploadProgress> progress) where T : class
        {
            //http://stackoverflow.com/questions/30303740/using-httpclient-to-post-files-and-add-addtional-headers-to-the-http-request

            using (MultipartFormDataContent content = new MultipartFormDataContent())
            {
                Log.DebugFormat("Calling PutFileAsync with - '{0}'", fragmentURL);

                HttpContent fileState = new StringContent(JsonConvert.SerializeObject(requestData));
                // The stream belongs to fileContent and is closed when content is disposed at the
                // end of the using block.
                var fileContent = new StreamContent(new FileStream(fileName, FileMode.Open, FileAccess.Read));

                //This seems to indicate that we are uploading a file
                //http://stackoverflow.com/questions/7849903/adding-filename-to-httpcontent
                fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
                {
                    FileName = Path.GetFileName(fileName)
                };
                content.Add(fileContent);
                content.Add(fileState, "FileState");
                FileInfo fi = new FileInfo(fileName);
                // Report spacing scales with file size. Example: a 500 MB file gets a 10 MB
                // interval and reports near 10, 20 and 30 MB; a 50 MB file reports every MB; a 2
                // GB file every 100 MB.
                if (fi.Length > 1024 * 1024 * 1024)
                {
                    _progressSizeInterval = 100;
                }
                else if (fi.Length < 100 * 1024 * 1024)
                {
                    _progressSizeInterval = 1;
                }
                else
                {
                    _progressSizeInterval = 10;
                }
                // The first report waits until one interval has been sent.
                _progressReportCtr = _progressSizeInterval;
                
                uploadProgress = progress;
                // The handler is shared by every request on this client, so uploadProgress must be
                // set before subscribing. The unsubscribe below runs even if the PUT throws.
                progressHandler.HttpSendProgress += UploadProcess;

                // Declared outside the try so ProcessResponse can run after the handler is
                // unhooked; if the PUT throws, the finally runs and the exception propagates
                // before this is read.
                HttpResponseMessage response;
                try
                {
                    await ConfirmJwt();

                    response = await client.PutAsync(fragmentURL, content).ConfigureAwait(false);

                    if ((response.StatusCode == System.Net.HttpStatusCode.Forbidden) || (response.StatusCode == System.Net.HttpStatusCode.Unauthorized))
                    {
                        await RefreshJwt();

                        // The first send disposed its content, so the retry sends the same parts anew.
                        using (MultipartFormDataContent retry = new MultipartFormDataContent())
                        {
                            // A new FileStream reads the file again from the start; the
                            // ContentDisposition value is taken over from the first file part.
                            var retryFile = new StreamContent(new FileStream(fileName, FileMode.Open, FileAccess.Read));
                            retryFile.Headers.ContentDisposition = fileContent.Headers.ContentDisposition;
                            retry.Add(retryFile);
                            retry.Add(new StringContent(JsonConvert.SerializeObject(requestData)), "FileState");
                            response = await client.PutAsync(fragmentURL, retry).ConfigureAwait(false);
                        }
                    }
                }
                finally
                {
                    //Remove the progress bar processing
                    progressHandler.HttpSendProgress -= UploadProcess;
                    uploadProgress = null;
                }

                // Runs after progress reporting has stopped, so a failure status throws with the
                // event already unhooked.
                ProcessResponse(response);


            }
        }

        /// <summary>
        /// POST counterpart of Put: sends requestData as JSON, retries once after RefreshJwt on a
        /// 401 or 403, and reads the reply as R.
        /// </summary>
        internal async Task<R> Post<T, R>(T requestData, string fragmentURL) where T : class where R : class
        {
            try
            {
                Log.Enter("Post");

                await ConfirmJwt();

                Log.DebugFormat("Calling Post with - '{0}'", fragmentURL);

                var response = await client.PostAsJsonAsync(fragmentURL, requestData).ConfigureAwait(false);

                if ((response.StatusCode == System.Net.HttpStatusCode.Forbidden) || (response.StatusCode == System.Net.HttpStatusCode.Unauthorized))
                {
                    await RefreshJwt();
      
                    response = await client.PostAsJsonAsync(fragmentURL, requestData).ConfigureAwait(false);
                }

                ProcessResponse(response);

                return await response.Content.ReadAsAsync<R>().ConfigureAwait(false);
            }
            catch (HttpRequestException rex)
            {
                //Check if the server rejected our credentials - means the server is configured to prevent anonymous editing
                if (IsUnauthorized(rex))
                {
                    throw new UnauthorizedException();
                }

                throw;
            }
            finally
            {
                Log.Exit("Post");
            }
        }

        /// <summary>
        /// DELETE with no request body; the reply body is still read as T, so the endpoint has to
        /// return content the formatters can read.
        /// </summary>
        internal async Task<T> Delete<T>(string fragmentURL) where T : class
        {
            try
            {
                Log.Enter("Delete");

                await ConfirmJwt();

                Log.DebugFormat("Calling Delete with - '{0}'", fragmentURL);

                var response = await client.DeleteAsync(fragmentURL).ConfigureAwait(false);

    
                if ((response.StatusCode == System.Net.HttpStatusCode.Forbidden) || (response.StatusCode == System.Net.HttpStatusCode.Unauthorized))
                {
                    await RefreshJwt();
      
                    response = await client.DeleteAsync(fragmentURL).ConfigureAwait(false);
                }

                ProcessResponse(response);

                return await response.Content.ReadAsAsync<T>().ConfigureAwait(false);
            }
            catch (HttpRequestException rex)
            {
                //Check if the server rejected our credentials - means the server is configured to prevent anonymous editing
                if (IsUnauthorized(rex))
                {
                    throw new UnauthorizedException();
                }

                throw;
            }
            finally
            {
                Log.Exit("Delete");
            }
        }

        /// <summary>
        /// This little bit of code will attempt to tell you when an authentication issue has occured.
        /// </summary>
        /// <param name="response"></param>
        private void ProcessResponse(HttpResponseMessage response)
        {
            try
            {
                Log.Enter("ProcessResponse");

                // A 401 is raised as UnauthorizedException so callers can tell it apart; any other
                // non-success status, 403 included, throws HttpRequestException from
                // EnsureSuccessStatusCode.
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    throw new UnauthorizedException();
                }

                response.EnsureSuccessStatusCode();
            }
            finally
            {
                Log.Exit("ProcessResponse");
            }
        }

        /// <summary>
        /// Handles each HttpSendProgress event. Bytes sent are rounded to whole megabytes and
        /// compared to the next mark. With a 10 MB interval, 9.4 MB rounds to 9 and is skipped,
        /// while 9.6 MB rounds to 10, is reported and moves the mark to 20. The mark moves one
        /// interval per report, so after a jump past several marks each following event reports
        /// until it catches up.
        /// </summary>
        private void UploadProcess(object sender, HttpProgressEventArgs httpProgressEventArgs)
        {
            if (uploadProgress != null)
            {
                double sent = Math.Round((double)httpProgressEventArgs.BytesTransferred / (1024.0 * 1024.0), 0); //MB
                if (sent < _progressReportCtr)
                {//only update once per size interval
                    return;
                }

                _progressReportCtr += _progressSizeInterval;
                MimsUploadProgress mimsProgress = new MimsUploadProgress();

                mimsProgress.ProgressVisible = true;
                mimsProgress.PercentComplete = httpProgressEventArgs.ProgressPercentage;

                string sentDimension = "MB";
                string totalDimension = "MB";
                // From 1 GiB up the sent amount is shown in GB with one decimal, for example
                // 1610612736 bytes gives 1.5 GB; below that it stays in whole MB.
                if (httpProgressEventArgs.BytesTransferred >= 1024 * 1024 * 1024)
                {
                    sent = Math.Round((double)httpProgressEventArgs.BytesTransferred / (1024.0 * 1024.0 * 1024.0), 1);
                    sentDimension = "GB";
                }
                // The total is formatted the same way but on its own, so sent and total can use
                // different units.
                double total = Math.Round((double)httpProgressEventArgs.TotalBytes / (1024.0 * 1024.0), 0);//MB
                if (httpProgressEventArgs.TotalBytes >= 1024 * 1024 * 1024)
                {
                    total = Math.Round((double)httpProgressEventArgs.TotalBytes / (1024.0 * 1024.0 * 1024.0), 1);
                    totalDimension = "GB";
                }

                // Example text: "512 MB uploaded of 1.5 GB".
                mimsProgress.Status = string.Format("{0} {1} uploaded of {2} {3}", sent, sentDimension, total, totalDimension);
        

                uploadProgress.Report(mimsProgress);
            }
        }

        /// <summary>
        /// Returns true only when the exception wraps a WebException whose response is an
        /// HttpWebResponse with status 401; a 403 or any other shape returns false.
        /// </summary>
        private bool IsUnauthorized(HttpRequestException rex)
        {
            try
            {
                Log.Enter("IsUnauthorized");

                if (rex.InnerException != null)
                {
                    if (rex.InnerException is WebException)
                    {
                        var response = (rex.InnerException as WebException).Response;
                        var httpResponse = response as HttpWebResponse;
                        if (httpResponse != null)
                        {
                            var statusCode = httpResponse.StatusCode;

                            if (statusCode == System.Net.HttpStatusCode.Unauthorized)
                            {
                                return true;
                            }
                        }
                    }
                }

                return false;
            }
            finally
            {
                Log.Exit("IsUnauthorized");
            }
        }

        /// <summary>
        /// Gets a new JWT unless the current one is still valid, then sets it as the AccessToken
        /// header. An expired token is cleared first.
        /// </summary>
        private async Task RefreshJwt()
        {
            try
            {
                Log.Enter("RefreshJwt");

                //No need to do a refresh if we have a valid token
                if (!string.IsNullOrEmpty(connection.JwtToken))
                {
                    if (!IsJwtValid())
                    {
                        //Clear the token here as the library test for its value when connecting to Portal 
                        //Also clearing it out allows us to reprocess this method from within the catch 
                        //that detects a 401 exceptions from the Get method
                        Log.Debug("JWT token has expired - nulling so a new one can be got using the refresh token");
                        connection.JwtToken = null;
                    }
                    else
                    {
                        //Token is still valid so just return
                        return;
                    }
                }

                // Removed before fetching, so if fetching throws, no stale token stays in the
                // default headers.
                client.DefaultRequestHeaders.Remove("AccessToken");

                //For object we need to perform additional authentication using the portal we should do this in the connection manager.
                if (connection.MimsAuthenticationType == MimsAuthenticationType.PortalOAuth)
                {
                    //Handle the oauth process
                    OAuthTokenCredential authToken = await new OAuthorization().OAuthAuthorize(connection.PortalURL, connection.ClientAppID, connection.RedirectUri);

                    // The OAuth token and refresh token are kept on the connection and then
                    // exchanged for a JWT.
                    connection.OAuthToken = authToken.Token;
                    connection.OAuthRefreshToken = authToken.OAuthRefreshToken;


                    // connection.Url is joined straight to the path, so it needs a trailing slash;
                    // the three values fill {0}, {1} and {2} in order.
                    connection.JwtToken = await GetJwtFromOAuthToken(connection.Url + "api/users/updateAuth?access_token={0}&refresh_token={1}&username={2}", connection.OAuthToken, connection.OAuthRefreshToken, connection.UserName);

                    client.DefaultRequestHeaders.Add("AccessToken", connection.JwtToken);
                    return;
                }

                //If we have a oAuthtoken then we need to use it, otherwise use the username
                connection.JwtToken = await GetJwtFromUserName(connection.Url + "api/users/updateAuth?username={0}", connection.UserName);

                // Non-OAuth path: the JWT is obtained from the user name alone, with that request
                // authenticated by the current Windows credentials.
                client.DefaultRequestHeaders.Add("AccessToken", connection.JwtToken);
            }
            finally
            {
                Log.Exit("RefreshJwt");
            }
        }

        /// <summary>
        /// Calls the endpoint on a separate HttpClient with default Windows credentials, so the
        /// main client's AccessToken header and progress handler are not involved. A non-success
        /// status throws a plain Exception carrying the reason phrase. GetValues throws
        /// InvalidOperationException if the AccessToken response header is absent.
        /// </summary>
        private async Task<string> GetJwtFromUserName(string url, string userName)
        {
            try
            {
                Log.Enter("GetJwtFromUserName");

                url = string.Format(url, userName);

                string jwtToken;

                HttpClientHandler innerHandler = new HttpClientHandler();
                innerHandler.UseDefaultCredentials = true;
                // Disposing this client also disposes innerHandler.
                using (var client = new HttpClient(innerHandler))
                {
                    var response = await client.GetAsync(url);
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new Exception(response.ReasonPhrase);
                    }

                    jwtToken = response.Headers.GetValues("AccessToken").FirstOrDefault();
                }

                return jwtToken;
            }
            finally
            {
                Log.Exit("GetJwtFromUserName");
            }
        }

        /// <summary>
        /// Same request pattern as GetJwtFromUserName, but a missing AccessToken header is logged
        /// and yields an empty string instead of an exception. IsJwtValid treats that empty token
        /// as invalid, so the next ConfirmJwt fetches again.
        /// </summary>
        private async Task<string> GetJwtFromOAuthToken(string url, string oauthToken, string refreshToken, string userName)
        {
            try
            {
                Log.Enter("GetJwtFromOAuthToken");

                url = string.Format(url, oauthToken, refreshToken, userName);

                string jwtToken = string.Empty;

                HttpClientHandler innerHandler = new HttpClientHandler();
                innerHandler.UseDefaultCredentials = true;
                using (var client = new HttpClient(innerHandler))
                {
                    var response = await client.GetAsync(url);
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new Exception(response.ReasonPhrase);
                    }

                    if (response.Headers.Contains("AccessToken"))
                    {
                        jwtToken = response.Headers.GetValues("AccessToken").FirstOrDefault();
                    }
                    else
                    {
                        Log.Debug("No Jwt token was returned");
                    }
                }

                return jwtToken;
            }
            finally
            {
                Log.Exit("GetJwtFromOAuthToken");
            }
        }

        /// <summary>
        /// Refreshes only when IsJwtValid fails, so a valid token costs a local parse and no
        /// network call.
        /// </summary>
        private async Task ConfirmJwt()
        {
            try
            {
                Log.Enter("ConfirmJwt");

                if (!IsJwtValid())
                {
                    await RefreshJwt();
                }
            }
            finally
            {
                Log.Exit("ConfirmJwt");
            }
        }

        /// <summary>
        /// Checks only the token's time window in UTC, not its signature. The JwtSecurityToken
        /// constructor throws if the string is not a well-formed JWT, and that exception reaches
        /// the caller.
        /// </summary>
        private bool IsJwtValid()
        {
            try
            {
                Log.Enter("IsJwtValid");

                if (string.IsNullOrWhiteSpace(connection.JwtToken))
                {
                    return false;
                }

                var currentTime = DateTime.UtcNow;
                var jwt = new JwtSecurityToken(connection.JwtToken);
                // Both bounds are inclusive. A token without a not-before claim has a ValidFrom of
                // DateTime.MinValue and passes the first test; one without an expiry has a ValidTo
                // of DateTime.MinValue and fails the second.
                if (jwt.ValidFrom <= currentTime && jwt.ValidTo >= currentTime)
                {
                    Log.Debug("JWT token is valid");

                    return true;
                }

                return false;
            }
            finally
            {
                Log.Exit("IsJwtValid");
            }
        }

        #endregion
    }
}
