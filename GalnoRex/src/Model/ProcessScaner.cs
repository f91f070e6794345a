/*
 * Lists running processes as JSON and checks whether a process ID is alive. GetProcessListJson
 * wraps each process in SimpleProcess, skipping svchost and any process whose module details
 * cannot be read. It sorts the result by name and serializes it. A failure outside the per-process
 * loop is logged and yields an empty string.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using Newtonsoft.Json;
using GalnoRex.Model.Logger;

namespace GalnoRex.Model
{
    public class ProcessScaner
    {
        public static string GetProcessListJson()
        {
            string retString = "";
            try
            {
                List<SimpleProcess> processes = new List<SimpleProcess>();
                var rawProcessList = Process.GetProcesses();
                foreach (Process process in rawProcessList)
                {
                    try
                    {
                        // ProcessName has no ".exe" suffix, and this comparison is case-sensitive.
                        if (process.ProcessName.Equals("svchost"))
                        {
                            continue;
                        }
                        // Reading MainModule throws for processes whose modules cannot be opened.
                        // The catch below drops such entries instead of failing the whole list.
                        SimpleProcess sp = new SimpleProcess(process);
                        processes.Add(sp);
                    }
                    catch (Exception)
                    { }

                }
                // Sort uses SimpleProcess.CompareTo, which orders by Name with culture-sensitive
                // string comparison.
                processes.Sort();
                retString = JsonConvert.SerializeObject(processes);
            }
            catch (Exception e)
            {
                FileLogger.writeLog(PublicConstants.logFn, e.Message);
            }
            return retString;
        }

        /// <summary>
        /// Checks a fresh process snapshot for the Id. An Id reused by a newer process also
        /// matches.
        /// </summary>
        public static bool isProcessWorking(int wantedID)
        {
            Process[] processlist = Process.GetProcesses();
            foreach(var proc in processlist)
            {
                if(proc.Id == wantedID)
                { return true; }
            }
            return false;
        }
    }
    public class SimpleProcess : IComparable
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }

        public int CompareTo(object o)
        {
            // Objects of any other type compare as equal.
            if (o is SimpleProcess) return Name.CompareTo(((SimpleProcess)o).Name);
            else return 0;
        }

        public SimpleProcess(Process process)
        {
            Name = process.ProcessName;
            Location = process.MainModule.FileName;
            // FileDescription can be null when the file has no version resource, and it then
            // serializes as JSON null.
            Description = process.MainModule.FileVersionInfo.FileDescription;
        }
    }

}
