/*
 * Supplies the string keys and type names used to find entries in machine scheme templates, a
 * helper that turns a connection type into a group key, a builder for robot extension template
 * paths, and a lookup from template type name to resource path. Template nodes are matched against
 * these constants by Id or Type, as the holder and axis setup does with HolderType,
 * DefaultClampID, TWorkpieceHolderNode and "Axis" plus a node name. The one shared mutable state
 * is MachineTypesPaths, which the static constructor fills once, before the first use of any
 * non-const static member.
 */
using Assets.Scripts.Common;

using System.Collections.Generic;

namespace Assets.Scripts.Model.MachineScheme
{
    /// <summary>
    /// Every member is either a compile-time const or a static member; reading a const does not run
    /// the static constructor, and only MachineTypesPaths and the two static methods do.
    /// </summary>
    public static class SCConstants
    {
        /// <summary>
        /// Node types of the machine scheme XML that the code names (the names are written as the node type).
        /// </summary>
        public enum ScNodeTypes
        {
            /// <summary>
            /// Each of these 14 members has a string constant below with identical text, so
            /// ScNodeTypes.Matrix.ToString() equals Matrix; the members take the values 0 to 13 in
            /// declaration order, so inserting one shifts the numbers of all members after it.
            /// </summary>
            CalibrationData,
            CalibrationSupportMachineNode,
            ImageFile,
            MachineDimensions,
            MachineStateParameters,
            Matrix,
            RobotWorldLocation,
            Rotation,
            Schema,
            String,
            TComplexTransformation3d,
            TMachineNode,
            TMachineStateParameter,
            Translation,
        }

        /// <summary>
        /// Maps a connection type to the group key used in templates; every type other than Linear
        /// and Rotary goes to GroupOther.
        /// </summary>
        public static string GetGroupByConnectionType(Node.ConnectionType ConnectionType)
        {
                // Worked cases: Rotary returns "RotaryAxis", Linear returns "LinearAxis", and any
                // other value, including an unnamed integer cast to the enum, returns "Other"; the
                // method never returns null.
                switch (ConnectionType)
                {
                    case Node.ConnectionType.Linear:
                        return GroupLinear;
                    case Node.ConnectionType.Rotary:
                        return GroupRotary;
                    default:
                        return GroupOther;
                }
        }

        /// <summary>
        /// Underscores and spaces are stripped from the robot type, so "OTC_Daihen" gives
        /// "OTCDaihenRobotExtensions" under the robot extensions path.
        /// </summary>
        public static string GetCalibrableTMachineNodeTemplatePath(string robotType) => PublicConstants.RobotsExtensionsTemplatesResourcesPath + robotType.Replace("_", "").Replace(" ", "") + "RobotExtensions";

        /// <summary>
        /// The text is "ID" in capitals although the member is named Id, so a template entry
        /// spelled "Id" would not match this key under a case-sensitive comparison.
        /// </summary>
        public const string Id = "ID";
        /// <summary>
        /// Type, String, Double, Matrix and SCType are field names of this class, so inside it
        /// those simple names mean these constants, and any type with the same name must be written
        /// with its namespace here.
        /// </summary>
        public const string Type = "Type";
        /// <summary>
        /// Caption, Enabled, Parent, DefaultValue and ImageFile carry the same text as the matching
        /// SCType property names, while Id differs from its property in letter case.
        /// </summary>
        public const string Caption = "Caption";
        public const string Enabled = "Enabled";
        public const string Parent = "Parent";
        public const string World = "World";
        /// <summary>
        /// Like most keys here, Address has text equal to its member name; the exceptions include
        /// Id, the collision keys, SimpleWorkpieceNodeWrapper, RobotBase and Swiss2FBMachine.
        /// </summary>
        public const string Address = "Address";
        /// <summary>
        /// Min and Max are the same keys for every kind of axis.
        /// </summary>
        public const string Min = "Min"; // for all axes
        public const string Max = "Max";
        public const string InitialValue = "InitialValue";
        public const string Incr = "Incr";
        public const string Priority = "Priority";
        public const string Order = "Order";
        public const string AxisControl = "AxisControl";
        public const string HasBrake = "HasBrake";
        public const string SupportShortestPathRotation = "SupportShortestPathRotation";
        public const string DefaultValue = "DefaultValue";
        public const string ImageFile = "ImageFile";
        public const string ParameterName = "ParameterName";
        public const string Group = "Group";
        /// <summary>
        /// The rotary group only has meaning when read together with GroupLinear.
        /// </summary>
        public const string GroupRotary = "RotaryAxis"; // Обретает смысл только в связке с GroupLinear.
        /// <summary>
        /// GetGroupByConnectionType returns this value for Linear connections; the three group keys
        /// have distinct text, so no two connection groups collide.
        /// </summary>
        public const string GroupLinear = "LinearAxis";
        public const string GroupOther = "Other";

