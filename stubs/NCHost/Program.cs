// Stand-in for the CNC machine simulator that loads the NC interpreter plug-ins (not in the repo).
// Start: NCHost.exe <plugin.dll> <program.nc> [--parent <parent plugin.dll>]
using System;
using System.IO;

namespace NCHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string plugin = null, program = null, parent = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--parent" && i + 1 < args.Length)
                    parent = args[++i];
                else if (plugin == null)
                    plugin = args[i];
                else if (program == null)
                    program = args[i];
            }
            if (plugin == null || program == null)
            {
                Console.Error.WriteLine("usage: NCHost.exe <plugin.dll> <program.nc> [--parent <parent plugin.dll>]");
                return 2;
            }
            var host = new Host(Console.Out);
            return host.Run(plugin, parent, File.ReadAllLines(program)) ? 0 : 1;
        }
    }
}
