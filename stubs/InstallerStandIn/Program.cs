// Stand-in for the product's module installers and uninstallers, which can't be had: it appends
// its own path and command line to installer-standin.log in the temp folder and exits with 0.
using System;
using System.IO;

namespace InstallerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            string self = System.Reflection.Assembly.GetEntryAssembly().Location;
            File.AppendAllText(Path.Combine(Path.GetTempPath(), "installer-standin.log"),
                Path.GetFileName(self) + " " + string.Join(" ", args) + Environment.NewLine);
            return 0;
        }
    }
}