        /// <summary>
        /// Each AxisAnPos key is the matching AxisAn key further down plus "Pos", for example
        /// AxisA1 + "Pos" gives "AxisA1Pos"; the two sets are separate keys and cannot stand in for
        /// each other.
        /// </summary>
        public const string AxisA1Pos = "AxisA1Pos";
        public const string AxisA2Pos = "AxisA2Pos";
        public const string AxisA3Pos = "AxisA3Pos";
        public const string AxisA4Pos = "AxisA4Pos";
        public const string AxisA5Pos = "AxisA5Pos";
        public const string AxisA6Pos = "AxisA6Pos";
        /// <summary>
        /// InitNodeFromXmlTemplate joins this prefix with a node name to find an axis entry, so
        /// template Ids must follow the pattern "Axis" plus node name.
        /// </summary>
        public const string Axis = "Axis";
        /// <summary>
        /// AxisE plus a digit gives the external axis Ids below, for example AxisE + "3" is
        /// "AxisE3"; the same text also comes from Axis plus a node name "E3", the form
        /// InitNodeFromXmlTemplate builds.
        /// </summary>
        public const string AxisE = "AxisE";
        /// <summary>
        /// These keys do not follow the AxisE pattern: ExtAxis1Pos is not AxisE1 + "Pos", so
        /// external axis position keys cannot be built by appending a suffix to the axis Ids.
        /// </summary>
        public const string ExtAxis1Pos = "ExtAxis1Pos";
        public const string ExtAxis2Pos = "ExtAxis2Pos";
        public const string ExtAxis3Pos = "ExtAxis3Pos";
        public const string ExtAxis4Pos = "ExtAxis4Pos";
        public const string ExtAxis5Pos = "ExtAxis5Pos";
        public const string ExtAxis6Pos = "ExtAxis6Pos";

        /// <summary>
        /// A1, A3 and A5 also end FlipA1, FlipA3 and FlipA5 further down; A2, A4 and A6 have no
        /// flip key.
        /// </summary>
        public const string A1 = "A1";
        public const string A2 = "A2";
        public const string A3 = "A3";
        public const string A4 = "A4";
        public const string A5 = "A5";
        public const string A6 = "A6";

        /// <summary>
        /// The text matches what bool.ToString() produces, so a bool written with ToString compares
        /// equal to True or False under an ordinal comparison.
        /// </summary>
        public const string True = "True";
        public const string False = "False";
        public const string AxisAngleRad = "AxisAngleRad";
        public const string NeedCompensateFromWorldPosition = "NeedCompensateFromWorldPosition";

        /// <summary>
        /// MachineDimensions also names a ScNodeTypes member, so the same text serves as a key here
        /// and as an enum name there.
        /// </summary>
        public const string MachineDimensions = "MachineDimensions";
        public const string Simulation = "Simulation";
        public const string CDIgnoreList = "CDIgnoreList";
        public const string SCArray = "SCArray";
        public const string CollisionPair = "CollisionPair";
        /// <summary>
        /// The four collision keys hold shorter text than their member names: the text is "Node1",
        /// "Node2", "NodeID" and "WithChildren", with no "Collision" prefix.
        /// </summary>
        public const string CollisionNode1 = "Node1";
        public const string CollisionNode2 = "Node2";
        public const string CollisionNodeID = "NodeID";
        public const string CollisionWithChildren = "WithChildren";

