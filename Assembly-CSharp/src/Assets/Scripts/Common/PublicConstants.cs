/*
 * Holds the application's fixed settings and lookups: pipe and argument names, scene tag strings,
 * axis colors, mechanism type tables and open-file dialog filters. The two mechanism type tables
 * take their labels from Localization's English table when the class is first touched. If that
 * table has not loaded yet, GetEnglishStringValue returns empty strings, and the tables keep them
 * for the rest of the process. FirstInit scales the layout sizes and InitServerUrl builds the
 * server URLs; until they run, those members read 0 or null. The filter methods await localized
 * labels to build ExtensionFilter arrays, and two lookups map mechanisms and types to names.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.NativeConnectors;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using SFB;
using UnityEngine;

namespace Assets.Scripts.Common
{
	/// <summary>
	/// Shared application constants, plus settings set at runtime by FirstInit and InitServerUrl.
	/// </summary>
	public static class PublicConstants
	{
		public static readonly string DornezoCompanyName = "Dornezo Technology";

		public static readonly string MySolutionCompanyName = "Contoso Solutions Inc";

		public static readonly string AppName = "MachineMaker";

		public static readonly float CursorSize = 16f;

		public static readonly float LowToHighDPIThreshold = 1.5f;

		public static readonly string MachineMakerVersion = "2021.1.23.1.1";

		public static readonly bool IsExtendedLog = false;

		/// <summary>
		/// A finite number, one million, unlike float.PositiveInfinity, so adding it to ordinary
		/// values or scaling it by them gives finite results.
		/// </summary>
		public static readonly float Infinity = 1000000f;

		public static readonly double TinyZero = 0.0001;

		public static readonly float AutoConnectDistance = 10f;

		/// <summary>
		/// Read once at class initialization, so a later change in screen width does not update it.
		/// </summary>
		public static readonly float OSDObjectOutlineWidth = 0.2f / Screen.width;

		/// <summary>
		/// 1 / 0.0254 gives about 39.37 inches per metre.
		/// </summary>
		public static readonly float MetricToInches = 1f / 0.0254f;

		/// <summary>
		/// About 0.03937 inches per millimetre.
		/// </summary>
		public static readonly float MllimeterToInches = PublicConstants.MetricToInches / 1000f;

		/// <summary>
		/// There are 0.001 metres in a millimetre; alongside MllimeterToInches, 100 mm gives 0.1 m
		/// or about 3.937 in.
		/// </summary>
		public static readonly float MllimeterToMetres = 0.001f;

		/// <summary>
		/// Same magnitude as TinyZero, but a float rather than a double.
		/// </summary>
		public static readonly float LinesTolerance = 0.0001f;

		public static readonly string MachineMainMakerLog = null;

		/// <summary>
		/// With App.Version 16 the name ends in "V16", so builds with a different App.Version open
		/// different pipes. The prefix is the Windows named-pipe form for the local machine.
		/// </summary>
		public static readonly string PipeServerName = "\\\\.\\pipe\\local\\MachineMakerAPIPipeServer" + "V" + App.Version;

		/// <summary>
		/// With App.Version 16 this yields "[_MM16_ARG_]". It reads App.Version, not CAMVersion, so
		/// changing CAMVersion at runtime leaves it unchanged.
		/// </summary>
		public static readonly string ArgumentsDelimiter = "[_MM" + App.Version + "_ARG_]";

		public static readonly string MechanismsLibraryPath = null;

		public static readonly string MachineMakerLMPath = null;

		public static readonly string MechanismsLibraryCacheFolder = null;

		public static readonly string SENDSUPPORTMESSAGE_EXE_FILEPATH = null;

		public static readonly string SETTINGS_FILEPATH = null;

		public static readonly string SKINS_FILEPATH = null;

		public static readonly string APP_STORE_TOOL_CALIBRATION_APP_URL = null;

		public static readonly string GOOGLE_PLAY_TOOL_CALIBRATION_APP_URL = null;

		public static readonly string TUTORIAL_VIDEO_URL = null;

		public static readonly string HELP_URL_ROBOTS = null;

		public static readonly string HELP_URL_MACHINES = null;

		public static readonly string HELP_URL_SWISS_MACHINES = null;

		public static readonly string IsInsideDornezoOfficeURL = null;

		public static readonly string IsInsideDornezoOfficeURLControlValue = null;

		public static readonly string DORNEZO_SERVER_DEFAULT_URL = null;

		/// <summary>
		/// One of four URLs that stay null until InitServerUrl assigns them; unlike the readonly
		/// fields around them, they can be reassigned.
		/// </summary>
		public static string DORNEZO_SERVER_API_APP = null;

		public static string DORNEZO_SERVER_API_PUBLIC_URL = null;

		public static string DOWNLOAD_MECHANISM_PREVIEW_URL = null;

		public static string DOWNLOAD_MECHANISM_URL = null;

		public static readonly string DORNEZO_SERVER_API_IS_APP_SUPPORTED_API_KEY = null;

		public static readonly string DORNEZO_SERVER_API_GET_ALL_MECHANISMS = null;

		public static readonly string DORNEZO_SERVER_API_GET_MECHANISM_PARAMETERS = null;

		public static readonly string APIKEY_ROBOT_CALIBRATION = null;

		/// <summary>
		/// Ends with a dot, so appending a class name such as "Delta" gives a full type name in
		/// that namespace.
		/// </summary>
		public static readonly string MechanismsNamespace = "Assets.Scripts.Model.Mechanisms.";

		public static readonly string CADFilesSubDir = "cad";

		public static readonly string ImagesSubDir = "images";

		public static readonly string MachinesTemplatesResourcesPath = null;

		public static readonly string RobotsExtensionsTemplatesResourcesPath = null;

		public static readonly string RobotsTemplatesResourcesPath = null;

		public static readonly string IconConnector = "Connector";

		public static readonly string PathToIconTransparent = null;

		public static readonly string PathToHighDPIIcons = null;

		public static readonly string PathToLowDPIIcons = null;

		/// <summary>
		/// Stored as the string "-1", not as an integer, so checks against it are string
		/// comparisons.
		/// </summary>
		public static readonly string NotSelectedProject = "-1";

		public static readonly string ExternalAxisParam = null;

		public static readonly string BaseName = "Base";

		public static readonly string DropDownNodePrefix = "Node ";

		public static readonly string Approach = "Approach Point";

		public static readonly string Return = "Return Point";

		public static readonly string G53 = "G53";

		public static readonly string SectorShaderAngle = "_Angle";

		public static readonly string ShowOnTopColorTag = "isShowOnTop";

		public static readonly string ShowOnTopMouseOverTag = "IsMouseOver";

		public static readonly string ColorAlpha = "ffffffff";

		/// <summary>
		/// PreloadStringsData picks the default locale by this code. That locale's table backs
		/// every English lookup, including the mechanism type names below.
		/// </summary>
		public static readonly string LocalizationDefaultCulture = "en";

		/// <summary>
		/// Both the asynchronous table load and every LocalizedString built in Localization refer
		/// to this table name, so renaming it affects all lookups at once.
		/// </summary>
		public static readonly string LocalizationTableName = "Messages";

		public static readonly string LocalizationFileExtension = ".po";

		public static readonly string CAMReservedName = "Dornezo CAM";

		public static readonly string PhraseReservedName = "MachineMaker";

		/// <summary>
		/// Each channel is about 203 of 255, a light grey, fully opaque.
		/// </summary>
		public static readonly Color OSDDefaultColor = new Color(0.796f, 0.796f, 0.796f, 1f);

		/// <summary>
		/// 0f / 255f is 0, so this is opaque black.
		/// </summary>
		public static readonly Color TelbeRaClassicBlackColor = new Color(0f / 255f, 0f, 0f, 1f);

		public static readonly Color TelbeRaClassicXColor = new Color(1f, 0f, 0f);

		/// <summary>
		/// 112 / 255 is about 0.439 and 8 / 51 is about 0.157; alpha defaults to 1.
		/// </summary>
		public static readonly Color TelbeRaClassicYColor = new Color(0f, 112f / 255f, 8f / 51f);

		/// <summary>
		/// 4 / 5 gives 0.8 blue, opaque.
		/// </summary>
		public static readonly Color TelbeRaClassicZColor = new Color(0f, 0f, 4f / 5f);

		/// <summary>
		/// Same RGB as the X color with alpha about 0.59; the B and C colors repeat the Y and Z
		/// colors the same way.
		/// </summary>
		public static readonly Color TelbeRaClassicAColor = new Color(1f, 0f, 0f, 0.5882353f);

		public static readonly Color TelbeRaClassicBColor = new Color(0f, 112f / 255f, 8f / 51f, 0.5882353f);

		public static readonly Color TelbeRaClassicCColor = new Color(0f, 0f, 4f / 5f, 0.5882353f);

		/// <summary>
		/// Several names map to the same type, for example three positioner entries map to
		/// RotaryTable2Axes, so a type-to-name lookup returns the first match.
		/// </summary>
		public static readonly List<ValueTuple<string, Type>> MechanismTypeNames = new List<ValueTuple<string, Type>> {
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItem6AxesRobot), typeof(Robot6Axes)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItem6AxesRobotHeavyDuty), typeof(Robot6AxesHeavyDuty)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItem6AxesCobot), typeof(Cobot6Axes)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemRobotOnLinearAxis), typeof(RobotOnLinearAxis)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemRail), typeof(Rail1LinearAxis)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemPortal), typeof(Rail2LinearAxes)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemDeltaRobot), typeof(Delta)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItem1AxisTable), typeof(RotaryTable1Axis)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItem2AxesTable), typeof(RotaryTable2Axes)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemOppositeRotaryPositioner2Axes), typeof(OppositeRotaryTable2Axes)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemAxialRotaryPositioner2Axes), typeof(RotaryTable2Axes)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemParallelRotaryPositioner2Axes), typeof(RotaryTable2Axes)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemPanAndTilt), typeof(PanAndTilt)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemFixedObject), typeof(FixedObject)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemFixedTable), typeof(FixedTable)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemEndEffector), typeof(EndEffector)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemMachineOnLinearAxis), typeof(MachineOnLinearAxis)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemMillingMachine), typeof(MillingMachine)),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemSwissTypeMachine), typeof(SwissType2FBMachine))
	};

		/// <summary>
		/// The positioner group lists RotaryTable2Axes three times to match the three flat entries.
		/// </summary>
		public static readonly List<ValueTuple<string, Type[]>> GroupedMechanismTypeNames = new List<ValueTuple<string, Type[]>> {
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItem6AxesRobot), new Type[3]
		{
			typeof(Robot6Axes),
			typeof(Robot6AxesHeavyDuty),
			typeof(Cobot6Axes)
		}),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemRobotOnLinearAxis), new Type[1] { typeof(RobotOnLinearAxis) }),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemLinearPortal), new Type[2]
		{
			typeof(Rail1LinearAxis),
			typeof(Rail2LinearAxes)
		}),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemDeltaRobot), new Type[1] { typeof(Delta) }),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemRotaryPositioner), new Type[5]
		{
			typeof(RotaryTable1Axis),
			typeof(RotaryTable2Axes),
			typeof(OppositeRotaryTable2Axes),
			typeof(RotaryTable2Axes),
			typeof(RotaryTable2Axes)
		}),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemPanAndTilt), new Type[1] { typeof(PanAndTilt) }),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemEndEffector), new Type[1] { typeof(EndEffector) }),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemTable), new Type[2]
		{
			typeof(FixedObject),
			typeof(FixedTable)
		}),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemMachineOnLinearAxis), new Type[1] { typeof(MachineOnLinearAxis) }),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemMillingMachine), new Type[1] { typeof(MillingMachine) }),
		(Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemSwissTypeMachine), new Type[1] { typeof(SwissType2FBMachine) })
	};

		public static readonly List<string> MechanismsBrands = new List<string>
		{
			"DORNEZO SYSTEM", "ABB", "ArmTech", "Arran", "ArtiMat", "Asem", "Bahr", "BaoJi", "BestWay", "Bibeau",
			"Bolko", "Borunte", "Buhz", "Cartesio", "CGN Fanuc", "Chaokong", "Chengdu Techman", "Chengwei", "Common Robot", "Cosros",
			"CRB", "CYBOTECH", "Daihen", "DAKIN", "DaRong", "DENSO", "Dima", "Dobot", "DongFen", "DoosanRobotics",
			"DORAN", "DRAGON+", "Duoli", "Dynamic Arms", "EPSON", "Estun", "Excellenc", "FANUC", "Fanya", "FAW Jiefang",
			"ferrobotics", "Flame Robotics", "Frenki", "Fuglesteg", "Gabler", "Galaxy Robot", "Gamma", "YuanCheng", "Gerardi", "Gimatic",
			"Goodway", "GSK Robot", "Hanshin", "HAS Robotics", "Haso", "HICOBOT", "Hiltmann", "HIWIN", "HUARUI", "HUASHU",
			"HudeRobot", "Huitong Roboit", "Hurco", "Hyundai", "IBS International", "ISSIS", "IWASAKI ELECTRIC", "J.v.D. Water", "Jaka", "Janome",
			"Jcentre", "JQ ROBOT", "JUKI", "JZROBOT", "Kassow Robots", "KAWASAKI", "KNR Systems", "KONGSBERG", "KraussMaffei", "Krones",
			"KUKA", "KUNG HWANG", "Kydd", "LACDilai", "Laosun", "LiFang", "LIG Nex1", "LIMAN", "LS Mtron", "MAZAK",
			"Mecademic Robots", "MECATECHNO", "Meller Group", "Mespack", "MICO", "Minimill", "MITSUBISHI", "Mk Technology", "New Pencil", "NIOG",
			"NUMIRTECH", "OBERG.DK", "OCCAM", "Okamoto", "Oki/Hanbit", "OnRobot", "OnsRobot", "OTC Daihen", "Otto Bock", "Ottobock",
			"PalPolymer", "Parker", "Pathfinder Schiller SA", "PEZZUTO", "PILZ", "POLYMONT", "POSMAC", "POWER ROBOT", "Premium Parts, Inc.", "PRODEX",
			"Push Corporation", "QJCOEN", "Quanser", "RALAB Automation", "RMA roboter-montage-automation", "RV-BOT", "RZ RoboticX", "SAGA Robots", "SCHUNK", "Schuster Maschinenvertrieb",
			"SeiCoS srl", "Seiko", "Sesame Automation", "SHANGHAI DRAGON", "SIASUN", "Sinkinetix Kft.", "SMC", "SMI Robot Systems", "SMT-M", "Snegovikonline",
			"Sonceboz", "SONY", "STAUBLI", "STAUD Clean Tec GmbH", "Stellar Delta Robot", "STMicroelectronics", "SUDA AIWA", "Syscon", "TAE Technologies", "TECHMAN",
			"TEMAI AUTOMATION", "TESTOU", "THK", "TOPOW", "Tuorui Robot Automation", "Tutorial", "TYROLIT Schleifmittelwerke Swarovski K.G.", "Upibot", "URSTran", "USUI KIKAI",
			"UVD Robots", "VISAION", "Villiger Sauer", "Waldrich Coburg", "Waterjet One", "Xpeng Robotics", "XYRobots", "Yamaha", "YASKAWA", "YiHong",
			"Zhongjiao Robot Co.,Ltd", "ZOLLER"
		};

		public static readonly string AditionalToolTransform = "AditionalToolTransform";

		public static readonly string TCPBase = "TCPBase";

		public static readonly string folderTag = "folder";

		public static readonly string imageTag = "kinematic image";

		public static readonly string resultNodeTag = "result node";

		public static readonly string kinematicLinkTag = "kinematic link";

		public static readonly string kinematicJointTag = "kinematic joint";

		public static readonly string kinematicJointImageTag = "kinematic-joint image";

		public static readonly string mainSolidLineTag = "solid line";

		public static readonly string dimensionLineTag = "dimension line";

		public static readonly string axes = "axes";

		public static readonly string tool = "tool";

		/// <summary>
		/// Static readonly fields are initialized in textual order, so every tag joined into
		/// HierarchyTagMask must be declared above it. A tag declared below the mask would still be
		/// null when the mask is built.
		/// </summary>
		public static readonly string steerwheelComponent = "steerwheelComponent";

		/// <summary>
		/// The tags are joined with "|" in this fixed order.
		/// </summary>
		public static readonly string HierarchyTagMask = folderTag + "|" + imageTag + "|" + resultNodeTag + "|" + kinematicLinkTag + "|" + kinematicJointTag + "|" + kinematicJointImageTag + "|" + mainSolidLineTag + "|" + dimensionLineTag + "|" + axes + "|" + tool + "|" + steerwheelComponent;

		/// <summary>
		/// The hierarchy, snap-line and part-model tags from here on are not joined into
		/// HierarchyTagMask.
		/// </summary>
		public static readonly string hierarchyMechanism = "mechanism";

		public static readonly string hierarchyConnector = "connector";

		public static readonly string snapLineTag = "snap line";

		public static readonly string hierarchyMachineNode = "hierarchy machine node";

		public static readonly string hierarchyMachineBase = "hierarchy machine base";

		public static readonly string hierarchyMachineWorkpiece = "hierarchy machine workpiece";

		public static readonly string hierarchyMachineTool = "hierarchy machine tool";

		public static readonly string partModel = "part model";

		public static readonly string MainSceneController = null;

		public static readonly string StartupArgsFnFlag = "#FILENAME";

		/// <summary>
		/// Set by default from App; the setter allows overriding at runtime.
		/// </summary>
		public static string CAMName { get; set; } = App.Name;


		/// <summary>
		/// Defaults to App.Version. Overriding it does not change PipeServerName or
		/// ArgumentsDelimiter, which read App.Version directly.
		/// </summary>
		public static int CAMVersion { get; set; } = App.Version;


		public static bool IsTestingMode { get; private set; }

		/// <summary>
		/// Stays 0 until FirstInit runs, and so do the two sizes below.
		/// </summary>
		public static float ScaleFactor { get; private set; }

		/// <summary>
		/// Held in already-scaled units, so multiplying it by ScaleFactor again would scale it
		/// twice.
		/// </summary>
		public static float ToolBarHeight { get; private set; }

		public static float ParametersPanelWidth { get; private set; }

		/// <summary>
		/// Synchronous and not localized: the label is the fixed text "XML ". Every filter label in
		/// this class ends with a space.
		/// </summary>
		public static ExtensionFilter[] GetSchemeSupportedFilesExt()
		{
			return new ExtensionFilter[1]
			{
				new ExtensionFilter("XML ", "xml")
			};
		}

		/// <summary>
		/// An empty extension is used for folder selection.
		/// </summary>
		public static async Task<ExtensionFilter[]> GetSchemeSupportedFolderExt()
		{
			// If the lookup fails, GetLocalizedString returns "", so the filter label becomes a
			// single space.
			string filterName = await Localization.GetLocalizedString(Localization.StringsKeys.OpenFileDialog.OFDTextSchemeFolder, null);
			return new ExtensionFilter[1] { new ExtensionFilter(filterName + " ", "") };
		}

		public static async Task<ExtensionFilter[]> GetApplicationsSupportedExt()
		{
			// Limits the dialog to "exe" files.
			string filterName = await Localization.GetLocalizedString(Localization.StringsKeys.OpenFileDialog.OFDTextApplication, null);
			return new ExtensionFilter[1]
			{
				new ExtensionFilter(filterName + " ", "exe")
			};
		}

		public static async Task<ExtensionFilter[]> GetAllSupportedFilesExt()
		{
			// The same localized label heads the combined entry in GetImageSupportedExt.
			string filterName = await Localization.GetLocalizedString(Localization.StringsKeys.OpenFileDialog.OFDTextSupportedExt, null);
			// The first entry joins every format listed after it; the array size must match the
			// entry count.
			return new ExtensionFilter[10]
			{
				new ExtensionFilter(filterName + " ", "osd", "stl", "stp", "step", "x_t", "x_b", "igs", "iges", "3dm",
					"sldprt", "sldasm", "par", "psm", "pwd", "asm", "jt"),
				new ExtensionFilter("OSD ", "osd"),
				new ExtensionFilter("STL ", "stl"),
				new ExtensionFilter("STEP ", "stp", "step"),
				new ExtensionFilter("Parasolid ", "x_t", "x_b"),
				new ExtensionFilter("IGES ", "igs", "iges"),
				new ExtensionFilter("Rhino ", "3dm"),
				new ExtensionFilter("SolidWorks ", "sldprt", "sldasm"),
				new ExtensionFilter("Solid Edge ", "par", "psm", "pwd", "asm"),
				new ExtensionFilter("JTOpen ", "jt")
			};
		}

		public static async Task<ExtensionFilter[]> GetImageSupportedExt()
		{
			// As in GetAllSupportedFilesExt, the first entry joins the three extensions that
			// follow, and the array size of 4 must match the entry count.
			string filterName = await Localization.GetLocalizedString(Localization.StringsKeys.OpenFileDialog.OFDTextSupportedExt, null);
			return new ExtensionFilter[4]
			{
				new ExtensionFilter(filterName + " ", "png", "jpg", "jpeg"),
				new ExtensionFilter("PNG ", "png"),
				new ExtensionFilter("JPG ", "jpg"),
				new ExtensionFilter("JPEG ", "jpeg")
			};
		}

		public static async Task<ExtensionFilter[]> GetSerializedMechanismsSupportedExt()
		{
			string filterName = await Localization.GetLocalizedString(Localization.StringsKeys.OpenFileDialog.OFDTextSerializedMechanism, null);
			// A single filter for the "mmm" extension.
			return new ExtensionFilter[1]
			{
				new ExtensionFilter(filterName + " ", "mmm")
			};
		}

		/// <summary>
		/// The checks run in order, so a type matching more than one branch gets the earlier name.
		/// A null mechanism returns "Unknown".
		/// </summary>
		public static string GetMechanismFamilyName(this Mechanism mechanism)
		{
			// Relies on Mechanism's implicit conversion to bool; any value that converts to false
			// yields "Unknown" before the type tests run.
			if (!mechanism)
			{
				return "Unknown";
			}
			// Machine is tested first, so a type that is both a Machine and a Robot gets
			// "CNCMachine".
			if (mechanism is Machine)
			{
				return "CNCMachine";
			}
			if (mechanism is Robot)
			{
				return "ArticulatedRobot";
			}
			if (mechanism is RotaryTable1Axis)
			{
				return "RotaryPositioner";
			}
			if (mechanism is Rail1LinearAxis)
			{
				return "LinearPortal";
			}
			if (mechanism is EndEffector)
			{
				return "EndEffector";
			}
			// FixedTable and FixedObject share one family name; a type that matches none of the
			// branches falls through to "Unknown".
			if (mechanism is FixedTable || mechanism is FixedObject)
			{
				return "StaticObject";
			}
			return "Unknown";
		}

		/// <summary>
		/// The two machine types return the key name instead of its English text.
		/// </summary>
		public static string GetMechanismReadableNameByType(Type mechType)
		{
			if (mechType == typeof(MillingMachine))
			{
				// For example, MillingMachine returns the string "MItemMillingMachine", even
				// though MechanismTypeNames also lists it with its English text.
				return Localization.StringsKeys.MechanismTypes.MItemMillingMachine.ToString();
			}
			if (mechType == typeof(SwissType2FBMachine))
			{
				return Localization.StringsKeys.MechanismTypes.MItemSwissTypeMachine.ToString();
			}
			// The scan stops at the first match. RotaryTable2Axes therefore gets the
			// MItem2AxesTable text, which comes before the axial and parallel positioner entries
			// for the same type. If the English table was not loaded when the list was built, a
			// match returns "".
			foreach (var (typeName, type) in MechanismTypeNames)
			{
				if (type == mechType)
				{
					return typeName;
				}
			}
			// A type missing from the list, or a null type, gets the enum member name
			// "MItemMechanism" rather than English text.
			return Localization.StringsKeys.MechanismTypes.MItemMechanism.ToString();
		}

		/// <summary>
		/// The name comparison ignores case and uses the current culture. A null type is caught and
		/// gives false.
		/// </summary>
		public static bool IsRobotType(string type)
		{
			try
			{
				// Only the three six-axis arm types are checked, by their short class Name. So
				// "Robot6Axes" and "cobot6axes" match, while "RobotOnLinearAxis" or a
				// namespace-qualified name does not.
				Type[] robotTypes = new Type[3]
				{
					typeof(Robot6Axes),
					typeof(Robot6AxesHeavyDuty),
					typeof(Cobot6Axes)
				};
				foreach (Type robotType in robotTypes)
				{
					if (type.Equals(robotType.Name, StringComparison.CurrentCultureIgnoreCase))
					{
						return true;
					}
				}
			}
			catch (Exception e)
			{
				MLogger.Error(e);
			}
			return false;
		}

		/// <summary>
		/// Heights and widths are stored already multiplied by the scale factor, e.g. 40 at 1.5
		/// becomes 60.
		/// </summary>
		public static void FirstInit(float scaleFactor, float toolBarHeight, float parametersPanelWidth)
		{
			// ScaleFactor itself is stored unscaled. Each call recomputes the sizes from the
			// passed values, so calling FirstInit twice does not compound the scaling.
			ScaleFactor = scaleFactor;
			ToolBarHeight = toolBarHeight * scaleFactor;
			ParametersPanelWidth = parametersPanelWidth * scaleFactor;
		}

		/// <summary>
		/// Must be called before the download URLs are used; until then they are null.
		/// </summary>
		public static void InitServerUrl()
		{
			// The base address comes from the connector's GetServerURL at call time, so calling
			// this again after that address changes rebuilds all four URLs.
			DORNEZO_SERVER_API_APP = DornezoLMConnector.GetServerURL() + "/DornezoServerApi";
			// Built from the app URL assigned on the line above, so that assignment must come
			// first.
			DORNEZO_SERVER_API_PUBLIC_URL = DORNEZO_SERVER_API_APP + "/ApiPublic";
			// Ends with an open mechanismguid query parameter; appending a mechanism's guid
			// completes the request URL.
			DOWNLOAD_MECHANISM_PREVIEW_URL = DORNEZO_SERVER_API_APP + "/GetMechanismPreview?mechanismguid=";
			DOWNLOAD_MECHANISM_URL = DORNEZO_SERVER_API_APP + "/DownloadMechanismFile?mechanismguid=";
		}
	}
}
