// Stand-in for the CAM program's executable (TelbeRa.exe): it does no CAM work; it writes the arguments it was started with,
// one a line, to TelbeRa.args.txt beside itself and prints them.
using System;
using System.IO;

namespace TelbeRa
{
    static class Program
    {
        static int Main(string[] args)
        {
            File.WriteAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TelbeRa.args.txt"), args);
            Console.WriteLine("TelbeRa stand-in started with: " + string.Join(" | ", args));
            return 0;
        }
    }
}