        /// <summary>
        /// RobotBase further down holds "Use" plus this text, "UseRobotDesignLocation", so it is a
        /// separate key even though it contains this one.
        /// </summary>
        public const string RobotDesignLocation = "RobotDesignLocation";
        public const string RobotWorldLocation = "RobotWorldLocation";
        public const string RobotSize = "RobotSize";
        public const string ToolData = "ToolData";
        public const string ToolLength = "ToolLength";
        public const string Convention = "Convention";
        public const string BaseCS = "BaseCS";
        /// <summary>
        /// Single-letter keys such as these, A to R below, L and N match only an entry whose text
        /// is exactly that letter, so "X" does not match "TranslationX" or "OffsetX".
        /// </summary>
        public const string X = "X";
        public const string Y = "Y";
        public const string Z = "Z";
        public const string R1 = "R1";
        public const string R2 = "R2";
        public const string R3 = "R3";
        public const string R4 = "R4";

        /// <summary>
        /// A, B and C have different text from A1 to A6 and AxisA1 to AxisA6; "B" is also the name
        /// of the last STM_NodeType member, whose ToString gives this same text.
        /// </summary>
        public const string A = "A";
        public const string B = "B";
        public const string C = "C";
        public const string O = "O";
        public const string T = "T";
        public const string W = "W";
        public const string P = "P";
        public const string R = "R";

        /// <summary>
        /// q1 to q4 are the only keys in this class that start with a lower-case letter, so under a
        /// case-sensitive comparison "Q1" would not match.
        /// </summary>
        public const string q1 = "q1";
        public const string q2 = "q2";
        public const string q3 = "q3";
        public const string q4 = "q4";

        /// <summary>
        /// Rx, Ry, Rz and Rw form a set separate from q1 to q4 and from R1 to R4; none of these
        /// three sets shares text with another.
        /// </summary>
        public const string Rx = "Rx";
        public const string Ry = "Ry";
        public const string Rz = "Rz";
        public const string Rw = "Rw";
        public const string Rz1 = "Rz1";
        public const string Rz2 = "Rz2";

        /// <summary>
        /// Each spindle model key is SpindleModel plus a plain key below: SpindleModel +
        /// RotationAngleX gives "SpindleModelRotationAngleX", and SpindleModel + TranslationZ gives
        /// "SpindleModelTranslationZ".
        /// </summary>
        public const string SpindleModelRotationAngleX = "SpindleModelRotationAngleX";
        public const string SpindleModelRotationAngleY = "SpindleModelRotationAngleY";
        public const string SpindleModelRotationAngleZ = "SpindleModelRotationAngleZ";

        public const string SpindleModelTranslationX = "SpindleModelTranslationX";
        public const string SpindleModelTranslationY = "SpindleModelTranslationY";
        public const string SpindleModelTranslationZ = "SpindleModelTranslationZ";

        public const string RotationAngleX = "RotationAngleX";
        public const string RotationAngleY = "RotationAngleY";
        public const string RotationAngleZ = "RotationAngleZ";
        public const string TranslationX = "TranslationX";
        public const string TranslationY = "TranslationY";
        public const string TranslationZ = "TranslationZ";
        /// <summary>
        /// Translation and Rotation also name ScNodeTypes members with identical text.
        /// </summary>
        public const string Translation = "Translation";
        public const string Rotation = "Rotation";

        public const string Tool = "Tool";
        public const string Socket = "Socket";
        public const string Tool2 = "Tool2";
        public const string ToolBlock = "ToolBlock";
        public const string ToolBlockSelector = "ToolBlockSelector";
        public const string EndEffector = "EndEffector";
        public const string Workpiece = "Workpiece";
        public const string WorkpieceBlock = "WorkpieceBlock";
        public const string ConnectorBlock = "ConnectorBlock";
        public const string SimpleTool = "SimpleTool";
        /// <summary>
        /// SpindleModelRotation is this text plus Rotation, a separate key from SpindleModel
        /// itself.
        /// </summary>
        public const string SpindleModel = "SpindleModel";
        public const string SpindleModelRotation = "SpindleModelRotation";

