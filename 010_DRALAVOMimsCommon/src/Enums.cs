namespace DRALAVO.Mims.Common
{
    /// <summary>
    /// The kind of portal the gateway and the ArcGIS runtime sign in to.
    /// </summary>
    public enum PortalAuthenticationMode
    {
        AGOL,
        ENTERPRISE,
        PortalTier,
        All
    }

    /// <summary>
    /// How the client signs in to the gateway.
    /// </summary>
    public enum MimsAuthenticationType
    {
        None,
        Windows,
        ConfigurationAuth,
        Oauth,
        PortalOAuth,
        NTLM,
        UsernameOnly
    }

    /// <summary>
    /// How a named user signs in to a portal or server.
    /// </summary>
    public enum UserAuthenticationMode
    {
        Default = 0,
        UserPass,
        OAuth,
        Windows,
        Net,
        PortalNamedUser,
        ServiceWide
    }
}
