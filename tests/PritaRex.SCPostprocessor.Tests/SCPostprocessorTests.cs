/*
 * Unit tests for the postprocessor library: settings XML parsing, CLD arrays and command codes,
 * conversions of input point types, multi-axis and brake enumerators, common helpers and
 * transliteration. Log.Receiver, CommonFuncs.InputBoxFactory and the Trace listeners are
 * process-wide, so tests that set them reset them afterwards, and the assembly attribute turns off
 * parallel runs. Interface arguments come from Fake, which answers each call through a handler
 * given the method name and arguments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using PritaRex.SCPostprocessor;
using PritaRex.VecMatrLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PritaRex.SCPostprocessor.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// The tolerance uses a comma as its decimal separator, and there is one group with three
        /// typed parameters. Parameters are looked up as "GroupID.ParameterID", for example
        /// "Out.Feed". A String parameter with several Value children takes the one marked
        /// Default='True', so "Out.Mode" reads as B.
        /// </summary>
        const string Xml = @"<Settings>
  <Description><CNCSystem>Fanuc 0i</CNCSystem><MachineName>Mill</MachineName></Description>
  <Common><BreakArcs>Quaters</BreakArcs><ArcTolerance>0,005</ArcTolerance><DecimalSeparator>,</DecimalSeparator></Common>
  <UserDefinedParameters>
    <Group ID='Out'>
      <Parameter ID='Feed' Type='Double'>12.5</Parameter>
      <Parameter ID='On' Type='Boolean'>True</Parameter>
      <Parameter ID='Mode' Type='String'><Value>A</Value><Value Default='True'>B</Value></Parameter>
    </Group>
  </UserDefinedParameters>
</Settings>";

        [Fact]
        public void ParseReadsDescriptionCommonAndParameters()
        {
            var s = new PostprocessorSettings();
            Assert.True(s.Parse(Xml));
            Assert.Equal("Fanuc 0i", s.CNCSystem);
            // The XML value Quaters maps to ArcBreakMode.ByQuarter, and the comma-written
            // tolerance 0,005 reads as 0.005.
            Assert.Equal(ArcBreakMode.ByQuarter, s.Arcs.BreakMode);
            Assert.Equal(0.005, s.Arcs.Tolerance);
            Assert.Equal(",", s.DecimalSeperator);
            Assert.Equal(12.5, s.Params.Flt["Out.Feed"]);
            // One stored Double parameter can be read through each typed view: Flt gives 12.5, Int
            // gives 12, and Ptr exposes its kind as nptFloat.
            Assert.Equal(12, s.Params.Int["Out.Feed"]);
            Assert.True(s.Params.Bol["Out.On"]);
            Assert.Equal("B", s.Params.Str["Out.Mode"]);
            Assert.Equal(NamedParamType.nptFloat, s.Params.Ptr["Out.Feed"].SimpleType);
        }

        [Fact]
        public void MissingNameGivesDefaultsAndBadXmlIsLogged()
        {
            var log = new LogRecorder();
            // Log.Receiver is static: the test sets it to record messages and clears it again at
            // the end.
            Log.Receiver = log;
            var s = new PostprocessorSettings();
            Assert.True(s.Parse(Xml));
            Assert.Equal("", s.Params.Str["Out.Nothing"]);
            Assert.Equal(0, s.Params.Int["Nothing.Feed"]);
            Assert.False(s.Params.Bol["Out.Nothing"]);
            Assert.False(s.Parse("<Settings><Common>"));
            Assert.False(s.AssignUserDefinedParameters("not xml"));
            // Exactly two messages, one for each failed parse; the three lookups of missing names
            // logged nothing.
            Assert.Equal(2, log.Messages.Count);
            Assert.StartsWith("Error: Postprocessor settings XML parse error.", log.Messages[0]);
            Assert.Equal(12.5, s.Params.Flt["Out.Feed"]);
            Log.Receiver = null;
        }

        [Fact]
        public void AssignUserDefinedParametersReplacesOnlyParameters()
        {
            var s = new PostprocessorSettings();
            s.Parse(Xml);
            // Only the UserDefinedParameters section is replaced. CNCSystem from the first Parse
            // is kept, and Feed, now declared as Integer, reads as 7.
            Assert.True(s.AssignUserDefinedParameters(
                "<Settings><UserDefinedParameters><Group ID='Out'><Parameter ID='Feed' Type='Integer'>7</Parameter></Group></UserDefinedParameters></Settings>"));
            Assert.Equal(7, s.Params.Int["Out.Feed"]);
            Assert.Equal("Fanuc 0i", s.CNCSystem);
        }
    }

    public class CLDArrayTests
    {
        /// <summary>
        /// The CLDArray is filled directly. Slot 0 of Values is left empty so that items run from
        /// 1, and the names list also starts with an unused entry. Names is assigned only when the
        /// base class runs fInitNamesProc.
        /// </summary>
        class FilledArray : CLDArray
        {
            public FilledArray(double[] values, string[] names)
            {
                Values = new InpNumber[values.Length + 1];
                for (int i = 0; i < values.Length; i++) Values[i + 1] = values[i];
                fInitNamesProc = () => { Names = names; };
            }
        }

        [Fact]
        public void ReadsByIndexAndNameAndLogsBadOnes()
        {
            var log = new LogRecorder();
            Log.Receiver = log;
            // Names X and Y sit at 1 and 2, matching values 10 and 20. Lookup by name ignores
            // case, because "x" finds 10.
            var cld = new FilledArray(new[] { 10.0, 20.0 }, new[] { "", "X", "Y" });
            Assert.Equal(2, cld.Count);
            Assert.Equal(20.0, (double)cld[2]);
            Assert.Equal(10.0, (double)cld["x"]);
            // Index 0 and the unknown name Z each give 0 and log an error. The empty CLDArray also
            // gives 0 for index 1 and logs the third message.
            Assert.Equal(0.0, (double)cld[0]);
            Assert.Equal(0.0, (double)cld["Z"]);
            Assert.Equal(0.0, (double)new CLDArray()[1]);
            Assert.Equal(3, log.Messages.Count);
            Assert.Contains("'0' out of bounds [1..2]", log.Messages[0]);
            Assert.Contains("'Z' not found", log.Messages[1]);
            Log.Receiver = null;
        }
    }

    public class InputTypesTests
    {
        [Fact]
        public void ConvertsToVecMatrTypes()
        {
            // Implicit conversions run both ways between the Inp types and the VecMatrLib types.
            // TInp3DPoint's indexer starts at 1, so ip[2] is Y = 5, and it answers 0 outside 1..3.
            T3DPoint p = new TInp3DPoint(1, 2, 3);
            Assert.Equal(3, p.Z);
            TInp3DPoint ip = new T3DPoint(4, 5, 6);
            Assert.Equal(5, ip[2]);
            Assert.Equal(0, ip[4]);
            TLocation lc = new TInpLocation(1, 2, 3, 0.1, 0.2, 0.3, 0.4);
            Assert.Equal(0.4, lc.N.D);
            T5DPoint p5 = new TInp5DPoint(1, 2, 3, 0, 0, 1);
            Assert.Equal(1, p5.N.Z);
            TQuaternion q = new TInpQuaternion(0, 0, 0, 1);
            Assert.Equal(1, q.W);
            Assert.Equal(2, (int)new InpNumber(2.5));
            // InpArray grows on write: setting index 4 makes Count 5.
            var arr = new InpArray<int>();
            arr[4] = 9;
            Assert.Equal(5, arr.Count);
        }

        [Theory]
        [InlineData(0x21, TInpRotationConvention.XZY, false, true)]
        [InlineData(0x80 | 0x40 | 17, TInpRotationConvention.QuaternionXYZW, false, true)]
        [InlineData(0x80 | 0x20 | 18, TInpRotationConvention.XYZ, true, false)]
        public void DecodesComplexRotationConvention(int code, TInpRotationConvention conv, bool degrees, bool movable)
        {
            // Each packed byte must decode to the listed convention, angle unit and axis mobility.
            var c = new TInpComplexRotationConvention((byte)code);
            Assert.Equal(conv, c.Convention);
            Assert.Equal(degrees, c.AnglesInDegrees);
            Assert.Equal(movable, c.MovableAxes);
        }
    }

    public class CLDConstTests
    {
        [Fact]
        public void ConvertsCodesAndClassifiesCommands()
        {
            // Command types map to numeric codes in both directions, for example Goto to 5005 and
            // 1009 to Feedrate. A plane code of 0 reads as XY.
            Assert.Equal(5005u, CLDConst.CLDCmdTypeToCode(CLDCmdType.Goto));
            Assert.Equal(CLDCmdType.Feedrate, CLDConst.CodeToCLDCmdType(1009));
            Assert.Equal(CLDPlaneType.InvYZ, CLDConst.PlaneCodeToType(CLDConst.WInvYZPlan));
            Assert.Equal(CLDPlaneType.XY, CLDConst.PlaneCodeToType(0));
            Assert.True(CLDCmdType.MultiArc.IsMovement());
            Assert.False(CLDCmdType.Feedrate.IsMovement());
            Assert.True(CLDCmdType.Feedrate.IsMoveVelocity());
            Assert.True(CLDCmdType.Rapid.IsMoveVelocity());
            Assert.False(CLDCmdType.Goto.IsMoveVelocity());
        }
    }

    public class AxisTests
    {
        /// <summary>
        /// A stub axis whose Is* checks depend only on its ID string, compared without regard to
        /// case, so "axisxpos" is X.
        /// </summary>
        class Axis : CLDMultiMotionAxis
        {
            string fID; double fValue;
            public Axis(string id, double value) { fID = id; fValue = value; }
            public override string ID { get { return fID; } }
            public override double Value { get { return fValue; } }
        }

        /// <summary>
        /// A stub brake whose ID is recognised as IsE2 and whose state is on. The test then uses it
        /// directly as a bool.
        /// </summary>
        class Brake : CLDAxisBrake
        {
            public override string ID { get { return "ExtAxis2Pos"; } }
            public override bool StateIsOn { get { return true; } }
        }

        [Fact]
        public void AxesAreRecognisedAndEnumerated()
        {
            var axes = new CLDMultiMotionAxis[] { new Axis("axisxpos", 1.5), new Axis("AxisC1Pos", 90) };
            Assert.True(axes[0].IsX);
            Assert.False(axes[0].IsY);
            Assert.True(axes[1].IsC1);
            // Converting an axis to double yields its Value.
            Assert.Equal(90.0, (double)axes[1]);
            Brake brake = new Brake();
            Assert.True(brake.IsE2);
            Assert.True(brake);

            // The fakes answer AxesCount with the array length and every indexer call with the
            // axis at the passed index, which is all the enumerator reads.
            var indexer = Fake.Of<ICLDMultiMotionAxesIndexer>((m, a) => axes[(int)a[0]]);
            var array = Fake.Of<ICLDMultiAxisArray>((m, a) => m == "get_AxesCount" ? (object)axes.Length : indexer);
            IEnumerator en = new MultiMotionAxesEnumerator(array);
            // Current throws both before the first MoveNext and after the last item. Reset puts
            // the enumerator back before the first item.
            Assert.Throws<InvalidOperationException>(() => en.Current);
            var seen = new List<object>();
            while (en.MoveNext()) seen.Add(en.Current);
            Assert.Equal(axes, seen);
            Assert.Throws<InvalidOperationException>(() => en.Current);
            en.Reset();
            Assert.True(en.MoveNext());

            var brakes = Fake.Of<ICLDBrakeAxesIndexer>((m, a) => brake);
            var cmd = Fake.Of<ICLDAxesBrakeCommand>((m, a) => m == "get_AxesCount" ? (object)1 : brakes);
            IEnumerator ben = new BrakeAxesEnumerator(cmd);
            Assert.True(ben.MoveNext());
            Assert.Same(brake, ben.Current);
            Assert.False(ben.MoveNext());
        }
    }

    public class CommonFuncsTests
    {
        /// <summary>
        /// Collects everything written through Trace so Print's output can be compared.
        /// </summary>
        class Listener : TraceListener
        {
            public StringBuilder Text = new StringBuilder();
            public override void Write(string message) { Text.Append(message); }
            public override void WriteLine(string message) { Text.AppendLine(message); }
        }

        [Fact]
        public void NumDatesAndPrint()
        {
            Assert.Equal(2.5, (double)CommonFuncs.Num("2.5"));
            // Num gives 0 instead of throwing for text that is not a number.
            Assert.Equal(0.0, (double)CommonFuncs.Num("abc"));
            // CurISODate is a UTC timestamp with milliseconds and a Z suffix; CurDate is today's
            // local date in the short format.
            Assert.Matches(@"^\d{4}-\d\d-\d\dT\d\d:\d\d:\d\d\.\d{3}Z$", CommonFuncs.CurISODate());
            Assert.Equal(DateTime.Now.Date.ToShortDateString(), CommonFuncs.CurDate());
            var listener = new Listener();
            Trace.Listeners.Add(listener);
            try { CommonFuncs.Print("X", 1, null, 2.5); }
            finally { Trace.Listeners.Remove(listener); }
            // Print joins its arguments with no separator, skips the null and ends with a newline,
            // so X, 1, null, 2.5 becomes "X12.5".
            Assert.Equal("X12.5" + Environment.NewLine, listener.Text.ToString());
        }

        [Fact]
        public void InputBoxGoesThroughTheHostFactory()
        {
            var calls = new List<string>();
            Delegate setter = null;
            object[] choices = null;
            // The fake box records each call name. An Add*Prop call hands over the value setter as
            // its third argument and any choices as its fourth. Show then feeds a value back
            // through that setter: 42 for an int setter, "new" otherwise.
            var box = Fake.Of<IInputBox>((m, a) =>
            {
                calls.Add(m);
                if (m == "Show")
                    setter.DynamicInvoke(setter is InputBoxValueSetter<int> ? 42 : (object)"new");
                else
                {
                    setter = (Delegate)a[2];
                    choices = a.Length > 3 ? ToObjects(a[3]) : null;
                }
                return null;
            });
            // InputBoxFactory is static, so it is cleared in finally; the bool call after the
            // block runs with no factory set.
            CommonFuncs.InputBoxFactory = Fake.Of<IInputBoxFactory>((m, a) => box);
            try
            {
                int n = 1;
                CommonFuncs.InputBox("n", ref n, 1, 2, 3);
                Assert.Equal(42, n);
                Assert.Equal(new object[] { 1, 2, 3 }, choices);
                string s = "a";
                CommonFuncs.InputBox("s", ref s);
                Assert.Equal("new", s);
                // Each InputBox call makes one Add*Prop call for its value type, followed by one
                // Show.
                Assert.Equal(new[] { "AddIntegerProp", "Show", "AddStringProp", "Show" }, calls);
            }
            finally { CommonFuncs.InputBoxFactory = null; }
            bool b = false;
            Assert.Throws<NullReferenceException>(() => CommonFuncs.InputBox("b", ref b));
        }

        /// <summary>
        /// Copies any IEnumerable into an object array so the choices compare as a plain array.
        /// </summary>
        static object[] ToObjects(object arr) { var l = new List<object>(); foreach (object o in (IEnumerable)arr) l.Add(o); return l.ToArray(); }
    }

    public class TransliteratorTests
    {
        [Fact]
        public void ConvertsWithTheBuiltInTable()
        {
            // Case and punctuation are kept, and a single letter may map to several Latin letters.
            Assert.Equal("Zhyoltyi Shhit, ZhUK", Transliterator.Convert("Жёлтый Щит, ЖУК"));
            Assert.Equal("obem", Transliterator.Convert("объем"));
        }
    }
}