        /// <summary>
        /// Each of these equals Axis plus an arm axis name, for example Axis + A6 = "AxisA6", which
        /// is the Id InitNodeFromXmlTemplate looks for when a node is named A6.
        /// </summary>
        public const string AxisA1 = "AxisA1";
        public const string AxisA2 = "AxisA2";
        public const string AxisA3 = "AxisA3";
        public const string AxisA4 = "AxisA4";
        public const string AxisA5 = "AxisA5";
        public const string AxisA6 = "AxisA6";
        /// <summary>
        /// RotaryTableBase further down is this text plus "Base", a distinct key.
        /// </summary>
        public const string RotaryTable = "RotaryTable";
        /// <summary>
        /// AxisE1 to AxisE6 follow the same Axis-plus-name pattern, giving six external axis Ids
        /// beside the six arm axis Ids.
        /// </summary>
        public const string AxisE1 = "AxisE1";
        public const string AxisE2 = "AxisE2";
        public const string AxisE3 = "AxisE3";
        public const string AxisE4 = "AxisE4";
        public const string AxisE5 = "AxisE5";
        public const string AxisE6 = "AxisE6";

        /// <summary>
        /// MechanismGuid has its own text and does not match Guid or GUID, although all three end
        /// in the same letters.
        /// </summary>
        public const string MechanismFamily = "MechanismFamily";
        public const string MechanismType = "MechanismType";
        public const string MechanismGuid = "MechanismGuid";
        public const string RobotType = "RobotType";
        public const string MMVisibility = "MMVisibility";
        public const string MachineMakerVersion = "MachineMakerVersion";
        public const string MachineMakerSettings = "MachineMakerSettings";

        /// <summary>
        /// LeadsEditedManually and Leads are separate keys even though one begins with the other.
        /// </summary>
        public const string LeadsEditedManually = "LeadsEditedManually";
        /// <summary>
        /// Guid and GUID below hold the same text, so either can be used to read the same key.
        /// </summary>
        public const string Guid = "GUID";
        /// <summary>
        /// CADFiles and CADFile differ only by the final "s", so using the wrong one looks up a
        /// different entry.
        /// </summary>
        public const string CADFiles = "CADFiles";
        public const string CADFile = "CADFile";
        public const string MultiToolBlock = "MultiToolBlock";
        public const string L = "L";
        public const string ImageFileName = "ImageFileName";
        public const string GougeDetectionTolerance = "GougeDetectionTolerance";
        public const string Leads = "Leads";
        /// <summary>
        /// ApproachRefPoints and ReturnRefPoints pair with ApproachCommands and ReturnCommands
        /// below; each pair differs only in its first word.
        /// </summary>
        public const string ApproachRefPoints = "ApproachRefPoints";
        public const string ReturnRefPoints = "ReturnRefPoints";
        public const string Rule = "Rule";
        public const string ApproachCommands = "ApproachCommands";
        public const string ReturnCommands = "ReturnCommands";
        public const string RuleID = "RuleID";
        public const string Command = "Command";
        /// <summary>
        /// OldRealBaseDiff is "Old" plus RealBaseDiff and is read as a separate entry.
        /// </summary>
        public const string RealBaseDiff = "RealBaseDiff";
        public const string OldRealBaseDiff = "OldRealBaseDiff";
        public const string UseArcInXY = "UseArcInXY";
        public const string UseArcInYZ = "UseArcInYZ";
        public const string UseArcInZX = "UseArcInZX";
        public const string RotaryTrans = "RotaryTrans";
        public const string PolarAvailable = "PolarAvailable";
        /// <summary>
        /// Each Available key has a CNCSup counterpart with different text: PolarAvailable with
        /// CNCSupPolar, and CylindAvailable with CNCSupCylind.
        /// </summary>
        public const string CNCSupPolar = "CNCSupPolar";
        public const string CylindAvailable = "CylindAvailable";
        public const string CNCSupCylind = "CNCSupCylind";
        public const string AllowRapidInsideCNCInterpolation = "AllowRapidInsideCNCInterpolation";
        public const string TCPMAvailable = "TCPMAvailable";
        public const string TCPM5AxisCompensationMode = "TCPM5AxisCompensationMode";
        public const string OutputMode = "OutputMode";
        public const string SpotAxesNode = "SpotAxesNode";
        public const string Channel = "Channel";
        public const string ExternalTool = "ExternalTool";
        public const string ExtToolNumber = "ExtToolNumber";
        public const string ExtToolCaption = "ExtToolCaption";
        public const string ToolPosition = "ToolPosition";
        /// <summary>
        /// ScNodeTypes.String.ToString() gives this same text.
        /// </summary>
        public const string String = "String";
        public const string SCCollection = "SCCollection";
        public const string SCNameSpace = "SCNameSpace";
        public const string ActiveNode = "ActiveNode";
        public const string MachineRegistrator = "MachineRegistrator";
        /// <summary>
        /// MachineStateParameters and TMachineStateParameter are both ScNodeTypes members; they
        /// differ by the T prefix and the plural, so neither matches the other.
        /// </summary>
        public const string MachineStateParameters = "MachineStateParameters";
        public const string ControlData = "ControlData";
        public const string Schema = "Schema";

