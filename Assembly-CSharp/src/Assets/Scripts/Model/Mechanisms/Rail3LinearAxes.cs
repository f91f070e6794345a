/*
 * Adds a third linear joint on Rail2Node, completing a base, Rail1, Rail2, Rail3 chain built by
 * three constructors in turn. Each class's setup links its joint to the one before it.
 * InitNodesAddressables calls up to the base first, so axis parameters are set in the order Rail1,
 * Rail2, Rail3.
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
	[KnownType(typeof(Rail3LinearAxes))]
	[DataContract]
	public class Rail3LinearAxes : Rail2LinearAxes
	{
		[DataMember]
		public Node Rail3Node { get; private set; }

		[DataMember]
		public Connection ConnectionA3 { get; private set; }

		public Rail3LinearAxes()
		{
			InitNodes();
		}

		void InitNodes()
		{
			Rail3Node = new Node(this)
			{
				Name = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextJoint3)
			};
			// Turned 90 degrees about Z, unlike Rail2's -90 about Y, which gives the third joint
			// its own orientation while keeping the same X direction entry.
			Rail3Node.Location.Rotation = MathUtils.EulerToQuaternion(new Vector3(0f, 0f, 90f));

			ConnectionA3 = ConnectionUtils.MakeLinearConnection(Rail2Node, Rail3Node, true);

			// Matches only this exact type, so any subclass must add its own connector.
			if (GetType() == typeof(Rail3LinearAxes))
			{
				ConnectionPlace cp = new ConnectionPlace(Rail3Node)
				{
					Caption = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextConnector)
				};

				Rail3Node.ConnectionPlaces.Add(cp);
				cp.Location.Position = new Vector3(0.0f, 500.0f);
			}

			Nodes.Add(Rail3Node);
			JointsDirections.Add(Rail3Node, new Vector3(1, 0, 0));
		}

		public override void InitNodesAddressables()
		{
			base.InitNodesAddressables();
			Helper.Axis.AxesParametersHelper.InitExternalAxisParameter(Rail3Node);
		}
	}
}
