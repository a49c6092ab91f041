// Stand-in gateway: the HTTP server, its routes and its sign-in. Routes are matched by segment,
// case-insensitively, with {x} taking one URL-decoded segment; the first route that fits wins.
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DRALAVO.Mims.Gateway.StandIn
{
    public partial class GatewayServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<Route> routes = new List<Route>();
        private readonly SymmetricSecurityKey key;
        private readonly object sync = new object();

        public GatewayServer(string url, string dataFolder)
        {
            Url = url.EndsWith("/") ? url : url + "/";
            Store = new Store(dataFolder);
            var keyFile = Path.Combine(dataFolder, "signing.key");
            if (!File.Exists(keyFile))
            {
                var bytes = new byte[32];
                using (var random = RandomNumberGenerator.Create())
                {
                    random.GetBytes(bytes);
                }

                File.WriteAllBytes(keyFile, bytes);
            }

            key = new SymmetricSecurityKey(File.ReadAllBytes(keyFile));
            listener.Prefixes.Add(Url);
            AddAuthenticationRoutes();
            AddFileRoutes();
            AddAreaRoutes();
        }

        public string Url { get; }

        public Store Store { get; }

        public void Start()
        {
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = await listener.GetContextAsync();
                    }
                    catch (Exception)
                    {
                        return;
                    }

                    var _ = Task.Run(() => Handle(context));
                }
            });
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// A signed JWT for the user, valid from now for the given time.
        /// </summary>
        public string IssueToken(string userName, TimeSpan lifetime)
        {
            var now = DateTime.UtcNow;
            return new JwtSecurityTokenHandler().CreateEncodedJwt(null, null, new ClaimsIdentity(new[] { new Claim("unique_name", userName) }),
                now, now + lifetime, now, new SigningCredentials(key, SecurityAlgorithms.HmacSha256));
        }

        private string ValidateToken(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                return null;
            }

            try
            {
                var parameters = new TokenValidationParameters { IssuerSigningKey = key, ValidateIssuer = false, ValidateAudience = false, ClockSkew = TimeSpan.Zero };
                return new JwtSecurityTokenHandler().ValidateToken(token, parameters, out _).Identity.Name;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void On(string verb, string pattern, Func<Call, object> handler, bool anonymous = false)
        {
            routes.Add(new Route { Verb = verb, Segments = pattern.Split('/'), Handler = handler, Anonymous = anonymous });
        }

        private void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                // The body is read whatever the answer, so the connection is left ready for the next request.
                var received = new MemoryStream();
                context.Request.InputStream.CopyTo(received);
                var path = context.Request.Url.AbsolutePath.Substring(new Uri(Url).AbsolutePath.Length).Trim('/');
                var segments = path.Split('/').Select(Uri.UnescapeDataString).ToArray();
                var route = routes.FirstOrDefault(r => r.Fits(context.Request.HttpMethod, segments));
                if (route == null)
                {
                    response.StatusCode = 404;
                    return;
                }

                var call = new Call
                {
                    Request = context.Request,
                    Body = received.ToArray(),
                    Args = route.Segments.Select((s, i) => s.StartsWith("{") ? segments[i] : null).Where(a => a != null).ToArray(),
                    User = ValidateToken(context.Request.Headers["AccessToken"])
                };
                if (!route.Anonymous && call.User == null)
                {
                    response.StatusCode = 401;
                    return;
                }

                object result;
                lock (sync)
                {
                    result = route.Handler(call);
                }

                if (result is Reply reply)
                {
                    response.StatusCode = reply.Status;
                    if (reply.Token != null)
                    {
                        response.Headers["AccessToken"] = reply.Token;
                    }

                    if (reply.File != null)
                    {
                        using (var file = File.OpenRead(reply.File))
                        {
                            response.ContentType = "application/octet-stream";
                            response.ContentLength64 = file.Length;
                            file.CopyTo(response.OutputStream);
                        }
                    }

                    return;
                }

                var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
                response.ContentType = "application/json; charset=utf-8";
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                response.StatusCode = 500;
            }
            finally
            {
                response.Close();
            }
        }

        private void AddAuthenticationRoutes()
        {
            On("GET", "api/xml/authorization", call => Store.Settings["Authorization"] ?? new JObject(), anonymous: true);
            On("GET", "api/users/updateAuth", call =>
            {
                var userName = call.Request.QueryString["username"];
                if (!Store.Where("Users", "Name", userName).Any())
                {
                    return new Reply { Status = 401 };
                }

                return new Reply { Token = IssueToken(userName, TimeSpan.FromMinutes((double?)Store.Settings["TokenMinutes"] ?? 60)) };
            }, anonymous: true);
            On("GET", "api/roles/{role}", call =>
            {
                var user = Store.Where("Users", "Name", call.User).FirstOrDefault();
                var roles = Store.Where("Roles", "Name", call.Args[0]).Select(Store.Id).ToList();
                return new { Bool = user != null && Store.Where("RoleAssignments", "UserId", Store.Id(user)).Any(a => roles.Contains(a["RoleId"].ToObject<Guid>())) };
            });
        }

        private static object IdReply(Guid id) => new { Guid = id };

        private class Route
        {
            public string Verb;
            public string[] Segments;
            public Func<Call, object> Handler;
            public bool Anonymous;

            public bool Fits(string verb, string[] path)
            {
                return verb == Verb && path.Length == Segments.Length
                    && Segments.Select((s, i) => s.StartsWith("{") || s.Equals(path[i], StringComparison.OrdinalIgnoreCase)).All(x => x);
            }
        }

        public class Call
        {
            public HttpListenerRequest Request;
            public byte[] Body;
            public string[] Args;
            public string User;

            public Guid Id(int index) => Guid.Parse(Args[index]);

            public JToken Json()
            {
                using (var reader = new StreamReader(new MemoryStream(Body), Encoding.UTF8))
                {
                    return JToken.Parse(reader.ReadToEnd());
                }
            }
        }

        private class Reply
        {
            public int Status = 200;
            public string Token;
            public string File;
        }
    }
}