        public const string RobotFrame = "RobotFrame";
        public const string RotaryTableBase = "RotaryTableBase";
        public const string Table = "Table";
        public const string FixedObject = "FixedObject";
        public const string Rails = "Rails";
        public const string ToolChangeMachineState = "ToolChangeMachineState";
        public const string ToolChange = "ToolChange";
        public const string Developer = "Developer";

        /// <summary>
        /// TypeName, SCType and AxisType are three distinct keys; InitNodeFromXmlTemplate reads
        /// only AxisType, looking for it by Type among the axis entry's children.
        /// </summary>
        public const string TypeName = "TypeName";
        public const string SCType = "SCType";
        public const string AxisType = "AxisType";
        /// <summary>
        /// InitNodeFromXmlTemplate compares an AxisType value with the literal "Rotary", ignoring
        /// case, not with this constant; both hold the same text, so "ROTARY" also gives a rotary
        /// axis, and editing this constant alone would not change that check.
        /// </summary>
        public const string Rotary = "Rotary";
        /// <summary>
        /// InitNodeFromXmlTemplate never compares against Linear: any AxisType other than Rotary,
        /// including this text, an empty value or a missing entry, gives a linear connection.
        /// </summary>
        public const string Linear = "Linear";
        public const string GUID = "GUID";
        public const string Name = "Name";
        public const string Image = "Image";
        public const string Scale = "Scale";
        /// <summary>
        /// VisMatrix is "Vis" plus Matrix and is a separate key.
        /// </summary>
        public const string Matrix = "Matrix";
        public const string Direction = "Direction";
        public const string VisMatrix = "VisMatrix";

        public const string Color = "Color";
        /// <summary>
        /// ColorR and ColorB hold the same text as R and B above; they are separate names only for
        /// readability at the call site.
        /// </summary>
        public const string ColorR = "R";
        /// <summary>
        /// Unlike ColorR and ColorB, ColorG shares its text with no other constant in this class.
        /// </summary>
        public const string ColorG = "G";
        public const string ColorB = "B";

        public const string Visible = "Visible";
        public const string VisualProperties = "VisualProperties";
        public const string SimpleWorkpiece = "SimpleWorkpiece";
        /// <summary>
        /// The member name contains "Node" but the text does not: it is SimpleWorkpiece +
        /// "Wrapper".
        /// </summary>
        public const string SimpleWorkpieceNodeWrapper = "SimpleWorkpieceWrapper";
        public const string DesignTimeValue = "DesignTimeValue";
        public const string IsTransparent = "IsTransparent";
        /// <summary>
        /// IsTransparent and Transparence are different keys with different text.
        /// </summary>
        public const string Transparence = "Transparence";

        public const string TCaseNode = "TCaseNode";
        /// <summary>
        /// AddWorkpieceHolderNode looks up the template child whose Type is this text and passes it
        /// to InitHolderNode, which then reads HolderType and DefaultClampID from it.
        /// </summary>
        public const string TWorkpieceHolderNode = "TWorkpieceHolderNode";
        public const string TMachineAxis = "TMachineAxis";
        public const string TMachineNode = "TMachineNode";

        public const string TToolAxisX = "TToolAxisX";
        public const string TToolAxisY = "TToolAxisY";
        public const string TToolAxisZ = "TToolAxisZ";
        public const string TMillToolHolder = "TMillToolHolder";

