/*
 * Models a one-axis linear rail: a base node with the incoming base connector, and a rail node
 * joined to it by a linear connection. The constructor builds this through InitNodes. The exact
 * Rail1LinearAxis type also gets a connector on the rail node, while subclasses skip it.
 * InitNodesAddressables adds external-axis parameters for the rail node after the base setup.
 */
using System.Runtime.Serialization;
using UnityEngine;
using Assets.Scripts.Serialization.MachineScheme;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Controller.Context.Localization;

namespace Assets.Scripts.Model.Mechanisms
{
	[KnownType(typeof(Node))]
	[KnownType(typeof(Connection))]
	[KnownType(typeof(Rail1LinearAxis))]
	[DataContract(IsReference = true)]
	public class Rail1LinearAxis : Mechanism
	{
		[DataMember]
		public Node Rail1Node { get; private set; }

		[DataMember]
		public Connection ConnectionA1 { get; private set; }

		public Rail1LinearAxis()
		{
			InitNodes();
		}

		void InitNodes()
		{
			Node baseNode = new Node(this)
			{
				Name = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextBase)
			};
			Nodes.Add(baseNode);
			IncomingBaseConnectionPlace = new ConnectionPlace(baseNode)
			{
				Caption = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextBaseConnector)
			};

			baseNode.ConnectionPlaces.Add(IncomingBaseConnectionPlace);

			Rail1Node = new Node(this)
			{
				Name = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextJoint1)
			};

			ConnectionA1 = ConnectionUtils.MakeLinearConnection(baseNode, Rail1Node, true);

			// The exact-type check means subclasses do not get this connector and can add their
			// own places to Rail1Node.
			if (GetType() == typeof(Rail1LinearAxis))
			{
				ConnectionPlace cp = new ConnectionPlace(Rail1Node)
				{
					Caption = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextConnector)
				};

				Rail1Node.ConnectionPlaces.Add(cp);
				// Puts the connector 500 units along y in the rail node's frame.
				cp.Location.Position = new Vector3(0.0f, 500.0f);
			}

			// The rail node is added after the base node, so Nodes keeps chain order, base first.
			Nodes.Add(Rail1Node);
			// The rail moves along the x axis.
			JointsDirections.Add(Rail1Node, new Vector3(1, 0, 0));
		}

		public override void InitNodesAddressables()
		{
			base.InitNodesAddressables();
			// Runs after the base setup so the rail node's external-axis parameter is added on top
			// of it.
			Helper.Axis.AxesParametersHelper.InitExternalAxisParameter(Rail1Node);
		}
	}
}
