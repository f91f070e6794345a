/*
 * Runs the application with the raw arguments and writes any exception that escapes to the console
 * instead of leaving it unhandled.
 */
using System;

namespace PritaRex.PostprocessorsParser
{
    class Program
    {
        static void Main(string[] args)
        {
            PostParserApplication a = new PostParserApplication();

            try
            {
                a.Run(args);
                a = null;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
    }
}
