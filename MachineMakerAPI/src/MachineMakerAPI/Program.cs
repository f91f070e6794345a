/*
 * Command-line client that makes sure the host application is running and then sends it one import
 * request over a named pipe. Main validates the arguments, CheckHostApplication locates and if
 * needed launches the host, and SendAPIRequest connects to the pipe named in PublicConstants and
 * writes the request as one length-prefixed string through StreamString. Caught errors go to
 * PrintError instead of propagating.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Security.Principal;
using Assets.Scripts.Model.API;
using MachineMakerAPI.Common;

namespace MachineMakerAPI
{
    class Program
    {
        static void Main(string[] args)
        {
            // CheckHostApplication runs whenever any argument is given, so even a single argument
            // can launch the host.
            if (args != null && args.Length > 0 && CheckHostApplication())
            {
                if (args.Length > 1)
                {
                    if (args[0].Equals(APICommands.ImportGeometries.ToString(), StringComparison.CurrentCultureIgnoreCase) &&
                        File.Exists(args[1]))
                    {
                        // With arguments ImportGeometries and an existing model.stl, the request
                        // is ImportGeometries[_MM16_ARG_]model.stl, and the first argument keeps
                        // the casing that was typed.
                        SendAPIRequest(args[0] + PublicConstants.ArgumentsDelimiter + args[1]);
                    }
                }
            }
        }

        private static bool SendAPIRequest(string request)
        {
            bool success = true;
            try
            {
                if (request == null) throw new Exception("Request is null");

                using (NamedPipeClientStream client = new NamedPipeClientStream(".", PublicConstants.MACHINEMAKER_API_SERVER_PIPENAME,
                        PipeDirection.Out, PipeOptions.None, TokenImpersonationLevel.Impersonation))
                {
                    try
                    {
                        // Connect with no timeout keeps waiting until a server on this pipe name
                        // accepts the connection.
                        client.Connect();
                        StreamString clientStream = new StreamString(client);
                        if (clientStream != null)
                        {
                            clientStream.WriteString(request);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Connection and write failures are handled here, so they leave success
                        // true; only failures outside this block return false.
                        PrintError(ex);
                    }
                    finally
                    {
                        if (client.IsConnected) client.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                PrintError(ex);
                success = false;
            }
            return success;
        }

        private static void PrintError(Exception e)
        {
        }

        private static bool CheckHostApplication()
        {
            bool result = false;
            try
            {
                if (File.Exists(PublicConstants.HostApplication))
                {
                    if (!IsProcessOpen(PublicConstants.HostApplication))
                    {
                        Process.Start(PublicConstants.HostApplication);
                    }
                    result = true;
                }
            }
            catch (Exception ex)
            {
                PrintError(ex);
            }

            return result;
        }

        private static bool IsProcessOpen(string fileName)
        {
            try
            {
                foreach (Process pr in Process.GetProcesses())
                {
                    // The cheaper name check comes first, so MainModule, which needs access to the
                    // other process, is read only for processes named like the host; an exception
                    // from any process ends the search with false.
                    if (pr.ProcessName.Equals(Path.GetFileNameWithoutExtension(fileName)) &&
                        pr.MainModule.FileName.Equals(fileName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                PrintError(ex);
            }
            return false;
        }
    }
}
