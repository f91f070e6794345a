/*
 * Finds a NetLock server on the local network and asks it for its port. GetNetLockServerInfo takes
 * host names from "net view" output via GetNetworkHostNames and hands each to a shared task pool
 * running GetConnectionPortToHostAsync. That method opens TCP connections to the standard ports
 * and sends a text port request. The first host that answers is recorded, and the caller's
 * cancellation source is cancelled so no more hosts are queued. The other helpers check whether a
 * string looks like a host name, resolve a name to an address, and pull the digits out of a port
 * answer.
 */
using LicenseManagerLib.Controller.Log;
using LicenseManagerLib.Model.Netlock;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace LicenseManagerGUI.Helpers
{
    public class NetlockServerHelper
    {
        /// <summary>
        /// Shared by every call of GetNetLockServerInfo and sized to the processor count.
        /// </summary>
        private static readonly TaskPool SearchServersTaskPool = new TaskPool(Environment.ProcessorCount);

        private const string Port_Command = "Get_Port";
        private const string Port_Answer = "STPort:";

        /// <summary>
        /// Milliseconds; used both as the TCP connect timeout and as the wait for net.exe to exit.
        /// </summary>
        private const int WaitTime = 1000;
        /// <summary>
        /// Probed in this order, before any extra port passed to GetConnectionPortToHostAsync.
        /// </summary>
        private static readonly List<int> StandartServerPorts = new List<int> { 10099, 10100 };

        public static async Task<NetLockServerInfo> GetNetLockServerInfo(CancellationTokenSource cancellationTokenSource)
        {
            NetLockServerInfo server = null;
            try
            {
                foreach (string cur in GetNetworkHostNames())
                {
                    // Set by a probe that found a server, or by the caller, so no further hosts
                    // are queued after a hit.
                    if (cancellationTokenSource.IsCancellationRequested)
                    {
                        break;
                    }
                    // Copied into a local so each queued lambda keeps its own host.
                    string host = cur;
                    await SearchServersTaskPool.Add(async () =>
                    {
                        int port = await GetConnectionPortToHostAsync(host);
                        if (port != 0)
                        {
                            server = new NetLockServerInfo(host, port);
                            cancellationTokenSource.Cancel();
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            // Null when no probe has recorded a server by the time the loop ends.
            return await TaskEx.FromResult<NetLockServerInfo>(server);
        }

        /// <summary>
        /// Tries 10099, then 10100, then checkPort when it is non-zero. Returns the port reported
        /// by the first one that accepts a connection within WaitTime and answers with "STPort:",
        /// or 0 if none do. A connect or parse failure on one port is logged and the next port is
        /// tried.
        /// </summary>
        public static async Task<int> GetConnectionPortToHostAsync(string compName, int checkPort = 0)
        {
            List<int> ports = new List<int>();
            ports.AddRange(StandartServerPorts);
            if (checkPort != 0)
            {
                ports.Add(checkPort);
            }
            foreach (int cur in ports)
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.ConnectAsync(compName, cur).Wait(WaitTime);
                        if (client.Connected)
                        {
                            NetworkStream stream = client.GetStream();
                            byte[] array = new byte[20];
                            byte[] bytes = Encoding.UTF8.GetBytes("Get_Port\n");
                            await stream.WriteAsync(bytes, 0, bytes.Length);
                            // Reads at most 20 bytes in a single read; bytes not filled stay zero
                            // and decode as NUL characters, which neither the prefix check nor the
                            // digit match picks up.
                            await stream.ReadAsync(array, 0, array.Length);
                            string answer = Encoding.UTF8.GetString(array);
                            if (answer.Contains(Port_Answer))
                            {
                                // For an answer such as "STPort:10101" the first digit run gives
                                // 10101. An answer with the prefix but no digits makes int.Parse
                                // throw, which is caught below.
                                return await TaskEx.FromResult<int>(int.Parse(GetPortFromAnswer(answer)));
                            }
                        }
                        client.Close();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
            return await TaskEx.FromResult<int>(0);
        }

        private static List<string> GetNetworkHostNames()
        {
            List<string> list = new List<string>();
            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = "net.exe";
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.Arguments = "view";
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardError = true;
                    process.Start();
                    StreamReader reader = new StreamReader(process.StandardOutput.BaseStream, process.StandardOutput.CurrentEncoding);
                    string item;
                    while (true)
                    {
                        item = reader.ReadLine();
                        if (item == null)
                        {
                            break;
                        }
                        bool flag = item.StartsWith("\\");
                        if (flag)
                        {
                            // A line like "\\PC01   note" loses its two leading backslashes, is
                            // cut at the first space and is uppercased, giving "PC01".
                            list.Add(item.Substring(2).Substring(0, item.Substring(2).IndexOf(" ")).ToUpper());
                        }
                    }
                    reader.Close();
                    process.WaitForExit(WaitTime);
                }
            }
            catch (Exception ex)
            {
                list.Add("127.0.0.1");
                Logger.Error(ex);
            }
            Logger.Log("[GetNetworkHostNames] Finded local hostnames", LogMessageLevel.Info);
            return list;
        }

        /// <summary>
        /// True only when the string starts with an ASCII letter, so a dotted numeric address gives
        /// false; null or empty also gives false.
        /// </summary>
        public static bool IsHostName(string hostName)
        {
            bool result = false;
            try
            {
                if (hostName != null && hostName.Length > 0)
                {
                    result = new Regex("^[a-zA-Z].*").Match(hostName).Success;
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        public static string GetHostAdressByHostName(string hostName)
        {
            try
            {
                // Returns the first address DNS resolves; if resolution fails the input is
                // returned unchanged.
                return Dns.GetHostAddresses(hostName)[0].ToString();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return hostName;
            }
        }

        private static List<string> GetNetworkHostNamesOld()
        {
            List<string> list = new List<string>();
            try
            {
                using (DirectoryEntry directoryEntry = new DirectoryEntry("WinNT:"))
                {
                    list.AddRange((from c in directoryEntry.Children.Cast<DirectoryEntry>().SelectMany((DirectoryEntry x) => x.Children.Cast<DirectoryEntry>()).Where((DirectoryEntry c) => c.SchemaClassName == "Computer")
                        select c.Name).ToList());
                }
            }
            catch (Exception ex)
            {
                list.Add("127.0.0.1");
                Logger.Error(ex);
            }
            return list;
        }

        /// <summary>
        /// Returns the first run of digits in the answer, or an empty string if it has none.
        /// </summary>
        private static string GetPortFromAnswer(string answer)
        {
            Match match = new Regex("\\d+").Match(answer);
            if (match.Success)
            {
                return match.Value;
            }
            return "";
        }
    }
}