        public const string TRegisterMachineRecord = "TRegisterMachineRecord";
        public const string TMachineStateParameter = "TMachineStateParameter";
        /// <summary>
        /// AddToolHolderNode does the same lookup with this text, so tool holders and workpiece
        /// holders read their settings from differently typed children of the template node they
        /// are given.
        /// </summary>
        public const string TToolHolderNode = "TToolHolderNode";
        public const string TAvailableMachiningApplications = "TAvailableMachiningApplications";
        /// <summary>
        /// TRotateX to TTranslateZ are six names built from "T", an operation word and an axis
        /// letter; they differ from RotationAngleX and TranslationX above.
        /// </summary>
        public const string TRotateX = "TRotateX";
        public const string TRotateY = "TRotateY";
        public const string TRotateZ = "TRotateZ";
        public const string TTranslateX = "TTranslateX";
        public const string TTranslateY = "TTranslateY";
        public const string TTranslateZ = "TTranslateZ";

        public const string Origin = "Origin";
        public const string Double = "Double";
        public const string ComplexType = "ComplexType";

        public const string Indexed5AxisCompensationMode = "Indexed5AxisCompensationMode";
        public const string IsToolTipCompensated = "IsToolTipCompensated";
        public const string IsWorkpieceZeroCompensated = "IsWorkpieceZeroCompensated";
        public const string IsCoordinateAxesCompensated = "IsCoordinateAxesCompensated";
        public const string LocalCS = "LocalCS";
        public const string MoveWCSwithRobotBase = "MoveWCSwithRobotBase";
        public const string RobotBaseAxisID = "RobotBaseAxisID";
        public const string IsParallelJoints23 = "IsParallelJoints23";
        public const string ToolFrameOutput = "ToolFrameOutput";
        public const string SwapToolAndWorkpieceFrames = "SwapToolAndWorkpieceFrames";
        public const string CirclesDivision = "CirclesDivision";
        public const string UseArc = "UseArc";
        public const string MinArcLength = "MinArcLength";
        public const string MaxArcRadius = "MaxArcRadius";
        public const string SpatialArcs = "SpatialArcs";
        public const string MinDistance = "MinDistance";
        public const string Supported = "Supported";
        public const string DefaultFlips = "DefaultFlips";
        public const string FlipA1 = "FlipA1";
        public const string FlipA3 = "FlipA3";
        public const string FlipA5 = "FlipA5";
        public const string SimulationResolution = "SimulationResolution";
        public const string ReorientationMode = "ReorientationMode";
        public const string TComplexTransformation3d = "TComplexTransformation3d";
        public const string SupportedToolTypes = "SupportedToolTypes";
        /// <summary>
        /// CalibrationData and CalibrationSupportMachineNode further down are both ScNodeTypes
        /// members as well.
        /// </summary>
        public const string CalibrationData = "CalibrationData";
        public const string UniqueNumber = "UniqueNumber";
        public const string DiffBaseFrame = "DiffBaseFrame";
        /// <summary>
        /// The constant name and its text differ on purpose of lookup: the key actually read from
        /// the template is "UseRobotDesignLocation".
        /// </summary>
        public const string RobotBase = "UseRobotDesignLocation";
        public const string CalibrationSupportMachineNode = "CalibrationSupportMachineNode";

        /// <summary>
        /// Key of the template child that InitHolderNode reads to choose between left and right
        /// lathe spindles.
        /// </summary>
        public const string HolderType = "HolderType";
        /// <summary>
        /// Key of the template child that sets a holder's default clamp ID.
        /// </summary>
        public const string DefaultClampID = "DefaultClampID";

        // Multi-tool turn
        public const string TODTurnTool = "TODTurnTool";
        /// <summary>
        /// TMainAxialTool and TSubAxialTool differ only in Main and Sub, like MainAxialTools and
        /// SubAxialTools further down.
        /// </summary>
        public const string TMainAxialTool = "TMainAxialTool";
        public const string TSubAxialTool = "TSubAxialTool";
        public const string TAxialToolParams = "TAxialToolParams";
        public const string TODToolParams = "TODToolParams";
        public const string TCntToolParams = "TCntToolParams";
        /// <summary>
        /// Three block keys are tool keys plus "Block": ODTurnTools gives "ODTurnToolsBlock",
        /// ODDriveTools gives "ODDriveToolsBlock" and CounterTools gives "CounterToolsBlock".
        /// </summary>
        public const string ODTurnToolsBlock = "ODTurnToolsBlock";
        public const string ODDriveToolsBlock = "ODDriveToolsBlock";
        public const string AxialBlock = "AxialBlock";
        public const string CounterToolsBlock = "CounterToolsBlock";

