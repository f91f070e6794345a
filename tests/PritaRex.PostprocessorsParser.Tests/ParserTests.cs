/*
 * Checks that the postprocessor parser turns C# source describing NC block classes into XML and
 * back into C# without losing the pieces that matter. The first test drives the program's entry
 * point with command-line arguments. The second calls PostprocessorsParser directly, using a fresh
 * instance for each direction. The third checks Arguments parsing and its Copy helper.
 */
using System.IO;
using System.Xml.Linq;
using PritaRex.PostprocessorsParser;
using Xunit;

public class ParserTests
{
    /// <summary>
    /// In this verbatim string a doubled quote stands for one quote. The source covers a doc
    /// comment, word field initializers, a this(...) and a base(...) constructor chain, an
    /// assignment to Next and AddWord calls.
    /// </summary>
    const string Regs = @"using System;
using PritaRex.NC;

namespace PritaRex.Regs
{
    /// <summary>Fanuc block</summary>
    public class NCBlockFanuc : NCBlock
    {
        public NumericNCWord X = new NumericNCWord(""X"", 1, 0.5);
        public NumericNCWord G = new NumericNCWord(""G"", 2, 0.0);

        public NCBlockFanuc(int n) : this(n, ""G"") { }

        public NCBlockFanuc() : base(""Fanuc"", 10)
        {
            Next = new NCBlock(this);
            AddWord(X);
            AddWord(G);
        }
    }
}
";

    /// <summary>
    /// Runs Main as the program would: the args array is passed as Main's single parameter, wrapped
    /// in an object array.
    /// </summary>
    static void RunMain(params string[] args) =>
        typeof(PostParserApplication).Assembly.EntryPoint.Invoke(null, new object[] { args });

    [Fact]
    public void CsToXmlAndBack()
    {
        // Each test writes into its own new temp directory, so runs do not share files.
        string dir = Directory.CreateTempSubdirectory().FullName;
        string cs = Path.Combine(dir, "Regs.cs"), xml = Path.Combine(dir, "Regs.xml"), back = Path.Combine(dir, "Back.cs");
        File.WriteAllText(cs, Regs);

        // The quotes around the -csfile path must be stripped, and mode names are given in
        // differing case.
        RunMain("-csfile:\"" + cs + "\"", "-xmlfile:" + xml, "?cstoxml");
        XDocument doc = XDocument.Load(xml);
        string text = doc.ToString();
        Assert.Contains("NCBlockFanuc", text);
        Assert.Contains("NumericNCWord", text);
        Assert.Contains("AddWord", text);
        Assert.Contains("Fanuc block", text);

        // Back.cs does not exist yet, so every checked fragment must come from the XML alone.
        RunMain("-csfile:" + back, "-xmlfile:" + xml, "?XMLtoCS");
        string code = File.ReadAllText(back);
        Assert.Contains("class NCBlockFanuc : NCBlock", code);
        Assert.Contains("namespace PritaRex.Regs", code);
        Assert.Contains("AddWord(G)", code);
        Assert.Contains("new NumericNCWord(\"X\", 1, 0.5)", code);
        Assert.Contains("Next = new NCBlock(", code);
        Assert.Contains("this(n, \"G\")", code);
        Assert.Contains("base(\"Fanuc\", 10)", code);
    }

    [Fact]
    public void PlainFieldsCommentsNullAndNestedArgumentsRoundTrip()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        string cs = Path.Combine(dir, "Regs.cs"), xml = Path.Combine(dir, "Regs.xml"), back = Path.Combine(dir, "Back.cs");
        File.WriteAllText(cs, @"namespace R
{
    public class B : NCBlock
    {
        public int N;
        /// <summary>Y word</summary>
        NumericNCWord Y = new NumericNCWord(""Y"", null);
        public B()
        {
            AddWord(new NumericNCWord(""Z"", 3, 0.5));
        }
    }
}
");
        // A new parser is made before loading the XML, so the C# written back cannot reuse state
        // from ParseCS.
        var p = new PostprocessorsParser();
        Assert.True(p.ParseCS(cs));
        p.SaveToXML(xml);
        p = new PostprocessorsParser();
        Assert.True(p.ParseXML(xml));
        p.SaveToCS(back);
        string code = File.ReadAllText(back);
        Assert.Contains("public int N", code);
        // The doc comment is expected back with no space after the slashes.
        Assert.Contains("///<summary>Y word</summary>", code);
        Assert.Contains("NumericNCWord Y = new NumericNCWord(\"Y\", null);", code);
        Assert.Contains("AddWord(new NumericNCWord(\"Z\", 3, 0.5));", code);
    }

    [Fact]
    public void ArgumentsTrimQuotesAndKeepLastMode()
    {
        var a = new Arguments();
        // The unknown mode comes last but must leave XMLtoCS in place.
        a.ParseArgs(new[] { "-csfile:\"a.cs\"", "?xmltocs", "?unknown" });
        Assert.Equal("a.cs", a.CSFile);
        Assert.Null(a.XMLFile);
        Assert.Equal(WorkingMode.XMLtoCS, a.Mode);
        // The start index is zero-based, and a count of 9 is cut to the 2 characters left; a start
        // past the end gives an empty string.
        Assert.Equal("bc", Arguments.Copy("abc", 1, 9));
        Assert.Equal("", Arguments.Copy("abc", 5, 1));
    }
}
