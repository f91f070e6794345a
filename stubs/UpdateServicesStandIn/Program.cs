// Starts the stand-in for the installer and licence SOAP services and the module file host.
using System;

namespace UpdateServicesStandIn
{
    static class Program
    {
        /// <summary>Usage: UpdateServicesStandIn.exe &lt;port&gt; &lt;root folder&gt; [restricted dealer ids...]</summary>
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: UpdateServicesStandIn.exe <port> <root folder> [restricted dealer ids...]");
                return 2;
            }
            var server = new StandInServer(args[1], int.Parse(args[0]));
            for (int i = 2; i < args.Length; i++)
                server.RestrictedDealers.Add(args[i]);
            server.Start();
            Console.WriteLine("Listening on " + server.BaseUrl + " serving " + server.Root);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            return 0;
        }
    }
}
