/*
 * Adds a second rotary stage to the one-axis table. It calls the base constructor without a
 * workpiece place and re-poses the first table node. It then joins TableNode2 to that node with a
 * rotary connection and puts the workpiece connection place on TableNode2. Joint directions are
 * rebuilt so the first axis turns about Y and the second about negative Z. Both table nodes
 * receive external axis parameters, the first one through the base override.
 */
using System.Runtime.Serialization;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Helper.Axis;
using Assets.Scripts.Model.Connectors;
using UnityEngine;
namespace Assets.Scripts.Model.Mechanisms
{
	[KnownType(typeof(Node))]
	[KnownType(typeof(Connection))]
	[KnownType(typeof(RotaryTable2Axes))]
	[DataContract(IsReference = true)]
	public class RotaryTable2Axes : RotaryTable1Axis
	{
		[DataMember]
		public Node TableNode2
		{
			get;
			private set;
		}

		[DataMember]
		public Connection ConnectionA2
		{
			get;
			private set;
		}
		public RotaryTable2Axes() : base(false)
		{
			// Replaces the base pose of 500 up Y with 200 up Y, turned by -90 as the first Euler
			// angle.
			base.TableNode.Location = new Location(new Vector3(0.0f, 200f, 0.0f), MathUtils.EulerToQuaternion(-90f, 0.0f, 0.0f));
			TableNode2 = new Node(this);
			TableNode2.Name = Localization.GetEnglishStringValue(global::Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Text.TextJoint2);
			// TableNode2 takes the same 200 offset with the opposite first Euler angle of +90.
			TableNode2.Location = new Location(new Vector3(0.0f, 200f, 0.0f), MathUtils.EulerToQuaternion(90f, 0.0f, 0.0f));
			Nodes.Add(TableNode2);
			ConnectionA2 = ConnectionUtils.MakeRotaryConnection(base.TableNode, TableNode2, true);
			ConnectionPlace connectionPlace = new ConnectionPlace(TableNode2);
			connectionPlace.Caption = Localization.GetEnglishStringValue(global::Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Text.TextConnector);
			connectionPlace.Equipment = ConnectionPlace.ConnectableEquipment.Workpiece;
			TableNode2.ConnectionPlaces.Add(connectionPlace);
			connectionPlace.Location.Position = new Vector3(0.0f, 100f);
			// The base constructor already stored TableNode with direction +X, so the entries are
			// cleared before both directions are added again.
			JointsDirections.Clear();
			JointsDirections.Add(base.TableNode, new Vector3(0.0f, 1f, 0.0f));
			JointsDirections.Add(TableNode2, new Vector3(0.0f, 0.0f, -1f));
		}

		public override void InitNodesAddressables()
		{
			base.InitNodesAddressables();
			AxesParametersHelper.InitExternalAxisParameter(TableNode2);
		}
	}
}
