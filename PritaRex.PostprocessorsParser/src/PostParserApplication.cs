/*
 * Parses the arguments and runs one conversion with a fresh PostprocessorsParser: C# to XML, or
 * XML to C#. The output is saved only when parsing the input returns true.
 */
namespace PritaRex.PostprocessorsParser
{
    public class PostParserApplication
    {
        public void Run(string[] args)
        {
            Arguments a = new Arguments();

            a.ParseArgs(args);

            if (a.Mode == WorkingMode.CStoXML)
            {
                PostprocessorsParser p = new PostprocessorsParser();
                if (p.ParseCS(a.CSFile))
                {
                    p.SaveToXML(a.XMLFile);
                }
            }

            if (a.Mode == WorkingMode.XMLtoCS)
            {
                PostprocessorsParser p = new PostprocessorsParser();
                if (p.ParseXML(a.XMLFile))
                {
                    p.SaveToCS(a.CSFile);
                }
            }
        }
    }
}
