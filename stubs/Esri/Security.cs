// Stand-in for the Esri ArcGIS Runtime security classes, which are not served. Credentials and
// server infos are kept in a real in-memory list; token generation and refresh always fail, as
// no portal or token service can be reached.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Esri.ArcGISRuntime.Security
{
    public enum AuthenticationType
    {
        Token,
        Network
    }

    /// <summary>
    /// Has only ArcGISToken in this stub, unlike ArcGIS Runtime, whose enum also lists the OAuth
    /// kinds.
    /// </summary>
    public enum TokenAuthenticationType
    {
        ArcGISToken
    }

    public interface IOAuthAuthorizeHandler
    {
        Task<IDictionary<string, string>> AuthorizeAsync(Uri serviceUri, Uri authorizeUri, Uri callbackUri);
    }

    public abstract class Credential
    {
        public Uri ServiceUri { get; set; }
    }

    public class TokenCredential : Credential
    {
        public string Token { get; set; }
    }

    public class OAuthTokenCredential : TokenCredential
    {
        public string OAuthRefreshToken { get; set; }

        public string UserName { get; set; }

        public Task RefreshTokenAsync()
        {
            // Always fails in this stub, unlike ArcGIS Runtime, which asks the token service for a
            // new token.
            return Task.FromException(new InvalidOperationException($"The token service of '{ServiceUri}' cannot be reached."));
        }
    }

    public class ArcGISNetworkCredential : Credential
    {
        public ICredentials Credentials { get; set; }
    }

    public class OAuthClientInfo
    {
    }

    public class GenerateTokenOptions
    {
        public TokenAuthenticationType TokenAuthenticationType { get; set; }
    }

    public class ServerInfo
    {
        public ServerInfo(Uri serverUri)
        {
            ServerUri = serverUri;
        }

        public Uri ServerUri { get; }

        public TokenAuthenticationType TokenAuthenticationType { get; set; }

        public Uri OwningSystemUri { get; set; }

        public OAuthClientInfo OAuthClientInfo { get; set; }

        public Uri TokenServiceUri { get; set; }
    }

    public class AuthenticationManager
    {
        private readonly List<Credential> credentials = new List<Credential>();

        private readonly List<ServerInfo> serverInfos = new List<ServerInfo>();

        public static AuthenticationManager Current { get; } = new AuthenticationManager();

        public IEnumerable<ServerInfo> ServerInfos => serverInfos;

        /// <summary>
        /// The credential whose service URL starts the given URL.
        /// </summary>
        public Credential FindCredential(Uri url)
        {
            return credentials.LastOrDefault(c => Covers(c, url));
        }

        public Credential FindCredential(Uri url, AuthenticationType authenticationType)
        {
            return credentials.LastOrDefault(c => Covers(c, url) && (c is ArcGISNetworkCredential) == (authenticationType == AuthenticationType.Network));
        }

        private static bool Covers(Credential credential, Uri url)
        {
            return credential.ServiceUri != null && url.AbsoluteUri.StartsWith(credential.ServiceUri.AbsoluteUri, StringComparison.OrdinalIgnoreCase);
        }

        public void RegisterServer(ServerInfo serverInfo)
        {
            serverInfos.Add(serverInfo);
        }

        public void AddCredential(Credential credential)
        {
            credentials.Add(credential);
        }

        public void RemoveCredential(Credential credential)
        {
            credentials.Remove(credential);
        }

        public Task<Credential> GenerateCredentialAsync(Uri serviceUri, string userName, string password)
        {
            return GenerateCredentialAsync(serviceUri, userName, password, new GenerateTokenOptions());
        }

        public Task<Credential> GenerateCredentialAsync(Uri serviceUri, string userName, string password, GenerateTokenOptions options)
        {
            // Always fails in this stub, unlike ArcGIS Runtime, which requests a token from the
            // service with the user name and password.
            return Task.FromException<Credential>(new InvalidOperationException($"The token service of '{serviceUri}' cannot be reached."));
        }
    }
}