        public const string MainSpindle = "MainSpindle";
        public const string SubSpindle = "SubSpindle";
        public const string LatheTools = "LatheTools";
        public const string ODTools = "ODTools";
        public const string ODTurnTools = "ODTurnTools";
        public const string ODDriveTools = "ODDriveTools";
        public const string MainAxialTools = "MainAxialTools";
        public const string SubAxialTools = "SubAxialTools";
        public const string AxialTools = "AxialTools";
        public const string CounterTools = "CounterTools";
        public const string SubTools = "SubTools";
        public const string SubSpindleTools = "SubSpindleTools";
        /// <summary>
        /// AxialBlockNode is AxialBlock + "Node", a separate key.
        /// </summary>
        public const string AxialBlockNode = "AxialBlockNode";
        public const string ODBlockSelector = "ODBlockSelector";
        /// <summary>
        /// Back and Sub each have both a BlockSelector key and a Socket key, while OD has
        /// ODBlockSelector and ODDriveSocket.
        /// </summary>
        public const string BackBlockSelector = "BackBlockSelector";
        public const string SubBlockSelector = "SubBlockSelector";
        public const string SubSocket = "SubSocket";
        public const string BackSocket = "BackSocket";
        public const string ODDriveSocket = "ODDriveSocket";
        public const string OffsetX = "OffsetX";
        public const string OffsetY = "OffsetY";
        public const string OffsetZ = "OffsetZ";
        /// <summary>
        /// StepY is Step plus "Y"; this class has no StepX or StepZ key.
        /// </summary>
        public const string Step = "Step";
        public const string StepY = "StepY";
        public const string Thickness = "Thickness";
        public const string HolderParams = "HolderParams";
        public const string CenterX = "CenterX";
        public const string CenterY = "CenterY";
        public const string CenterZ = "CenterZ";
        /// <summary>
        /// The three axis Id keys are an axis letter plus "AxisID", the same ending used by
        /// RobotBaseAxisID.
        /// </summary>
        public const string XAxisID = "XAxisID";
        public const string YAxisID = "YAxisID";
        public const string ZAxisID = "ZAxisID";

        // Other constants
        public const string N = "N";

        // Предопределенные типы инструментов.
        public const string MillTool = "MillTool";

        /// <summary>
        /// STM_ConnectorType.MillTool.ToString() gives the same text as MillTool, but
        /// STM_ConnectorType.LatheTool does not match LatheCutter.
        /// </summary>
        public const string LatheCutter = "LatheCutter";
        public const string Cutter6D = "Cutter6D";
        public const string Gripper = "Gripper";

        /// <summary>
        /// AbstractMachine is a MachineTypesPaths key and also the last part of two of its paths:
        /// its own and the one for AbstractArticulatedRobot.
        /// </summary>
        public const string AbstractMachine = "AbstractMachine";
        /// <summary>
        /// The key name differs from the folder: the static constructor maps this key to the
        /// "SwissTemplate" resource.
        /// </summary>
        public const string Swiss2FBMachine = "SwissLathe2ChannelTemplate";
        public const string AbstractArticulatedRobot = "AbstractArticulatedRobot";

        /// <summary>
        /// MachineTypes is both the first key of MachineTypesPaths and the name appended to the
        /// machines prefix to form its path.
        /// </summary>
        public const string MachineTypes = "MachineTypes";

        /// <summary>
        /// Коллекция с путями доступа к типам станков. Используется при клонировании внутренних типов для станка при работе "новый" и добавлении нового станка из библиотеки для работы со станками.
        /// </summary>
        public static readonly Dictionary<string, string> MachineTypesPaths;

