/*
 * Builds a six-axis arm as a chain: base, then Joint1 to Joint6, each joined to the one before by
 * a rotary connection and given a default offset. Template data for the current brand is then
 * applied, and each joint gets a motion axis. For brands whose real base sits at the Joint2
 * height, it converts matrices to and from that base and moves a legacy stored offset to its
 * current key after deserialization. InitNodesAddressables adds axis parameters for all six
 * joints.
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
	[KnownType(typeof(ConnectionPlace))]
	[KnownType(typeof(Robot6Axes))]
	[DataContract(IsReference = true)]
	public class Robot6Axes : Robot
	{
		[DataMember]
		public Node Joint1 { get; protected set; }

		[DataMember]
		public Node Joint2 { get; protected set; }

		[DataMember]
		public Node Joint3 { get; protected set; }

		[DataMember]
		public Node Joint4 { get; protected set; }

		[DataMember]
		public Node Joint5 { get; protected set; }

		[DataMember]
		public Node Joint6 { get; protected set; }

		[DataMember]
		public Connection ConnectionA1 { get; protected set; }

		[DataMember]
		public Connection ConnectionA2 { get; protected set; }

		[DataMember]
		public Connection ConnectionA3 { get; protected set; }

		[DataMember]
		public Connection ConnectionA4 { get; protected set; }

		[DataMember]
		public Connection ConnectionA5 { get; protected set; }

		[DataMember]
		public Connection ConnectionA6 { get; protected set; }

		public Robot6Axes()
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

			// Each joint is added to Nodes right after its parent, so Nodes follows the chain
			// order and Joint6 ends up last.
			Joint1 = new Node(this)
			{
				Name = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextJoint1),
				Location = new Location(Vector3.zero, MathUtils.EulerToQuaternion(0.0f, 0.0f, 0.0f))
			};
			Nodes.Add(Joint1);
			ConnectionA1 = ConnectionUtils.MakeRotaryConnection(baseNode, Joint1, true);

			// Default offset relative to Joint1, later overwritten by SetRobotDataFromTemplate.
			Joint2 = new Node(this)
			{
				Name = Localization.GetEnglishStringValue( Localization.StringsKeys.Text.TextJoint2),
				Location = new Location(new Vector3(0f, 600f, -350f), MathUtils.EulerToQuaternion( 0.0f, 0.0f, 90f))
			};
			Nodes.Add(Joint2);
			ConnectionA2 = ConnectionUtils.MakeRotaryConnection(Joint1, Joint2, true);

			Joint3 = new Node(this)
			{
				Name = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextJoint3),
				Location = new Location(new Vector3(1000f, 0.0f, 0.0f), MathUtils.EulerToQuaternion(0.0f, 0.0f, 0.0f))
			};
			Nodes.Add(Joint3);
			ConnectionA3 = ConnectionUtils.MakeRotaryConnection(Joint2, Joint3, true);

			Joint4 = new Node(this)
			{
				Name = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextJoint4),
				Location = new Location(new Vector3(50.0f, 0.0f, 0.0f), MathUtils.EulerToQuaternion(90f, 0.0f, 0.0f))
			};
			Nodes.Add(Joint4);
			ConnectionA4 = ConnectionUtils.MakeRotaryConnection(Joint3, Joint4, true);

			Joint5 = new Node(this)
			{
				Name = Localization.GetEnglishStringValue( Localization.StringsKeys.Text.TextJoint5),
				Location = new Location(new Vector3(0.0f, -1000f, 0.0f), MathUtils.EulerToQuaternion(-90f, 0.0f, 0.0f))
			};
			Nodes.Add(Joint5);
			ConnectionA5 = ConnectionUtils.MakeRotaryConnection(Joint4, Joint5, true);

			Joint6 = new Node(this)
			{
				Name = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextJoint6),
				Location = new Location(new Vector3(0.0f, 0.0f, -250.0f), MathUtils.EulerToQuaternion(90f, 0.0f, 0.0f))
			};
			Nodes.Add(Joint6);
			ConnectionA6 = ConnectionUtils.MakeRotaryConnection(Joint5, Joint6, true);

			// The end effector mounts on Joint6.
			ConnectionPlace handPlace = new ConnectionPlace(Joint6)
			{
				Caption = Localization.GetEnglishStringValue(Localization.StringsKeys.MechanismTypes.MItemEndEffector)
			};
			Joint6.ConnectionPlaces.Add(handPlace);

			// Runs after every joint and connection exists, because the template writes into them;
			// RobotType is still the Kuka default here.
			MachineSchemeDataConverter.SetRobotDataFromTemplate(this);

			// The joints alternate between the negative z axis and the y axis, starting with
			// negative z on Joint1.
			JointsDirections.Add(Joint1, new Vector3(0,0,-1));
			JointsDirections.Add(Joint2, new Vector3(0,1,0));
			JointsDirections.Add(Joint3, new Vector3(0,0,-1));
			JointsDirections.Add(Joint4, new Vector3(0,1,0));
			JointsDirections.Add(Joint5, new Vector3(0,0,-1));
			JointsDirections.Add(Joint6, new Vector3(0,1,0));
		}

		public override void InitAfterDeserialization()
		{
			base.InitAfterDeserialization();
			// Only brands from IsDifferentBaseLocation are migrated.
			if (IsDifferentBaseLocation())
			{
				float oldDiff = GetFloatValueFromAdditionalData("OldRealBaseDiff");
				// A zero value is treated as "not stored" and leaves the data unchanged. Otherwise
				// all additional data is cleared, so any other keys are dropped, and the value is
				// stored again as RealBaseDiff.
				if(oldDiff!=0.0f)
                {
					ClearAdditionalData();
					AddFloatValueToAdditionalData("RealBaseDiff", oldDiff);
				}
			}
		}

		public Vector3 DifferenceBetweenJ1AndJ2_CoordY()
		{
			// Combines Joint1 and Joint2 local matrices and keeps only the y translation. With the
			// constructor defaults, Joint1 is the identity and Joint2 sits at (0, 600, -350),
			// which gives (0, 600, 0).
			Matrix4x4 j1Tj2 = Joint1.Location.Matrix * Joint2.Location.Matrix;
			Vector3 diff = new Vector3(0.0f, MathUtils.ExtractTranslationFromMatrix(j1Tj2).y, 0.0f);
			return diff;
		}
		public Matrix4x4 ConvertToRealBaseLocation(Matrix4x4 location)
        {
			// Multiplying on the right applies the shift in the location's own frame.
			return location * Matrix4x4.Translate(DifferenceBetweenJ1AndJ2_CoordY());
		}

		public Matrix4x4 ConvertFromRealBaseLocation(Matrix4x4 location,float difference)
		{
			// The caller supplies the shift along local y; its sign decides the direction.
			return location * Matrix4x4.Translate(new Vector3(0.0f,difference, 0.0f));
		}

		/// <summary>
		/// Used by GetRobotBaseMatrix and InitAfterDeserialization.
		/// </summary>
		public bool IsDifferentBaseLocation() =>
			RobotType == RobotType.Fanuc ||
			RobotType == RobotType.CRP ||
            RobotType == RobotType.Hiwin ||
            RobotType == RobotType.Kawasaki ||
            RobotType == RobotType.Manutec ||
            RobotType == RobotType.Motoman ||
            RobotType == RobotType.Newker ||
            RobotType == RobotType.Staubli;

        /// <summary>
        /// When true, ChangeRobotTypeAndKinematics rotates Joint1 by -90 degrees about y.
        /// </summary>
        public bool IsKinematicPlaneZY() =>
            RobotType == RobotType.Epson ||
			RobotType == RobotType.Hiwin ||
			RobotType == RobotType.Kawasaki ||
			RobotType == RobotType.SunLiFia;

		public override void InitNodesAddressables()
		{
			// Base setup runs first, then each joint gets its robot axis parameter in chain order.
			base.InitNodesAddressables();
			Helper.Axis.AxesParametersHelper.InitRobotAxisParameter(Joint1);
			Helper.Axis.AxesParametersHelper.InitRobotAxisParameter(Joint2);
			Helper.Axis.AxesParametersHelper.InitRobotAxisParameter(Joint3);
			Helper.Axis.AxesParametersHelper.InitRobotAxisParameter(Joint4);
			Helper.Axis.AxesParametersHelper.InitRobotAxisParameter(Joint5);
			Helper.Axis.AxesParametersHelper.InitRobotAxisParameter(Joint6);
		}
	}
}
