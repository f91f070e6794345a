/*
 * Builds a one-axis rotary table from two nodes. The base node carries the incoming base
 * connection place. The table node, 500 units up Y, is joined to it by a rotary connection and
 * turns about X. Both constructors funnel into InitNodes. Its flag decides whether the table node
 * also gets a workpiece connection place; subclasses turn it off so they can put the workpiece
 * further along the chain. The table node is registered as an external axis when addressables are
 * initialised.
 */
using System.Runtime.Serialization;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Helper.Axis;
using Assets.Scripts.Model.Connectors;
using UnityEngine;
namespace Assets.Scripts.Model.Mechanisms
{
	[KnownType(typeof(Node))]
	[KnownType(typeof(Connection))]
	[KnownType(typeof(RotaryTable1Axis))]
	[DataContract(IsReference = true)]
	public class RotaryTable1Axis : Mechanism
	{
		[DataMember]
		public Node TableNode
		{
			get;
			private set;
		}

		[DataMember]
		public Connection ConnectionA1
		{
			get;
			private set;
		}
		public RotaryTable1Axis()
		{
			InitNodes();
		}

		/// <summary>
		/// A call with no arguments binds to the parameterless constructor, so this overload
		/// matters only when a caller passes the flag explicitly, as RotaryTable2Axes does with
		/// false.
		/// </summary>
		public RotaryTable1Axis(bool addWorkpiece = true)
		{
			InitNodes(addWorkpiece);
		}

		private void InitNodes(bool addWorkpiece = true)
		{
			Node node = new Node(this);
			node.Name = Localization.GetEnglishStringValue(global::Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Text.TextBase);
			Nodes.Add(node);
			IncomingBaseConnectionPlace = new ConnectionPlace(node);
			IncomingBaseConnectionPlace.Caption = Localization.GetEnglishStringValue(global::Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Text.TextBaseConnector);
			node.ConnectionPlaces.Add(IncomingBaseConnectionPlace);
			TableNode = new Node(this);
			TableNode.Name = Localization.GetEnglishStringValue(global::Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Text.TextJoint1);
			TableNode.Location.Position = new Vector3(0.0f, 500f);
			// The connection is made before TableNode joins Nodes, but Nodes still ends up ordered
			// base first, then table.
			ConnectionA1 = ConnectionUtils.MakeRotaryConnection(node, TableNode, true);
			if (addWorkpiece)
			{
				ConnectionPlace connectionPlace = new ConnectionPlace(TableNode);
				connectionPlace.Caption = Localization.GetEnglishStringValue(global::Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Text.TextConnector);
				connectionPlace.Equipment = ConnectionPlace.ConnectableEquipment.Workpiece;
				TableNode.ConnectionPlaces.Add(connectionPlace);
				connectionPlace.Location.Position = new Vector3(0.0f, 250f);
			}
			Nodes.Add(TableNode);
			// The table axis direction is +X. RotaryTable2Axes clears and replaces this entry.
			JointsDirections.Add(TableNode, new Vector3(1f, 0f, 0f));
		}

		public override void InitNodesAddressables()
		{
			base.InitNodesAddressables();
			AxesParametersHelper.InitExternalAxisParameter(TableNode);
		}
	}
}
