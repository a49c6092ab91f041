using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Security;
using DRALAVO.Mims.Common.Configuration;

namespace DRALAVO.Mims.Common.License
{
    /// <summary>
    /// OAuth2 sign-in of a named user on a portal, with the tokens cached in the named-user
    /// credentials. The authorization code comes from <see cref="OAuthAuthorizeHandler"/>.
    /// </summary>
    public class OAuthorization
    {
        private OAuthTokenCredential credential;

        public IOAuthAuthorizeHandler OAuthAuthorizeHandler { get; set; } = new UnpromptedOAuthorizationHandler();

        public async Task<OAuthTokenCredential> OAuthAuthorize(string portalUrl, string clientAppId, string redirectUri)
        {
            var portalUri = new Uri(portalUrl);
            var authorizeUri = new Uri($"{portalUrl.TrimEnd('/')}/oauth2/authorize?client_id={Uri.EscapeDataString(clientAppId ?? string.Empty)}&response_type=code&redirect_uri={Uri.EscapeDataString(redirectUri ?? string.Empty)}");
            var response = await OAuthAuthorizeHandler.AuthorizeAsync(portalUri, authorizeUri, new Uri(redirectUri));
            this.credential = new OAuthTokenCredential
            {
                ServiceUri = portalUri,
                Token = response["access_token"],
                OAuthRefreshToken = response.TryGetValue("refresh_token", out var refreshToken) ? refreshToken : null,
                UserName = response.TryGetValue("username", out var userName) ? userName : null
            };
            return this.credential;
        }

        /// <summary>
        /// The tokens cached in the named-user credentials, or null when none are saved.
        /// </summary>
        public OAuthTokenCredential LoadOAuthTokens()
        {
            var saved = NamedUserCredentials.Deserialize();
            this.credential = saved == null ? null : new OAuthTokenCredential
            {
                ServiceUri = new Uri(saved.PortalURI),
                Token = saved.OauthToken,
                OAuthRefreshToken = saved.OauthRefreshToken
            };
            return this.credential;
        }

        public Task WriteOAuthTokens(string portalUri)
        {
            var saved = NamedUserCredentials.Deserialize() ?? new NamedUserCredentials { UserAuthenticationMode = UserAuthenticationMode.OAuth };
            saved.PortalURI = portalUri;
            saved.OauthToken = this.credential?.Token;
            saved.OauthRefreshToken = this.credential?.OAuthRefreshToken;
            saved.Serialize();
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Completes an OAuth authorization without showing a sign-in page: that needs the portal's
    /// sign-in service to answer for the user, which cannot be reached from here, so it fails.
    /// </summary>
    public class UnpromptedOAuthorizationHandler : IOAuthAuthorizeHandler
    {
        public Task<IDictionary<string, string>> AuthorizeAsync(Uri serviceUri, Uri authorizeUri, Uri callbackUri)
        {
            return Task.FromException<IDictionary<string, string>>(new InvalidOperationException($"The sign-in service of '{serviceUri}' cannot complete an authorization without the user."));
        }
    }
}
