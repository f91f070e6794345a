/*
 * Moves machine and robot schemes between the SCType tree of a scheme file and the in-memory
 * assembly of mechanisms, nodes and movable connections. On import, LoadMechanismFromXML creates
 * one mechanism per machine node. LoadMechanismNodesFromXML then walks its axes depth first,
 * pairing model nodes with XML nodes through PrepareNodes, reading poses, visual models and
 * limits, and recursing into child mechanisms that hang off connector nodes. On save, each Save
 * method first copies images with CopyImagesToDestinationFolder and then writes axis nodes and
 * machine state parameters using the returned node-to-path map. Settings, leads and collision
 * pairs are read from and written to AssemblyContext.Assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Extensions;
using Assets.Scripts.Helper.Axis;
using Assets.Scripts.Helper.Data;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Application;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using Assets.Scripts.Model.VisualModels;
using Assets.Scripts.Serialization.MachineScheme.MachineSchemeData;
using UnityEngine;
using static Assets.Scripts.Controller.Context.Localization.Localization;
using File = System.IO.File;

namespace Assets.Scripts.Serialization.MachineScheme
{
    /// <summary>
    /// Provides static routines for loading and saving machine schemes
    /// </summary>
    public static class MachineSchemeDataConverter
    {
        #region Methods

        #region Import

        /// <summary>
        /// Returns true only when the scheme has a parent whose Type begins with one of the listed
        /// robot template prefixes. The scheme's own Type and any ancestor above the parent are not
        /// inspected. A missing parent or a null Type gives false. Matching is by prefix and is
        /// case-sensitive, so the prefix followed by any suffix also counts. The prefixes follow
        /// the same '&lt;RobotType&gt;RobotTemplate' pattern that LoadRobotTemplate builds.
        /// </summary>
        public static bool IsSchemeContainsRobotMechanism(SCType scheme)
        {
            // The Type null test has to come before the StartsWith calls. The && chain
            // short-circuits, so none of them runs on a null Type.
            if (scheme.Parent && scheme.Parent.Type != null &&
                (scheme.Parent.Type.StartsWith("AbstractArticulatedRobot") ||
                 scheme.Parent.Type.StartsWith("AbbRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("AuboRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("CloosRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("ComauRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("AbbRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("DensoRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("EpsonRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("EverRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("FanucRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("HiwinRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("HyundaiRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("KawasakiRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("KawasakiRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("KawasakiRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("KukaRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("ManutecRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("MitsubishiRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("MotomanRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("NachiRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("PanasonicRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("StaubliRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("SunLiFiaRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("ToshibaRobotTemplate") ||
                 scheme.Parent.Type.StartsWith("UniversalRobotTemplate")))
                return true;

            return false;
        }

        /// <summary>
        /// Asks the load session how to handle an import problem, passing it the localized message.
        /// When the session answers true, the import is cancelled by throwing
        /// ImportSchemeException. Every loader's catch block rethrows that exception instead of
        /// logging it, so it unwinds the whole recursive import. When the answer is false the
        /// method simply returns and loading continues without the missing item.
        /// </summary>
        public static async Task ErrorOnImportScheme(string message)
        {
            if (await AssemblyContext.LoadSession.ErrorOnImportScheme(message))
                throw new ImportSchemeException("Break import");
        }

        /// <summary>
        /// Load mechanism from the XML Node
        /// </summary>
        /// <param name="mechNode">XML node from the .xscheme file</param>
        /// <param name="xmlSchemeFolder">scheme folder</param>
        /// <param name="isMachineScheme"></param>
        /// <returns></returns>
        public static async Task<List<Mechanism>> LoadMechanismFromXML(SCType mechNode, string xmlSchemeFolder, bool isMachineScheme = false)
        {
            // Result order matters: the mechanism built from mechNode is added first and its
            // descendants follow. LoadMechanismNodesFromXML reads index 0 of a child result as the
            // mechanism to connect to its connector place.
            var mechanisms = new List<Mechanism>();
            // Any failure other than ImportSchemeException is logged and the list built so far is
            // returned. One malformed machine node therefore yields a partial or empty list
            // instead of aborting the rest of the import.
            try
            {
                // The Schema ancestor supplies the RobotType lookup below. Dimensions and state
                // parameters are tried by Id first and by Type second, so files using either form
                // resolve to the same nodes. Both may stay null when absent.
                var schema = mechNode.FindFirstNodeByTypeInParent("Schema");
                var machineDims = mechNode.FindFirstNodeByIdInParent("MachineDimensions");
                if (!machineDims)
                    machineDims = mechNode.FindFirstNodeByTypeInParent("MachineDimensions");

                var machineStateParams = mechNode.FindFirstNodeByIdInParent("MachineStateParameters");
                if (!machineStateParams)
                    machineStateParams = mechNode.FindFirstNodeByTypeInParent("MachineStateParameters");

                // For a machine scheme whose node is the Schema itself, that node is the machine.
                // Otherwise GetMachineNode takes mechNode itself or its first machine-type
                // descendant in depth-first order. When there is no such node there is nothing to
                // build, and an empty list is returned.
                var machineNode = isMachineScheme && mechNode.IsEqualType("Schema") ? mechNode : GetMachineNode(mechNode, isMachineScheme);
                if (!machineNode)
                    return mechanisms;

                // The RobotType node flagged as the main selected robot is preferred, and any
                // RobotType node with no attribute is the fallback. Its DefaultValue is parsed
                // into the enum. A missing node or value leaves RobotType.Unknown, which later
                // skips SetRobotType.
                SCType robNode = schema.FindFirstNodeById("RobotType", SCTypeAttribute.IsMainSelectedRobot);
                if (!robNode)
                    robNode = schema.FindFirstNodeById("RobotType", SCTypeAttribute.Undefined);

                var robType = RobotType.Unknown;
                if (robNode && robNode.DefaultValue != null)
                    robType = robNode.DefaultValue.GetEnumFromString<RobotType>();

                // The mechanism kind comes from the MechanismType child, except that machine
                // schemes are always built as MillingMachine. An empty kind means the node
                // describes no mechanism, so the empty list is returned before anything is
                // created.
                string mechType = machineNode.GetChildDefaultValueById("MechanismType");
                if (isMachineScheme)
                    mechType = "MillingMachine";
                if (mechType.Length == 0)
                    return mechanisms;

                // CreateMechanism picks the concrete Mechanism subclass from the kind string. The
                // GUID is overwritten only by a non-empty MechanismGuid; otherwise the new
                // mechanism keeps its own. SchemeId keeps the XML node Id, so LoadAssemblySettings
                // can later match RobotBaseAxisID against rails by it.
                var currentMechanism = Mechanism.CreateMechanism(mechType);
                currentMechanism.Caption = machineNode.Caption;

                var localGuid = machineNode.GetChildById("MechanismGuid");
                if (localGuid && localGuid.DefaultValue != null && localGuid.DefaultValue.Length > 0)
                    currentMechanism.GUID = localGuid.DefaultValue;
                currentMechanism.SchemeId = machineNode.Id;

                // Added before its nodes are loaded, so it stays at index 0 ahead of every child
                // mechanism appended later.
                mechanisms.Add(currentMechanism);

                // Visibility is true only for the text 'true' in any letter case. Any other
                // non-empty text hides the mechanism, and a missing or empty value keeps the
                // mechanism's default.
                var localProp = machineNode.GetChildById("MMVisibility");
                if (localProp && localProp.DefaultValue != null && localProp.DefaultValue.Length > 0)
                    currentMechanism.IsVisible = localProp.DefaultValue.ToLower().Equals("true");

                // CAD file names are resolved against the scheme folder. The copy flag is set only
                // when at least one file is listed, and the names are appended to any already
                // held.
                var cadFileNames = machineNode.GetCADFileNames(xmlSchemeFolder);

                if (cadFileNames.Count > 0)
                {
                    currentMechanism.ImportedFilesDataObject.NeedCopyCADFilesToSchemeDir = true;
                    currentMechanism.ImportedFilesDataObject.CADFiles.AddRange(cadFileNames);
                }
                else currentMechanism.ImportedFilesDataObject.NeedCopyCADFilesToSchemeDir = false;

                // Robot settings apply only to Robot subclasses with a known type. The robot
                // becomes the assembly's main robot only when the RobotType node chosen above is a
                // direct child of this machine node. A robot elsewhere in the scheme therefore
                // stays secondary.
                if (currentMechanism is Robot robot && robType != RobotType.Unknown)
                {
                    robot.SetRobotType(robType, true);
                    if (robNode.Parent == machineNode)
                        robot.IsMainRobotInAssembly = true;
                }

                // Axis loading starts at the base node and descends through the whole axis tree.
                // Mechanisms found behind connector nodes are appended after the current one.
                mechanisms.AddRange(await LoadMechanismNodesFromXML(currentMechanism, currentMechanism.BaseNode, machineNode, machineDims, machineStateParams, xmlSchemeFolder, robType));
                // Six-axis robots may have picked up end effectors while their nodes loaded, for
                // example through a tool block selector. These are searched recursively and
                // appended, so callers see them as separate mechanisms; null entries are skipped.
                if (currentMechanism is Robot6Axes machine6Axis)
                {
                    foreach (var mech in machine6Axis.GetChildMechanismsByType<EndEffector>(true))
                        if (mech) mechanisms.Add(mech);
                }
            }
            catch (Exception e)
            {
                // The cancel exception is rethrown unchanged so the abort reaches whoever started
                // the import.
                if (e is ImportSchemeException customException)
                    throw customException;
                MLogger.Error(e);
            }

            // Awaiting an already completed task just returns the list; nothing further runs
            // asynchronously here.
            return await Task.FromResult(mechanisms);
        }

        /// <summary>
        /// Loads mechanism nodes - axes, tool blocks, connector blocks
        /// </summary>
        /// <param name="mechanism">Current mechanism</param>
        /// <param name="curNode">Current node in the mechanism</param>
        /// <param name="currentXmlNode">XML node from the *.xscheme file</param>
        /// <param name="machineDimensions">XML node that contains machine dimensions</param>
        /// <param name="machineStateParams">XML node that contains machine state parameters</param>
        /// <param name="xmlSchemeFolder">scheme folder</param>
        /// <param name="mainRobotType">Main robot type</param>
        /// <returns></returns>
        private static async Task<List<Mechanism>> LoadMechanismNodesFromXML(Mechanism mechanism, Node curNode, SCType currentXmlNode, SCType machineDimensions, SCType machineStateParams, string xmlSchemeFolder, RobotType mainRobotType)
        {
            // Configures curNode from currentXmlNode and then recurses into its paired children.
            // The returned list holds only mechanisms created behind connector nodes at or below
            // curNode, never the mechanism itself.
            var childMechanisms = new List<Mechanism>();
            try
            {
                // Task.Yield makes the method return to its caller at once and continue as a
                // continuation. Each level of a deep axis tree therefore resumes separately rather
                // than all running in one synchronous stretch.
                await Task.Yield();

                #region Axis Location
                // The base node reads its full base matrix from the XML node. Every other node
                // takes a position and rotation relative to its parent, with values that may be
                // resolved through the MachineDimensions node.
                if (curNode.IsBaseNode())
                {
                    curNode.ReadBaseMatrix(currentXmlNode);
                }
                else
                {
                    curNode.Location.Position = currentXmlNode.GetMatrix_Pos_FromAxisNode(machineDimensions);
                    curNode.Location.Rotation = currentXmlNode.GetMatrix_Rot_FromAxisNode(machineDimensions);

                    // Only robots, single-axis rotary tables and single-axis rails read limits
                    // here; milling machines read theirs in a batch further down. The axis's
                    // ParameterName value names an entry in MachineStateParameters, looked up by
                    // Id and then by Type. The node's index in mechanism.Nodes selects which model
                    // node receives the values. loadedFromTemplate is false, so no per-robot-type
                    // overrides apply.
                    if (machineStateParams)
                        if (curNode.Owner is Robot || curNode.Owner is RotaryTable1Axis || curNode.Owner is Rail1LinearAxis)
                        {
                            var cn = currentXmlNode.GetChildByType("ParameterName");
                            if (cn)
                            {
                                var cn2 = machineStateParams.GetChildById(cn.DefaultValue);
                                if (!cn2)
                                    cn2 = machineStateParams.GetChildByType(cn.DefaultValue);
                                if (cn2)
                                {
                                    ReadAxisStateParameters(machineStateParams.Parent, cn2, mechanism, mechanism.Nodes.IndexOf(curNode), false);
                                }
                            }
                        }
                }

                // offset by real distance between joint 1 and joint 2
                if (curNode.Owner is Robot6Axes robot6Axis && robot6Axis.IsDifferentBaseLocation())
                {
                    // RealBaseDiff moves the split between the base and the first joints along Y.
                    // The base matrix is post-multiplied by a downward translation, applied in the
                    // base's own frame. Joint2's matrix is pre-multiplied by the matching upward
                    // one, applied in its parent's frame. With RealBaseDiff 100, the base gets
                    // Translate(0,-100,0) and Joint2 gets Translate(0,100,0). Only when
                    // RealBaseDiff is 0 and OldRealBaseDiff is non-zero is Joint1 raised instead.
                    // Each recursive call handles only the node it is on.
                    float robot6AxisBaseDiff = robot6Axis.GetFloatValueFromAdditionalData("RealBaseDiff");
                    float robot6AxisBaseDiff2 = robot6Axis.GetFloatValueFromAdditionalData("OldRealBaseDiff");

                    if (robot6AxisBaseDiff != 0)
                    {
                        if (curNode == robot6Axis.BaseNode)
                            curNode.Location.Matrix *= Matrix4x4.Translate(-(new Vector3(0, robot6AxisBaseDiff)));
                        else if (curNode == robot6Axis.Joint2)
                            curNode.Location.Matrix = Matrix4x4.Translate(new Vector3(0, robot6AxisBaseDiff)) * curNode.Location.Matrix;
                    }
                    else if (robot6AxisBaseDiff2 != 0 && curNode == robot6Axis.Joint1)
                        curNode.Location.Matrix = Matrix4x4.Translate(new Vector3(0, robot6AxisBaseDiff2)) * curNode.Location.Matrix;
                }
                #endregion

                #region Activate visual model
                // A visual model is created only when the XML node has an ImageFile child.
                // InitVisualModel may ask the user about a missing file and can end the import
                // through ImportSchemeException.
                var imageFileName = currentXmlNode.GetChildByType("ImageFile");
                if (imageFileName)
                    await InitVisualModel(curNode, machineDimensions, xmlSchemeFolder, imageFileName.DefaultValue);

                // Skin color, transparency and visibility from the XML override whatever the
                // visual model holds, but only when GetVisualProperties reports that the node
                // carries them.
                if (MachineSchemeData.MachineNodeData.GetVisualProperties(currentXmlNode, out var skinColor, out var transparence, out var visibility))
                {
                    curNode.VisualModel.SkinColor = skinColor;
                    curNode.VisualModel.Transparence = transparence;
                    curNode.VisualModel.Visibility = visibility;
                }
                #endregion

                // PrepareNodes pairs each model child of curNode with a child machine node of the
                // XML, creating model nodes for milling machines when needed. An empty result
                // means nothing could be matched, so curNode is treated as the end of a chain that
                // carries a tool block or connectors.
                var nodesAndXMLNodes = await PrepareNodes(curNode, currentXmlNode, "TMachineAxis");

                if (nodesAndXMLNodes.Count == 0)
                {
                    // A ToolBlockSelector is taken from an EndEffector child when one exists,
                    // otherwise directly from the XML node. When found, the tool block loader
                    // takes over this node. Its connectors are then not processed here, and the
                    // returned list is empty.
                    var endEffectorTemplate = currentXmlNode.GetChildById("EndEffector");
                    var toolBlockSelectorNode = endEffectorTemplate ? endEffectorTemplate.GetChildById("ToolBlockSelector") : currentXmlNode.GetChildById("ToolBlockSelector");

                    if (toolBlockSelectorNode)
                    {
                        await MachineSchemeData.ToolBlockData.LoadToolBlockSelector(mechanism, toolBlockSelectorNode, currentXmlNode, machineDimensions, xmlSchemeFolder);
                        return childMechanisms;
                    }

                    // Connector XML nodes are the direct TMachineNode children; deeper levels are
                    // not searched. When the model has fewer outgoing connection places, the
                    // difference is added as empty places: 3 XML connectors and 1 place add 2. The
                    // list is then read again so the new places are included.
                    var outcomingXMLConnectors = currentXmlNode.GetChildsByType("TMachineNode", false);
                    var outcomingConnectors = curNode.GetOutcomingConnectionPlaces(false);

                    if (outcomingXMLConnectors.Count != outcomingConnectors.Count)
                        curNode.AddNewEmptyConnectionPlaces(outcomingXMLConnectors.Count - outcomingConnectors.Count);

                    outcomingConnectors = curNode.GetOutcomingConnectionPlaces(false);
                    // Places and XML connectors are paired by position. The break stops at the
                    // shorter of the two lists, so surplus model places stay unused.
                    for (var i = 0; i < outcomingConnectors.Count; i++)
                    {
                        if (i + 1 > outcomingXMLConnectors.Count)
                            break;

                        var curOutXMLConnector = outcomingXMLConnectors[i];
                        var curOutcomingConnPlace = outcomingConnectors[i];

                        // Connector data is written to the place before the child mechanism is
                        // loaded, so the place's pose is known when the child is attached. The
                        // child mechanism is loaded as a normal scheme, not as a machine scheme.
                        MachineSchemeData.ConnectorBlockData.SetConnectorDataToConnectionPlace(curOutXMLConnector, curOutcomingConnPlace, machineDimensions, mainRobotType);

                        var childMechanismNode = curOutXMLConnector.GetChildMechanismNode();
                        if (childMechanismNode)
                        {
                            var childMechanism = await LoadMechanismFromXML(childMechanismNode, xmlSchemeFolder);
                            childMechanisms.AddRange(childMechanism);

                            // An empty child result leaves the place unconnected. Otherwise the
                            // first element is the child's root mechanism, and its incoming base
                            // place is what gets linked.
                            if (childMechanism.Count <= 0) continue;

                            var childMechanismBaseConnectionPlace = childMechanism[0];

                            var curConnPlace = curOutcomingConnPlace;
                            // A null slot in the place list gets a fresh connection place on
                            // curNode, captioned with the node name, so the child still has
                            // somewhere to attach.
                            if (!curOutcomingConnPlace)
                            {
                                curConnPlace = new ConnectionPlace(curNode) { Caption = "NewEmptyConnPlace-" + curNode.Name };
                            }
                            // Creates the linear connection between this place and the child's
                            // incoming base place; the new object is not kept in a local.
                            new LinearConnection(curConnPlace, childMechanismBaseConnectionPlace.IncomingBaseConnectionPlace, true);
                        }
                    }
                    return childMechanisms;
                }
                
                // Milling machines read all limits for the paired child axes at once, from the
                // MachineStateParameters under the Schema's parent, before their subtrees are
                // loaded. A missing Schema passes null, and the helper then returns without
                // changes.
                if (mechanism is MillingMachine)
                {
                    var parentXMLNode = currentXmlNode.FindFirstNodeByTypeInParent("Schema");
                    SetNodesLimitsForMillingMachine(parentXMLNode?.Parent, nodesAndXMLNodes, mechanism);
                }

                // Each paired child is loaded depth first with the same dimensions, state
                // parameters and main robot type. Any child mechanisms found below it are
                // collected into this level's result.
                foreach (var node in nodesAndXMLNodes.Keys)
                {
                    // additional check if node is not ToolBlockSelector, we do it inside LoadMechanismNodesFromXML
                    var childMechanismsFromNodes = await LoadMechanismNodesFromXML(mechanism, node, nodesAndXMLNodes[node], machineDimensions, machineStateParams, xmlSchemeFolder, mainRobotType);
                    childMechanisms.AddRange(childMechanismsFromNodes);
                }
            }
            catch (Exception e)
            {
                if (e is ImportSchemeException customException)
                    throw customException;

                MLogger.Error(e);
            }

            return await Task.FromResult(childMechanisms);
        }

        /// <summary>
        /// Returns, for each direct child in order, the first machine node found in that child's
        /// subtree. Wrapper nodes thus contribute their nested machine node, and children with none
        /// are dropped. PrepareNodes relies on this order to pair XML nodes with model nodes by
        /// index.
        /// </summary>
        private static List<SCType> GetChildMachineNodes(SCType parent, bool isMachineScheme = false)
        {
            var result = new List<SCType>();

            foreach (var child in parent.Childs)
            {
                var node = GetMachineNode(child, isMachineScheme);
                if (node)
                    result.Add(node);
            }
            return result;
        }

        /// <summary>
        /// Returns node itself when it is a machine node, meaning any of these: a TMachineNode
        /// (exact type, or any type ending in TMachineNode ignoring case), a TMachineAxis, or, in
        /// machine-scheme mode, one of the three tool axis types. Otherwise it searches the
        /// children depth first and returns the first match. A null node, or a subtree with no
        /// match, gives null. The search stops at the first hit, so machine nodes nested inside a
        /// match are not visited.
        /// </summary>
        private static SCType GetMachineNode(SCType node, bool isMachineScheme = false)
        {
            if (!node)
                return null;

            if (node.IsEqualType("TMachineNode") || node.Type.EndsWith("TMachineNode", StringComparison.OrdinalIgnoreCase))
                return node;

            if (node.IsEqualType("TMachineAxis"))
                return node;

            if (isMachineScheme)
            {
                if (node.IsEqualType("TToolAxisX"))
                    return node;
                if (node.IsEqualType("TToolAxisY"))
                    return node;
                if (node.IsEqualType("TToolAxisZ"))
                    return node;
            }

            foreach (var child in node.Childs)
            {
                var result = GetMachineNode(child, isMachineScheme);
                if (result)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// Writes the older string form of the approach and return reference points. An existing
        /// Leads node is reused; a newly added one is retyped to the main scheme's object type with
        /// skipChilds true. Each value is written only when its string is non-empty, so empty
        /// settings leave no child behind.
        /// </summary>
        public static void SaveLegacyLeads(SCType mainScheme)
        {
            var leads = mainScheme.FindFirstNodeByType("Leads");
            if (!leads)
            {
                leads = mainScheme.AddChildObject("Leads");
                leads.ReplaceXMLObjectTypeFromTo(leads.XMLObjectType, mainScheme.XMLObjectType, true);
            }

            if (leads && AssemblyContext.Assembly.AssemblySettings.ApproachRefPoints.Length > 0)
                leads.AddChildObject("ApproachRefPoints", AssemblyContext.Assembly.AssemblySettings.ApproachRefPoints);

            if (leads && AssemblyContext.Assembly.AssemblySettings.ReturnRefPoints.Length > 0)
                leads.AddChildObject("ReturnRefPoints", AssemblyContext.Assembly.AssemblySettings.ReturnRefPoints);
        }

        /// <summary>
        /// Writes the assembly's approach and return leads as Leads/ApproachCommands/SCArray and
        /// Leads/ReturnCommands/SCArray. Each holds one Rule per lead, with RuleID, Command and
        /// Name as inner text, which is the layout LoadLeads reads back. Nothing is written when
        /// both lists are empty; otherwise a new Leads node is added rather than an existing one
        /// reused.
        /// </summary>
        public static void SaveLeads(SCType mainScheme)
        {
            // Builds one Rule node under parent with its three text children in a fixed order.
            void FillLead(Lead lead, SCType parent)
            {
                var ruleNode = parent.AddChildObject("Rule");
                ruleNode.AddChildInnerText(ruleNode.AddChildObject("RuleID"), lead.RuleID);
                ruleNode.AddChildInnerText(ruleNode.AddChildObject("Command"), lead.Command);
                ruleNode.AddChildInnerText(ruleNode.AddChildObject("Name"), lead.Name);
            }

            if (AssemblyContext.Assembly.ApproachLeadList.Count == 0 && AssemblyContext.Assembly.ReturnLeadList.Count == 0)
                return;

            var leads = mainScheme.AddChildObject("Leads");
            if (leads && AssemblyContext.Assembly.ApproachLeadList.Count > 0)
            {
                var leadsArrayNode = leads.AddChildObject("ApproachCommands").AddChildObject("SCArray");
                foreach (var approachLead in AssemblyContext.Assembly.ApproachLeadList)
                    FillLead(approachLead, leadsArrayNode);
            }

            if (leads && AssemblyContext.Assembly.ReturnLeadList.Count > 0)
            {
                var leadsArrayNode = leads.AddChildObject("ReturnCommands").AddChildObject("SCArray");
                foreach (var returnLead in AssemblyContext.Assembly.ReturnLeadList)
                    FillLead(returnLead, leadsArrayNode);
            }
        }

        /// <summary>
        /// Writes the assembly's ignored collision pairs into the Simulation node, which is created
        /// when missing and otherwise retyped to the main scheme's object type. Each pair stores
        /// both nodes by machine axis type, plus their WithChildren flags as 'True' or 'False'.
        /// LoadIgnoreCollisions parses the flags back with bool.TryParse and matches the types
        /// against GetMachineAxisType. Pairs with either node null are left out, and no
        /// CDIgnoreList is added when the list is empty.
        /// </summary>
        public static void SaveCollisionsNodeList(this SCType mainScheme)
        {
            var simulation = mainScheme.GetChildByType("Simulation", mainScheme.XMLObjectType);
            if (!simulation)
            {
                simulation = mainScheme.AddChildObject("Simulation");
            }
            else
            {
                simulation.ReplaceXMLObjectTypeFromTo(simulation.XMLObjectType, mainScheme.XMLObjectType, true);
            }

            if (simulation && AssemblyContext.Assembly.IgnoreCollisionList.Count > 0)
            {
                var cdIgnoreList = simulation.AddChildObject("CDIgnoreList").AddChildObject("SCArray");
                foreach (var assemblyIgnoreCollision in AssemblyContext.Assembly.IgnoreCollisionList)
                {
                    if (assemblyIgnoreCollision.FirstNode && assemblyIgnoreCollision.SecondNode)
                    {
                        var nodePair = cdIgnoreList.AddChildObject("CollisionPair");

                        var nodeProp = nodePair.AddChildObject("Node1");
                        nodeProp.AddChildInnerText(nodeProp.AddChildObject("NodeID"), assemblyIgnoreCollision.FirstNode.GetMachineAxisType());
                        nodeProp.AddChildInnerText(nodeProp.AddChildObject("WithChildren"), assemblyIgnoreCollision.FirstNodeWithChildren.ToString());

                        nodeProp = nodePair.AddChildObject("Node2");
                        nodeProp.AddChildInnerText(nodeProp.AddChildObject("NodeID"), assemblyIgnoreCollision.SecondNode.GetMachineAxisType());
                        nodeProp.AddChildInnerText(nodeProp.AddChildObject("WithChildren"), assemblyIgnoreCollision.SecondNodeWithChildren.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Writes AssemblySettings into the ControlData, Simulation and ToolChange nodes of the
        /// main scheme. ControlData and Simulation are created when absent; existing ones are
        /// retyped to the main scheme's object type. Arc settings come first, then the gouge
        /// tolerance and tool change mode. Last comes a mode-specific block for robot cells or
        /// milling machines, which also saves collision pairs and leads. Most arc values use
        /// find-or-create, so an existing node is updated; other values are added with
        /// AddChildObject directly, without a lookup.
        /// </summary>
        public static void SaveAssemblySettings(this SCType mainScheme, AssemblySettings assemblySettings)
        {
            // Emits 'True' or 'False', which the case-insensitive parser in LoadAssemblySettings
            // reads back.
            string ConvertBoolToStr(bool val)
            {
                return val ? "True" : "False";
            }

            // Retypes obj from its own object type to the main scheme's, passing skipChilds
            // through unchanged.
            void ChangeXMLObjectType(SCType obj, bool skipChilds)
            {
                obj.ReplaceXMLObjectTypeFromTo(obj.XMLObjectType, mainScheme.XMLObjectType, skipChilds);
            }

            var controlData = mainScheme.GetChildByType("ControlData", mainScheme.XMLObjectType);
            if (!controlData)
            {
                controlData = mainScheme.AddChildObject("ControlData");
            }
            else
                ChangeXMLObjectType(controlData, true);

            var simulation = mainScheme.GetChildByType("Simulation",
                mainScheme.XMLObjectType);
            if (!simulation)
            {
                simulation = mainScheme.AddChildObject("Simulation");
            }
            else
                ChangeXMLObjectType(simulation, true);

            // With arcs on, every arc sub-setting is written or updated: the three plane flags,
            // circle division, minimum length, maximum radius and the SpatialArcs block. With arcs
            // off, only UseArc is forced to 'False' and older arc nodes are left as they were.
            // LoadAssemblySettings still reads those nodes but ANDs SpatialArcs with UseArc.
            if (assemblySettings.UseArc)
            {
                var node = controlData.GetChildByType("UseArc");
                if (!node)
                {
                    node = controlData.AddChildObject("UseArc");
                }

                node.DefaultValue = ConvertBoolToStr(assemblySettings.UseArc);

                var node2 = controlData.GetChildByType("UseArcInXY");
                if (!node2)
                {
                    node2 = controlData.AddChildObject("UseArcInXY");
                }

                node2.DefaultValue = ConvertBoolToStr(assemblySettings.UseArcsInXYPlane);

                var node3 = controlData.GetChildByType("UseArcInYZ");
                if (!node3)
                {
                    node3 = controlData.AddChildObject("UseArcInYZ");
                }

                node3.DefaultValue = ConvertBoolToStr(assemblySettings.UseArcsInYZPlane);

                var node4 = controlData.GetChildByType("UseArcInZX");
                if (!node4)
                {
                    node4 = controlData.AddChildObject("UseArcInZX");
                }

                node4.DefaultValue = ConvertBoolToStr(assemblySettings.UseArcsInZXPlane);

                var node5 = controlData.GetChildByType("CirclesDivision");
                if (!node5)
                {
                    node5 = controlData.AddChildObject("CirclesDivision");
                }
                else
                    ChangeXMLObjectType(node5, false);

                node5.DefaultValue = assemblySettings.CirclesDivision;

                var node6 = controlData.GetChildByType("MinArcLength");
                if (!node6)
                {
                    node6 = controlData.AddChildObject("MinArcLength");
                }
                else
                    ChangeXMLObjectType(node6, false);

                node6.DefaultValue = assemblySettings.MinArcLength.ToString();

                var node7 = controlData.GetChildByType("MaxArcRadius");
                if (!node7)
                {
                    node7 = controlData.AddChildObject("MaxArcRadius");
                }
                else
                    ChangeXMLObjectType(node7, false);

                node7.DefaultValue = assemblySettings.MaxArcRadius.ToString();

                var node8 = controlData.GetChildByType("SpatialArcs");
                if (!node8)
                {
                    node8 = controlData.AddChildObject("SpatialArcs");
                }
                else
                    ChangeXMLObjectType(node8, true);

                // Supported is added without first looking for an existing child, unlike the other
                // values in this block.
                node8.AddChildObject("Supported", assemblySettings.SpatialArcs.ToString());

                var node9 = node8.GetChildByType("MinDistance");
                if (!node9)
                {
                    node9 = node8.AddChildObject("MinDistance");
                }
                else
                    ChangeXMLObjectType(node9, false);

                node9.DefaultValue = assemblySettings.MinDistance.ToString();

                var node10 = node8.GetChildByType("ReorientationMode");
                if (!node10)
                {
                    node10 = node8.AddChildObject("ReorientationMode");
                }
                else
                    ChangeXMLObjectType(node10, true);

                node10.DefaultValue = assemblySettings.ReorientationMode;
            }
            else
            {
                var node11 = controlData.GetChildByType("UseArc");
                if (node11)
                {
                    ChangeXMLObjectType(node11, false);
                }
                else
                    node11 = controlData.AddChildObject("UseArc", "False");

                node11.DefaultValue = "False";
            }

            // The tolerance is stored in millimetres as the default value and in inches as an
            // attribute. LoadIgnoreCollisions reads back only the millimetre value.
            var prop = simulation.AddChildObject("GougeDetectionTolerance", assemblySettings.GougeDetectionTolerance.GetValue(Assembly.Units.MilliMeter).ToString());
            prop.SetAttributeValue(SCTypeAttribute.InchDefaultValue, (SCTypeAttributeValue)assemblySettings.GougeDetectionTolerance.GetValue(Assembly.Units.Inches));

            // A ToolChange node holding the output mode is added directly under the main scheme.
            mainScheme.AddChildObject("ToolChange").AddChildObject("OutputMode", assemblySettings.ToolChangeOutputMode);

            // Robot cell mode writes the compensation flags, local coordinate system options,
            // frame output, flips and simulation resolution, then saves collision pairs and leads.
            // The children fetched here by GetChildByType without a null test are expected to
            // exist already in ControlData.
            if (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.RobotCellBuilding)
            {
                var indexed5AxisCompensationMode = controlData.GetChildByType("Indexed5AxisCompensationMode");
                if (!indexed5AxisCompensationMode)
                {
                    indexed5AxisCompensationMode = controlData.AddChildObject("Indexed5AxisCompensationMode");
                }
                ChangeXMLObjectType(indexed5AxisCompensationMode, false);

                var isToolTipCompensated = indexed5AxisCompensationMode.GetChildByType("IsToolTipCompensated");
                if (!isToolTipCompensated)
                {
                    isToolTipCompensated = indexed5AxisCompensationMode.AddChildObject("IsToolTipCompensated");
                }
                isToolTipCompensated.DefaultValue = ConvertBoolToStr(assemblySettings.IsToolTipCompensated);
                var isWorkpieceZeroCompensated = indexed5AxisCompensationMode.GetChildByType("IsWorkpieceZeroCompensated");
                if (!isWorkpieceZeroCompensated)
                {
                    isWorkpieceZeroCompensated = indexed5AxisCompensationMode.AddChildObject("IsWorkpieceZeroCompensated");
                }
                isWorkpieceZeroCompensated.DefaultValue = ConvertBoolToStr(assemblySettings.IsWorkpieceZeroCompensated);

                var isCoordinateAxesCompensated = indexed5AxisCompensationMode.GetChildByType("IsCoordinateAxesCompensated");
                if (!isCoordinateAxesCompensated)
                {
                    isCoordinateAxesCompensated = indexed5AxisCompensationMode.AddChildObject("IsCoordinateAxesCompensated");
                }
                isCoordinateAxesCompensated.DefaultValue = ConvertBoolToStr(assemblySettings.IsCoordinateAxesCompensated);

                // In LocalCS, MoveWCSwithRobotBase is looked up by Id and updated in place.
                // RobotBaseAxisID is retyped and then removed from LocalCS by its Id.
                var localCS = controlData.GetChildByType("LocalCS");
                ChangeXMLObjectType(localCS, true);

                var moveCSWithRobotBase = localCS.GetChildById("MoveWCSwithRobotBase");
                moveCSWithRobotBase.MakeObjectByType(mainScheme.XMLObjectType);
                moveCSWithRobotBase.DefaultValue = ConvertBoolToStr(assemblySettings.MoveCSWithRobotBase);
                var robotBaseAxisId = localCS.GetChildById("RobotBaseAxisID");
                robotBaseAxisId.MakeObjectByType(mainScheme.XMLObjectType);
                localCS.RemoveChildById(robotBaseAxisId.Id);

                // The parallel joints 2 and 3 flag is written only when the assembly holds at
                // least one robot of the type tested here.
                if(AssemblyContext.Assembly.GetRobotsByType(RobotType.Fanuc).Count > 0)
                {
                    var isFanucParallelJoints23 = controlData.GetChildByType("IsParallelJoints23");
                    ChangeXMLObjectType(isFanucParallelJoints23, false);
                    isFanucParallelJoints23.DefaultValue = ConvertBoolToStr(assemblySettings.IsFanucParallelJoints23);
                }

                // SwapToolAndWorkpieceFrames is added under ToolFrameOutput and retyped without
                // its children.
                var tollFrameOutput = controlData.GetChildByType("ToolFrameOutput");
                ChangeXMLObjectType(tollFrameOutput, false);
                var swapFrames = tollFrameOutput.AddChildObject("SwapToolAndWorkpieceFrames", ConvertBoolToStr(assemblySettings.SwapToolAndWorkpieceFrames));
                ChangeXMLObjectType(swapFrames, true);

                // Explicit flips are written only when DefaultFlips is off. LoadAssemblySettings
                // reverses this by reporting DefaultFlips as true whenever any of FlipA1, FlipA3
                // or FlipA5 is missing.
                if (!assemblySettings.DefaultFlips)
                {
                    var defaultFlips = controlData.GetChildByType("DefaultFlips");
                    ChangeXMLObjectType(defaultFlips, true);
                    var flipA1 = defaultFlips.GetChildById("FlipA1");
                    ChangeXMLObjectType(flipA1, false);
                    flipA1.MakeObjectByType(mainScheme.XMLObjectType);
                    flipA1.DefaultValue = ConvertBoolToStr(assemblySettings.FlipA1);
                    var flipA3 = defaultFlips.GetChildById("FlipA3");
                    ChangeXMLObjectType(flipA3, false);
                    flipA3.MakeObjectByType(mainScheme.XMLObjectType);
                    flipA3.DefaultValue = ConvertBoolToStr(assemblySettings.FlipA3);
                    var flipA5 = defaultFlips.GetChildById("FlipA5");
                    ChangeXMLObjectType(flipA5, false);
                    flipA5.MakeObjectByType(mainScheme.XMLObjectType);
                    flipA5.DefaultValue = ConvertBoolToStr(assemblySettings.FlipA5);
                }

                var simulationResolution = simulation.AddChildObject("SimulationResolution", assemblySettings.SimulationResolution);
                ChangeXMLObjectType(simulationResolution, true);

                // Collision pairs are saved into the Simulation node handled above. Unless the
                // user edited leads by hand, default leads are first generated for the robots, so
                // SaveLeads sees a current list.
                SaveCollisionsNodeList(mainScheme);

                if (!AssemblyContext.Assembly.LeadsEditedManually)
                    AssemblyContext.Assembly.PrepareDefaultLeadsForRobots();

                SaveLeads(mainScheme);
            }
            else if (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.MillingMachineBuilding)
            {
                // Milling mode appends a RotaryTrans block of six flags. Only when TCPM is
                // available does it add a TCPM compensation block, and LoadAssemblySettings
                // likewise reads that block only when TCPMAvailable is true.
                if (controlData)
                {
                    var rotTrans = controlData.AddChildObject("RotaryTrans");

                    rotTrans.AddChildObject("PolarAvailable", ConvertBoolToStr(assemblySettings.PolarAvailable));
                    rotTrans.AddChildObject("CNCSupPolar", ConvertBoolToStr(assemblySettings.CNCSupPolar));
                    rotTrans.AddChildObject("CylindAvailable", ConvertBoolToStr(assemblySettings.CylindAvailable));
                    rotTrans.AddChildObject("CNCSupCylind", ConvertBoolToStr(assemblySettings.CNCSupCylind));
                    rotTrans.AddChildObject("AllowRapidInsideCNCInterpolation", ConvertBoolToStr(assemblySettings.AllowRapidInsideCNCInterpolation));
                    rotTrans.AddChildObject("TCPMAvailable", ConvertBoolToStr(assemblySettings.TCPMAvailable));

                    if (assemblySettings.TCPMAvailable)
                    {
                        var tcpm5AxisCompensationMode = controlData.AddChildObject("TCPM5AxisCompensationMode");
                        tcpm5AxisCompensationMode.AddChildObject("IsToolTipCompensated", ConvertBoolToStr(assemblySettings.IsTCPMToolTipCompensated));
                        tcpm5AxisCompensationMode.AddChildObject("IsWorkpieceZeroCompensated", ConvertBoolToStr(assemblySettings.IsTCPMWorkpieceZeroCompensated));
                        tcpm5AxisCompensationMode.AddChildObject("IsCoordinateAxesCompensated", ConvertBoolToStr(assemblySettings.IsTCPMCoordinateAxesCompensated));
                    }
                }

                SaveCollisionsNodeList(mainScheme);
                SaveLeads(mainScheme);
            }
        }

        /// <summary>
        /// Resets the assembly settings and refills them from the main scheme, so any value whose
        /// node is missing or unparsable keeps its reset default. The name, arc settings, tool
        /// change mode, simulation values, collision pairs and leads are read in every mode. The
        /// robot-cell and milling-machine blocks depend on Assembly.Mode. Collision pairs and
        /// RobotBaseAxisID are resolved against mechanisms already in the assembly, so those must
        /// be loaded first or the lookups find nothing.
        /// </summary>
        public static void LoadAssemblySettings(SCType mainScheme)
        {
            // Null gives false, and only 'True' in any letter case gives true: 'true' is true,
            // while '1' or 'yes' is false.
            bool ConvertStrToBool(string val)
            {
                if (val == null)
                    return false;

                if (val.Equals("True", StringComparison.OrdinalIgnoreCase))
                    return true;

                return false;
            }

            // A null scheme leaves the settings untouched, because Reset runs only after this
            // check.
            if (!mainScheme)
                return;

            var assembly = AssemblyContext.Assembly;

            var settings = assembly.AssemblySettings;
            settings.Reset();

            // The assembly name changes only for a non-empty Name value.
            var name = mainScheme.GetChildByType("Name");
            if (name && name.DefaultValue != null && name.DefaultValue.Length > 0)
                assembly.Name = name.DefaultValue;

            var controlData = mainScheme.GetChildByType("ControlData", mainScheme.XMLObjectType);
            if (controlData)
            {
                var useArcs = controlData.GetChildByType("UseArc");
                if (useArcs)
                {
                    settings.UseArc = ConvertStrToBool(useArcs.DefaultValue);
                }

                var useArcsInXY = controlData.GetChildByType("UseArcInXY");
                if (useArcsInXY)
                {
                    settings.UseArcsInXYPlane = ConvertStrToBool(useArcsInXY.DefaultValue);
                }

                var useArcsInYZ = controlData.GetChildByType("UseArcInYZ");
                if (useArcsInYZ)
                {
                    settings.UseArcsInYZPlane = ConvertStrToBool(useArcsInYZ.DefaultValue);
                }

                var useArcsInZX = controlData.GetChildByType("UseArcInZX");
                if (useArcsInZX)
                {
                    settings.UseArcsInZXPlane = ConvertStrToBool(useArcsInZX.DefaultValue);
                }

                var Division = controlData.GetChildByType("CirclesDivision");
                if (Division)
                {
                    settings.CirclesDivision = Division.DefaultValue;
                }

                // Numeric values go through ParseStrToFloat. A node whose text does not parse
                // leaves the reset default in place.
                var minArcLen = controlData.GetChildByType("MinArcLength");
                if (minArcLen && MathUtils.ParseStrToFloat(minArcLen.DefaultValue, out var minArcLenValue))
                {
                    settings.MinArcLength = minArcLenValue;
                }

                var maxArcRadius = controlData.GetChildByType("MaxArcRadius");
                if (maxArcRadius && MathUtils.ParseStrToFloat(maxArcRadius.DefaultValue, out var maxArcRadiusValue))
                {
                    settings.MaxArcRadius = maxArcRadiusValue;
                }

                // The spatial arc values are read only when a Supported child exists. SpatialArcs
                // is the AND of Supported and UseArc, which was read above, so Supported 'True'
                // with UseArc 'False' still gives false.
                var spatialArcs = controlData.GetChildByType("SpatialArcs");
                if (spatialArcs)
                {
                    var supported = spatialArcs.GetChildByType("Supported");
                    if (supported)
                    {
                        var minDist = spatialArcs.GetChildByType("MinDistance");
                        if (minDist && MathUtils.ParseStrToFloat(minDist.DefaultValue, out var minDistValue))
                        {
                            settings.MinDistance = minDistValue;
                        }

                        var reorientMode = spatialArcs.GetChildByType("ReorientationMode");
                        if (reorientMode && reorientMode.DefaultValue != null)
                            settings.ReorientationMode = reorientMode.DefaultValue;

                        settings.SpatialArcs = ConvertStrToBool(supported.DefaultValue) && settings.UseArc;
                    }
                }
            }

            // The output mode is copied as raw text, including null.
            var toolChange = mainScheme.GetChildByType("ToolChange");
            if (toolChange)
            {
                var outputMode = toolChange.GetChildByType("OutputMode");
                if (outputMode)
                {
                    settings.ToolChangeOutputMode = outputMode.DefaultValue;
                }
            }

            // LoadIgnoreCollisions reads the gouge tolerance and simulation resolution along with
            // the collision pairs.
            var simulation = mainScheme.GetChildByType("Simulation");
            if (simulation)
            {
                LoadIgnoreCollisions(simulation, settings);
            }

            // LoadLeads appends to the assembly's lead lists without clearing them first.
            var leads = mainScheme.GetChildByType("Leads");
            if (leads)
            {
                LoadLeads(leads);
            }

            // Robot-cell blocks are read only when ControlData exists, and each flag is set only
            // when its node is present.
            if (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.RobotCellBuilding)
            {
                if (controlData)
                {
                    var indexed5AxisCompensationMode = controlData.GetChildByType("Indexed5AxisCompensationMode");
                    if (indexed5AxisCompensationMode)
                    {
                        var IsToolTipCompensated = indexed5AxisCompensationMode.GetChildByType("IsToolTipCompensated");
                        var IsWorkpieceZeroCompensated = indexed5AxisCompensationMode.GetChildByType("IsWorkpieceZeroCompensated");
                        var IsCoordinateAxesCompensated = indexed5AxisCompensationMode.GetChildByType("IsCoordinateAxesCompensated");

                        if (IsToolTipCompensated)
                            settings.IsToolTipCompensated = ConvertStrToBool(IsToolTipCompensated.DefaultValue);
                        if (IsWorkpieceZeroCompensated)
                            settings.IsWorkpieceZeroCompensated = ConvertStrToBool(IsWorkpieceZeroCompensated.DefaultValue);
                        if (IsCoordinateAxesCompensated)
                            settings.IsCoordinateAxesCompensated = ConvertStrToBool(IsCoordinateAxesCompensated.DefaultValue);

                        // SnapBaseToPositioner is derived only when both nodes exist. It is true
                        // when the two flags agree (True and True, or False and False) and false
                        // when they differ.
                        if (IsWorkpieceZeroCompensated && IsCoordinateAxesCompensated)
                            settings.SnapBaseToPositioner = settings.IsWorkpieceZeroCompensated == settings.IsCoordinateAxesCompensated;
                    }

                    var localCS = controlData.GetChildByType("LocalCS");
                    if (localCS)
                    {
                        var moveCSWithRobotBase = localCS.GetChildByType("MoveWCSwithRobotBase");
                        if (moveCSWithRobotBase)
                        {
                            settings.MoveCSWithRobotBase = ConvertStrToBool(moveCSWithRobotBase.DefaultValue);
                        }

                        // RobotBaseAxisID holds a rail's scheme Id. It is turned into the GUID of
                        // the Rail1LinearAxis whose SchemeId matches, and the last match wins when
                        // several do. With no match, the setting keeps its reset value.
                        var robotBaseAxisId = localCS.GetChildByType("RobotBaseAxisID");
                        if (robotBaseAxisId && robotBaseAxisId.DefaultValue != null)
                        {
                            foreach (Rail1LinearAxis rail in AssemblyContext.Assembly.GetMechanisms<Rail1LinearAxis>())
                            {
                                if (rail.SchemeId.Equals(robotBaseAxisId.DefaultValue))
                                {
                                    settings.RobotBaseAxisID = rail.GUID;
                                }
                            }
                        }
                    }

                    // This flag is read regardless of which robot types the assembly holds.
                    var isFanucParallelJoints23 = controlData.GetChildByType("IsParallelJoints23");
                    if (isFanucParallelJoints23)
                    {
                        settings.IsFanucParallelJoints23 = ConvertStrToBool(isFanucParallelJoints23.DefaultValue);
                    }

                    var toolFrameOutput = controlData.GetChildByType("ToolFrameOutput");
                    if (toolFrameOutput)
                    {
                        var swapFrames = toolFrameOutput.GetChildByType("SwapToolAndWorkpieceFrames");
                        if (swapFrames)
                        {
                            settings.SwapToolAndWorkpieceFrames = ConvertStrToBool(swapFrames.DefaultValue);
                        }
                    }

                    var defaultFlips = controlData.GetChildByType("DefaultFlips");
                    if (defaultFlips)
                    {
                        var flipA1 = defaultFlips.GetChildByType("FlipA1");
                        if (flipA1)
                        {
                            settings.FlipA1 = ConvertStrToBool(flipA1.DefaultValue);
                        }

                        var flipA3 = defaultFlips.GetChildByType("FlipA3");
                        if (flipA3)
                        {
                            settings.FlipA3 = ConvertStrToBool(flipA3.DefaultValue);
                        }

                        var flipA5 = defaultFlips.GetChildByType("FlipA5");
                        if (flipA5)
                        {
                            settings.FlipA5 = ConvertStrToBool(flipA5.DefaultValue);
                        }

                        // DefaultFlips ends up true when any of the three flip nodes is missing,
                        // and false only when all three exist. This mirrors the save side, which
                        // writes flips only when DefaultFlips is off.
                        settings.DefaultFlips = !flipA1 || !flipA3 || !flipA5;
                    }
                }
            }
            else if (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.MillingMachineBuilding)
            {
                // Milling mode reads the RotaryTrans flags. The TCPM compensation block is
                // consulted only when TCPMAvailable is true, either from this read or from the
                // reset default.
                if (controlData)
                {
                    var rotTrans = controlData.GetChildByType("RotaryTrans");
                    if (rotTrans)
                    {
                        var PolarAvailable = rotTrans.GetChildByType("PolarAvailable");
                        if (PolarAvailable)
                        {
                            settings.PolarAvailable = ConvertStrToBool(PolarAvailable.DefaultValue);
                        }

                        var CNCSupPolar = rotTrans.GetChildByType("CNCSupPolar");
                        if (CNCSupPolar)
                        {
                            settings.CNCSupPolar = ConvertStrToBool(CNCSupPolar.DefaultValue);
                        }

                        var CylindAvailable = rotTrans.GetChildByType("CylindAvailable");
                        if (CylindAvailable)
                        {
                            settings.CylindAvailable = ConvertStrToBool(CylindAvailable.DefaultValue);
                        }

                        var CNCSupCylind = rotTrans.GetChildByType("CNCSupCylind");
                        if (CNCSupCylind)
                        {
                            settings.CNCSupCylind = ConvertStrToBool(CNCSupCylind.DefaultValue);
                        }

                        var AllowRapidInsideCNCInterpolation = rotTrans.GetChildByType("AllowRapidInsideCNCInterpolation");
                        if (AllowRapidInsideCNCInterpolation)
                        {
                            settings.AllowRapidInsideCNCInterpolation = ConvertStrToBool(AllowRapidInsideCNCInterpolation.DefaultValue);
                        }

                        var TCPMAvailable = rotTrans.GetChildByType("TCPMAvailable");
                        if (TCPMAvailable)
                        {
                            settings.TCPMAvailable = ConvertStrToBool(TCPMAvailable.DefaultValue);
                        }

                        if (settings.TCPMAvailable)
                        {
                            var tcpm5AxisCompensationMode2 = controlData.GetChildByType("TCPM5AxisCompensationMode");
                            if (tcpm5AxisCompensationMode2)
                            {
                                var IsToolTipCompensated2 = tcpm5AxisCompensationMode2.GetChildByType("IsToolTipCompensated");
                                var IsWorkpieceZeroCompensated2 = tcpm5AxisCompensationMode2.GetChildByType("IsWorkpieceZeroCompensated");
                                var IsCoordinateAxesCompensated2 = tcpm5AxisCompensationMode2.GetChildByType("IsCoordinateAxesCompensated");

                                if (IsToolTipCompensated2)
                                {
                                    settings.IsTCPMToolTipCompensated = ConvertStrToBool(IsToolTipCompensated2.DefaultValue);
                                }

                                if (IsWorkpieceZeroCompensated2)
                                {
                                    settings.IsTCPMWorkpieceZeroCompensated = ConvertStrToBool(IsWorkpieceZeroCompensated2.DefaultValue);
                                }

                                if (IsCoordinateAxesCompensated2)
                                {
                                    settings.IsTCPMCoordinateAxesCompensated = ConvertStrToBool(IsCoordinateAxesCompensated2.DefaultValue);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the older string reference points into the settings. A missing node or empty text
        /// keeps the current value instead of clearing it.
        /// </summary>
        public static void LoadLegacyLeads(SCType leads)
        {
            var approachRefPointsNode = leads.GetChildByType("ApproachRefPoints");
            if (approachRefPointsNode)
            {
                var approachRefPoints = approachRefPointsNode.DefaultValue;
                if (!string.IsNullOrEmpty(approachRefPoints))
                {
                    AssemblyContext.Assembly.AssemblySettings.ApproachRefPoints = approachRefPoints;
                }
            }

            var returnRefPointsNode = leads.GetChildByType("ReturnRefPoints");
            if (returnRefPointsNode)
            {
                var returnRefPoints = returnRefPointsNode.DefaultValue;
                if (!string.IsNullOrEmpty(returnRefPoints))
                {
                    AssemblyContext.Assembly.AssemblySettings.ReturnRefPoints = returnRefPoints;
                }
            }
        }

        /// <summary>
        /// Reads the Rule entries written by SaveLeads into new ApproachLead and ReturnLead objects
        /// appended to the assembly's lists. A rule is kept only when RuleID, Command and Name all
        /// exist, each has a text child, and every text is non-empty. Any other rule is skipped
        /// without a message. The approach and return blocks are independent, so either may be
        /// absent.
        /// </summary>
        public static void LoadLeads(SCType leads)
        {
            var approachCmdtNode = leads.GetChildByType("ApproachCommands");
            if (approachCmdtNode)
            {
                var arrayNode = approachCmdtNode.GetChildByType("SCArray");
                if (arrayNode)
                {
                    var approachRules = arrayNode.GetChildsByType("Rule");
                    foreach (var rule in approachRules)
                    {
                        var ruleIDNode = rule.GetChildByType("RuleID");
                        var commandNode = rule.GetChildByType("Command");
                        var nameNode = rule.GetChildByType("Name");
                        if (ruleIDNode && commandNode && nameNode)
                        {
                            // Values live in a text child of each field node, matching
                            // AddChildInnerText on save.
                            var ruleIDValue = ruleIDNode.GetTextChild();
                            var commandValue = commandNode.GetTextChild();
                            var nameValue = nameNode.GetTextChild();
                            if (ruleIDValue && commandValue && nameValue)
                            {
                                var ruleID = ruleIDValue.DefaultValue;
                                var command = commandValue.DefaultValue;
                                var name = nameValue.DefaultValue;
                                if (!string.IsNullOrEmpty(ruleID) && !string.IsNullOrEmpty(command) && !string.IsNullOrEmpty(name))
                                {
                                    var approachLead = new ApproachLead(ruleID, command, name);
                                    AssemblyContext.Assembly.ApproachLeadList.Add(approachLead);
                                }
                            }
                        }
                    }
                }
            }

            var returnCmdtNode = leads.GetChildByType("ReturnCommands");
            if (returnCmdtNode)
            {
                var arrayNode = returnCmdtNode.GetChildByType("SCArray");
                if (arrayNode)
                {
                    var returnRules = arrayNode.GetChildsByType("Rule");
                    foreach (var rule in returnRules)
                    {
                        var ruleIDNode = rule.GetChildByType("RuleID");
                        var commandNode = rule.GetChildByType("Command");
                        var nameNode = rule.GetChildByType("Name");
                        if (ruleIDNode && commandNode && nameNode)
                        {
                            var ruleIDValue = ruleIDNode.GetTextChild();
                            var commandValue = commandNode.GetTextChild();
                            var nameValue = nameNode.GetTextChild();
                            if (ruleIDValue && commandValue && nameValue)
                            {
                                var ruleID = ruleIDValue.DefaultValue;
                                var command = commandValue.DefaultValue;
                                var name = nameValue.DefaultValue;
                                if (!string.IsNullOrEmpty(ruleID) && !string.IsNullOrEmpty(command) && !string.IsNullOrEmpty(name))
                                {
                                    var returnLead = new ReturnLead(ruleID, command, name);
                                    AssemblyContext.Assembly.ReturnLeadList.Add(returnLead);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the gouge tolerance in millimetres, the simulation resolution and the CDIgnoreList
        /// pairs from a Simulation node. Each pair becomes an ignored collision on the assembly.
        /// Pairs are resolved against nodes already in the assembly, so a pair is dropped silently
        /// when either machine axis type is not found.
        /// </summary>
        public static void LoadIgnoreCollisions(SCType simulation, AssemblySettings settings)
        {
            var maxDistNode = simulation.GetChildByType("GougeDetectionTolerance");
            // A value that fails to parse leaves the tolerance unchanged.
            if (maxDistNode && maxDistNode.DefaultValue != null && MathUtils.ParseStrToFloat(maxDistNode.DefaultValue, out var maxDist))
            {
                settings.GougeDetectionTolerance.SetValue(Assembly.Units.MilliMeter, maxDist);
            }

            var simulationResolution = simulation.GetChildByType("SimulationResolution");
            if (simulationResolution && simulationResolution.DefaultValue != null)
            {
                settings.SimulationResolution = simulationResolution.DefaultValue;
            }

            var cdignoreList = simulation.GetChildByType("CDIgnoreList");
            if (cdignoreList)
            {
                var arrayNode = cdignoreList.GetChildByType("SCArray");
                if (arrayNode)
                {
                    var pairsToIgnore = arrayNode.GetChildsByType("CollisionPair");
                    foreach (var rule in pairsToIgnore)
                    {
                        var firstAxisInRule = rule.GetChildByType("Node1");
                        var secondAxisInRule = rule.GetChildByType("Node2");
                        if (firstAxisInRule && secondAxisInRule)
                        {
                            var firstAxisTypeNode = firstAxisInRule.GetChildByType("NodeID");
                            var secondAxisTypeNode = secondAxisInRule.GetChildByType("NodeID");
                            if (firstAxisTypeNode && secondAxisTypeNode)
                            {
                                var firstAxisType = firstAxisTypeNode.GetTextChild();
                                var secondAxisType = secondAxisTypeNode.GetTextChild();
                                if (firstAxisType && secondAxisType)
                                {
                                    var firstAxisTypeValue = firstAxisType.DefaultValue;
                                    var secondAxisTypeValue = secondAxisType.DefaultValue;
                                    if (firstAxisTypeValue != null && secondAxisTypeValue != null)
                                    {
                                        // WithChildren flags are read only when both nodes carry
                                        // them. Each is parsed separately with bool.TryParse and
                                        // stays false on failure, so 'True' and 'true' work but
                                        // '1' does not.
                                        var firstNodeWithChildren = false;
                                        var secondNodeWithChildren = false;
                                        var firstAxisWithChildrenTypeNode = firstAxisInRule.GetChildByType("WithChildren");
                                        var secondAxisWithChildrenTypeNode = secondAxisInRule.GetChildByType("WithChildren");

                                        if (firstAxisWithChildrenTypeNode && secondAxisWithChildrenTypeNode)
                                        {
                                            var firstAxisWithChildrenTypeValue = firstAxisWithChildrenTypeNode.GetTextChild();
                                            var secondAxisWithChildrenTypeValue = secondAxisWithChildrenTypeNode.GetTextChild();
                                            if (firstAxisWithChildrenTypeValue && secondAxisWithChildrenTypeValue)
                                            {
                                                var firstAxisWithChildrenType = firstAxisWithChildrenTypeValue.DefaultValue;
                                                var secondAxisWithChildrenType = secondAxisWithChildrenTypeValue.DefaultValue;
                                                if (bool.TryParse(firstAxisWithChildrenType, out var value))
                                                {
                                                    firstNodeWithChildren = value;
                                                }
                                                if (bool.TryParse(secondAxisWithChildrenType, out var value2))
                                                {
                                                    secondNodeWithChildren = value2;
                                                }
                                            }
                                        }

                                        // Every node of every mechanism is compared by machine
                                        // axis type, and a later match overwrites an earlier one.
                                        // The continue stops one node from filling both slots. A
                                        // pair naming the same type twice therefore sets only
                                        // firstAxisNode, and the pair is skipped because
                                        // secondAxisNode stays null.
                                        Node firstAxisNode = null;
                                        Node secondAxisNode = null;

                                        foreach (var mech in AssemblyContext.Assembly.Mechanisms)
                                        {
                                            foreach (var node in mech.Nodes)
                                            {
                                                if (firstAxisTypeValue.Equals(node.GetMachineAxisType()))
                                                {
                                                    firstAxisNode = node;
                                                    continue;
                                                }

                                                if (secondAxisTypeValue.Equals(node.GetMachineAxisType()))
                                                {
                                                    secondAxisNode = node;
                                                }
                                            }
                                        }

                                        // The pair is added only when both ends resolved to nodes.
                                        if (firstAxisNode && secondAxisNode)
                                        {
                                            AssemblyContext.Assembly.AddIgnoreCollision(firstAxisNode, secondAxisNode, firstNodeWithChildren, secondNodeWithChildren);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds additional modifications from the template file
        /// After mechanism is load set the robotMech members
        /// </summary>
        /// <param name="robotMech">Current robot</param>
        public static void SetRobotDataFromTemplate(Robot robotMech)
        {
            // Applies a robot type's template to an already loaded robot in three steps: the tool
            // transform, then per-axis state parameters with loadedFromTemplate true, then the
            // template's gouge tolerance. A null robot or a template that fails to load changes
            // nothing. Without MachineStateParameters the method returns early, so the tolerance
            // step is skipped too.
            if (!robotMech)
                return;

            // SetAdditionalToolTransform runs before the axes, so it still applies when the
            // template has no state parameters.
            var node = LoadRobotTemplate(robotMech.RobotType);
            if (node)
            {
                SetAdditionalToolTransform(robotMech, node);

                var states = node.GetChildByType("MachineStateParameters");
                if (!states)
                    return;

                // State types are matched by case-insensitive prefix, AxisA1Pos to AxisA6Pos, and
                // mapped to node indices 1 to 6; index 0 is the base. A suffixed type such as
                // AxisA2Pos2 still maps to index 2, and unrelated states are ignored.
                foreach (var state in states.Childs)
                {
                    if (state.Type.StartsWith("AxisA1Pos", StringComparison.OrdinalIgnoreCase))
                    {
                        ReadAxisStateParameters(node, state, robotMech, 1, true);
                    }
                    else if (state.Type.StartsWith("AxisA2Pos", StringComparison.OrdinalIgnoreCase))
                    {
                        ReadAxisStateParameters(node, state, robotMech, 2, true);
                    }
                    else if (state.Type.StartsWith("AxisA3Pos", StringComparison.OrdinalIgnoreCase))
                    {
                        ReadAxisStateParameters(node, state, robotMech, 3, true);
                    }
                    else if (state.Type.StartsWith("AxisA4Pos", StringComparison.OrdinalIgnoreCase))
                    {
                        ReadAxisStateParameters(node, state, robotMech, 4, true);
                    }
                    else if (state.Type.StartsWith("AxisA5Pos", StringComparison.OrdinalIgnoreCase))
                    {
                        ReadAxisStateParameters(node, state, robotMech, 5, true);
                    }
                    else if (state.Type.StartsWith("AxisA6Pos", StringComparison.OrdinalIgnoreCase))
                    {
                        ReadAxisStateParameters(node, state, robotMech, 6, true);
                    }
                }

                // The template's tolerance replaces the assembly's only when it parses.
                var simulation = node.GetChildByType("Simulation");
                if (simulation)
                {
                    var maxDistNode = simulation.GetChildByType("GougeDetectionTolerance");
                    if (maxDistNode && maxDistNode.DefaultValue != null && MathUtils.ParseStrToFloat(maxDistNode.DefaultValue, out var tolerance))
                    {
                        AssemblyContext.Assembly.AssemblySettings.GougeDetectionTolerance.SetValue(Assembly.Units.MilliMeter, tolerance);
                    }
                }
            }
        }

        /// <summary>
        /// Reads limits for every paired milling machine axis from the schema's
        /// MachineStateParameters. The parameter name comes from the XML axis's ParameterName,
        /// except that tool axis types always use AxisXPos, AxisYPos or AxisZPos. The entry is
        /// found by Type, then by Id. When neither matches, ReadAxisStateParameters receives null
        /// and returns without change.
        /// </summary>
        private static void SetNodesLimitsForMillingMachine(SCType schema, Dictionary<Node, SCType> axes, Mechanism mechanism, bool loadTemplate = false)
        {
            if (!mechanism || !schema)
                return;

            var machineStateParams = schema.GetChildByType("MachineStateParameters");
            if (!machineStateParams)
                return;

            foreach (var node in axes.Keys)
            {
                var xmlNode = axes[node];
                var paramName = xmlNode.GetChildDefaultValueByType("ParameterName");
                switch (GetSnapAxisByTToolAxisType(xmlNode))
                {
                    case SnapAxis.X:
                        paramName = "AxisXPos";
                        break;
                    case SnapAxis.Y:
                        paramName = "AxisYPos";
                        break;
                    case SnapAxis.Z:
                        paramName = "AxisZPos";
                        break;
                }

                var limits = machineStateParams.GetChildByType(paramName);
                if (!limits)
                    limits = machineStateParams.GetChildById(paramName);

                ReadAxisStateParameters(schema, limits, mechanism, node.Owner.Nodes.IndexOf(node), loadTemplate);
            }
        }

        /// <summary>
        /// Applies one MachineStateParameters entry to the node at nodeIdx of mechanism, in this
        /// order: axis id and address, optional hard-coded template values, Min, Max,
        /// DesignTimeValue and Home, control options, then scale and channel from the scheme node
        /// that names this parameter. It works only on movable incoming connections. It returns
        /// early when limits is null, the index is past the end, or the connection is fixed or
        /// missing.
        /// </summary>
        public static void ReadAxisStateParameters(SCType scheme, SCType limits, Mechanism mechanism, int nodeIdx, bool loadedFromTemplate)
        {
            if (!limits || mechanism.Nodes.Count <= nodeIdx)
                return;

            // Each flag set to true means 'take this value from limits'. The template overrides
            // below clear a flag after setting the value themselves, so the generic reads later
            // cannot overwrite it. isInverted likewise gates ReadScaleParam, which would otherwise
            // replace an inversion forced here.
            bool isInverted = true;
            bool defaultInitialValue = true;
            bool defaultMinValue = true;
            bool defaultMaxValue = true;
            bool defaultDesignValue = true;

            var node = mechanism.Nodes[nodeIdx];
            var incConnPlace = node.GetIncomingConnectionPlace(true);
            if (!incConnPlace || !incConnPlace.Connection || !(incConnPlace.Connection is MovableConnection conn))
                return;

            #region Axis Address and Id
            // When axes have editable addresses, milling machines get machine axis parameters.
            // Other mechanisms become external axes whose id is parsed from the limits Id (Mode 0)
            // or Type, and an id of 0 or less is replaced by a unique generated one. Robots
            // without editable addresses get robot axis parameters only if they have none.
            if (AxesParametersHelper.CanEditAxesAddress(mechanism))
            {
                if (mechanism is MillingMachine)
                {
                    AxesParametersHelper.InitMachineAxisParameter(node, true);
                }
                else
                {
                    var axisId = SCTypeExtensions.GetExternalAxisIdx(limits.Mode == 0 ? limits.Id : limits.Type);
                    if (!node.AxisParameters)
                        node.AxisParameters = new AxisParameters { IsExternalAxis = true };
                    node.AxisParameters.Id = axisId > 0 ? axisId : AxesParametersHelper.GetUniqueExternalAxisParameterId(node);
                }
            }
            else if (mechanism is Robot && !node.AxisParameters)
            {
                AxesParametersHelper.InitRobotAxisParameter(node);
            }

            // A non-empty Address is passed through CheckIfAddressNotUnique before being stored.
            // This dereferences AxisParameters, which the branch above is expected to have
            // created.
            var addr = limits.GetChildDefaultValue("Address");
            if (addr.Length > 0)
            {
                node.AxisParameters.Address = AxesParametersHelper.CheckIfAddressNotUnique(addr);
            }
            #endregion

            #region Robot Fixes
            // Template overrides match the mechanism type exactly, so only Robot6Axes,
            // Robot6AxesHeavyDuty and Cobot6Axes are affected; other subclasses fall through to
            // the generic reads. Each nodeIdx and RobotType pair sets fixed Min, Max, Home,
            // DesignTimeValue or IsInverted values.
            if (loadedFromTemplate)
            {
                if (mechanism.GetType() == typeof(Robot6Axes) || mechanism.GetType() == typeof(Robot6AxesHeavyDuty))
                {
                    var robot6Axis = (Robot6Axes)mechanism;

                    // At index 1, two robot types get a fixed inversion, one true and one false.
                    // Both clear isInverted so the template's scale cannot change it.
                    if (nodeIdx == 1)
                    {
                        if (robot6Axis.RobotType == RobotType.Kawasaki)
                        {
                            conn.IsInverted = true;
                            isInverted = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Manutec)
                        {
                            conn.IsInverted = false;
                            isInverted = false;
                        }
                    }

                    // Worked case at index 2: the first branch sets Min -65 and Max 85 and clears
                    // defaultMinValue and defaultMaxValue. The template's Min and Max are then
                    // ignored, while its DesignTimeValue and InitialValue are still read below. A
                    // branch that sets only Home clears only defaultInitialValue.
                    if (nodeIdx == 2)
                    {
                        if (robot6Axis.RobotType == RobotType.Abb)
                        {
                            conn.Min = -65f;
                            conn.Max = 85f;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Comau)
                        {
                            conn.Min = -75f;
                            conn.Max = 95f;
                            conn.Home = 0;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                            defaultInitialValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Cloos)
                        {
                            conn.Min = -90;
                            conn.Max = 135;
                            conn.DesignTimeValue = 0;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                            defaultDesignValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Denso)
                        {
                            conn.Home = 0;
                            defaultInitialValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Epson)
                        {
                            conn.Min = -130;
                            conn.Max = 70;
                            conn.Home = 0;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                            defaultInitialValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Estun)
                        {
                            conn.Min = -179;
                            conn.Max = 45;
                            conn.DesignTimeValue = 0;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                            defaultDesignValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Ever)
                        {
                            conn.Min = -40;
                            conn.Max = 100;
                            conn.Home = 0;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                            defaultInitialValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Fanuc)
                        {
                            conn.Min = -80;
                            conn.Max = 135;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Hyundai)
                        {
                            conn.Min = -40;
                            conn.Max = 160;
                            conn.DesignTimeValue = 90;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                            defaultDesignValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Hiwin)
                        {
                            conn.Min = -125;
                            conn.Max = 80;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Kawasaki)
                        {
                            conn.Min = -70f;
                            conn.Max = 135f;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Kuka)
                        {
                            conn.DesignTimeValue = -90;
                            defaultDesignValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Manutec)
                        {
                            conn.Min = -110;
                            conn.Max = 110;
                            conn.Home = 0;
                            defaultInitialValue = false;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Mitsubishi)
                        {
                            conn.Min = -90;
                            conn.Max = 135;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Nachi)
                        {
                            conn.Min = -90;
                            conn.Max = 145;
                            conn.DesignTimeValue = 90;
                            conn.Home = 90;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                            defaultDesignValue = false;
                            defaultInitialValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.OTC_Daihen)
                        {
                            conn.DesignTimeValue = 90;
                            conn.Min = -130;
                            conn.Max = 120;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                            defaultDesignValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Panasonic)
                        {
                            conn.Home = 0;
                            conn.Min = -155;
                            conn.Max = 55;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                            defaultInitialValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Staubli)
                        {
                            conn.Min = -128;
                            conn.Max = 128;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.SunLiFia)
                        {
                            conn.Min = -90;
                            conn.Max = 145;
                            conn.DesignTimeValue = 0;
                            conn.Home = 0;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                            defaultDesignValue = false;
                            defaultInitialValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Toshiba)
                        {
                            conn.Min = -100;
                            conn.Max = 150;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                    }

                    // Index 3 mostly fixes Home and DesignTimeValue. Four types get fixed ranges,
                    // and two get inversions whose branches also clear isInverted.
                    if (nodeIdx == 3)
                    {
                        if (robot6Axis.RobotType == RobotType.Comau)
                        {
                            conn.Home = -90;
                            conn.DesignTimeValue = -90;
                            defaultInitialValue = false;
                            defaultDesignValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Cloos)
                        {
                            conn.DesignTimeValue = 0;
                            defaultDesignValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Denso)
                        {
                            conn.DesignTimeValue = 90;
                            defaultDesignValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Epson)
                        {
                            conn.Home = 0;
                            conn.IsInverted = false;
                            isInverted = false;
                            defaultInitialValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Estun)
                        {
                            conn.DesignTimeValue = 0;
                            defaultDesignValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Ever)
                        {
                            conn.Home = 0;
                            defaultInitialValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Hiwin)
                        {
                            conn.IsInverted = false;
                            isInverted = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Kawasaki)
                        {
                            conn.Home = -90;
                            conn.DesignTimeValue = -90;
                            defaultDesignValue = false;
                            defaultInitialValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Kuka)
                        {
                            conn.DesignTimeValue = 90;
                            defaultDesignValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Manutec)
                        {
                            conn.DesignTimeValue = 90;
                            defaultDesignValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Mitsubishi)
                        {
                            conn.Home = 90;
                            conn.DesignTimeValue = 90;
                            defaultInitialValue = false;
                            defaultDesignValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Nachi)
                        {
                            conn.Min = -119;
                            conn.Max = 165;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.OTC_Daihen)
                        {
                            conn.DesignTimeValue = 0;
                            conn.Home = 0;
                            conn.Min = -120;
                            conn.Max = 148;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                            defaultDesignValue = false;
                            defaultInitialValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Panasonic)
                        {
                            conn.Home = 0;
                            defaultInitialValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Staubli)
                        {
                            conn.Min = -142;
                            conn.Max = 142;
                            conn.Home = 90;
                            conn.DesignTimeValue = 0;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                            defaultDesignValue = false;
                            defaultInitialValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.SunLiFia)
                        {
                            conn.Min = -119;
                            conn.Max = 165;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Toshiba)
                        {
                            conn.Home = 90;
                            conn.DesignTimeValue = 90;
                            defaultInitialValue = false;
                            defaultDesignValue = false;
                        }
                    }

                    // Index 4 forces an inversion for most of the listed types and a fixed Min/Max
                    // range for three.
                    if (nodeIdx == 4)
                    {
                        if (robot6Axis.RobotType == RobotType.Epson)
                        {
                            conn.IsInverted = false;
                            isInverted = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Hyundai)
                        {
                            conn.IsInverted = true;
                            isInverted = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Hiwin)
                        {
                            conn.IsInverted = true;
                            isInverted = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Kawasaki)
                        {
                            conn.IsInverted = true;
                            isInverted = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Manutec)
                        {
                            conn.IsInverted = false;
                            isInverted = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Motoman)
                        {
                            conn.IsInverted = true;
                            isInverted = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Nachi)
                        {
                            conn.Min = -190;
                            conn.Max = 190;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.OTC_Daihen)
                        {
                            conn.Min = -179;
                            conn.Max = 179;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Staubli)
                        {
                            conn.IsInverted = true;
                            isInverted = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.SunLiFia)
                        {
                            conn.Min = -190;
                            conn.Max = 190;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                    }

                    if (nodeIdx == 5)
                    {
                        if (robot6Axis.RobotType == RobotType.Epson)
                        {
                            conn.IsInverted = false;
                            isInverted = false;
                        }

                        // This chain starts with its own if, separate from the check above.
                        // Because the types differ, at most one of the two runs per call.
                        if (robot6Axis.RobotType == RobotType.Hyundai)
                        {
                            conn.IsInverted = false;
                            isInverted = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Hiwin)
                        {
                            conn.IsInverted = false;
                            isInverted = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Nachi)
                        {
                            conn.Min = -120;
                            conn.Max = 120;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.OTC_Daihen)
                        {
                            conn.Min = -120;
                            conn.Max = 120;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.SunLiFia)
                        {
                            conn.Min = -120;
                            conn.Max = 120;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                    }

                    // Index 6 forces one inversion and a symmetric -358 to 358 range for three
                    // types.
                    if (nodeIdx == 6)
                    {
                        if (robot6Axis.RobotType == RobotType.Hyundai)
                        {
                            conn.IsInverted = true;
                            isInverted = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.Nachi)
                        {
                            conn.Min = -358;
                            conn.Max = 358;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.OTC_Daihen)
                        {
                            conn.Min = -358;
                            conn.Max = 358;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                        else if (robot6Axis.RobotType == RobotType.SunLiFia)
                        {
                            conn.Min = -358;
                            conn.Max = 358;
                            defaultMinValue = false;
                            defaultMaxValue = false;
                        }
                    }
                }
                else if (mechanism.GetType() == typeof(Cobot6Axes))
                {
                    // Cobot overrides cover indices 2 to 5 for two robot types only. Any other
                    // cobot type reads every value from the template.
                    var cobot6Axis = (Cobot6Axes)mechanism;
                    if (nodeIdx == 2)
                    {
                        if (cobot6Axis.RobotType == RobotType.Universal)
                        {
                            conn.Home = -90;
                            conn.DesignTimeValue = -90;
                            defaultDesignValue = false;
                            defaultInitialValue = false;
                        }
                        else if (cobot6Axis.RobotType == RobotType.Aubo)
                        {
                            conn.IsInverted = true;
                            isInverted = false;
                        }
                    }

                    if (nodeIdx == 3)
                    {
                        if (cobot6Axis.RobotType == RobotType.Universal)
                        {
                            conn.Home = 90;
                            defaultInitialValue = false;
                        }
                        else if (cobot6Axis.RobotType == RobotType.Aubo)
                        {
                            conn.Home = 90;
                            conn.IsInverted = false;
                            defaultInitialValue = false;
                            isInverted = false;
                        }
                    }

                    if (nodeIdx == 4)
                    {
                        if (cobot6Axis.RobotType == RobotType.Universal)
                        {
                            conn.DesignTimeValue = -90;
                            defaultDesignValue = false;
                        }
                        else if (cobot6Axis.RobotType == RobotType.Aubo)
                        {
                            conn.IsInverted = true;
                            isInverted = false;
                        }
                    }

                    if (nodeIdx == 5 && cobot6Axis.RobotType == RobotType.Aubo)
                    {
                        conn.Home = 90;
                        conn.IsInverted = false;
                        defaultInitialValue = false;
                        isInverted = false;
                    }
                }
            }
            #endregion

            #region Axes Limits
            // Min prefers the child's RealLimitValue attribute and falls back to its DefaultValue.
            // A parsed value enables limits; otherwise limits are enabled only for robots. Max
            // repeats this afterwards and its result wins. With Min missing and Max 120, limits
            // end up enabled and Min is unchanged.
            if (defaultMinValue)
            {
                var responseMinNode = limits.GetChildAttributeValue("Min", SCTypeAttribute.RealLimitValue);
                var minNode = responseMinNode != null && responseMinNode.Length > 0 ? responseMinNode : limits.GetChildDefaultValue("Min");
                if (minNode.Length > 0 && MathUtils.ParseStrToFloat(minNode, out var minValue))
                {
                    conn.IsLimitsEnabled = true;
                    conn.Min = minValue;
                }
                else
                {
                    conn.IsLimitsEnabled = mechanism is Robot;
                }
            }

            if (defaultMaxValue)
            {
                var responseMaxNode = limits.GetChildAttributeValue("Max", SCTypeAttribute.RealLimitValue);
                var maxNode = responseMaxNode != null && responseMaxNode.Length > 0 ? responseMaxNode : limits.GetChildDefaultValue("Max");
                if (maxNode.Length > 0 && MathUtils.ParseStrToFloat(maxNode, out var maxValue))
                {
                    conn.IsLimitsEnabled = true;
                    conn.Max = maxValue;
                }
                else
                    conn.IsLimitsEnabled = mechanism is Robot;
            }

            // A missing or unparsable DesignTimeValue is reset to 0 rather than keeping its
            // previous value.
            if (defaultDesignValue)
            {
                var designTimeNode = limits.GetChildDefaultValue("DesignTimeValue");
                if (designTimeNode.Length > 0 && MathUtils.ParseStrToFloat(designTimeNode, out var designTimeValue))
                {
                    conn.DesignTimeValue = designTimeValue;
                }
                else
                    conn.DesignTimeValue = 0;
            }

            // Home falls back to 0 for the two robot types tested and to DesignTimeValue
            // otherwise, which is why DesignTimeValue is settled first. With DesignTimeValue 90
            // and no InitialValue, Home becomes 90.
            if (defaultInitialValue)
            {
                var initialValNode = limits.GetChildDefaultValue("InitialValue");
                if (initialValNode.Length > 0 && MathUtils.ParseStrToFloat(initialValNode, out var initialValue))
                {
                    conn.Home = initialValue;
                }
                else
                {
                    if (mechanism is Robot robot && (robot.RobotType == RobotType.Aubo || robot.RobotType == RobotType.Universal))
                        conn.Home = 0;
                    else
                        conn.Home = conn.DesignTimeValue;
                }
            }
            #endregion

            #region Axes Control
            // For example, Min -20000 and Max 20000 give a span of 40000, which turns
            // shortest-path rotation on. An explicit SupportShortestPathRotation value read
            // further down still overrides this.
            if (node.GetIncomingConnectionType() == Node.ConnectionType.Rotary && conn.Max - conn.Min > 10000) //big limits on axis
            {
                node.AxisParameters.SupportShortestPathRotation = true;
            }

            // AxisControl is matched case-insensitively against the enum names Continues, Indexed
            // and Manual. Unknown text leaves Control unchanged.
            var axisControl = limits.GetChildDefaultValue("AxisControl");
            if (axisControl.Length > 0)
            {
                var param = axisControl.ToLower();
                if (param.Equals(AxisParameters.AxisControl.Continues.ToString().ToLower()))
                {
                    node.AxisParameters.Control = AxisParameters.AxisControl.Continues;
                }
                else if (param.Equals(AxisParameters.AxisControl.Indexed.ToString().ToLower()))
                {
                    node.AxisParameters.Control = AxisParameters.AxisControl.Indexed;
                }
                else if (param.Equals(AxisParameters.AxisControl.Manual.ToString().ToLower()))
                {
                    node.AxisParameters.Control = AxisParameters.AxisControl.Manual;
                }
            }

            // HasBrake and SupportShortestPathRotation become true only for 'true' in any letter
            // case. Any other non-empty text sets false, and empty text keeps the current value.
            var isBrakeOn = limits.GetChildDefaultValue("HasBrake");
            if (isBrakeOn.Length > 0)
            {
                node.AxisParameters.HasBrake = isBrakeOn.ToLower().Equals("True".ToLower());
            }

            var couldBeRotate = limits.GetChildDefaultValue("SupportShortestPathRotation");
            if (couldBeRotate.Length > 0)
            {
                node.AxisParameters.SupportShortestPathRotation = couldBeRotate.ToLower().Equals("True".ToLower());
            }
            #endregion

            #region Machine Axes transform
            // Scale and channel come from the scheme node that references this parameter by name,
            // looked up by the limits Type and then by its Id. For machines, the standard position
            // Ids fall back to the first TToolAxisX, TToolAxisY or TToolAxisZ node. ReadScaleParam
            // runs only while isInverted is still true. Other mechanisms also read an integer
            // Channel into AxisParameters when present.
            if (scheme)
            {
                if (mechanism is Machine)
                {
                    var nodeParam = scheme.GetNodeByParameterName(limits.Type);
                    if (!nodeParam)
                        nodeParam = scheme.GetNodeByParameterName(limits.Id);

                    if (!nodeParam)
                    {
                        switch (limits.Id)
                        {
                            case "AxisXPos":
                                nodeParam = scheme.FindFirstNodeByType("TToolAxisX");
                                break;
                            case "AxisYPos":
                                nodeParam = scheme.FindFirstNodeByType("TToolAxisY");
                                break;
                            case "AxisZPos":
                                nodeParam = scheme.FindFirstNodeByType("TToolAxisZ");
                                break;
                        }
                    }

                    if (nodeParam && isInverted)
                    {
                        MachineAxisData.ReadScaleParam(nodeParam, node);
                    }
                }
                else
                {
                    var nodeParam = scheme.GetNodeByParameterName(limits.Type);
                    if (!nodeParam)
                        nodeParam = scheme.GetNodeByParameterName(limits.Id);

                    if (nodeParam)
                    {
                        if (isInverted)
                        {
                            MachineAxisData.ReadScaleParam(nodeParam, node);
                        }

                        var channelAttr = nodeParam.GetChildDefaultValue("Channel");
                        if (node.AxisParameters && channelAttr.Length > 0 && int.TryParse(channelAttr, out var channel))
                        {
                            node.AxisParameters.Channel = channel;
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Compute additional tool transform for robot node
        /// </summary>
        /// <param name="robotMech"></param>
        /// <param name="node"></param>
        public static void SetAdditionalToolTransform(Robot robotMech, SCType node)
        {
            // Reads angles A, B and C from the ControlData found among node's ancestors or,
            // failing that, its descendants. They are converted from right-handed to left-handed
            // axes and stored as the robot's extra tool transform. A missing or unparsable angle
            // stays 0. Without ControlData, the transform is left unchanged.
            var controlData = node.FindFirstNodeByTypeInParent("ControlData");
            if (!controlData)
                controlData = node.FindFirstNodeByType("ControlData");
            if (controlData)
            {
                var val = new Vector3();
                var xVal = controlData.FindFirstNodeByType("A");
                if (xVal && MathUtils.ParseRoundStr(xVal.DefaultValue, out var x))
                {
                    val.x = x;
                }

                var yVal = controlData.FindFirstNodeByType("B");
                if (yVal && MathUtils.ParseRoundStr(yVal.DefaultValue, out var y))
                {
                    val.y = y;
                }

                var zVal = controlData.FindFirstNodeByType("C");
                if (zVal && MathUtils.ParseRoundStr(zVal.DefaultValue, out var z))
                {
                    val.z = z;
                }

                robotMech.AditionalToolTransform = MathUtils.ConvertAnglesRightCS2LeftCS(val);
            }
        }

        #endregion

        #region Common For Machine and Robots
        /// <summary>
        /// Always gives the node a new, empty visual model, then sets its file name when a file can
        /// be found. The first try is folder plus name, joined by plain concatenation, so the
        /// folder must end with a separator. The second try is folder plus the value that machine
        /// dimensions return for that name used as an address. If neither file exists and the node
        /// is not an end effector's, the user is asked through ErrorOnImportScheme, which may
        /// cancel the import.
        /// </summary>
        public static async Task InitVisualModel(Node currentNode, SCType machineDim, string xmlSchemeFolder, string imageFileNameValue)
        {
            currentNode.VisualModel = new VisualModel();
            if (xmlSchemeFolder != null && imageFileNameValue != null)
            {
                var imageFilename = xmlSchemeFolder + imageFileNameValue;
                if (File.Exists(imageFilename))
                {
                    currentNode.VisualModel.FileName = imageFilename;
                }
                else
                {
                    imageFilename = xmlSchemeFolder + machineDim.ReadValueFromMachineDimByAddress(imageFileNameValue);
                    if (File.Exists(imageFilename))
                    {
                        currentNode.VisualModel.FileName = imageFilename;
                    }
                    else if (!(currentNode.Owner is EndEffector))
                    {
                        await ErrorOnImportScheme(
                            await PhraseResolver.ResolvePhrase(
                                StringsKeys.ImportSchemeErrors.ISError3DModelFile, imageFileNameValue));
                    }
                }
            }
        }

        /// <summary>
        /// Pairs the model children of nodeParent with the XML child machine nodes of
        /// xmlNodeParent. Equal counts pair by index. With fewer model children, a milling machine
        /// gets a new model node for each XML child except workpiece-holder nodes, and only those
        /// new nodes are paired. Other mechanisms report an error unless nodeParent ends the chain.
        /// With more model children than XML nodes, nothing is paired and the dictionary stays
        /// empty.
        /// </summary>
        private static async Task<Dictionary<Node, SCType>> PrepareNodes(Node nodeParent, SCType xmlNodeParent, string type)
        {
            var nodesAndXMLNodes = new Dictionary<Node, SCType>();

            if (nodeParent && xmlNodeParent)
            {
                // Tool and workpiece connection places are moved onto this node before its
                // children are matched.
                SetMillMachineNodeToolOrWorkpiece(nodeParent, xmlNodeParent);

                var nodes = nodeParent.GetChilds();
                var childNodes = GetChildMachineNodes(xmlNodeParent, (nodeParent.Owner is MillingMachine));

                if (nodes.Count < childNodes.Count)
                {
                    // For heavy-duty robots the end of the chain is Joint6; other mechanisms use
                    // IsLastNode.
                    var lastNodeJ6 = nodeParent.Owner is Robot6AxesHeavyDuty robot6Axis ? robot6Axis.Joint6 == nodeParent : nodeParent.IsLastNode();
                    if (nodeParent.Owner is MillingMachine)
                    {
                        // Example: a milling machine node has no model children and three XML
                        // children. They are a TToolAxisX, a TMachineAxis whose parameter Group is
                        // 'LinearAxis', and a TMachineNode holding a TWorkpieceHolderNode. The
                        // first two become new linear nodes and the third is skipped.
                        foreach (var childNode in childNodes)
                        {
                            if (childNode.GetChildByType("TWorkpieceHolderNode"))
                                continue;

                            // Connection type defaults to Fixed. A TMachineAxis takes Linear when
                            // its parameter's Group is 'LinearAxis' and Rotary for any other
                            // non-null Group; the parameter is found by Id among xmlNodeParent's
                            // ancestors. Tool axes are always linear.
                            var conType = Node.ConnectionType.Fixed;
                            if (childNode.IsEqualType("TMachineAxis"))
                            {
                                var parameterName = childNode.GetChildByType("ParameterName");
                                if (parameterName)
                                {
                                    var param = xmlNodeParent.FindFirstNodeByIdInParent(parameterName.DefaultValue);
                                    if (param)
                                    {
                                        var group = param.GetChildByType("Group");
                                        if (group && group.DefaultValue != null)
                                        {
                                            conType = group.DefaultValue.Equals("LinearAxis")
                                                ? Node.ConnectionType.Linear
                                                : Node.ConnectionType.Rotary;
                                        }
                                    }
                                }
                            }
                            else if (childNode.IsEqualType("TToolAxisX") || childNode.IsEqualType("TToolAxisY") || childNode.IsEqualType("TToolAxisZ"))
                            {
                                conType = Node.ConnectionType.Linear;
                            }

                            // The new model node is added to the mechanism under nodeParent with
                            // the chosen connection type and is named after the XML caption.
                            var newMachineNode = nodeParent.Owner.AddNode(childNode.Caption, nodeParent, conType);
                            newMachineNode.Name = childNode.Caption;

                            var connector = newMachineNode.GetIncomingMovableConnection();
                            if (connector)
                            {
                                // A generic axis takes the absolute value of its XML direction,
                                // converted to left-handed axes; (0,0,-1) becomes (0,0,1) before
                                // conversion. Tool axes snap to the converted X, Y or Z. Rotary
                                // axes then replace this with up, rotated by the node's
                                // accumulated rotation in the mechanism and the XML rotation, so
                                // identity rotations give Vector3.up.
                                var snapAxis = GetSnapAxisByTToolAxisType(childNode);
                                if (snapAxis == SnapAxis.None)
                                {
                                    if (MachineAxisData.TryGetDirection(childNode, out var axis))
                                        connector.Direction = MathUtils.ConvertAnglesRightCS2LeftCS(MathUtils.AbsV3(axis));
                                }
                                else
                                {
                                    switch (snapAxis)
                                    {
                                        case SnapAxis.X:
                                            connector.Direction = MathUtils.ConvertAnglesRightCS2LeftCS(MathUtils.AxisX);
                                            break;
                                        case SnapAxis.Y:
                                            connector.Direction = MathUtils.ConvertAnglesRightCS2LeftCS(MathUtils.AxisY);
                                            break;
                                        case SnapAxis.Z:
                                            connector.Direction = MathUtils.ConvertAnglesRightCS2LeftCS(MathUtils.AxisZ);
                                            break;
                                    }
                                }

                                if (conType == Node.ConnectionType.Rotary)
                                {
                                    var additionalRot = childNode.GetMatrix_Rot_FromAxisNode();
                                    connector.Direction = GetNodeRotationInMechanism(newMachineNode) * additionalRot * Vector3.up;
                                }
                            }

                            nodesAndXMLNodes.Add(newMachineNode, childNode);
                        }
                    }
                    else if (!lastNodeJ6)
                    {
                        await ErrorOnImportScheme(await PhraseResolver.ResolvePhrase(StringsKeys.ImportSchemeErrors.ISErrorXMLNodeChildsCount, xmlNodeParent.Id));
                    }
                }
                else if (nodes.Count == childNodes.Count)
                {
                    for (var i = 0; i < nodes.Count; i++)
                    {
                        nodesAndXMLNodes.Add(nodes[i], childNodes[i]);
                    }
                }
            }

            return nodesAndXMLNodes;
        }

        /// <summary>
        /// Maps the three tool axis types to X, Y and Z; null and any other type give None.
        /// </summary>
        private static SnapAxis GetSnapAxisByTToolAxisType(SCType xmlNode)
        {
            if (!xmlNode)
                return SnapAxis.None;

            if (xmlNode.IsEqualType("TToolAxisX"))
                return SnapAxis.X;
            if (xmlNode.IsEqualType("TToolAxisY"))
                return SnapAxis.Y;
            if (xmlNode.IsEqualType("TToolAxisZ"))
                return SnapAxis.Z;

            return SnapAxis.None;
        }

        /// <summary>
        /// Moves the milling machine's workpiece or tool connection place onto node, based on the
        /// XML. A workpiece holder inside any direct TMachineNode child takes precedence; only
        /// without one is the node's own TMillToolHolder used. The workpiece place takes its pose
        /// from the holder's parent TMachineNode, and the tool place takes it from the holder
        /// itself.
        /// </summary>
        private static void SetMillMachineNodeToolOrWorkpiece(Node node, SCType xmlNode)
        {
            if (!node || !xmlNode || !(node.Owner is MillingMachine))
                return;

            var millingMachine = (MillingMachine)node.Owner;

            var toolHolderNode = xmlNode.GetChildByType("TMillToolHolder");
            var workpieceHolderNode = (SCType)null;

            foreach (var child in xmlNode.Childs)
            {
                if (!child.IsEqualType("TMachineNode"))
                    continue;

                workpieceHolderNode = child.GetChildByType("TWorkpieceHolderNode");
                if (workpieceHolderNode)
                    break;
            }

            if (workpieceHolderNode)
            {
                // The machine's existing workpiece place is handed to node with ChangeOwner, along
                // with its pose and caption.
                millingMachine.WorkpieceConnectionPlace.ChangeOwner(node);

                millingMachine.WorkpieceConnectionPlace.Location.Position = workpieceHolderNode.Parent.GetMatrix_Pos_FromAxisNode();
                millingMachine.WorkpieceConnectionPlace.Location.Rotation = workpieceHolderNode.Parent.GetMatrix_Rot_FromAxisNode();
                millingMachine.WorkpieceConnectionPlace.Caption = workpieceHolderNode.Caption;
            }
            else if (toolHolderNode)
            {
                millingMachine.ToolConnectionPlace.ChangeOwner(node);

                millingMachine.ToolConnectionPlace.Location.Position = toolHolderNode.GetMatrix_Pos_FromAxisNode();
                millingMachine.ToolConnectionPlace.Location.Rotation = toolHolderNode.GetMatrix_Rot_FromAxisNode();
                millingMachine.ToolConnectionPlace.Caption = toolHolderNode.Caption;

                // The tool holder type is the first available connector application that fits.
                // When SupportedToolTypes has children, a custom application fits if the count of
                // its tool types found there equals the number of children. For example, with 2
                // children, an application listing 3 types of which 2 are present is chosen.
                // Without listed types, the first application is taken. The chosen one is cloned;
                // with no fit, the holder type stays unchanged.
                foreach (var app in HolderConnectorApplicationSet.AwailableToolConnectors)
                {
                    var types = toolHolderNode.GetChildByType("SupportedToolTypes");
                    if (types && types.Childs.Count > 0)
                    {
                        if (app is CustomHolderConnectorApplication customApp)
                        {
                            int numTypesFound = 0;
                            foreach (var ttype in customApp.ToolTypes)
                            {
                                var type = types.GetChildByType(ttype.ToString());
                                if (type) numTypesFound++;
                            }

                            if (numTypesFound == types.Childs.Count)
                            {
                                millingMachine.ToolHolderType = app.Clone();
                                break;
                            }
                        }
                    }
                    else
                    {
                        millingMachine.ToolHolderType = app.Clone();
                        break;
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Collect fixed table from the machine schemeto .xscheme file
        /// </summary>
        /// <param name="parent">Root node of main scheme</param>
        /// <param name="fixedTableMechanism"></param>
        /// <returns></returns>
        public static SCType SaveFixedTable(SCType parent, MechanismPresenter fixedTableMechanism)
        {
            // Returns null unless the mechanism is exactly a FixedTable. Images are copied first
            // because the base node needs its copied path from the returned map. The base node's
            // connector blocks are then written under it.
            if (!fixedTableMechanism || !(fixedTableMechanism.Mechanism.GetType() == typeof(FixedTable)))
                return null;

            var imagesPaths = CopyImagesToDestinationFolder(fixedTableMechanism.Mechanism, AssemblyContext.SaveSession.SchemeMainFolder);

            var fixedTable = (FixedTable)fixedTableMechanism.Mechanism;
            // The copy map holds an entry for every node of the mechanism, so the lookup by base
            // node succeeds even when the image is missing.
            var baseNode = fixedTable.AddMechanismBaseNodeWithMatrix(parent, imagesPaths[fixedTable.BaseNode]);
            baseNode.AddMechanismVisibilityParam(fixedTableMechanism.IsVisible());

            baseNode.AddNodeConnectorBlocks(baseNode, fixedTable.BaseNode);

            return baseNode;
        }

        /// <summary>
        /// Collect fixed object to the machine schemeto .xscheme file
        /// </summary>
        /// <param name="parent">Root node of main scheme</param>
        /// <param name="fixedObjectMechanism"></param>
        /// <returns></returns>
        public static SCType SaveFixedObject(SCType parent, MechanismPresenter fixedObjectMechanism)
        {
            // Same as SaveFixedTable for an exact FixedObject, but without connector blocks.
            if (!fixedObjectMechanism || !(fixedObjectMechanism.Mechanism.GetType() == typeof(FixedObject)))
                return null;

            var imagesPaths = CopyImagesToDestinationFolder(fixedObjectMechanism.Mechanism, AssemblyContext.SaveSession.SchemeMainFolder);

            var fixedObject = (FixedObject)fixedObjectMechanism.Mechanism;
            var baseNode = fixedObject.AddMechanismBaseNodeWithMatrix(parent, imagesPaths[fixedObject.BaseNode]);
            baseNode.AddMechanismVisibilityParam(fixedObjectMechanism.IsVisible());

            return baseNode;
        }

        /// <summary>
        /// Collect 1 axis rail to the machine schemeto .xscheme file
        /// </summary>
        /// <param name="parent">Root node of main scheme</param>
        /// <param name="railMechanism"></param>
        /// <returns></returns>
        public static SCType SaveRail1LinearAxis(SCType parent, MechanismPresenter railMechanism)
        {
            // Saves an exact Rail1LinearAxis as a base node with one linear TMachineAxis under it.
            // The rail direction comes from the base node's last connection place, which must hold
            // a LinearConnection for the cast, and is converted to right-handed axes. Connector
            // blocks are written under the rail axis.
            if (railMechanism == null || !(railMechanism.Mechanism.GetType() == typeof(Rail1LinearAxis)))
                return null;

            var imagesPaths = CopyImagesToDestinationFolder(railMechanism.Mechanism, AssemblyContext.SaveSession.SchemeMainFolder);

            var rail = (Rail1LinearAxis)railMechanism.Mechanism;
            var baseNode = rail.AddMechanismBaseNodeWithMatrix(parent, imagesPaths[rail.BaseNode]);
            baseNode.AddMechanismVisibilityParam(railMechanism.IsVisible());

            var dir = ((LinearConnection)railMechanism.Mechanism.BaseNode.GetLastConnectionPlace().Connection).Direction;

            var rail1 = AddRailsNode(
                AssemblyContext.SaveSession.MachineCollection,
                baseNode,
                rail.Rail1Node,
                rail.Rail1Node.AxisParameters,
                railMechanism.IsVisible(),
                imagesPaths,
                MathUtils.ConvertAnglesLeftCS2RightCS(dir),
                rail.Rail1Node.VisualModel);

            baseNode.AddNodeConnectorBlocks(rail1, rail.Rail1Node);

            return baseNode;
        }

        /// <summary>
        /// Collect 2 axis rail to the machine schemeto .xscheme file
        /// </summary>
        /// <param name="parent">Root node of main scheme</param>
        /// <param name="railMechanism"></param>
        /// <returns></returns>
        public static SCType SaveRail2LinearAxes(SCType parent, MechanismPresenter railMechanism)
        {
            // As with the one-axis rail, except that each axis nests under the previous one. The
            // second axis takes its direction from the last connection place of Nodes[1], and
            // connector blocks go under the last axis.
            if (railMechanism == null || !(railMechanism.Mechanism.GetType() == typeof(Rail2LinearAxes)))
                return null;

            var imagesPaths = CopyImagesToDestinationFolder(railMechanism.Mechanism, AssemblyContext.SaveSession.SchemeMainFolder);

            var rail = (Rail2LinearAxes)railMechanism.Mechanism;
            var baseNode = rail.AddMechanismBaseNodeWithMatrix(parent, imagesPaths[rail.BaseNode]);
            baseNode.AddMechanismVisibilityParam(railMechanism.IsVisible());

            var dir = ((LinearConnection)railMechanism.Mechanism.BaseNode.GetLastConnectionPlace().Connection).Direction;

            var rail1 = AddRailsNode(
                AssemblyContext.SaveSession.MachineCollection,
                baseNode,
                rail.Rail1Node,
                rail.Rail1Node.AxisParameters,
                railMechanism.IsVisible(),
                imagesPaths,
                MathUtils.ConvertAnglesLeftCS2RightCS(dir),
                rail.Rail1Node.VisualModel);

            var dir2 = ((LinearConnection)railMechanism.Mechanism.Nodes[1].GetLastConnectionPlace().Connection).Direction;

            var rail2 = AddRailsNode(
                AssemblyContext.SaveSession.MachineCollection,
                rail1,
                rail.Rail2Node,
                rail.Rail2Node.AxisParameters,
                railMechanism.IsVisible(),
                imagesPaths,
                MathUtils.ConvertAnglesLeftCS2RightCS(dir2),
                rail.Rail2Node.VisualModel);

            baseNode.AddNodeConnectorBlocks(rail2, rail.Rail2Node);

            return baseNode;
        }

        /// <summary>
        /// Collect 3 axis rail to the machine schemeto .xscheme file
        /// </summary>
        /// <param name="parent">Root node of main scheme</param>
        /// <param name="railMechanism"></param>
        /// <returns></returns>
        public static SCType SaveRail3LinearAxes(SCType parent, MechanismPresenter railMechanism)
        {
            // The three axes nest as base, rail1, rail2, rail3. Their directions come from the
            // base node, Nodes[1] and Nodes[2], and connector blocks go under rail3.
            if (railMechanism == null || !(railMechanism.Mechanism.GetType() == typeof(Rail3LinearAxes)))
                return null;

            var imagesPaths = CopyImagesToDestinationFolder(railMechanism.Mechanism, AssemblyContext.SaveSession.SchemeMainFolder);

            var rail = (Rail3LinearAxes)railMechanism.Mechanism;
            var baseNode = rail.AddMechanismBaseNodeWithMatrix(parent, imagesPaths[rail.BaseNode]);
            baseNode.AddMechanismVisibilityParam(railMechanism.IsVisible());

            var dir = ((LinearConnection)railMechanism.Mechanism.BaseNode.GetLastConnectionPlace().Connection).Direction;

            var rail1 = AddRailsNode(
                AssemblyContext.SaveSession.MachineCollection,
                baseNode,
                rail.Rail1Node,
                rail.Rail1Node.AxisParameters,
                railMechanism.IsVisible(),
                imagesPaths,
                MathUtils.ConvertAnglesLeftCS2RightCS(dir),
                rail.Rail1Node.VisualModel);

            var dir2 = ((LinearConnection)railMechanism.Mechanism.Nodes[1].GetLastConnectionPlace().Connection).Direction;

            var rail2 = AddRailsNode(
                AssemblyContext.SaveSession.MachineCollection,
                rail1,
                rail.Rail2Node,
                rail.Rail2Node.AxisParameters,
                railMechanism.IsVisible(),
                imagesPaths,
                MathUtils.ConvertAnglesLeftCS2RightCS(dir2),
                rail.Rail2Node.VisualModel);

            var dir3 = ((LinearConnection)railMechanism.Mechanism.Nodes[2].GetLastConnectionPlace().Connection).Direction;

            var rail3 = AddRailsNode(
                AssemblyContext.SaveSession.MachineCollection,
                rail2,
                rail.Rail3Node,
                rail.Rail3Node.AxisParameters,
                railMechanism.IsVisible(),
                imagesPaths,
                MathUtils.ConvertAnglesLeftCS2RightCS(dir3),
                rail.Rail3Node.VisualModel);

            baseNode.AddNodeConnectorBlocks(rail3, rail.Rail3Node);

            return baseNode;
        }

        /// <summary>
        /// Collect 1 axis table to the machine schemeto .xscheme file
        /// </summary>
        /// <param name="parent">Root node of main scheme</param>
        /// <param name="tableMechanism"></param>
        /// <returns></returns>
        public static SCType SaveRotaryTable1Axis(SCType parent, MechanismPresenter tableMechanism)
        {
            // Saves an exact RotaryTable1Axis as a base node with one rotary axis under it;
            // connector blocks go under the table axis.
            if (tableMechanism == null || !(tableMechanism.Mechanism.GetType() == typeof(RotaryTable1Axis)))
                return null;

            var imagesPaths = CopyImagesToDestinationFolder(tableMechanism.Mechanism, AssemblyContext.SaveSession.SchemeMainFolder);

            var table = (RotaryTable1Axis)tableMechanism.Mechanism;
            var baseNode = table.AddMechanismBaseNodeWithMatrix(parent, imagesPaths[table.BaseNode]);
            baseNode.AddMechanismVisibilityParam(tableMechanism.IsVisible());

            var node1 = AddTableNode(
                AssemblyContext.SaveSession.MachineCollection,
                baseNode,
                table.TableNode,
                table.TableNode.AxisParameters,
                tableMechanism.IsVisible(),
                imagesPaths,
                table.TableNode.VisualModel);

            baseNode.AddNodeConnectorBlocks(node1, table.TableNode);

            return baseNode;
        }

        /// <summary>
        /// Collect 2 axis table to the machine schemeto .xscheme file
        /// </summary>
        /// <param name="parent">Root node of main scheme</param>
        /// <param name="tableMechanism"></param>
        /// <returns></returns>
        public static SCType SaveRotaryTable2Axes(SCType parent, MechanismPresenter tableMechanism)
        {
            // The two rotary axes nest as base, node1, node2, and connector blocks go under the
            // second table node.
            if (tableMechanism == null || !(tableMechanism.Mechanism.GetType() == typeof(RotaryTable2Axes)))
                return null;

            var imagesPaths = CopyImagesToDestinationFolder(tableMechanism.Mechanism, AssemblyContext.SaveSession.SchemeMainFolder);

            var table = (RotaryTable2Axes)tableMechanism.Mechanism;
            var baseNode = table.AddMechanismBaseNodeWithMatrix(parent, imagesPaths[table.BaseNode]);
            baseNode.AddMechanismVisibilityParam(tableMechanism.IsVisible());

            var node1 = AddTableNode(
                AssemblyContext.SaveSession.MachineCollection,
                baseNode,
                table.TableNode,
                table.TableNode.AxisParameters,
                tableMechanism.IsVisible(),
                imagesPaths,
                table.TableNode.VisualModel);
            var node2 = AddTableNode(
                AssemblyContext.SaveSession.MachineCollection,
                node1,
                table.TableNode2,
                table.TableNode2.AxisParameters,
                tableMechanism.IsVisible(),
                imagesPaths,
                table.TableNode2.VisualModel);

            baseNode.AddNodeConnectorBlocks(node2, table.TableNode2);

            return baseNode;
        }

        /// <summary>
        /// Collect 6 axis robot to the machine schemeto .xscheme file
        /// </summary>
        /// <param name="parent">Root node of main scheme</param>
        /// <param name="robotMechanism"></param>
        /// <param name="robotIdx">Index of robot</param>
        /// <returns></returns>
        public static (SCType Node, List<(SCType, Mechanism)> Added) SaveRobot6Axes(SCType parent, MechanismPresenter robotMechanism, int robotIdx, bool wantRestrictLimits)
        {
            // Saves a Robot6Axes, subclasses included, as a base node with six chained rotary
            // joints. It also returns the list of end effector nodes and mechanisms. robotIdx
            // shapes the axis names and addresses, with 1 being the first robot.
            var childMechanisms = new List<(SCType, Mechanism)>();

            if (robotMechanism == null || !(robotMechanism.Mechanism is Robot6Axes))
                return new ValueTuple<SCType, List<(SCType, Mechanism)>>(null, childMechanisms);

            var imagesPaths = CopyImagesToDestinationFolder(robotMechanism.Mechanism, AssemblyContext.SaveSession.SchemeMainFolder);
            var robot6Axis = (Robot6Axes)robotMechanism.Mechanism;

            var machineTemplate = AssemblyContext.SaveSession.RobotTemplate.Clone();
            var machineCollection = AssemblyContext.SaveSession.MachineCollection;

            // While the session has no main robot XML node, ControlData and MachineDimensions are
            // copied from the cloned robot template into the machine collection.
            if (!AssemblyContext.SaveSession.MainRobotXMLNode)
            {
                var controlData = machineTemplate.FindFirstNodeByType("ControlData");
                if (controlData)
                {
                    machineCollection.SetChild(controlData);
                }

                AddMachineDimemsionsParam(machineCollection, machineTemplate);
            }


            var baseNode = robot6Axis.AddMechanismBaseNodeWithMatrix(parent, imagesPaths[robot6Axis.BaseNode]);
            baseNode.AddMechanismVisibilityParam(robotMechanism.IsVisible());

            // Each joint is written under the previous joint's node, with scale and limits;
            // wantRestrictLimits is passed on to the state entries.
            var jointNode1 = AddRobotNode(machineCollection, baseNode, robot6Axis.Joint1, robotIdx, imagesPaths, robotMechanism.IsVisible(), robot6Axis.Joint1.VisualModel, true, true, wantRestrictLimits);
            var jointNode2 = AddRobotNode(machineCollection, jointNode1, robot6Axis.Joint2, robotIdx, imagesPaths, robotMechanism.IsVisible(), robot6Axis.Joint2.VisualModel, true, true, wantRestrictLimits);
            var jointNode3 = AddRobotNode(machineCollection, jointNode2, robot6Axis.Joint3, robotIdx, imagesPaths, robotMechanism.IsVisible(), robot6Axis.Joint3.VisualModel, true, true, wantRestrictLimits);
            var jointNode4 = AddRobotNode(machineCollection, jointNode3, robot6Axis.Joint4, robotIdx, imagesPaths, robotMechanism.IsVisible(), robot6Axis.Joint4.VisualModel, true, true, wantRestrictLimits);
            var jointNode5 = AddRobotNode(machineCollection, jointNode4, robot6Axis.Joint5, robotIdx, imagesPaths, robotMechanism.IsVisible(), robot6Axis.Joint5.VisualModel, true, true, wantRestrictLimits);
            var jointNode6 = AddRobotNode(machineCollection, jointNode5, robot6Axis.Joint6, robotIdx, imagesPaths, robotMechanism.IsVisible(), robot6Axis.Joint6.VisualModel, true, true, wantRestrictLimits);

            // Heavy-duty robots add joints 2_1 and 2_2 hanging from joint 2, with scale but
            // without limits.
            if (robot6Axis is Robot6AxesHeavyDuty robot6AxisHeavyDuty)
            {
                var jointNode7 = AddRobotNode(machineCollection, jointNode2, robot6AxisHeavyDuty.Joint2_1, robotIdx, imagesPaths, robotMechanism.IsVisible(), robot6AxisHeavyDuty.Joint2_1.VisualModel, true, false, false);
                AddRobotNode(machineCollection, jointNode7, robot6AxisHeavyDuty.Joint2_2, robotIdx, imagesPaths, robotMechanism.IsVisible(), robot6AxisHeavyDuty.Joint2_2.VisualModel, true, false, false);
            }

            // The active end effector's base node is pointed at its copied image before
            // PrepareRobotEndEffectors writes it under joint 6.
            if (robot6Axis.GetActiveEndEffector())
            {
                if(imagesPaths.ContainsKey(robot6Axis.GetActiveEndEffector().BaseNode))
                    robot6Axis.GetActiveEndEffector().BaseNode.VisualModel.FileName = imagesPaths[robot6Axis.GetActiveEndEffector().BaseNode];
            }

            childMechanisms.AddRange(ToolBlockData.PrepareRobotEndEffectors(robot6Axis, robotIdx, imagesPaths, machineTemplate, machineCollection, jointNode6));

            return new ValueTuple<SCType, List<(SCType, Mechanism)>>(baseNode, childMechanisms);
        }

        /// <summary>
        /// Collect 3 axis milling machine to the machine schemeto .xscheme file
        /// </summary>
        /// <param name="parent">Root node of main scheme</param>
        /// <param name="machineMechanism"></param>
        /// <returns></returns>
        public static (SCType Node, List<(SCType, Mechanism)> Added) SaveMillingMachine(SCType parent, MechanismPresenter machineMechanism)
        {
            // Writes an exact MillingMachine into parent itself rather than into a new child. It
            // sets the caption; the image and visual properties only when a copied path exists;
            // the mechanism info and base matrix; then every axis subtree through AddMachineNode
            // and the base's holder nodes. The returned node is null and the list is always empty.
            var childMechanisms = new List<(SCType, Mechanism)>();

            if (machineMechanism == null || !(machineMechanism.Mechanism.GetType() == typeof(MillingMachine)))
                return new ValueTuple<SCType, List<(SCType, Mechanism)>>(null, childMechanisms);

            var imagesPaths = CopyImagesToDestinationFolder(machineMechanism.Mechanism, AssemblyContext.SaveSession.SchemeMainFolder);
            var millingMachine = (MillingMachine)machineMechanism.Mechanism;

            parent.Caption = millingMachine.Caption;

            // The base image path comes from the copy map; an empty path skips the image and
            // visual properties.
            var localImagePath = imagesPaths[millingMachine.BaseNode];
            if (localImagePath != null && localImagePath.Length > 0)
            {
                parent.AddImageFile(localImagePath);
                parent.SetVisualProperties(millingMachine.BaseNode.VisualModel);
            }

            millingMachine.SetMechanismInfoToXMLNode(parent);
            MatrixData.SetMatrix(parent, millingMachine.BaseNode.Location, millingMachine.BaseNode.VisualModel.Location, localImagePath, true);

            // Each base child becomes a subtree under parent; the base's own holder nodes and
            // visibility are added after all subtrees.
            foreach (var child in millingMachine.BaseNode.GetChilds())
            {
                AddMachineNode(AssemblyContext.SaveSession.MachineCollection, parent, millingMachine, child, imagesPaths);
            }

            AddMilMachineNodeToolOrWorkpiece(millingMachine, millingMachine.BaseNode, parent);
            parent.AddMechanismVisibilityParam(machineMechanism.IsVisible());

            return new ValueTuple<SCType, List<(SCType, Mechanism)>>(null, childMechanisms);
        }

        /// <summary>
        /// Writes one rotary table axis and its machine state entry. For a movable connection, min
        /// and max are always written. Design is left empty when it is 0. Initial is Home when it
        /// differs from design; otherwise it is Home unless Home is 0. Examples: Home 0 and design
        /// 30 give initial '0'; Home 30 and design 30 give '30'; Home 0 and design 0 leave both
        /// empty.
        /// </summary>
        private static SCType AddTableNode(SCType mainScheme, SCType parent, Node curNode, AxisParameters param, bool isVisible, Dictionary<Node, string> imagesPaths, VisualModel visualModel)
        {
            var tMachineAxis = MachineAxisData.AddTMachineAxisWithMatrix(parent, curNode.GetMachineAxisType(), param.Id.GetExternalAxisExtName(), imagesPaths[curNode], isVisible, curNode.Location.Matrix, curNode.VisualModel.Location.Matrix, Node.ConnectionType.Rotary, curNode.AxisParameters.Channel, false, true, true);

            tMachineAxis.SetVisualProperties(visualModel);

            var max = "";
            var min = "";
            var design = "";
            var initial = "";

            var isEnabled = true;

            var incConnPlace = curNode.GetIncomingConnectionPlace(true);
            MovableConnection conn = null;

            if (incConnPlace && !incConnPlace.IsEmpty())
            {
                if (incConnPlace.Connection is MovableConnection connection)
                {
                    conn = connection;

                    isEnabled = conn.IsLimitsEnabled;
                    min = conn.Min.ToString();
                    max = conn.Max.ToString();
                    design = conn.DesignTimeValue != 0 ? conn.DesignTimeValue.ToString() : "";
                    if (conn.Home != conn.DesignTimeValue)
                    {
                        initial = conn.Home.ToString();
                    }
                    else
                    {
                        initial = conn.Home != 0 ? conn.Home.ToString() : "";
                    }
                }
            }

            // The entry goes into mainScheme, the session's machine collection, named after the
            // external axis id. Axis parameters are saved on it only for a movable connection, and
            // the scale follows.
            var MSParam = mainScheme.AddNewMachinestate_PosParam(tMachineAxis, param.Id.GetExternalAxisExtName(), param.Address, isEnabled, min, max, initial, design, Node.ConnectionType.Rotary);
            if (conn)
                MachineAxisData.SaveAxisParameters(MSParam, curNode, conn);

            MachineAxisData.AddScaleParam(tMachineAxis, curNode);

            return tMachineAxis;
        }

        /// <summary>
        /// Same as AddTableNode, but for a linear rail axis, with the right-handed direction added
        /// after the scale.
        /// </summary>
        private static SCType AddRailsNode(SCType mainScheme, SCType parent, Node curNode, AxisParameters param, bool isVisible, Dictionary<Node, string> imagesPaths, Vector3 direction, VisualModel visualModel)
        {
            var tMachineAxis = MachineAxisData.AddTMachineAxisWithMatrix(parent, curNode.GetMachineAxisType(), param.Id.GetExternalAxisExtName(), imagesPaths[curNode], isVisible, curNode.Location.Matrix, curNode.VisualModel.Location.Matrix, Node.ConnectionType.Linear, curNode.AxisParameters.Channel, false, true, true);

            tMachineAxis.SetVisualProperties(visualModel);

            var max = "";
            var min = "";
            var design = "";
            var initial = "";

            var isEnabled = true;

            var incConnPlace = curNode.GetIncomingConnectionPlace(true);
            MovableConnection conn = null;

            if (incConnPlace && !incConnPlace.IsEmpty())
            {
                if (incConnPlace.Connection is MovableConnection connection)
                {
                    conn = connection;

                    isEnabled = conn.IsLimitsEnabled;
                    min = conn.Min.ToString();
                    max = conn.Max.ToString();
                    design = conn.DesignTimeValue != 0 ? conn.DesignTimeValue.ToString() : "";
                    if (conn.Home != conn.DesignTimeValue)
                    {
                        initial = conn.Home.ToString();
                    }
                    else
                    {
                        initial = conn.Home != 0 ? conn.Home.ToString() : "";
                    }
                }
            }

            var MSParam = mainScheme.AddNewMachinestate_PosParam(tMachineAxis, param.Id.GetExternalAxisExtName(), param.Address, isEnabled, min, max, initial, design, Node.ConnectionType.Linear);
            if (conn)
                MachineAxisData.SaveAxisParameters(MSParam, curNode, conn);

            MachineAxisData.AddScaleParam(tMachineAxis, curNode);
            MachineAxisData.AddDirectionToNode(tMachineAxis, direction);

            return tMachineAxis;
        }


        /// <summary>
        /// Writes one robot joint as a TMachineAxis and, unless addLimits is false or the joint is
        /// a heavy-duty extra joint, a MachineStateParameters entry holding its limits. Errors are
        /// logged, and the result so far, possibly null, is returned.
        /// </summary>
        private static SCType AddRobotNode(SCType machineCollection, SCType parent, Node curNode, int robotIdx, Dictionary<Node, string> imagesPaths, bool isVisible, VisualModel visualModel, bool useScale = false, bool addLimits = true, bool restrictLimits = true)
        {
            SCType result = null;
            try
            {
                var curNodeTrList = curNode.Location.Matrix;
                var curNodeTrVisual = curNode.VisualModel.Location.Matrix;

                // For the assembly's selected main robot with a different base location, Joint1's
                // visual matrix and Joint2's matrix are pre-multiplied by a translation of minus
                // the J1-J2 Y difference.
                if (curNode.Owner == AssemblyContext.Assembly.SelectedMainRobot && curNode.Owner is Robot6Axes robot6Axis && robot6Axis.IsDifferentBaseLocation())
                {
                    if (robot6Axis.IsMainRobotInAssembly)
                    {
                        if (robot6Axis.Joint1 == curNode)
                            curNodeTrVisual = Matrix4x4.Translate(-(robot6Axis.DifferenceBetweenJ1AndJ2_CoordY())) * curNodeTrVisual;
                        else if (robot6Axis.Joint2 == curNode)
                            curNodeTrList = Matrix4x4.Translate(-(robot6Axis.DifferenceBetweenJ1AndJ2_CoordY())) * curNodeTrList;
                    }
                    else if (robot6Axis.Joint1 == curNode)
                        curNodeTrVisual = Matrix4x4.Translate(-(robot6Axis.DifferenceBetweenJ1AndJ2_CoordY())) * curNodeTrVisual;
                    else if (robot6Axis.Joint2 == curNode)
                        curNodeTrList = Matrix4x4.Translate(-(robot6Axis.DifferenceBetweenJ1AndJ2_CoordY())) * curNodeTrList;
                }

                // Example: Address 'A3', Id 3 and robotIdx 2 give initStr 'A', axis type
                // 'AxisA23', address 'A3_1' and the parameter name with suffix '2'. For robotIdx 1
                // they give 'AxisA3' and 'A3' with no suffix. Two robot types take the first two
                // address letters instead, one of them only on axes 4 and 6.
                var nodeIdxStr = (robotIdx == 1) ? "" : robotIdx.ToString();
                var curNodeStrId = curNode.AxisParameters.Id.ToString();

                if (Robot6AxesHeavyDuty.IsJoint21(curNode))
                {
                    curNodeStrId = "2_1";
                }
                else if (Robot6AxesHeavyDuty.IsJoint22(curNode))
                {
                    curNodeStrId = "2_2";
                }

                var parameterName = curNode.GetRobotMachineStateParameterName() + nodeIdxStr;
                var initStr = curNode.AxisParameters.Address.Substring(0, 1);
                if (curNode.Owner is Robot curRobot)
                {
                    if (curRobot.RobotType == RobotType.Panasonic ||
                       (curRobot.RobotType == RobotType.Hyundai && (curNode.AxisParameters.Id == 4 || curNode.AxisParameters.Id == 6)))
                    {
                        initStr = curNode.AxisParameters.Address.Substring(0, 2);
                    }
                }

                var addressStr = robotIdx == 1
                  ? initStr + curNode.AxisParameters.Id
                  : initStr + curNode.AxisParameters.Id + "_" + (robotIdx - 1);

                result = MachineAxisData.AddTMachineAxisWithMatrix(
                    parent,
                    "Axis" + initStr + nodeIdxStr + curNodeStrId,
                    parameterName,
                    imagesPaths[curNode],
                    isVisible,
                    curNodeTrList,
                    curNodeTrVisual,
                    Node.ConnectionType.Rotary,
                    curNode.AxisParameters.Channel,
                    true,
                    true,
                    true);

                // The caption is 'Axis' plus the address, except for the heavy-duty extra joints,
                // which use the prefix and their 2_1 or 2_2 id.
                if (Robot6AxesHeavyDuty.IsJoint21(curNode))
                {
                    result.Caption = "Axis" + initStr + curNodeStrId;
                }
                else if (Robot6AxesHeavyDuty.IsJoint22(curNode))
                {
                    result.Caption = "Axis" + initStr + curNodeStrId;
                }
                else
                {
                    result.Caption = "Axis" + curNode.AxisParameters.Address;
                }

                if (useScale)
                {
                    MachineAxisData.AddScaleParam(result, curNode);
                }

                result.SetVisualProperties(visualModel);

                // The state parameters node is found by inheritance from the collection's object
                // type, or created. Heavy-duty extra joints stop here without any state entry.
                var machineStateParams = machineCollection.FindFirstNodeByTypeInheritedFrom("MachineStateParameters", machineCollection.XMLObjectType);
                if (!machineStateParams)
                    machineStateParams = machineCollection.AddMachineStateParameters();

                if (Robot6AxesHeavyDuty.IsJoint21_Or_Joint22(curNode))
                    return result;

                var incConnPlace = curNode.GetIncomingConnectionPlace(true);
                if (addLimits && incConnPlace && incConnPlace.Connection)
                {
                    if (incConnPlace.Connection is MovableConnection conn)
                    {
                        // An existing entry named after the parameter is updated. Otherwise, the
                        // first robot gets a plain child, and later robots get a typed
                        // TMachineStateParameter with caption, Address, Priority and Order.
                        // Priority and Order are the child count times 10 plus 3, so 12 children
                        // give '123'. Later robots also append their address and Home to
                        // ToolChangeMachineState, such as ' A3_1(0)'.
                        var limit = machineStateParams.GetChildByType(parameterName);
                        SCType MSParam;
                        if (limit)
                        {
                            MSParam = machineStateParams.AddNewMachinestate_PosParam_Simple(limit,
                                addressStr,
                                conn.IsLimitsEnabled,
                                conn.Min,
                                conn.Max,
                                conn.Home,
                                conn.DesignTimeValue,
                                conn.IsInverted,
                                curNode.AxisParameters.Scale,
                                robotIdx == 1,
                                robotIdx == 1,
                                Node.ConnectionType.Rotary,
                                restrictLimits);
                        }
                        else
                        {
                            var limit2 =
                            (robotIdx == 1
                            ? machineStateParams.AddChildObject(parameterName)
                            : machineStateParams.AddChildType(parameterName, "Axis " + initStr + robotIdx + "." + curNode.AxisParameters.Id + " Position", "TMachineStateParameter"));

                            if (robotIdx > 1)
                            {
                                limit2.AddChildObject("Address", addressStr, true);
                                var priority = (machineStateParams.Childs.Count * 10 + 3).ToString();
                                limit2.AddChildObject("Priority", priority);
                                limit2.AddChildObject("Order", priority);

                                var toolChangeParam = machineCollection.GetChildByType("ToolChangeMachineState");
                                if (toolChangeParam)
                                {
                                    toolChangeParam.DefaultValue += $" {addressStr}({conn.Home})";
                                }
                            }

                            MSParam = machineStateParams.AddNewMachinestate_PosParam_Simple(limit2,
                                addressStr,
                                conn.IsLimitsEnabled,
                                conn.Min,
                                conn.Max,
                                conn.Home,
                                conn.DesignTimeValue,
                                conn.IsInverted,
                                curNode.AxisParameters.Scale,
                                robotIdx == 1,
                                robotIdx == 1,
                                Node.ConnectionType.Rotary,
                                restrictLimits);
                        }

                        // Axis parameters are saved on the entry, and only the first robot's entry
                        // gets the per-axis caption.
                        if (MSParam)
                        {
                            MachineAxisData.SaveAxisParameters(MSParam, curNode, conn);
                            if (robotIdx == 1)
                            {
                                MSParam.Caption = curNode.GetRobotAxisPosParamCaption();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// Writes a milling machine node and its whole subtree, choosing the XML node kind from the
        /// incoming connection. A fixed connection gives an 'Axis'-plus-index TMachineAxis with its
        /// matrix. Linear along a standard direction gives a tool axis. Other linear gives a
        /// TMachineAxis with a right-handed direction. Rotary gives a rotary TMachineAxis. Movable
        /// axes then get a state entry, children are written under the new node, and holder nodes
        /// come last.
        /// </summary>
        private static SCType AddMachineNode(SCType mainScheme, SCType parent, MillingMachine machine, Node curNode, Dictionary<Node, string> imagesPaths)
        {
            SCType retValue = null;

            var incConnPlace = curNode.GetIncomingConnectionPlace(true);
            if (incConnPlace && !incConnPlace.IsEmpty())
            {
                // add static axis
                if (incConnPlace.Connection is FixedConnection)
                {
                    retValue = MachineAxisData.AddTMachineAxis(parent, "Axis" + machine.Nodes.IndexOf(curNode), "", imagesPaths[curNode], machine.IsVisible, Node.ConnectionType.Fixed, 0);
                    MatrixData.SetMatrix(retValue, curNode.Location, curNode.VisualModel.Location, imagesPaths[curNode], true);
                }
                else
                {
                    if (incConnPlace.Connection is MovableConnection conn)
                    {
                        switch (conn)
                        {
                            // Cases are tested in order, so a standard-direction linear connection
                            // takes the first case and any other linear one the second.
                            case LinearConnection _ when MathUtils.IsStandartDirectionLCS(conn.Direction):
                                retValue = parent.AddTToolAxis(curNode.GetMachineAxisType(), curNode.AxisParameters.Address.GetMachineLinearAxisType(), imagesPaths[curNode], conn.Direction, curNode.Location.Matrix, curNode.VisualModel.Location.Matrix);
                                break;

                            case LinearConnection _:
                                retValue = MachineAxisData.AddTMachineAxisWithMatrix(parent, curNode.GetMachineAxisType(), curNode.AxisParameters.Address.GetMachineAxisExtName(), imagesPaths[curNode], machine.IsVisible, curNode.Location.Matrix, curNode.VisualModel.Location.Matrix, Node.ConnectionType.Linear, curNode.AxisParameters.Channel, true, true, true);
                                var dir = MathUtils.ConvertAnglesLeftCS2RightCS(conn.Direction);
                                MachineAxisData.AddDirectionToNode(retValue, dir);
                                break;

                            case RotaryConnection _:
                                retValue = MachineAxisData.AddTMachineAxisWithMatrix(parent, curNode.GetMachineAxisType(), curNode.AxisParameters.Address.GetMachineAxisExtName(), imagesPaths[curNode], machine.IsVisible, curNode.Location.Matrix, curNode.VisualModel.Location.Matrix, Node.ConnectionType.Rotary, curNode.AxisParameters.Channel, true, true, true);
                                break;
                        }
                    }
                }
            }

            retValue.Caption = curNode.Name;
            retValue.SetVisualProperties(curNode.VisualModel);

            var machineStateParams = mainScheme.FindFirstNodeByTypeInheritedFrom("MachineStateParameters", mainScheme.XMLObjectType);
            if (!machineStateParams)
                machineStateParams = mainScheme.AddMachineStateParameters();

            // The state parameters node is retyped to the main scheme's object type each time a
            // node is written.
            machineStateParams.MakeObjectByType(mainScheme.XMLObjectType);

            if (incConnPlace && !incConnPlace.IsEmpty())
            {
                if (incConnPlace.Connection is MovableConnection conn)
                {
                    SCType paramNode = null;

                    if (conn is LinearConnection)
                    {
                        if (MathUtils.IsStandartDirectionLCS(conn.Direction))
                        {
                            // Standard linear axes use their extended type as the parameter type.
                            // Other linear axes and rotary axes get generic TMachineStateParameter
                            // entries captioned 'Axis <address> Position'. The last flag passed
                            // below is true for rotary and non-standard linear axes.
                            paramNode = machineStateParams.AddChildType(curNode.AxisParameters.Address.GetMachineAxisExtName(), null, curNode.AxisParameters.Address.GetMachineAxisExtType(), false);
                        }
                        else
                        {
                            paramNode = machineStateParams.AddChildType(curNode.AxisParameters.Address.GetMachineAxisExtName(), "Axis " + curNode.AxisParameters.Address + " Position", "TMachineStateParameter", false);
                        }
                    }
                    else if (conn is RotaryConnection)
                    {
                        paramNode = machineStateParams.AddChildType(curNode.AxisParameters.Address.GetMachineAxisExtName(), "Axis " + curNode.AxisParameters.Address + " Position", "TMachineStateParameter", false);
                    }

                    MachineAxisData.SaveAxisParameters(machineStateParams.AddNewMachinestate_PosParam_MillMachine(paramNode, curNode.AxisParameters.Address, conn.IsLimitsEnabled, conn.Min, conn.Max, conn.Home, conn.DesignTimeValue, conn.IsInverted, curNode.AxisParameters.Scale, curNode.GetIncomingConnectionType(), curNode.GetIncomingConnectionType() == Node.ConnectionType.Rotary || !MathUtils.IsStandartDirectionLCS(conn.Direction)), curNode, conn);
                    // The scale and inversion are also written on the axis node itself.
                    retValue.AddScaleParam(conn.IsInverted, curNode.AxisParameters.Scale);
                }
            }

            // Recursion writes each model child under the XML node just created, mirroring the
            // model tree.
            foreach (var child in curNode.GetChilds())
            {
                AddMachineNode(mainScheme, retValue, machine, child, imagesPaths);
            }

            AddMilMachineNodeToolOrWorkpiece(machine, curNode, retValue);

            return retValue;
        }

        /// <summary>
        /// Adds the tool holder node, with its supported tool types, under addedNode when curNode
        /// owns the tool place. Adds the workpiece node when curNode owns the workpiece place; both
        /// can land on the same node. This is the save-side counterpart of
        /// SetMillMachineNodeToolOrWorkpiece.
        /// </summary>
        private static void AddMilMachineNodeToolOrWorkpiece(MillingMachine millingMachine, Node curNode, SCType addedNode)
        {
            if (millingMachine.ToolConnectionPlace.Owner == curNode)
            {
                ToolBlockData.SetSupportedToolTypes(addedNode.AddMachineNodeHolderNode(millingMachine.ToolConnectionPlace.Caption, millingMachine.ToolConnectionPlace.Location), millingMachine.ToolHolderType, false);
            }

            if (millingMachine.WorkpieceConnectionPlace.Owner == curNode)
            {
                addedNode.AddMachineNodeWorkpiece(millingMachine.WorkpieceConnectionPlace.Caption, millingMachine.WorkpieceConnectionPlace.Location);
            }
        }

        /// <summary>
        /// Copies the image of every node into the scheme's images folder and returns each node's
        /// destination path. On six-axis robots this includes nodes of end effectors with loaded
        /// models. Every node gets an entry even when its source is missing, so the Save methods
        /// can index the map by any node. Copied nodes have their file name updated. Failures are
        /// logged, and the map built so far is returned.
        /// </summary>
        public static Dictionary<Node, string> CopyImagesToDestinationFolder(Mechanism mechanism, string schemeMainFolder)
        {
            var nodesAndFilePaths = new Dictionary<Node, string>();
            try
            {
                var localImageDir = schemeMainFolder + PublicConstants.ImagesSubDir;

                if (!Directory.Exists(localImageDir))
                    Directory.CreateDirectory(localImageDir);

                var copiedSources = new Dictionary<string, string>();
                List<Node> nodesWithVisualModels = new List<Node>();
                nodesWithVisualModels.AddRange(mechanism.Nodes);
                if (mechanism is Robot6Axes robot6Axis)
                {
                    foreach (var mech in robot6Axis.GetChildMechanismsByType<EndEffector>(true))
                        if (mech.VisualModelLoaded)
                            nodesWithVisualModels.AddRange(mech.Nodes);
                }
                foreach (var node in nodesWithVisualModels)
                {
                    var srcPath = node.VisualModel.FileName;
                    var dstFilePath = localImageDir + Path.GetFileName(srcPath);
                    // A new name is chosen only when the source exists, differs from the
                    // destination, and the destination already exists for another source. Example:
                    // two different sources both named part.stl give part.stl and part_1.stl, or
                    // part_2.stl if part_1.stl is already taken. The same source seen twice reuses
                    // its name through copiedSources.
                    for (var n = 1; File.Exists(srcPath) && !srcPath.Equals(dstFilePath) && File.Exists(dstFilePath) && !(copiedSources.TryGetValue(dstFilePath, out var usedSrc) && usedSrc.Equals(srcPath)); n++)
                        dstFilePath = localImageDir + Path.GetFileNameWithoutExtension(srcPath) + "_" + n + Path.GetExtension(srcPath);
                    copiedSources[dstFilePath] = srcPath;

                    nodesAndFilePaths.Add(node, dstFilePath);
                    // Copying is skipped when the file is already in place. A file whose name is
                    // already taken by another source gets a numbered name.
                    if (File.Exists(srcPath) && !srcPath.Equals(dstFilePath))
                    {
                        File.Copy(srcPath, dstFilePath, overwrite: true);
                        node.VisualModel.FileName = dstFilePath;
                    }
                }

                // Cache files are deleted after the copy loop and the list is cleared, whether or
                // not any image was copied.
                foreach(string delFile in mechanism.ImportedFilesDataObject.CacheFiles)
                {
                    if (File.Exists(delFile))
                    {
                        MLogger.Log("Delete: " + delFile, LogLevels.Info);
                        File.Delete(delFile);
                    }
                }
                mechanism.ImportedFilesDataObject.CacheFiles.Clear();
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }

            return nodesAndFilePaths;
        }

        /// <summary>
        /// Copies machine dimensions and control data params fron template file to the current scheme
        /// </summary>
        /// <param name="mainScheme">Current scheme</param>
        /// <param name="template">Template scheme</param>
        /// <returns>Xml node containing machine dimensions of the current scheme</returns>
        public static SCType AddMachineDimemsionsParam(SCType mainScheme, SCType template)
        {
            // The template's MachineDimensions node is found by Id, then by Type. It replaces any
            // MachineDimensions child of mainScheme with that Id, and the node passed to SetChild
            // is the one returned.
            var addedMachineDim = template.FindFirstNodeById("MachineDimensions", SCTypeAttribute.Undefined);
            if (!addedMachineDim)
            {
                addedMachineDim = template.FindFirstNodeByType("MachineDimensions");
            }

            mainScheme.RemoveChildById("MachineDimensions");
            mainScheme.SetChild(addedMachineDim);

            return addedMachineDim;
        }


        /// <summary>
        /// Builds the template name from the enum name, so RobotType.Unknown gives
        /// 'UnknownRobotTemplate'. This is the same pattern that IsSchemeContainsRobotMechanism
        /// tests by prefix.
        /// </summary>
        public static SCType LoadRobotTemplate(RobotType type)
        {
            var path = type + "RobotTemplate";

            return MachineSchemeDeserializer.LoadTemplateScheme(path);
        }

        /// <summary>
        /// Combines rotations from the topmost ancestor in the same mechanism down to curNode,
        /// stopping at a mechanism boundary. For example, a node with rotation R2, whose parent has
        /// R1 and sits under a node of another mechanism, yields R1 * R2.
        /// </summary>
        internal static Quaternion GetNodeRotationInMechanism(Node curNode)
        {
            var parentNode = curNode.GetParent();
            if (parentNode && parentNode.Owner == curNode.Owner)
                return GetNodeRotationInMechanism(parentNode) * curNode.Location.Rotation;

            return curNode.Location.Rotation;
        }
        #endregion

    }
}
