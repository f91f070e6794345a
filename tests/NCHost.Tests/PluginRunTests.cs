/*
 * Runs NC interpreter plugins through Host: each test passes a plugin assembly, an optional parent
 * assembly and lines of program text, and gets back the text log of the calls the plugin made plus
 * the success flag. The assertions compare exact log lines, so a change in number formatting or
 * call wording breaks them. ZMoves picks out the "CLD.AddMotion(2, " lines so that drilling moves
 * can be compared as a list of numbers.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace NCHost.Tests
{
    public class PluginRunTests
    {
        /// <summary>Collects the host's output; a run that never ends fails instead of filling memory.</summary>
        class LimitedWriter : StringWriter
        {
            /// <summary>
            /// Only WriteLine(string) calls are counted; once the count reaches 2001 the writer
            /// throws, which fails the run.
            /// </summary>
            int Lines;
            public override void WriteLine(string value)
            {
                if (++Lines > 2000) throw new InvalidOperationException("output does not end");
                base.WriteLine(value);
            }
        }

        static string Run(Type plugin, Type parent, out bool ok, params string[] lines)
        {
            var w = new LimitedWriter();
            // A null parent means the plugin runs without a parent assembly.
            ok = new Host(w).Run(plugin.Assembly.Location, parent == null ? null : parent.Assembly.Location, lines);
            return w.ToString();
        }

        static string[] ZMoves(string log)
        {
            // Trim also removes a trailing "\r", so the prefix test works on either line ending.
            return log.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("CLD.AddMotion(2, ")).ToArray();
        }

        [Fact]
        public void DrillingCycleLineBecomesCycleAndMoves()
        {
            bool ok;
            var log = Run(typeof(sample_dc.Interpreter), null, out ok, "CYCLE 1(200,80)");
            Assert.True(ok, log);
            // "15 chars taken" is the whole length of "CYCLE 1(200,80)".
            Assert.Contains("CLD.CreateDrillingCycleFormer(dctSimple)\nDC.ClearPlaneLevel = 200\nDC.FinalLevel = 80\nBEA.Add(exObj, 0) -> 0\nTransLine -> 15 chars taken", log.Replace("\r", ""));
            Assert.Contains("CLD.OpenMultiMotion(gtmTooltip)", log);
            // Skip(3) leaves out the first three matching moves. Substring(17) removes the
            // 17-character prefix "CLD.AddMotion(2, ", leaving the value, for example "150" from
            // "CLD.AddMotion(2, 150)".
            Assert.Equal(new[] { "150", "200", "150", "80", "100", "150", "100", "80", "130", "200" },
                ZMoves(log).Skip(3).Select(l => l.Substring(17).TrimEnd(')')).ToArray());
        }

        [Fact]
        public void DrillingToNegativeFinalLevelEnds()
        {
            bool ok;
            var log = Run(typeof(sample_dc.Interpreter), null, out ok, "CYCLE 2(0,-120)");
            Assert.True(ok, log);
            // Every value is 200 lower than in the cycle 1 case, matching the clear plane going
            // from 200 to 0 and the final level from 80 to −120, for example 130 becomes −70.
            Assert.Equal(new[] { "-50", "0", "-50", "-120", "-100", "-50", "-100", "-120", "-70", "0" },
                ZMoves(log).Skip(3).Select(l => l.Substring(17).TrimEnd(')')).ToArray());
        }

        [Fact]
        public void UnknownCycleNumberIsReportedNotThrown()
        {
            bool ok;
            var log = Run(typeof(sample_dc.Interpreter), null, out ok, "CYCLE 3(10,20)", "CYCLE 1(200,80)");
            // The unknown cycle sets the flag to false but does not stop the run: the next line
            // still creates a drilling cycle former.
            Assert.False(ok);
            Assert.Contains("error: unknown word CYCLE", log);
            Assert.DoesNotContain("Exception", log);
            Assert.Contains("CLD.CreateDrillingCycleFormer(dctSimple)", log);
        }

        [Fact]
        public void MotionWordsReachTheFormers()
        {
            bool ok;
            var log = Run(typeof(sample.Interpreter), null, out ok,
                "N10 G17 G90 G0 X0. Y0. Z10. A90.", "N20 G1 Z-1. F200.", "N30 G3 X10. Y10. I0. J10.",
                "N40 G2 X20. Y0. R10.", "N50 G18 G2 X30. Z-11. I5. K-5.", "N60 G91 G1 Y10.", "N70 G90 G53 Z100.");
            Assert.True(ok, log);
            // The list covers absolute moves after G90 and the incremental Y10 after G91, which
            // appears as SetAxisValue(inc, 1, 10).
            foreach (var call in new[] { "CLD.OutStandardFeed(ffRapid)", "LMF.SetAxisValue(abs, 3, 90)", "CLD.OutFeed(ffWorking, 200, mpm=True)",
                "LMF.MakeWorkpath() gtmTooltip [X=0 Y=0 Z=-1 A=90 B=0 C=0]", "CMF.SetMode(cmCCW)", "CMF.SetCenterPoint(inc, axY, 10)",
                "CMF.MakeWorkpath(ptXY) cmCCW end(10,10,-1) centre(0,10,-1)", "CMF.SetRadius(10)", "CLD.SetCurrentPlane(ptZX)",
                "CMF.MakeWorkpath(ptZX) cmCW end(30,0,-11) centre(25,0,-6)", "LMF.SetAxisValue(inc, 1, 10)",
                "LMF.SetGotoMode(gtmPhysic)", "LMF.MakeWorkpath() gtmPhysic [X=30 Y=10 Z=100 A=90 B=0 C=0]" })
                Assert.Contains(call, log);
        }

        [Fact]
        public void GeomComputesArcsByCentreAndByRadius()
        {
            bool ok;
            var log = Run(typeof(sample_geom.Interpreter), null, out ok,
                "N10 G0 X50. Y0. Z-1.", "N20 G1 F100.", "N30 G3 X60. Y10. I0. J10.", "N40 G2 X70. Y0. R10.", "N50 G1 X80.");
            Assert.True(ok, log);
            Assert.Contains("CLD.CutTo3d(50,0,-1)", log);
            Assert.Contains("CLD.ArcTo2d(end(60,10,-1), centre(50,10,-1), ptXY, R=10, full=True)", log);
            // Using R with G2 from (60,10) to (70,0) gives the centre (60,0). The radius is logged
            // as −10 here, while the G3 arc is logged as +10.
            Assert.Contains("CLD.ArcTo2d(end(70,0,-1), centre(60,0,-1), ptXY, R=-10, full=False)", log);
            Assert.Contains("CLD.CutTo3d(80,0,-1)", log);
        }

        [Theory]
        [InlineData(typeof(sample_geom.Interpreter))]
        [InlineData(typeof(sample_geom_5x.Interpreter))]
        public void ArcInZXPlaneIsSentAsZX(Type plugin)
        {
            bool ok;
            var log = Run(plugin, null, out ok, "N10 G0 X70. Y0. Z-1.", "N20 G18 G2 X80. Z-11. I5. K-5.");
            Assert.True(ok, log);
            // The centre is (70+5, 0, −1−5) = (75,0,−6), and the radius is −√(5²+5²) ≈ −7.0711,
            // negative for G2. Both plugins must give the same line.
            Assert.Contains("CLD.ArcTo2d(end(80,0,-11), centre(75,0,-6), ptZX, R=-7.0711, full=True)", log);
        }

        [Theory]
        [InlineData(typeof(sample_geom.Interpreter))]
        [InlineData(typeof(sample_geom_5x.Interpreter))]
        public void MoveToTheCurrentPointIsSkipped(Type plugin)
        {
            bool ok;
            var log = Run(plugin, null, out ok, "N10 G0 X0. Y0. Z0.", "N20 G1 X20. F100.", "N30 G1 X20.", "N40 G2 X20. Y0. I10. J0.");
            Assert.True(ok, log);
            // N30 repeats X20 from the current point, so only one CutTo3d to (20,0,0) is logged.
            Assert.Single(log.Split('\n'), l => l.Trim() == "CLD.CutTo3d(20,0,0)");
            // A circle by I, J, K that ends where it starts is full, not skipped.
            Assert.Contains("CLD.ArcTo2d(end(20,0,0), centre(30,0,0), ptXY, R=-10, full=True)", log);
        }

        [Fact]
        public void MultiAxisModeGivesFiveAxisMoves()
        {
            bool ok;
            var log = Run(typeof(sample_geom_5x.Interpreter), null, out ok,
                "N10 G0 X0. Y0. Z10.", "N20 TRAORI", "N30 G1 X10. A3=0.6 B3=0. C3=0.8", "N35 A3=0. C3=1.", "N40 TRAFOOF", "N50 X20.");
            Assert.True(ok, log);
            // N35 keeps the same point but changes the A3, B3 and C3 values, so a second five-axis
            // move is logged with the new vector. After TRAFOOF, X20 goes back to CutTo3d.
            Assert.Contains("CLD.CutTo5d(10,0,10) N(0.6,0,0.8)", log);
            Assert.Contains("CLD.CutTo5d(10,0,10) N(0,0,1)", log);
            Assert.Contains("CLD.CutTo3d(20,0,10)", log);
        }

        [Fact]
        public void InheritanceHandlesMachineWordsAndPassesTheRestToItsParent()
        {
            bool ok;
            // The inheriting plugin handles T, S, M and G4. G0 X5 is passed to the parent, which
            // logs it as SetAxisValue(abs, 0, 5).
            var log = Run(typeof(sample_inheritance.Interpreter), typeof(sample.Interpreter), out ok,
                "N10 T5 S1000 M3", "N20 M8 G0 X5.", "N30 G4 X2.5", "N40 M0", "N50 M1", "N60 M9 M5", "N70 M30", "N80 G0 X0.");
            Assert.True(ok, log);
            foreach (var call in new[] { "CLD.LoadTool(5)", "CLD.AddSpindleSpeedOnRPM(1000, 1, False)", "CLD.AddSpindleSpeedOnRPM(1000, 1, True)",
                "CLD.AddCoolant(True, 0)", "LMF.SetAxisValue(abs, 0, 5)", "DefineRegister(X) -> X DWELL", "CLD.AddDelay(2.5)", "CLD.AddStop()",
                "CLD.AddOpStop()", "CLD.AddCoolant(False, 0)", "CLD.AddSpindleOff()", "EndOfProgram -> True" })
                Assert.Contains(call, log);
            // After M30 reports the end of the program, the N80 line does not appear in the log.
            Assert.DoesNotContain("N80", log);
        }
    }
}
