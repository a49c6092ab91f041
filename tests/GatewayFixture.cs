/*
 * Starts a GatewayServer on a free loopback port over a fresh TestFolder and hands out connections
 * and initialized clients for user "admin". xUnit creates one fixture per test class, so all tests
 * in a class share the server and its data. Dispose shuts the server down before the folder is
 * removed, so the server is finished with its files before they are deleted.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Net.Sockets;
using System.Security.Claims;
using DRALAVO.Mims.Client.RestAPI;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Gateway.StandIn;

namespace DRALAVO.Tests
{
    /// <summary>
    /// The stand-in gateway on a free loopback port, with a fresh data folder seeded from the
    /// seed beside it.
    /// </summary>
    public sealed class GatewayFixture : IDisposable
    {
        private readonly TestFolder folder = new TestFolder();

        public GatewayFixture()
        {
            // Binding to port 0 lets the operating system choose a free port; the listener is
            // stopped at once so the server can take that port.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/mims/rest/";
            port.Stop();
            Server = new GatewayServer(url, folder.Path);
            Server.Start();
        }

        public GatewayServer Server { get; }

        public MimsGatewayConnection Connection(string jwtToken = null) => new MimsGatewayConnection
        {
            Url = Server.Url,
            UserName = "admin",
            MimsAuthenticationType = MimsAuthenticationType.UsernameOnly,
            PortalAuthenticationMode = PortalAuthenticationMode.ENTERPRISE,
            TimeoutInMinutes = 1,
            JwtToken = jwtToken
        };

        public MimsGatewayClient Client(string jwtToken = null)
        {
            var client = new MimsGatewayClient(Connection(jwtToken));
            // Waiting on InitializeAsync returns a client whose sign-in has already completed,
            // with or without the given token.
            client.InitializeAsync().Wait();
            return client;
        }

        /// <summary>An unsigned token for the user, valid in the given window.</summary>
        public static string UnsignedToken(DateTime from, DateTime to)
        {
            // The token holds only the unique_name claim "admin" and the time window. GatewayTests
            // uses an expired one to force renewal and a current one to expect refusal.
            return new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(claims: new[] { new Claim("unique_name", "admin") }, notBefore: from, expires: to));
        }

        public void Dispose()
        {
            Server.Dispose();
            folder.Dispose();
        }
    }
}
