/*
 * Builds a two-channel Swiss-type lathe from the "SwissLathe2ChannelTemplate" machine scheme. The
 * constructor walks the Schema children and calls AddNodeFromTemplate for each one whose id names
 * an axis type. That method creates the node and stores it in the matching axis property. It then
 * adds the spindle or tool-block helper nodes for that axis, with poses composed from the
 * template, and recurses into child TMachineAxis entries. Lookup methods map between nodes,
 * STM_NodeType values, connector types and template block names. InitToolsBlocksFromDonor copies
 * connection types and tool blocks from another machine of this kind by pairing nodes at equal
 * positions in Nodes.
 */
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Helper.Axis;
using Assets.Scripts.Model.MachineNodeType;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Serialization.MachineScheme;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using MachineSchemeData = Assets.Scripts.Serialization.MachineScheme.MachineSchemeData;

namespace Assets.Scripts.Model.Mechanisms
{
	[KnownType(typeof(WorkpieceHolderNode))]
	[KnownType(typeof(ToolHolderNode))]
	[KnownType(typeof(ToolsBlockNode))]
	[KnownType(typeof(SwissType2FBMachine))]
	[KnownType(typeof(SwissTypeMachine))]
	[DataContract(IsReference = true)]
	public class SwissType2FBMachine : SwissTypeMachine
	{
		[DataMember]
		public Node Z1
		{
			get;
			private set;
		}
		[DataMember]
		public Node C1
		{
			get;
			private set;
		}
		[DataMember]
		public Node Y1
		{
			get;
			private set;
		}
		[DataMember]
		public Node X1
		{
			get;
			private set;
		}
		[DataMember]
		public Node B
		{
			get;
			private set;
		}
		[DataMember]
		public Node Y2
		{
			get;
			private set;
		}
		[DataMember]
		public Node X2
		{
			get;
			private set;
		}
		[DataMember]
		public Node Z2
		{
			get;
			private set;
		}
		[DataMember]
		public Node C2
		{
			get;
			private set;
		}
		[DataMember]
		public WorkpieceHolderNode MainSpindle
		{
			get;
			private set;
		}
		[DataMember]
		public ToolHolderNode SubSpindle
		{
			get;
			private set;
		}
		[DataMember]
		public ToolsBlockNode X1TurnBlockNode
		{
			get;
			private set;
		}
		[DataMember]
		public ToolsBlockNode X1DriveBlockNode
		{
			get;
			private set;
		}
		[DataMember]
		public ToolsBlockNode BTools1BlockNode
		{
			get;
			private set;
		}
		[DataMember]
		public ToolsBlockNode BTools2BlockNode
		{
			get;
			private set;
		}
		[DataMember]
		public ToolsBlockNode Y2SocketsBlockNode
		{
			get;
			private set;
		}
		[DataMember]
		public ToolsBlockNode Z2SocketsBlockNode
		{
			get;
			private set;
		}
		public SwissType2FBMachine()
		{
			// The template is loaded again on every construction. Top-level axes found under
			// Schema are attached to BaseNode.
			SCType root = MachineSchemeDeserializer.LoadTemplateScheme("SwissLathe2ChannelTemplate");

			SCType currentSchemxe = root.GetChildByType("Schema");
			Caption = currentSchemxe.Caption;
			foreach (SCType childFile in currentSchemxe.Childs)
			{
				STM_NodeType type = GetNodeTypeByNodeName(childFile.Id);
				if (type != STM_NodeType.Unknown)
				{
					AddNodeFromTemplate(type, BaseNode, currentSchemxe);
				}
			}
		}
		private Node AddNodeFromTemplate(STM_NodeType nodeType, Node parentNd, SCType parentXmlNd)
		{
			// Walks a path of template children, each looked up inside the previous one, and
			// multiplies their matrices parent first. For { "ODTools", "ODTurnToolsBlock",
			// "ODTurnTools" } the result is M(ODTools) * M(ODTurnToolsBlock) * M(ODTurnTools),
			// with blocksParent as the starting element. The order matters because matrix products
			// do not commute.
			Matrix4x4 AddAllMatrixes(SCType blocksParent, string[] hierarchyMachineNodes)
			{
				Matrix4x4 result = Matrix4x4.identity;

				SCType current = blocksParent;
				foreach (string nodeName in hierarchyMachineNodes)
				{
					SCType currentAxisNode = current.GetChildById(nodeName);
					result *= MachineSchemeData.MachineNodeData.ReadMarixFromAxisNodeEx(currentAxisNode);
					current = currentAxisNode;
				}
				return result;
			}
			Node node = new Node(this);
			// The node is named after the enum member, for example "X1". It is added to Nodes
			// before its children are created, so axes appear in Nodes in depth-first template
			// order.
			node.Name = nodeType.ToString();
			Nodes.Add(node);

			// The template element returned here is the starting point both for the block matrix
			// paths and for the recursion into child axes.
			SCType nodeType2 = InitNodeFromXmlTemplate(node, parentNd, parentXmlNd);

			switch (nodeType)
			{
				case STM_NodeType.X1:
					X1 = node;
					X1TurnBlockNode = AddToolsBlockNode(Localization.GetEnglishStringValue(global::Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Text.TextTurnTools), X1, false);
					X1TurnBlockNode.Location.Matrix = AddAllMatrixes(nodeType2, new string[] { "ODTools", "ODTurnToolsBlock", "ODTurnTools" });
					X1DriveBlockNode = AddToolsBlockNode(Localization.GetEnglishStringValue(global::Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Text.TextDriveTools), X1, false);
					X1DriveBlockNode.Location.Matrix = AddAllMatrixes(nodeType2, new string[] { "ODTools", "ODDriveToolsBlock", "ODDriveTools" });
					break;
				case STM_NodeType.Y2:
					Y2 = node;
					Y2SocketsBlockNode = AddToolsBlockNode(Localization.GetEnglishStringValue(global::Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Text.TextCounterTools), Y2, false);
					Y2SocketsBlockNode.Location.Matrix = AddAllMatrixes(nodeType2, new string[] { "CounterToolsBlock", "CounterTools" });
					break;
				case STM_NodeType.Z2:
					Z2 = node;
					Z2SocketsBlockNode = AddToolsBlockNode(Localization.GetEnglishStringValue(global::Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Text.TextSubSpindleTools), Z2, false);
					Z2SocketsBlockNode.Location.Matrix = AddAllMatrixes(nodeType2, new string[] { "SubSpindleTools" });
					break;
				case STM_NodeType.C1:
					C1 = node;
					MainSpindle = AddWorkpieceHolderNode(C1, nodeType2);
					break;
				case STM_NodeType.C2:
					C2 = node;
					SubSpindle = AddToolHolderNode(C2, nodeType2);
					break;
				case STM_NodeType.B:
					B = node;
					BTools1BlockNode = AddToolsBlockNode(Localization.GetEnglishStringValue(global::Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Text.TextMainAxialTools), B, false);
					BTools1BlockNode.Location.Matrix = AddAllMatrixes(nodeType2, new string[] { "AxialBlock", "AxialBlockNode", "MainAxialTools" });
					BTools2BlockNode = AddToolsBlockNode(Localization.GetEnglishStringValue(global::Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Text.TextCounterAxialTools), B, false);
					BTools2BlockNode.Location.Matrix = AddAllMatrixes(nodeType2, new string[] { "AxialBlock", "AxialBlockNode", "SubAxialTools" });
					break;
				case STM_NodeType.X2:
					X2 = node;
					break;
				case STM_NodeType.Y1:
					Y1 = node;
					break;
				case STM_NodeType.Z1:
					Z1 = node;
					break;
				default:
					break;
			}
			// Child axes found in this node's template element are attached to this node, which
			// builds the axis hierarchy recursively.
			foreach (SCType childNode in nodeType2.GetChildsByType("TMachineAxis", false))
			{
				STM_NodeType type = GetNodeTypeByNodeName(childNode.Id);
				if (type != STM_NodeType.Unknown)
				{
					AddNodeFromTemplate(type, node, nodeType2);
				}
			}
			return node;
		}
		/// <summary>
		/// Re-reads one node's template data by looking up "Axis" plus its type name, for example
		/// "AxisX1" for X1. It reuses the node's current parent and the template parent, and
		/// returns false when no such element is found.
		/// </summary>
		public bool InitNodeFromXmlTemplate(Node node)
		{
			bool result = false;
			SCType root = MachineSchemeDeserializer.LoadTemplateScheme("SwissLathe2ChannelTemplate");
			SCType nodeType = root.FindFirstNodeById("Axis" + GetNodeTypeByNode(node));
			if ((bool)nodeType)
			{
				result = (bool)InitNodeFromXmlTemplate(node, node.GetParent(), nodeType.Parent);
			}

			return result;
		}
		/// <summary>
		/// For a donor of the same class, nodes are paired by index from 1 upward, so both Nodes
		/// lists must have the same order and the donor's must be at least as long. A node whose
		/// incoming connection type differs is reconnected to its own parent with the donor's type.
		/// The spindles and the six tool blocks are then copied across.
		/// </summary>
		public override void InitToolsBlocksFromDonor(SwissTypeMachine donorSTMachine)
		{
			base.InitToolsBlocksFromDonor(donorSTMachine);
			if (donorSTMachine is SwissType2FBMachine donorSwiss2FB)
			{
				for (int i = 1; i < Nodes.Count; i++)
				{
					Node node = Nodes[i];
					Node donorNode = donorSTMachine.Nodes[i];
					if (node.GetIncomingConnectionType() != donorNode.GetIncomingConnectionType())
					{
						node.ConnectToNode(node.GetParent(), donorNode.GetIncomingConnectionType());
					}
				}
				MainSpindle.InitFromDonor(donorSwiss2FB.MainSpindle);
				SubSpindle.InitFromDonor(donorSwiss2FB.SubSpindle);
				X1TurnBlockNode.InitFromDonor(donorSwiss2FB.X1TurnBlockNode);
				X1DriveBlockNode.InitFromDonor(donorSwiss2FB.X1DriveBlockNode);
				BTools1BlockNode.InitFromDonor(donorSwiss2FB.BTools1BlockNode);
				BTools2BlockNode.InitFromDonor(donorSwiss2FB.BTools2BlockNode);
				Y2SocketsBlockNode.InitFromDonor(donorSwiss2FB.Y2SocketsBlockNode);
				Z2SocketsBlockNode.InitFromDonor(donorSwiss2FB.Z2SocketsBlockNode);
			}
		}

