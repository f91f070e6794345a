// Stand-in for the vendor's web API (not available): console start of StandInServer.
using System;
using System.IO;
using System.Threading;

namespace VendorWebApiStandIn
{
    public static class Program
    {
        /// <summary>
        /// VendorWebApiStandIn.exe PORT [DATA_FOLDER]: serves on http://127.0.0.1:PORT/ until Ctrl+C.
        /// </summary>
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: VendorWebApiStandIn.exe PORT [DATA_FOLDER]");
                return 2;
            }
            var folder = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "VendorWebApiStandIn");
            var server = new StandInServer(folder) { Log = Console.Out };
            server.Start(port);
            Console.WriteLine("VendorWebApiStandIn listening on " + server.BaseUrl + " (data: " + Path.GetFullPath(folder) + ")");

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
