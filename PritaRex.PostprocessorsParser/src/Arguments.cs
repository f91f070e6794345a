/*
 * Turns command-line strings into a working mode plus C# and XML file paths. ParseArgs walks the
 * arguments in order, so a later argument overwrites an earlier one, and it uses Copy to cut off
 * each option prefix.
 */
using System;

namespace PritaRex.PostprocessorsParser
{
    public enum WorkingMode
    {
        CStoXML,
        XMLtoCS
    }

    public class Arguments
    {

        public WorkingMode Mode { get; set; }
        public string CSFile { get; set; }


        public string XMLFile { get; set; }


        /// <summary>
        /// Clamps instead of throwing: a negative start becomes 0 and count is cut to fit. Start
        /// past the end or count below 1 gives "", and null input gives null. Example: Copy("abc",
        /// 1, 5) trims count to 2 and returns "bc".
        /// </summary>
        public static string Copy(string s, int start, int count)
        {
            if (s != null)
            {
                if (start < 0)
                    start = 0;
                if (start + count > s.Length)
                    count = s.Length - start;
                if (start >= s.Length || count < 1)
                    return "";
                else
                    return s.Substring(start, count);
            }
            else
                return null;
        }

        public void ParseArgs(string[] args)
        {
            foreach (string arg in args)
            {
                // "-csfile:" is 8 characters, so copying from index 8 leaves only the path. Quotes
                // are trimmed from both ends, but only when the value starts with one.
                if (arg.StartsWith("-csfile:"))
                {
                    string s = Copy(arg, 8, arg.Length - 8);

                    if (s.StartsWith('"'))
                    {
                        s = s.Trim('"');
                    }

                    CSFile = s;
                }
                else if (arg.StartsWith("-xmlfile:"))
                {
                    string s = Copy(arg, 9, arg.Length - 9);
                    if (s.StartsWith('"'))
                    {
                        s = s.Trim('"');
                    }
                    XMLFile = s;
                }
                else
                {
                    // Any other argument loses its first character and is compared
                    // case-insensitively. Unmatched text is ignored, leaving Mode at its default
                    // CStoXML.
                    string s = Copy(arg, 1, arg.Length - 1);
                    if (s.ToLower() == "cstoxml")
                    {
                        Mode = WorkingMode.CStoXML;
                    } else if (s.ToLower() == "xmltocs")
                    {
                        Mode = WorkingMode.XMLtoCS;
                    }
                }
            }
        }



    }
}