		/// <summary>
		/// Returns Unknown for null or for a name not starting with "Axis", compared ignoring case.
		/// Otherwise the first enum member, in declaration order, whose name ends the string is
		/// returned, compared with case. For example, "AxisZ2" resolves to Z2.
		/// </summary>
		public static STM_NodeType GetNodeTypeByNodeName(string name)
		{
			if (name == null || !name.StartsWith("Axis", StringComparison.CurrentCultureIgnoreCase))
			{
				return STM_NodeType.Unknown;
			}
			foreach (object type in Enum.GetValues(typeof(STM_NodeType)))
			{
				if (name.EndsWith(type.ToString()))
				{
					return (STM_NodeType)type;
				}
			}

			return STM_NodeType.Unknown;
		}
		/// <summary>
		/// Compares by reference. Nodes not in Nodes, and nodes in Nodes that are not one of these
		/// axis properties, give Unknown.
		/// </summary>
		public STM_NodeType GetNodeTypeByNode(Node nd)
		{
			if (!(bool)nd || !Nodes.Contains(nd))
			{
				return STM_NodeType.Unknown;
			}
			if (nd == BaseNode)
			{
				return STM_NodeType.Base;
			}
			if (nd == Z1)
			{
				return STM_NodeType.Z1;
			}
			if (nd == C1)
			{
				return STM_NodeType.C1;
			}
			if (nd == Y1)
			{
				return STM_NodeType.Y1;
			}
			if (nd == X1)
			{
				return STM_NodeType.X1;
			}
			if (nd == B)
			{
				return STM_NodeType.B;
			}
			if (nd == Y2)
			{
				return STM_NodeType.Y2;
			}
			if (nd == X2)
			{
				return STM_NodeType.X2;
			}
			if (nd == Z2)
			{
				return STM_NodeType.Z2;
			}
			if (nd == C2)
			{
				return STM_NodeType.C2;
			}
			return STM_NodeType.Unknown;
		}
		/// <summary>
		/// The inverse of GetNodeTypeByNode. Unknown and any unlisted value give null.
		/// </summary>
		public Node GetNodeByNodeType(STM_NodeType type)
		{
			switch (type)
			{
				case STM_NodeType.Unknown:
					return null;
				case STM_NodeType.Base:
					return BaseNode;
				case STM_NodeType.X1:
					return X1;
				case STM_NodeType.X2:
					return X2;
				case STM_NodeType.Y1:
					return Y1;
				case STM_NodeType.Y2:
					return Y2;
				case STM_NodeType.Z1:
					return Z1;
				case STM_NodeType.Z2:
					return Z2;
				case STM_NodeType.C1:
					return C1;
				case STM_NodeType.C2:
					return C2;
				case STM_NodeType.B:
					return B;
				default:
					return null;
			}
		}
		/// <summary>
		/// Classifies a tool holder by its parent block: the X1 turn block gives LatheTool; the X1
		/// drive block and the Y2 and Z2 socket blocks give Socket; the two B blocks give MillTool.
		/// nd itself is dereferenced, so it must not be null.
		/// </summary>
		public STM_ConnectorType GetConnectorTypeByToolHolderNode(Node nd)
		{
			Node parent = nd.GetParent();
			if ((bool)parent)
			{
				if (X1TurnBlockNode == parent)
				{
					return STM_ConnectorType.LatheTool;
				}
				if (X1DriveBlockNode == parent || Y2SocketsBlockNode == parent || Z2SocketsBlockNode == parent)
				{
					return STM_ConnectorType.Socket;
				}
				if (BTools1BlockNode == parent || BTools2BlockNode == parent)
				{
					return STM_ConnectorType.MillTool;
				}
			}
			return STM_ConnectorType.Unknown;
		}
		public override void InitNodesAddressables()
		{
			base.InitNodesAddressables();
			AxesParametersHelper.InitMachineAxisParameter(Z1, false, "Z1");
			AxesParametersHelper.InitMachineAxisParameter(C1, false, "C1");
			AxesParametersHelper.InitMachineAxisParameter(Y1, false, "Y1");
			AxesParametersHelper.InitMachineAxisParameter(X1, false, "X1");
			AxesParametersHelper.InitMachineAxisParameter(B, false, "B");
			AxesParametersHelper.InitMachineAxisParameter(Y2, false, "Y2");
			AxesParametersHelper.InitMachineAxisParameter(X2, false, "X2");
			AxesParametersHelper.InitMachineAxisParameter(Z2, false, "Z2");
			AxesParametersHelper.InitMachineAxisParameter(C2, false, "C2");
		}
		/// <summary>
		/// A new list is built on each call, always in this fixed order. Entries are null for any
		/// block whose axis was absent from the template.
		/// </summary>
		public List<Node> GetAdditionalNodes()
		{
			List<Node> additionalNodes = new List<Node>
			{
				MainSpindle,
				SubSpindle,
				X1TurnBlockNode,
				X1DriveBlockNode,
				BTools1BlockNode,
				BTools2BlockNode,
				Y2SocketsBlockNode,
				Z2SocketsBlockNode
			};
			return additionalNodes;
		}
		/// <summary>
		/// Maps helper nodes to template ids: the X1 and Y2 blocks map to the block step of their
		/// matrix path, and the B and Z2 blocks map to the final step. Any other node gives an
		/// empty string.
		/// </summary>
		public string GetSTMAxisTypeName(Node node)
		{
			if (node == MainSpindle)
			{
				return "MainSpindle";
			}

			if (node == SubSpindle)
			{
				return "SubSpindle";
			}

			if (node == X1TurnBlockNode)
			{
				return "ODTurnToolsBlock";
			}

			if (node == X1DriveBlockNode)
			{
				return "ODDriveToolsBlock";
			}

			if (node == BTools1BlockNode)
			{
				return "MainAxialTools";
			}

			if (node == BTools2BlockNode)
			{
				return "SubAxialTools";
			}

			if (node == Y2SocketsBlockNode)
			{
				return "CounterToolsBlock";
			}

			if (node == Z2SocketsBlockNode)
			{
				return "SubSpindleTools";
			}
			return "";
		}
	}
}
