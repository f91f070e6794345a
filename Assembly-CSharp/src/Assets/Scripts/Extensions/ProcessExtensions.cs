/*
 * Finds a process's parent through Windows performance counters: the process id is mapped to its
 * counter instance name, and that instance's Creating Process ID counter gives the parent id.
 */
using System.Diagnostics;
using UnityEngine;

namespace Assets.Scripts.Extensions
{
    public static class ProcessExtensions
    {
        /// <summary>
        /// Instance names are tried as name, name#1, name#2 and so on until one's ID Process
        /// counter equals pid. If none matches, the last name tried is returned; a pid of zero or
        /// less gives an empty string.
        /// </summary>
        private static string FindIndexedProcessName(int pid)
        {
            if (pid <= 0) return "";

            var processName = Process.GetProcessById(pid).ProcessName;
            var processesByName = Process.GetProcessesByName(processName);
            string processIndexdName = null;

            for (int index = 0; index < processesByName.Length; index++)
            {
                processIndexdName = index == 0 ? processName : processName + "#" + index;
                var processId = new PerformanceCounter("Process", "ID Process", processIndexdName);
                if ((int)processId.NextValue() == pid)
                {
                    return processIndexdName;
                }
            }

            return processIndexdName;
        }

        private static Process FindPidFromIndexedProcessName(string indexedProcessName)
        {
            if (indexedProcessName == null || indexedProcessName.Length == 0) return null;

            var parentId = new PerformanceCounter("Process", "Creating Process ID", indexedProcessName);
            if (parentId.RawValue <= 0) return null;

            return Process.GetProcessById((int)parentId.NextValue());
        }

        public static Process Parent(this Process process)
        {
            return FindPidFromIndexedProcessName(FindIndexedProcessName(process.Id));

        }
    }
}