        /// <summary>
        /// Builds the lookup from template type to resource path once; Dictionary.Add throws on a
        /// repeated key, so every key here must be unique.
        /// </summary>
        static SCConstants()
        {
            // No comparer is passed, so keys match by case-sensitive ordinal equality; each path
            // is a plain concatenation with no separator added, and readonly on the field prevents
            // only reassignment, not adding or removing entries.
            var machinesPaths = new Dictionary<string, string>();
            // If any Add in this constructor throws, type initialisation fails and every later use
            // of MachineTypesPaths or the two static methods throws TypeInitializationException;
            // nothing retries it.
            machinesPaths.Add(SCConstants.MachineTypes, PublicConstants.MachinesTemplatesResourcesPath + SCConstants.MachineTypes);
            machinesPaths.Add(SCConstants.AbstractMachine, PublicConstants.MachinesTemplatesResourcesPath + SCConstants.AbstractMachine);
            // The first four entries use the machines templates prefix; every entry after them
            // uses the robots templates prefix.
            machinesPaths.Add(SCConstants.Swiss2FBMachine, PublicConstants.MachinesTemplatesResourcesPath + "SwissTemplate");
            // The articulated robot reuses the abstract machine template path rather than a folder
            // of its own.
            machinesPaths.Add(SCConstants.AbstractArticulatedRobot, PublicConstants.MachinesTemplatesResourcesPath + SCConstants.AbstractMachine);
            // For most robot entries the resource name is the key with "Robot" removed, so a key
            // "XRobotTemplate" gives the robots prefix plus "XTemplate"; the two extra variants of
            // this key and the underscored key are the exceptions.
            machinesPaths.Add("AbbRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "AbbTemplate");
            // These three ABB variants all resolve to the same "AbbTemplate" resource.
            machinesPaths.Add("AbbRobotTemplateToolX", PublicConstants.RobotsTemplatesResourcesPath + "AbbTemplate");
            // Several keys share one path, so the map is not one-to-one and a path does not
            // identify a single key.
            machinesPaths.Add("AbbRobotTemplateWH", PublicConstants.RobotsTemplatesResourcesPath + "AbbTemplate");
            machinesPaths.Add("AuboRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "AuboTemplate");
            machinesPaths.Add("CloosRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "CloosTemplate");
            machinesPaths.Add("ComauRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "ComauTemplate");
            machinesPaths.Add("CRPRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "CRPTemplate");
            machinesPaths.Add("DensoRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "DensoTemplate");
            machinesPaths.Add("EpsonRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "EpsonTemplate");
            machinesPaths.Add("EstunRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "EstunTemplate");
            machinesPaths.Add("EverRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "EverTemplate");
            machinesPaths.Add("FanucRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "FanucTemplate");
            machinesPaths.Add("HiwinRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "HiwinTemplate");
            machinesPaths.Add("HyundaiRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "HyundaiTemplate");
            machinesPaths.Add("KawasakiRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "KawasakiTemplate");
            machinesPaths.Add("KukaRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "KukaTemplate");
            machinesPaths.Add("ManutecRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "ManutecTemplate");
            machinesPaths.Add("MitsubishiRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "MitsubishiTemplate");
            machinesPaths.Add("MotomanRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "MotomanTemplate");
            machinesPaths.Add("NewkerRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "NewkerTemplate");
            machinesPaths.Add("NachiRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "NachiTemplate");
            // The key keeps the underscore while the resource name drops it.
            machinesPaths.Add("OTC_DaihenRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "OTCDaihenTemplate");
            machinesPaths.Add("PanasonicRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "PanasonicTemplate");
            machinesPaths.Add("StaubliRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "StaubliTemplate");
            machinesPaths.Add("SunLiFiaRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "SunLiFiaTemplate");
            machinesPaths.Add("ToshibaRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "ToshibaTemplate");
            machinesPaths.Add("TurinRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "TurinTemplate");
            // A new template type is added as one more Add line before the assignment below, with
            // a key that is not already present.
            machinesPaths.Add("UniversalRobotTemplate", PublicConstants.RobotsTemplatesResourcesPath + "UniversalTemplate");
            // Assigned only after all entries are added, so readers never see a half-filled
            // dictionary.
            MachineTypesPaths = machinesPaths;
        }
    }
}
