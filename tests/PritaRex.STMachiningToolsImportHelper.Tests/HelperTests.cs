/*
 * Checks the extension helpers over the tool-import interfaces. Factories ask an importer for a
 * tool kind and cast the result; getters and setters act only when an item implements a capability
 * interface; contour helpers read and compare planar curves. The Importer fake records each
 * requested kind and, unless it was given a fixed item, emits at run time an empty class
 * implementing the interface named after that kind. Mill, Holder and Shape implement chosen
 * capability sets, so both the supported and unsupported path of each helper run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using PritaRex.MachinigToolsImportTypes;
using PritaRex.STMachiningToolsImportHelper;
using PritaRex.STTypes;
using Xunit;

public class HelperTests
{
    // A fake importer: makes an item of the kind's interface (emitted at run time), or hands out a fixed item.
    class Importer : IMTI_MachiningToolsImportLibrary
    {
        /// <summary>
        /// One dynamic module is shared by all Importer instances, and each emitted type gets a
        /// GUID name so repeated definitions never clash.
        /// </summary>
        static readonly ModuleBuilder Module = AppDomain.CurrentDomain
            .DefineDynamicAssembly(new AssemblyName("FakeTools"), AssemblyBuilderAccess.Run).DefineDynamicModule("FakeTools");
        public readonly List<string> Kinds = new List<string>();
        public IMTI_MachiningToolsItem Fixed;

        public IMTI_MachiningToolsItem CreateNewToolItem(string toolKind)
        {
            Kinds.Add(toolKind);
            if (Fixed != null) return Fixed;
            // The first character of the kind is dropped and IMTI_ is put in front to find the
            // interface, so the kind TCylindricalMill resolves to IMTI_CylindricalMill.
            Type kind = typeof(IMTI_MachiningToolsItem).Assembly.GetType("PritaRex.MachinigToolsImportTypes.IMTI_" + toolKind.Substring(1));
            TypeBuilder tb = Module.DefineType("Fake" + Guid.NewGuid().ToString("N"), TypeAttributes.Public, typeof(object), new[] { kind });
            return (IMTI_MachiningToolsItem)Activator.CreateInstance(tb.CreateType());
        }
    }

    /// <summary>
    /// Mill implements most item and axial capabilities, so every setter on it stores its value and
    /// every adapter getter returns the mill itself.
    /// </summary>
    class Mill : IMTI_CylindricalMill, IMTI_MachiningToolsItemWithName, IMTI_MachiningToolItemWithUnits, IMTI_MachiningToolItemWithIdentifier,
        IMTI_MachiningToolItemWithDurability, IMTI_MachiningToolsItemWithNumbers, IMTI_MachiningToolCADModelAdapter, IMTI_MachiningToolCuttingConditions,
        IMTI_AxialToolItemWithTeeth, IMTI_AxialToolItemWithMaxPlungeAngle, IMTI_AxialToolOverhang, IMTI_AxialToolStepsAdapter, IMTI_AxialToolToolingPoints
    {
        public string Name { get; set; }
        public TMTI_LinearUnits Units { get; set; }
        public string ItemID { get; set; }
        public double Durability { get; set; }
        public int ToolNumber { get; set; }
        public int MagazineNumber { get; set; }
        public string CADModelFileName { get; set; }
        public int TeethCount { get; set; }
        public double MaxPlungeAngle { get; set; }
        public double AxialOverhang { get; set; }
    }

    /// <summary>
    /// Holder has only turn-tool capabilities, so the item-level setters called on it do nothing
    /// and the getters give defaults.
    /// </summary>
    class Holder : IMTI_ExternalToolHolderGroup, IMTI_TurnToolDirections, IMTI_TurnToolOverhang, IMTI_TurnToolToolingPoints, IMTI_TurnToolDimensions, IMTI_TurnToolHand { }

    /// <summary>
    /// A custom axial shape that reads its contour from Spans; it has no teeth or steps capability.
    /// </summary>
    class Shape : IMTI_CustomAxialShapeTool, IMTI_PlanarCurveReader
    {
        public TPlanarCurveSpan[] Spans;
        public int Count => Spans.Length;
        public TST2DPoint get_EP(int index) => Spans[index].EP;
        public TST2DPoint get_CP(int index) => Spans[index].CP;
        public double get_R(int index) => Spans[index].R;
        public TMTI_CurveSpanType get_CurveSpanType(int index) => Spans[index].SpanType;
    }

    /// <summary>
    /// Builds a span with end point (x, 1), centre at the origin and radius r, with Line as the
    /// default type.
    /// </summary>
    static TPlanarCurveSpan Span(double x, double r, TMTI_CurveSpanType type = TMTI_CurveSpanType.Line) =>
        new TPlanarCurveSpan { EP = new TST2DPoint { X = x, Y = 1 }, CP = new TST2DPoint { X = 0, Y = 0 }, R = r, SpanType = type };

    [Fact]
    public void EveryFactoryAsksForItsKindAndReturnsTheTypedTool()
    {
        MethodInfo[] factories = typeof(IMTI_MachiningToolsImportLibraryExtension).GetMethods(BindingFlags.Public | BindingFlags.Static);
        // The extension class must expose exactly 56 static factories. For each one, the single
        // kind requested must be "T" plus the return type's name without its five-character
        // prefix, and the result must be of that type.
        Assert.Equal(56, factories.Length);
        foreach (MethodInfo m in factories)
        {
            var importer = new Importer();
            object tool = m.Invoke(null, new object[] { importer });
            Assert.Equal("T" + m.ReturnType.Name.Substring(5), importer.Kinds.Single());
            Assert.IsAssignableFrom(m.ReturnType, tool);
        }
        // An importer that hands back an item of another kind makes the factory return null
        // instead of throwing.
        Assert.Null(new Importer { Fixed = new Holder() }.CreateCylindricalMill());
    }

    [Fact]
    public void ItemHelpersReadAndWriteTheCapabilities()
    {
        IMTI_MachiningToolsItem mill = new Mill();
        // A null name, identifier or CAD path is ignored, so the value set just before it remains.
        mill.SetName("EM10"); mill.SetName(null);
        mill.SetUnits(TMTI_LinearUnits.Inches);
        mill.SetIdentifier("id-1"); mill.SetIdentifier(null);
        mill.SetDurability(90);
        mill.SetToolNumber(3); mill.SetMagazineNumber(2);
        mill.SetCADModelAdapterPath("a.stl"); mill.SetCADModelAdapterPath(null);
        Assert.Equal("EM10", mill.GetName());
        Assert.Equal(TMTI_LinearUnits.Inches, mill.GetUnits());
        Assert.Equal("id-1", mill.GetIdentifier());
        Assert.Equal(90, mill.GetDurability());
        Assert.Equal(3, mill.GetToolNumber());
        Assert.Equal(2, mill.GetMagazineNumber());
        Assert.Equal("a.stl", mill.GetCADModelAdapterPath());
        Assert.Same(mill, mill.GetCuttingConditions());

        IMTI_MachiningToolsItem bare = new Holder();
        bare.SetName("x"); bare.SetToolNumber(5);
        // Holder lacks these capabilities, so its setters were skipped and its getters return
        // null, 0 or the enum default.
        Assert.Null(bare.GetName());
        Assert.Equal(0, bare.GetToolNumber());
        Assert.Equal(default(TMTI_LinearUnits), bare.GetUnits());
        Assert.Null(bare.GetCuttingConditions());
    }

    [Fact]
    public void AxialAndTurnHelpers()
    {
        IMTI_AxialToolItems mill = new Mill();
        mill.SetTeethsCount(4); mill.SetMaxPlungeAngle(30); mill.SetOverhang(55);
        Assert.Equal(4, mill.GetTeethsCount());
        Assert.Equal(30, mill.GetMaxPlungeAngle());
        Assert.Equal(55, mill.GetOverhang());
        Assert.Same(mill, mill.GetStepsAdapter());
        Assert.Same(mill, mill.GetToolingPoints());
        IMTI_AxialToolItems shape = new Shape();
        shape.SetTeethsCount(4);
        // Shape has no teeth capability, so the count still reads 0 after setting 4.
        Assert.Equal(0, shape.GetTeethsCount());
        Assert.Null(shape.GetStepsAdapter());

        IMTI_TurnToolItems holder = new Holder();
        Assert.Same(holder, holder.GetDirections());
        Assert.Same(holder, holder.GetOverhang());
        Assert.Same(holder, holder.GetToolingPoints());
        Assert.Same(holder, holder.GetDimensions());
        Assert.Same(holder, holder.GetHandType());
    }

    [Fact]
    public void ContoursAreReadAndCompared()
    {
        var shape = new Shape { Spans = new[] { Span(1, 0), Span(2, 5, TMTI_CurveSpanType.ArcCW) } };
        Assert.Equal(2, shape.GetPlanarCurvesCount());
        Assert.Equal(5, shape.GetPlanarCurveSpan(1).R);
        List<TPlanarCurveSpan> list = shape.GetPlanarCurvesSpanList();
        Assert.Equal(shape.Spans, list);

        // The emitted custom shape implements no curve reader, so its count is 0, its list is
        // empty and a span lookup gives the default span.
        IMTI_CustomAxialShapeTool noReader = new Importer().CreateCustomAxialShapeTool();
        Assert.Equal(0, noReader.GetPlanarCurvesCount());
        Assert.Empty(noReader.GetPlanarCurvesSpanList());
        Assert.Equal(default(TPlanarCurveSpan), noReader.GetPlanarCurveSpan(0));

        // A reversed list compares equal, but a difference in count or span type does not. Two
        // empty lists compare false.
        Assert.True(TPlanarCurveReader.comparePlanarCurves(list, new List<TPlanarCurveSpan> { Span(2, 5, TMTI_CurveSpanType.ArcCW), Span(1, 0) }));
        Assert.False(TPlanarCurveReader.comparePlanarCurves(list, new List<TPlanarCurveSpan> { Span(1, 0), Span(2, 5) }));
        Assert.False(TPlanarCurveReader.comparePlanarCurves(list, new List<TPlanarCurveSpan> { Span(1, 0) }));
        Assert.False(TPlanarCurveReader.comparePlanarCurves(new List<TPlanarCurveSpan>(), new List<TPlanarCurveSpan>()));
    }
}
