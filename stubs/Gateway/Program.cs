// Stand-in for the MIMS gateway server, which is not part of this code: a small HTTP server on a
// loopback URL that serves what the gateway client calls, from a store of its own.
using System;
using System.Threading;

namespace DRALAVO.Mims.Gateway.StandIn
{
    public static class Program
    {
        /// <summary>
        /// Usage: MimsGateway.exe http://127.0.0.1:PORT/mims/rest/ DATA_FOLDER
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: MimsGateway.exe <url> <data folder>");
                return 2;
            }

            using (var server = new GatewayServer(args[0], args[1]))
            {
                server.Start();
                Console.WriteLine($"Stand-in gateway listening on {server.Url}, data in {args[1]}");
                Thread.Sleep(Timeout.Infinite);
            }

            return 0;
        }
    }
}
