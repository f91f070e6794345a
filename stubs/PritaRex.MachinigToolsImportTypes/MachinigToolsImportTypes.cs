// Stand-in for the COM interop assembly of the native tool import library MachinigToolsImport.dll,
// which can't be had here: only the types and members that PritaRex.STMachiningToolsImportHelper uses.
// The native library implements these interfaces; tests implement them with managed fakes.

namespace PritaRex.STTypes
{
    public struct TST2DPoint
    {
        public double X;
        public double Y;
    }
}

namespace PritaRex.MachinigToolsImportTypes
{
    using PritaRex.STTypes;

    public enum TMTI_LinearUnits { Millimeters, Inches }

    public enum TMTI_CurveSpanType { Line, ArcCW, ArcCCW }

    public interface IMTI_MachiningToolsImportLibrary
    {
        IMTI_MachiningToolsItem CreateNewToolItem(string toolKind);
    }

    public interface IMTI_MachiningToolsItem { }
    public interface IMTI_MachiningToolsItemWithName { string Name { get; set; } }
    public interface IMTI_MachiningToolItemWithUnits { TMTI_LinearUnits Units { get; set; } }
    public interface IMTI_MachiningToolItemWithIdentifier { string ItemID { get; set; } }
    public interface IMTI_MachiningToolItemWithDurability { double Durability { get; set; } }
    public interface IMTI_MachiningToolsItemWithNumbers { int ToolNumber { get; set; } int MagazineNumber { get; set; } }
    public interface IMTI_MachiningToolCADModelAdapter { string CADModelFileName { get; set; } }
    public interface IMTI_MachiningToolCuttingConditions { }

    public interface IMTI_AxialToolItems : IMTI_MachiningToolsItem { }
    public interface IMTI_AxialToolItemWithTeeth { int TeethCount { get; set; } }
    public interface IMTI_AxialToolItemWithMaxPlungeAngle { double MaxPlungeAngle { get; set; } }
    public interface IMTI_AxialToolOverhang { double AxialOverhang { get; set; } }
    public interface IMTI_AxialToolStepsAdapter { }
    public interface IMTI_AxialToolToolingPoints { }

    public interface IMTI_TurnToolItems : IMTI_MachiningToolsItem { }
    public interface IMTI_TurnToolDirections { }
    public interface IMTI_TurnToolOverhang { }
    public interface IMTI_TurnToolToolingPoints { }
    public interface IMTI_TurnToolDimensions { }
    public interface IMTI_TurnToolHand { }

    public interface IMTI_PlanarCurveReader
    {
        int Count { get; }
        TST2DPoint get_EP(int index);
        TST2DPoint get_CP(int index);
        double get_R(int index);
        TMTI_CurveSpanType get_CurveSpanType(int index);
    }

    // The tool kinds, one interface for each kind string the importer knows ("T" + name).
    public interface IMTI_CylindricalMill : IMTI_AxialToolItems { }
    public interface IMTI_SphericalMill : IMTI_AxialToolItems { }
    public interface IMTI_TorusMill : IMTI_AxialToolItems { }
    public interface IMTI_DoubleRadialMill : IMTI_AxialToolItems { }
    public interface IMTI_LimitedDoubleRadialMill : IMTI_AxialToolItems { }
    public interface IMTI_ConicalMill : IMTI_AxialToolItems { }
    public interface IMTI_LimitedConicalMill : IMTI_AxialToolItems { }
    public interface IMTI_Engraver : IMTI_AxialToolItems { }
    public interface IMTI_Drill : IMTI_AxialToolItems { }
    public interface IMTI_SpotDrill : IMTI_AxialToolItems { }
    public interface IMTI_CenterDrill : IMTI_AxialToolItems { }
    public interface IMTI_Reamer : IMTI_AxialToolItems { }
    public interface IMTI_CounterSinkDrill : IMTI_AxialToolItems { }
    public interface IMTI_CounterBoreDrill : IMTI_AxialToolItems { }
    public interface IMTI_BoringBar : IMTI_AxialToolItems { }
    public interface IMTI_Taper : IMTI_AxialToolItems { }
    public interface IMTI_NegativeRadiusMill : IMTI_AxialToolItems { }
    public interface IMTI_Knife : IMTI_AxialToolItems { }
    public interface IMTI_SawBlade : IMTI_AxialToolItems { }
    public interface IMTI_JetCutter : IMTI_AxialToolItems { }
    public interface IMTI_CustomAxialShapeTool : IMTI_AxialToolItems { }
    public interface IMTI_TwoStageDrill : IMTI_AxialToolItems { }
    public interface IMTI_FlatTipCountersink : IMTI_AxialToolItems { }
    public interface IMTI_PilotCounterbore : IMTI_AxialToolItems { }
    public interface IMTI_BackBoringBar : IMTI_AxialToolItems { }
    public interface IMTI_ThreadMill : IMTI_AxialToolItems { }
    public interface IMTI_UndercutDoveMill : IMTI_AxialToolItems { }
    public interface IMTI_UndercutSlotMill : IMTI_AxialToolItems { }
    public interface IMTI_UndercutLollipopMill : IMTI_AxialToolItems { }
    public interface IMTI_UndercutTwoAngleMill : IMTI_AxialToolItems { }
    public interface IMTI_UndercutRoundGrooveMill : IMTI_AxialToolItems { }
    public interface IMTI_UndercutSharpChamferMill : IMTI_AxialToolItems { }
    public interface IMTI_UndercutRoundedChamferMill : IMTI_AxialToolItems { }
    public interface IMTI_UndercutIndexableChamferMill : IMTI_AxialToolItems { }
    public interface IMTI_UndercutBarrelMill : IMTI_AxialToolItems { }
    public interface IMTI_UndercutLensBarrelMill : IMTI_AxialToolItems { }
    public interface IMTI_UndercutTaperBarrelMill : IMTI_AxialToolItems { }
    public interface IMTI_TaperJetCutter : IMTI_AxialToolItems { }
    public interface IMTI_PlazmaJetCutter : IMTI_AxialToolItems { }
    public interface IMTI_LaserJetCutter : IMTI_AxialToolItems { }
    public interface IMTI_EmptyGripper : IMTI_AxialToolItems { }
    public interface IMTI_SingleVacuumGripper : IMTI_AxialToolItems { }
    public interface IMTI_FullConeSprayGun : IMTI_AxialToolItems { }
    public interface IMTI_HollowConeSprayGun : IMTI_AxialToolItems { }
    public interface IMTI_ElipticFlatFanSprayGun : IMTI_AxialToolItems { }
    public interface IMTI_ElipticLinearFanSprayGun : IMTI_AxialToolItems { }
    public interface IMTI_RectangularFlatFanSprayGun : IMTI_AxialToolItems { }
    public interface IMTI_SphericalProbe : IMTI_AxialToolItems { }
    public interface IMTI_ExternalToolHolderGroup : IMTI_TurnToolItems { }
    public interface IMTI_BoringToolHolderGroup : IMTI_TurnToolItems { }
    public interface IMTI_ExternalThreadingToolHolderGroup : IMTI_TurnToolItems { }
    public interface IMTI_InternalThreadingToolHolderGroup : IMTI_TurnToolItems { }
    public interface IMTI_ExternalGroovingToolHolderGroup : IMTI_TurnToolItems { }
    public interface IMTI_InternalGroovingToolHolderGroup : IMTI_TurnToolItems { }
    public interface IMTI_FaceGroovingToolHolderGroup : IMTI_TurnToolItems { }
    public interface IMTI_ProbingToolHolderGroup : IMTI_TurnToolItems { }
}
