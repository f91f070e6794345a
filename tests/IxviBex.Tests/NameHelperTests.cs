/*
 * Pins NameParser's name rules and UniformGridWorker's column choice with small data tables, each
 * row giving an input and the exact expected result. The rows double as worked examples of the
 * rules the project download relies on, including how null input is treated.
 */
using System.IO;
using OnshapeWPF.Common;
using Xunit;

namespace IxviBex.Tests
{
    /// <summary>
    /// The name rules the project download (MainWindow.openElement) rests on, and the tile grid.
    /// </summary>
    public class NameHelperTests
    {
        [Theory]
        [InlineData("Part.STC copy", true, "part copy.stc")]
        [InlineData("a.stc", false, "a.stc")]
        public void CheckDocumentNameIfCopied(string name, bool copied, string after)
        {
            Assert.Equal(copied, NameParser.checkDocumentNameIfCopied(ref name));
            Assert.Equal(after, name);
        }

        [Theory]
        [InlineData("X.stc", "x")]
        [InlineData("X.STC", "x.stc")]
        [InlineData(null, "")]
        public void GetOnlyProjectName(string name, string expected)
        {
            Assert.Equal(expected, NameParser.getOnlyProjectName(name));
        }

        [Theory]
        [InlineData("[stc] proj", "proj")]
        [InlineData("plain text", "plain text")]
        [InlineData(null, "")]
        public void GetNameFromDescription(string description, string expected)
        {
            Assert.Equal(expected, NameParser.getNameFromDescription(description));
        }

        [Theory]
        [InlineData("a.stc", false)]
        [InlineData("a.STC", true)]
        [InlineData(null, false)]
        public void ProjectIsRenamed(string name, bool expected)
        {
            Assert.Equal(expected, NameParser.projectIsRenamed(name));
        }

        [Fact]
        public void CheckFileNameToInvalidChars_ReplacesEachInvalidChar()
        {
            // The invalid-character list differs by platform; when its first entry is '\0' the
            // test uses '/' instead, so the input holds a character the file system rejects.
            char bad = Path.GetInvalidFileNameChars()[0] == '\0' ? '/' : Path.GetInvalidFileNameChars()[0];
            Assert.Equal("a_b_c.x_t", NameParser.checkFileNameToInvalidChars("a" + bad + "b" + bad + "c.x_t"));
        }

        [Theory]
        [InlineData(800, true, 5)]
        [InlineData(700, false, 4)]
        [InlineData(500, true, 3)]
        public void GridColumnsFollowTheWindowWidth(double width, bool changed, int columns)
        {
            var grid = new UniformGridWorker();
            Assert.Equal(changed, grid.uniformGridChanged(width));
            Assert.Equal(columns, grid.Columns);
        }
    }
}
