/*
 * Holds the start-up options of the core process and fills them from command-line arguments.
 * ParseArgs walks the array once: it assigns path options by prefix and sets mode flags by
 * whole-argument match, then prints usage text when the resulting combination cannot run. LogArgs
 * only writes the raw arguments to the log. A later argument with the same prefix overwrites an
 * earlier one.
 */
using PritaRex.SCPostprocessor;
using PritaRex.STDefLib;
using PritaRex.STInpCLDataCommands;
using PritaRex.STInpCLDataInterface;
using PritaRex.STInpCoreUI;
using System.Dynamic;
using PritaRex.STLoggingInterface;

namespace PritaRex.InpCore
{
    internal class InAppParams
    {
        public bool BatchMode;
        public bool CLDViewerMode;
        public bool ServiceMode;
        public string LogsDir;
        /// <summary>
        /// Defaults to a non-empty name, so the non-batch check at the end of ParseArgs only fails
        /// when -sharedfile: is given with nothing after it.
        /// </summary>
        public string SharedFileName;
        public string PostFileName;
        public string PostSettingsFile;
        public string CLDataFileName;
        public string StcxFileName;
        public string Token;

        /// <summary>
        /// Token is not set here and stays null unless a -token: argument is parsed.
        /// </summary>
        public InAppParams()
        {
            BatchMode = false;
            CLDViewerMode = false; 
            ServiceMode = false;
            LogsDir = "";
            SharedFileName = "STInpCore";
            PostFileName = "";
            PostSettingsFile = "";
            StcxFileName = "";
            CLDataFileName = "";
        }

        void PrintWelcome()
        {
            Console.WriteLine("InpCore - TelbeRa postprocessing application");
            Console.WriteLine("Input arguments:");
            Console.WriteLine("    -batchmode - run for postprocessing in console mode");
            Console.WriteLine("    -cldviewermode - run for postprocessing through CLDViewer");
            Console.WriteLine("    -servicemode - run for service commands execution");
            Console.WriteLine("    -logsdir:directory to save log files");
            Console.WriteLine("    -postfile:<Postprocessor file name>");
            Console.WriteLine("    -settingsfile:<Postprocessor's Settings.xml file name>");
            Console.WriteLine("    -cldfile:<TelbeRa project or CLData file name>");
            Console.WriteLine("    -stcxfile:<TelbeRa project .stcx file name>");
            Console.WriteLine("    -sharedfile:<Name of a shared memory mapped file to control the application>");
        }

        /// <summary>
        /// Writes each argument with its index, for example arg0=-batchmode, before any parsing, so
        /// the log shows exactly what the process received.
        /// </summary>
        public void LogArgs(string[] args)
        {
            InpLog.Info("Start arguments");
            for (int i = 0; i < args.Length; i++)
            {
                string? s_arg = args[i];
                InpLog.Info("    arg" + i.ToString() + "=" + s_arg);
            }
        }

        public void ParseArgs(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                string? s_arg = args[i];
                if (s_arg.StartsWith("-postfile:"))
                {
                    // The offset 10 is the length of -postfile:, so only the value after the
                    // prefix is kept. For example, -postfile:"D:\p.dll" becomes D:\p.dll once Trim
                    // strips the quotes from both ends.
                    string s = STDef.Copy(s_arg, 10, s_arg.Length - 10);
                    if (s.StartsWith('"'))
                        s = s.Trim('"');
                    PostFileName = s;
                }
                else if (s_arg.StartsWith("-logsdir:"))
                {
                    string s = STDef.Copy(s_arg, 9, s_arg.Length - 9);
                    if (s.StartsWith('"'))
                        s = s.Trim('"');
                    LogsDir = s;
                }
                else if (s_arg.StartsWith("-settingsfile:"))
                {
                    string s = STDef.Copy(s_arg, 14, s_arg.Length - 14);
                    if (s.StartsWith('"'))
                        s = s.Trim('"');
                    PostSettingsFile = s;
                }
                else if (s_arg.StartsWith("-cldfile:"))
                {
                    string s = STDef.Copy(s_arg, 9, s_arg.Length - 9);
                    if (s.StartsWith('"'))
                        s = s.Trim('"');
                    CLDataFileName = s;
                }
                else if (s_arg.StartsWith("-stcxfile:"))
                {
                    string s = STDef.Copy(s_arg, 10, s_arg.Length - 10);
                    if (s.StartsWith('"'))
                        s = s.Trim('"');
                    StcxFileName = s;
                }
                else if (s_arg.StartsWith("-sharedfile:"))
                {
                    string s = STDef.Copy(s_arg, 12, s_arg.Length - 12);
                    if (s.StartsWith('"'))
                        s = s.Trim('"');
                    SharedFileName = s;
                }
                else if (STDef.SameText(s_arg, "-batchmode"))
                {
                    BatchMode = true;
                }
                else if (STDef.SameText(s_arg, "-cldviewermode"))
                {
                    CLDViewerMode = true;
                }
                else if (STDef.SameText(s_arg, "-servicemode"))
                {
                    ServiceMode = true;
                }
                else if (s_arg.StartsWith("-token:"))
                {
                    // Unlike the path options, the token value is taken as is, without stripping
                    // quotes.
                    Token = STDef.Copy(s_arg, 7, s_arg.Length - 7);
                }
            }
            // Usage is printed in three cases: no mode is chosen, batch mode lacks a postprocessor
            // or CL data file, or a non-batch mode has an empty shared file name. For example,
            // -batchmode -postfile:p.dll alone prints it. The parsed values are still kept and
            // nothing is reported back to the caller.
            if ((!BatchMode && !CLDViewerMode && !ServiceMode) ||
                  (BatchMode && (String.IsNullOrEmpty(PostFileName) || String.IsNullOrEmpty(CLDataFileName))) ||
                  (!BatchMode && String.IsNullOrEmpty(SharedFileName)))
            {
                PrintWelcome();
            }
        }
    }
}
