/*
 * Extends the single rail with a second linear joint linked to Rail1Node, so the base, Rail1Node
 * and Rail2Node form one serial chain. The base constructor builds the first joint, then this
 * constructor adds the second. Only when exactly this type is built does the last joint get a
 * connector 500 up. Axis parameters are set base-first through InitNodesAddressables.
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
	[KnownType(typeof(Rail2LinearAxes))]
	[DataContract(IsReference = true)]
	public class Rail2LinearAxes : Rail1LinearAxis
	{
		[DataMember]
		public Node Rail2Node { get; private set; }

		[DataMember]
		public Connection ConnectionA2 { get; private set; }

		public Rail2LinearAxes()
		{
			// Runs after Rail1LinearAxis's constructor, so Rail1Node is already set when linked
			// here.
			InitNodes();
		}

		/// <summary>
		/// This method is private and not virtual, so it hides Rail1LinearAxis's InitNodes rather
		/// than overriding it, and each constructor runs only its own class's version.
		/// </summary>
		void InitNodes()
		{
			Rail2Node = new Node(this)
			{
				Name = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextJoint2)
			};
			// Turned -90 degrees about Y, so the same X direction registered below acts along a
			// different axis than Rail1's joint.
			Rail2Node.Location.Rotation = MathUtils.EulerToQuaternion( new Vector3(0f, -90f, 0f));

			ConnectionA2 = ConnectionUtils.MakeLinearConnection(Rail1Node, Rail2Node, true);

			// Skipped when a Rail3LinearAxes is built, so only the final joint of the chain
			// carries the connector.
			if (GetType() == typeof(Rail2LinearAxes))
			{
				ConnectionPlace cp = new ConnectionPlace(Rail2Node)
				{
					Caption = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextConnector)
				};

				Rail2Node.ConnectionPlaces.Add(cp);
				cp.Location.Position = new Vector3(0.0f, 500.0f);
			}

			Nodes.Add(Rail2Node);
			JointsDirections.Add(Rail2Node, new Vector3(1, 0, 0));
		}

		public override void InitNodesAddressables()
		{
			base.InitNodesAddressables();
			Helper.Axis.AxesParametersHelper.InitExternalAxisParameter(Rail2Node);
		}
	}
}
