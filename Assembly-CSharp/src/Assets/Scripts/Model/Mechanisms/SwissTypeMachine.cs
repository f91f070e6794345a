/*
 * Builds a machine's node graph, starting from a base node with an incoming connection place made
 * in the constructor. The Add methods create tool block and holder nodes and attach them to a
 * parent with fixed connections. For holders they also read holder type and clamp ID from a child
 * of a scheme node. InitNodeFromXmlTemplate turns a node's link to its parent into a rotary or
 * linear movable connection and sets its direction, scale, position and rotation from the axis
 * entry named after the node.
 */
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.MachineNodeType;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Serialization.MachineScheme;

using System.Runtime.Serialization;
using MachineSchemeData = Assets.Scripts.Serialization.MachineScheme.MachineSchemeData;

namespace Assets.Scripts.Model.Mechanisms
{
    /// <summary>
    /// IsReference = true makes the data contract serializer keep object identity, so an object
    /// referenced several times is written once.
    /// </summary>
    [DataContract(IsReference = true), KnownType(typeof(SwissTypeMachine))]
    public abstract class SwissTypeMachine : Machine
    {
        /// <summary>
        /// Names come from the English strings, not the current language.
        /// </summary>
        public SwissTypeMachine()
        {
            var base_node = new Node(this)
            {
                Name = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextBase)
            };
            Nodes.Add(base_node);

            IncomingBaseConnectionPlace = new ConnectionPlace(base_node)
            {
                Caption = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextBaseConnector)
            };
            base_node.ConnectionPlaces.Add(IncomingBaseConnectionPlace);
        }

        public ToolsBlockNode AddToolsBlockNode(string name, Node parentNode, bool enabled)
        {
            var tools_block_node = new ToolsBlockNode(this)
            {
                Name = name
            };
            tools_block_node.Enabled = enabled;
            ConnectionUtils.MakeFixedConnection(parentNode, tools_block_node);
            return tools_block_node;
        }

        /// <summary>
        /// Holder type and clamp ID come from the TWorkpieceHolderNode child of parentXmlNode.
        /// </summary>
        public WorkpieceHolderNode AddWorkpieceHolderNode(Node parent, SCType parentXmlNode)
        {
            var holder_node = new WorkpieceHolderNode(this)
            {
                Name = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextSpindle)
            };
            ConnectionUtils.MakeFixedConnection(parent, holder_node);
            SCType xmlSpindle = parentXmlNode.GetChildByType(SCConstants.TWorkpieceHolderNode);
            InitHolderNode(holder_node, xmlSpindle);
            return holder_node;
        }

        /// <summary>
        /// Same steps as AddWorkpieceHolderNode, but the node is named with the counter spindle
        /// text and its settings are read from the TToolHolderNode child.
        /// </summary>
        public ToolHolderNode AddToolHolderNode(Node parent, SCType parentXmlNode)
        {
            var holder_node = new ToolHolderNode(this)
            {
                Name = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextCounterSpindle)
            };
            ConnectionUtils.MakeFixedConnection(parent, holder_node);
            SCType xmlSpindle = parentXmlNode.GetChildByType(SCConstants.TToolHolderNode);
            InitHolderNode(holder_node, xmlSpindle);
            return holder_node;
        }

        /// <summary>
        /// A setting stays unchanged when its child entry is missing or has a null value.
        /// </summary>
        public void InitHolderNode(ToolWorkpieceSocket toolWorkpieceSocket, SCType xmlNd)
        {
            var xmlHolderType = xmlNd.GetChildByType(SCConstants.HolderType);
            if (xmlHolderType && xmlHolderType.DefaultValue != null)
            {
                // Case is ignored under the current culture, and any other text gives left:
                // "rightlathespindle" gives RightLatheSpindle, "" gives LeftLatheSpindle.
                toolWorkpieceSocket.HolderType = xmlHolderType.DefaultValue.Equals(ToolWorkpieceSocket.SocketHolderType.RightLatheSpindle.ToString(), System.StringComparison.CurrentCultureIgnoreCase) ?
                    ToolWorkpieceSocket.SocketHolderType.RightLatheSpindle : ToolWorkpieceSocket.SocketHolderType.LeftLatheSpindle;
            }
            var xmlClampID = xmlNd.GetChildByType(SCConstants.DefaultClampID);
            if (xmlClampID && xmlClampID.DefaultValue != null)
            {
                toolWorkpieceSocket.DefaultClampID = xmlClampID.DefaultValue;
            }
        }

        public SCType InitNodeFromXmlTemplate(Node node, Node parentNode, SCType parentNd)
        {
            // For a node named X1, the id looked up is SCConstants.Axis followed by "X1".
            SCType axisNode = parentNd.GetChildById(SCConstants.Axis + node.Name);
            // Drops the existing link so the movable connection is made in its place.
            ConnectionUtils.UnlinkNodes(parentNode, node);
            MovableConnection connection;
            var xmlAxisType = axisNode.GetChildByType(SCConstants.AxisType);
            // Only "Rotary", ignoring case, gives a rotary axis; a missing entry or any other
            // value gives a linear one.
            if (xmlAxisType && xmlAxisType.DefaultValue != null && xmlAxisType.DefaultValue.Equals("Rotary", System.StringComparison.CurrentCultureIgnoreCase))
            {
                connection = ConnectionUtils.MakeRotaryConnection(parentNode, node, true);
            }
            else
            {
                connection = ConnectionUtils.MakeLinearConnection(parentNode, node, true);
            }
            // Scheme directions are right-handed and are converted to left-handed; without one,
            // the left-handed Z axis is used.
            if (MachineSchemeData.MachineAxisData.TryGetDirection(axisNode, out UnityEngine.Vector3 dir))
            {
                connection.Direction = Common.Utils.MathUtils.ConvertAnglesRightCS2LeftCS(dir);
            }
            else
            {
                connection.Direction = Common.Utils.MathUtils.LeftAxisZ;
            }

            MachineSchemeData.MachineAxisData.ReadScaleParam(axisNode, node);
            node.Location.Position = axisNode.GetMatrix_Pos_FromAxisNode(null, true, false);
            node.Location.Rotation = axisNode.GetMatrix_Rot_FromAxisNode(null, true);

            // Returned so the caller can read more from the axis entry.
            return axisNode;
        }

        /// <summary>
        /// Empty here; derived machines may override it.
        /// </summary>
        public virtual void InitToolsBlocksFromDonor(SwissTypeMachine swissTypeMachine)
        {
        }

        /// <summary>
        /// Sequential from Unknown = 0, so Base is 1 and B is 10.
        /// </summary>
        public enum STM_NodeType
        {
            Unknown = 0,
            Base,
            X1,
            X2,
            Y1,
            Y2,
            Z1,
            Z2,
            C1,
            C2,
            B
        }

        /// <summary>
        /// Unknown is last, with value 5.
        /// </summary>
        public enum STM_ConnectorType
        {
            LatheTool,
            MillTool,
            Socket,
            Spindle,
            CounterSpindle,
            Unknown
        }
    }
}
