/*
 * Wraps the import library's string-keyed CreateNewToolItem factory in typed extension methods,
 * one per tool kind, so callers get a specific tool interface instead of the general item the
 * factory returns. Each method passes a fixed type tag and converts the result with an as-cast;
 * the tag is always the returned interface's name with its IMTI_ prefix swapped for T. No state is
 * kept here: every call goes straight to the library instance it extends and hands back that
 * instance's new item, or null. The methods are independent of one another and may be called in
 * any order.
 */
namespace PritaRex.STMachiningToolsImportHelper
{
	/// <summary>
	/// Extension methods must be declared in a non-nested, non-generic static class, so this class
	/// cannot hold instance state or be instantiated.
	/// </summary>
	public static class IMTI_MachiningToolsImportLibraryExtension
	{
		/// <summary>
		/// Called as importer.CreateCylindricalMill(); the this modifier lets any
		/// IMTI_MachiningToolsImportLibrary reference use it like an instance method. It returns
		/// the item the library creates for the tag "TCylindricalMill", narrowed to
		/// IMTI_CylindricalMill.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_CylindricalMill CreateCylindricalMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			// The as-cast never throws: if the factory returns null, or an object that does not
			// implement IMTI_CylindricalMill, tool becomes null rather than raising
			// InvalidCastException.
			var tool = importer.CreateNewToolItem("TCylindricalMill") as PritaRex.MachinigToolsImportTypes.IMTI_CylindricalMill;
			// Callers must test the result, because null here means the library produced no item
			// of the requested kind for this tag.
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Passes the tag "TSphericalMill". The tag string and the cast target must name the same
		/// kind, because a tag whose item does not implement the cast interface makes every call
		/// return null.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_SphericalMill CreateSpphericalMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TSphericalMill") as PritaRex.MachinigToolsImportTypes.IMTI_SphericalMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Follows the same path with tag "TTorusMill". Pairing this tag with a cast to another
		/// interface, such as IMTI_ConicalMill, would yield null unless the created object happened
		/// to implement both.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_TorusMill CreateTorusMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TTorusMill") as PritaRex.MachinigToolsImportTypes.IMTI_TorusMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// To add a new kind, copy this shape and build the tag from the interface name. For
		/// example, IMTI_DoubleRadialMill drops IMTI_ and gains T to become "TDoubleRadialMill".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_DoubleRadialMill CreateDoubleRadialMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TDoubleRadialMill") as PritaRex.MachinigToolsImportTypes.IMTI_DoubleRadialMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// The limited variant has its own tag, "TLimitedDoubleRadialMill", and its own interface
		/// rather than a flag on the double radial mill, so it can only be obtained through this
		/// method.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_LimitedDoubleRadialMill CreateLimitedDoubleRadialMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TLimitedDoubleRadialMill") as PritaRex.MachinigToolsImportTypes.IMTI_LimitedDoubleRadialMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates a conical mill from tag "TConicalMill". Nothing is configured on the returned
		/// item, so any geometry the caller needs must be set after this call returns.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_ConicalMill CreateConicalMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TConicalMill") as PritaRex.MachinigToolsImportTypes.IMTI_ConicalMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// The limited conical variant mirrors the double radial pair above: a separate tag,
		/// "TLimitedConicalMill", and a separate interface from the plain conical mill.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_LimitedConicalMill CreateLimitedConicalMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TLimitedConicalMill") as PritaRex.MachinigToolsImportTypes.IMTI_LimitedConicalMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Passes "TEngraver". The result is null both when the library returns nothing and when it
		/// returns an item of another kind, and the two cases cannot be told apart here.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_Engraver CreateEngraver(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TEngraver") as PritaRex.MachinigToolsImportTypes.IMTI_Engraver;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Opens the drilling tools with tag "TDrill". Each drill-like kind that follows uses its
		/// own tag, so a spot or center drill is never obtained through this method.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_Drill CreateDrill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TDrill") as PritaRex.MachinigToolsImportTypes.IMTI_Drill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates a spot drill from tag "TSpotDrill" and casts it to IMTI_SpotDrill.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_SpotDrill CreateSpotDrill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TSpotDrill") as PritaRex.MachinigToolsImportTypes.IMTI_SpotDrill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Uses tag "TCenterDrill"; as with the others, a mismatched or unknown tag shows up only
		/// as a null result, never as an exception from the cast.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_CenterDrill CreateCenterDrill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TCenterDrill") as PritaRex.MachinigToolsImportTypes.IMTI_CenterDrill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates a reamer with tag "TReamer". The only input is the receiving library, so two
		/// calls create two separate requests to that library's factory.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_Reamer CreateReamer(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TReamer") as PritaRex.MachinigToolsImportTypes.IMTI_Reamer;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Uses the tag "TCounterSinkDrill", with a capital S, exactly as the interface
		/// IMTI_CounterSinkDrill spells it. The later flat-tip countersink uses a different
		/// spelling and tag.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_CounterSinkDrill CreateCounterSinkDrill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TCounterSinkDrill") as PritaRex.MachinigToolsImportTypes.IMTI_CounterSinkDrill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates a counterbore drill with tag "TCounterBoreDrill". This is distinct from the
		/// pilot counterbore created further down, which uses its own tag.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_CounterBoreDrill CreateCounterBoreDrill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TCounterBoreDrill") as PritaRex.MachinigToolsImportTypes.IMTI_CounterBoreDrill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Passes "TBoringBar". The back boring bar is a separate kind, created by
		/// CreateBackBoringBar with tag "TBackBoringBar".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_BoringBar CreateBoringBar(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TBoringBar") as PritaRex.MachinigToolsImportTypes.IMTI_BoringBar;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// The method is named Tap, but both the tag "TTaper" and the returned IMTI_Taper use
		/// Taper. Anyone looking for this kind in the library must search under Taper.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_Taper CreateTap(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TTaper") as PritaRex.MachinigToolsImportTypes.IMTI_Taper;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates a negative radius mill with tag "TNegativeRadiusMill" and narrows the result to
		/// IMTI_NegativeRadiusMill.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_NegativeRadiusMill CreateNegativeRadiusMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TNegativeRadiusMill") as PritaRex.MachinigToolsImportTypes.IMTI_NegativeRadiusMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Passes "TKnife". The returned reference is the library's own item, so changes made
		/// through it act on that item.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_Knife CreateKnife(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TKnife") as PritaRex.MachinigToolsImportTypes.IMTI_Knife;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates a saw blade from tag "TSawBlade".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_SawBlade CreateSawBlade(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TSawBlade") as PritaRex.MachinigToolsImportTypes.IMTI_SawBlade;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates the plain jet cutter with tag "TJetCutter". The taper, plasma and laser variants
		/// below each have their own tag and interface.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_JetCutter CreateJetCutter(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TJetCutter") as PritaRex.MachinigToolsImportTypes.IMTI_JetCutter;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Passes "TCustomAxialShapeTool". Any custom profile has to be supplied on the returned
		/// item, because this method forwards only the tag.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_CustomAxialShapeTool CreateCustomAxialShapeTool(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TCustomAxialShapeTool") as PritaRex.MachinigToolsImportTypes.IMTI_CustomAxialShapeTool;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates a two-stage drill with tag "TTwoStageDrill".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_TwoStageDrill CreateTwoStageDrill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TTwoStageDrill") as PritaRex.MachinigToolsImportTypes.IMTI_TwoStageDrill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Here the tag is spelled "TFlatTipCountersink", with a lowercase s, unlike
		/// "TCounterSinkDrill" above. The tag must match the interface exactly, so that spelling
		/// matters.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_FlatTipCountersink CreateFlatTipCountersink(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TFlatTipCountersink") as PritaRex.MachinigToolsImportTypes.IMTI_FlatTipCountersink;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates a pilot counterbore from tag "TPilotCounterbore", again with a lowercase b
		/// unlike "TCounterBoreDrill".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_PilotCounterbore CreatePilotCounterbore(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TPilotCounterbore") as PritaRex.MachinigToolsImportTypes.IMTI_PilotCounterbore;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Passes "TBackBoringBar" and casts to IMTI_BackBoringBar.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_BackBoringBar CreateBackBoringBar(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TBackBoringBar") as PritaRex.MachinigToolsImportTypes.IMTI_BackBoringBar;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates a thread mill with tag "TThreadMill".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_ThreadMill CreateThreadMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TThreadMill") as PritaRex.MachinigToolsImportTypes.IMTI_ThreadMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Starts the undercut mill kinds, each with a tag beginning "TUndercut". This one uses
		/// "TUndercutDoveMill".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_UndercutDoveMill CreateUndercutDoveMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TUndercutDoveMill") as PritaRex.MachinigToolsImportTypes.IMTI_UndercutDoveMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates the undercut slot mill with tag "TUndercutSlotMill".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_UndercutSlotMill CreateUndercutSlotMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TUndercutSlotMill") as PritaRex.MachinigToolsImportTypes.IMTI_UndercutSlotMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Passes "TUndercutLollipopMill" and casts to IMTI_UndercutLollipopMill.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_UndercutLollipopMill CreateUndercutLollipopMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TUndercutLollipopMill") as PritaRex.MachinigToolsImportTypes.IMTI_UndercutLollipopMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates the two-angle undercut mill with tag "TUndercutTwoAngleMill".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_UndercutTwoAngleMill CreateUndercutTwoAngleMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TUndercutTwoAngleMill") as PritaRex.MachinigToolsImportTypes.IMTI_UndercutTwoAngleMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Passes "TUndercutRoundGrooveMill".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_UndercutRoundGrooveMill CreateUndercutRoundGrooveMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TUndercutRoundGrooveMill") as PritaRex.MachinigToolsImportTypes.IMTI_UndercutRoundGrooveMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// The sharp, rounded and indexable chamfer undercut mills are three separate kinds. This
		/// one passes "TUndercutSharpChamferMill".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_UndercutSharpChamferMill CreateUndercutSharpChamferMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TUndercutSharpChamferMill") as PritaRex.MachinigToolsImportTypes.IMTI_UndercutSharpChamferMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates the rounded chamfer variant with tag "TUndercutRoundedChamferMill".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_UndercutRoundedChamferMill CreateUndercutRoundedChamferMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TUndercutRoundedChamferMill") as PritaRex.MachinigToolsImportTypes.IMTI_UndercutRoundedChamferMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates the indexable chamfer variant with tag "TUndercutIndexableChamferMill".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_UndercutIndexableChamferMill CreateUndercutIndexableChamferMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TUndercutIndexableChamferMill") as PritaRex.MachinigToolsImportTypes.IMTI_UndercutIndexableChamferMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Starts the barrel undercut kinds with tag "TUndercutBarrelMill". The lens and taper
		/// barrel kinds follow, each with its own tag.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_UndercutBarrelMill CreateUndercutBarrelMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TUndercutBarrelMill") as PritaRex.MachinigToolsImportTypes.IMTI_UndercutBarrelMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Passes "TUndercutLensBarrelMill".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_UndercutLensBarrelMill CreateUndercutLensBarrelMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TUndercutLensBarrelMill") as PritaRex.MachinigToolsImportTypes.IMTI_UndercutLensBarrelMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Passes "TUndercutTaperBarrelMill", the last of the undercut kinds.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_UndercutTaperBarrelMill CreateUndercutTaperBarrelMill(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TUndercutTaperBarrelMill") as PritaRex.MachinigToolsImportTypes.IMTI_UndercutTaperBarrelMill;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates a taper jet cutter with tag "TTaperJetCutter", a different kind from the plain
		/// jet cutter.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_TaperJetCutter CreateTaperJetCutter(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TTaperJetCutter") as PritaRex.MachinigToolsImportTypes.IMTI_TaperJetCutter;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Uses the tag "TPlazmaJetCutter", spelled Plazma exactly as the interface spells it; a
		/// tag spelled Plasma would not match.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_PlazmaJetCutter CreatePlazmaJetCutter(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TPlazmaJetCutter") as PritaRex.MachinigToolsImportTypes.IMTI_PlazmaJetCutter;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates a laser jet cutter from tag "TLaserJetCutter".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_LaserJetCutter CreateLaserJetCutter(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TLaserJetCutter") as PritaRex.MachinigToolsImportTypes.IMTI_LaserJetCutter;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// The factory also produces non-cutting items, starting here with an empty gripper from
		/// tag "TEmptyGripper".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_EmptyGripper CreateEmptyGripper(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TEmptyGripper") as PritaRex.MachinigToolsImportTypes.IMTI_EmptyGripper;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates a single vacuum gripper with tag "TSingleVacuumGripper".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_SingleVacuumGripper CreateSingleVacuumGripper(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TSingleVacuumGripper") as PritaRex.MachinigToolsImportTypes.IMTI_SingleVacuumGripper;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Begins the spray gun kinds, each keyed by spray pattern. This one passes
		/// "TFullConeSprayGun".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_FullConeSprayGun CreateFullConeSprayGun(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TFullConeSprayGun") as PritaRex.MachinigToolsImportTypes.IMTI_FullConeSprayGun;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates the hollow-cone spray gun from tag "THollowConeSprayGun".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_HollowConeSprayGun CreateHollowConeSprayGun(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("THollowConeSprayGun") as PritaRex.MachinigToolsImportTypes.IMTI_HollowConeSprayGun;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Uses the tag "TElipticFlatFanSprayGun", with Eliptic spelled as in the interface name.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_ElipticFlatFanSprayGun CreateElipticFlatFanSprayGun(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TElipticFlatFanSprayGun") as PritaRex.MachinigToolsImportTypes.IMTI_ElipticFlatFanSprayGun;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Passes "TElipticLinearFanSprayGun".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_ElipticLinearFanSprayGun CreateElipticLinearFanSprayGun(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TElipticLinearFanSprayGun") as PritaRex.MachinigToolsImportTypes.IMTI_ElipticLinearFanSprayGun;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates the rectangular flat-fan spray gun with tag "TRectangularFlatFanSprayGun".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_RectangularFlatFanSprayGun CreateRectangularFlatFanSprayGun(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TRectangularFlatFanSprayGun") as PritaRex.MachinigToolsImportTypes.IMTI_RectangularFlatFanSprayGun;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates a spherical probe item from tag "TSphericalProbe".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_SphericalProbe CreateSphericalProbe(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TSphericalProbe") as PritaRex.MachinigToolsImportTypes.IMTI_SphericalProbe;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// The turning methods return holder group interfaces rather than bare tool interfaces. The
		/// tag names the group type, so CreateTurnToolWithExternalHolder passes
		/// "TExternalToolHolderGroup".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_ExternalToolHolderGroup CreateTurnToolWithExternalHolder(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TExternalToolHolderGroup") as PritaRex.MachinigToolsImportTypes.IMTI_ExternalToolHolderGroup;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Passes "TBoringToolHolderGroup" and narrows the result to IMTI_BoringToolHolderGroup.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_BoringToolHolderGroup CreateTurnToolWithBoringHolder(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TBoringToolHolderGroup") as PritaRex.MachinigToolsImportTypes.IMTI_BoringToolHolderGroup;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// The threading holders come as an external and internal pair. This one passes
		/// "TExternalThreadingToolHolderGroup".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_ExternalThreadingToolHolderGroup CreateTurnToolWithExternalThreadingHolder(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TExternalThreadingToolHolderGroup") as PritaRex.MachinigToolsImportTypes.IMTI_ExternalThreadingToolHolderGroup;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// The internal threading counterpart uses tag "TInternalThreadingToolHolderGroup".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_InternalThreadingToolHolderGroup CreateTurnToolWithInternalThreadingHolder(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TInternalThreadingToolHolderGroup") as PritaRex.MachinigToolsImportTypes.IMTI_InternalThreadingToolHolderGroup;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// The grooving holders form a set of three: external, internal and face. This one passes
		/// "TExternalGroovingToolHolderGroup".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_ExternalGroovingToolHolderGroup CreateTurnToolWithExternalGroovingHolder(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TExternalGroovingToolHolderGroup") as PritaRex.MachinigToolsImportTypes.IMTI_ExternalGroovingToolHolderGroup;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Passes "TInternalGroovingToolHolderGroup".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_InternalGroovingToolHolderGroup CreateTurnToolWithInternalGroovingHolder(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TInternalGroovingToolHolderGroup") as PritaRex.MachinigToolsImportTypes.IMTI_InternalGroovingToolHolderGroup;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Creates the face grooving holder group from tag "TFaceGroovingToolHolderGroup".
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_FaceGroovingToolHolderGroup CreateTurnToolWithFaceGroovingHolder(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TFaceGroovingToolHolderGroup") as PritaRex.MachinigToolsImportTypes.IMTI_FaceGroovingToolHolderGroup;
			if (tool == null) { return null; }
			return tool;
		}

		/// <summary>
		/// Passes "TProbingToolHolderGroup". Like every method here, it returns null if the created
		/// item does not implement the requested interface.
		/// </summary>
		public static PritaRex.MachinigToolsImportTypes.IMTI_ProbingToolHolderGroup CreateTurnToolWithProbingHolder(this PritaRex.MachinigToolsImportTypes.IMTI_MachiningToolsImportLibrary importer)
		{
			var tool = importer.CreateNewToolItem("TProbingToolHolderGroup") as PritaRex.MachinigToolsImportTypes.IMTI_ProbingToolHolderGroup;
			if (tool == null) { return null; }
			return tool;
		}
	}
}
