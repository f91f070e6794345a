/*
 * Extends the six-axis robot with a two-node linkage hung off Joint2: Joint2_1 is joined to Joint2
 * by a rotary connection, and Joint2_2 is joined to Joint2_1. Both extra joints turn about
 * negative Z. Event handlers chain the inversion flags: inverting ConnectionA3 copies its flag
 * onto ConnectionA2_1, which then sets ConnectionA2_2 to the opposite value. The new properties
 * are not data members, so after deserialization they are re-read from Nodes by position and from
 * each node's incoming movable connection.
 */
using System.Runtime.Serialization;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Helper.Axis;
using Assets.Scripts.Model.Connectors;
using UnityEngine;
namespace Assets.Scripts.Model.Mechanisms
{
	[KnownType(typeof(Robot6AxesHeavyDuty))]
	[DataContract(IsReference = true)]
	public class Robot6AxesHeavyDuty : Robot6Axes
	{
		public Node Joint2_1
		{
			get;
			private set;
		}

		public Node Joint2_2
		{
			get;
			private set;
		}

		public RotaryConnection ConnectionA2_1
		{
			get;
			private set;
		}

		public RotaryConnection ConnectionA2_2
		{
			get;
			private set;
		}
		public Node LastNode
		{
			get
			{
				if (Nodes.Count >= 6)
				{
					return Nodes[6];
				}
				return null;
			}
		}
		/// <summary>
		/// Returns false for a node that fails the bool test or whose owner is another kind of
		/// mechanism.
		/// </summary>
		public static bool IsJoint21(Node nd)
		{
			if ((bool)nd && nd.Owner is Robot6AxesHeavyDuty robot6AxesHeavyDuty)
			{
				return robot6AxesHeavyDuty.Joint2_1 == nd;
			}
			return false;
		}

		public static bool IsJoint22(Node nd)
		{
			if ((bool)nd && nd.Owner is Robot6AxesHeavyDuty robot6AxesHeavyDuty)
			{
				return robot6AxesHeavyDuty.Joint2_2 == nd;
			}
			return false;
		}

		public static bool IsJoint21_Or_Joint22(Node nd)
		{
			if (!IsJoint21(nd))
			{
				return IsJoint22(nd);
			}
			return true;
		}
		public Robot6AxesHeavyDuty()
		{
			Joint2_1 = new Node(this);
			Joint2_1.Name = Localization.GetEnglishStringValue(global::Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Text.TextJoint2_1);
			// Joint2_1 sits at the origin with no rotation, while Joint2_2 below is offset 610
			// units along Z.
			Joint2_1.Location = new Location(new Vector3(0.0f, 0.0f, 0.0f), MathUtils.EulerToQuaternion(0.0f, 0.0f, 0.0f));
			Nodes.Add(Joint2_1);
			ConnectionA2_1 = ConnectionUtils.MakeRotaryConnection(Joint2, Joint2_1, false);
			// This is set before any InvertedChanged handler is attached, so it does not yet flip
			// ConnectionA2_2.
			ConnectionA2_1.IsInverted = true;
			Joint2_2 = new Node(this);
			Joint2_2.Name = Localization.GetEnglishStringValue(global::Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Text.TextJoint2_2);
			Joint2_2.Location = new Location(new Vector3(0.0f, 0.0f, 610f), MathUtils.EulerToQuaternion(0.0f, 0.0f, 0.0f));
			Nodes.Add(Joint2_2);
			ConnectionA2_2 = ConnectionUtils.MakeRotaryConnection(Joint2_1, Joint2_2, false);
			JointsDirections.Add(Joint2_1, new Vector3(0.0f, 0.0f, -1f));
			JointsDirections.Add(Joint2_2, new Vector3(0.0f, 0.0f, -1f));
			// Keeps ConnectionA2_2 the opposite of ConnectionA2_1. Inverting A3 sets A2_1 to true,
			// and this handler then sets A2_2 to false.
			ConnectionA2_1.InvertedChanged += delegate
			{
				ConnectionA2_2.IsInverted = !ConnectionA2_1.IsInverted;
			};
			// The cast throws if the base class's ConnectionA3 is not a RotaryConnection.
			RotaryConnection conn = (RotaryConnection)ConnectionA3;
			conn.InvertedChanged += delegate
			{
				ConnectionA2_1.IsInverted = conn.IsInverted;
			};
		}

		public override void InitAfterDeserialization()
		{
			base.InitAfterDeserialization();
			if (Nodes.Count > 7)
			{
				// Restores the references by position, so a saved Nodes list must keep Joint2_1 at
				// index 7 and Joint2_2 at index 8.
				Joint2_1 = Nodes[7];
				Joint2_2 = Nodes[8];
				ConnectionA2_1 = (RotaryConnection)Joint2_1.GetIncomingMovableConnection();
				ConnectionA2_2 = (RotaryConnection)Joint2_2.GetIncomingMovableConnection();
			}
		}

		public override void InitNodesAddressables()
		{
			base.InitNodesAddressables();
			AxesParametersHelper.InitRobotAxisParameter(Joint2_1);
			AxesParametersHelper.InitRobotAxisParameter(Joint2_2);
		}
	}
}
