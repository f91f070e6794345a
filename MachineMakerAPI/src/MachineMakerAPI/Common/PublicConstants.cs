/*
 * Builds the shared names the client needs: a versioned pipe name, a versioned argument delimiter,
 * and the host executable's path beside the running program.
 */
using System.Diagnostics;
using System.IO;

namespace MachineMakerAPI.Common
{
    public static class PublicConstants
    {
        private static readonly string VERSION = "16";
        public static readonly string MACHINEMAKER_API_SERVER_PIPENAME = "\\\\.\\pipe\\local\\" + "MachineMakerAPIPipeServer" + "V" + VERSION;
        public static readonly string HostApplication = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "MachineMaker.exe");
        public static readonly string ArgumentsDelimiter = "[_MM" + VERSION + "_ARG_]";
    }
}
