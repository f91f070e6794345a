/*
 * Abstract base for robots. It keeps the robot brand, an extra tool transform, a name and a
 * main-robot flag. Changing the brand can reload template data and resets joint orientations for
 * cobots and six-axis arms. It picks the active end effector among child mechanisms and builds a
 * base matrix that includes the joint-height shift for some brands. InitFromDonor copies brand and
 * tool data without reloading the template.
 */
using Assets.Scripts.Extensions;
using Assets.Scripts.Serialization.MachineScheme;
using Assets.Scripts.Model.Connectors;
using System.Runtime.Serialization;
using Assets.Scripts.Common.Utils;
using UnityEngine;

namespace Assets.Scripts.Model.Mechanisms
{
	[KnownType(typeof(Vector3))]
	[KnownType(typeof(RobotType))]
	[KnownType(typeof(Robot))]
	[DataContract(IsReference = true)]
	public abstract class Robot : Mechanism
	{
		/// <summary>
		/// The Euler angles (180, 0, -90) are converted from a right-handed to a left-handed
		/// coordinate system.
		/// </summary>
		[DataMember]
		public Vector3 AditionalToolTransform { get; set; } = MathUtils.ConvertAnglesRightCS2LeftCS(new Vector3(180.0f, 0.0f, -90.0f));
		[DataMember]
		public RobotType RobotType { get; private set; } = RobotType.Kuka;
		[DataMember]
		public string Name { get; set; } = "";
		public bool IsMainRobotInAssembly { get; set; } = false;

		public void SetRobotType(string typeName) {
			// Parses the enum from its name, then loads template data through the default
			// argument.
			SetRobotType(typeName.GetEnumFromString<RobotType>());
		}

		/// <summary>
		/// Pass false to keep the current data. InitFromDonor does this so the donor's settings are
		/// not overwritten by the template.
		/// </summary>
		public void SetRobotType(RobotType robotType, bool loadDataFromTemplate = true) {
			RobotType = robotType;
			if (loadDataFromTemplate) {
				MachineSchemeDataConverter.SetRobotDataFromTemplate(this);
			}
        }

		/// <summary>
		/// Cobots change only Joint6, and only for Aubo and Universal. For a Robot6Axes, Joint1 is
		/// set by kinematic plane, Joint4 to Joint6 get default rotations, and some brands then
		/// override Joint6 or all three.
		/// </summary>
		public void ChangeRobotTypeAndKinematics(RobotType robotType, bool loadDataFromTemplate = true) {
			SetRobotType(robotType, loadDataFromTemplate);
			Cobot6Axes cobot;
			if ((cobot = this as Cobot6Axes) != null)
			{
				if (RobotType == RobotType.Aubo) {
					cobot.Joint6.Location.Rotation = MathUtils.EulerToQuaternion( 0.0f, -180.0f, -90f);
				} else if (RobotType == RobotType.Universal) {
					cobot.Joint6.Location.Rotation = MathUtils.EulerToQuaternion(90f, 0.0f, 90f);
				}
			}
			else
			{
				Robot6Axes robot6Axes;
				if ((robot6Axes = this as Robot6Axes) != null) {
					if (robot6Axes.IsKinematicPlaneZY())
						robot6Axes.Joint1.Location.Rotation = Quaternion.Euler(0.0f, -90f, 0.0f);
					else
						robot6Axes.Joint1.Location.Rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
					robot6Axes.Joint4.Location.Rotation = Quaternion.Euler(0.0f, 90f, 90f);
					robot6Axes.Joint5.Location.Rotation = Quaternion.Euler(-90f, -90f, 0.0f);
					robot6Axes.Joint6.Location.Rotation = Quaternion.Euler(90f, 0.0f, 0.0f);
					// Staubli replaces all three wrist rotations; the brands below change only
					// Joint6.
					if (RobotType == RobotType.Staubli)
					{
						robot6Axes.Joint4.Location.Rotation = Quaternion.Euler(90f, -90f, 0.0f);
						robot6Axes.Joint5.Location.Rotation = Quaternion.Euler(-90f, 0.0f, 0.0f);
						robot6Axes.Joint6.Location.Rotation = Quaternion.Euler(0.0f, 90f, 90f);
					}
					else if (RobotType == RobotType.Kawasaki || RobotType == RobotType.Manutec)
						robot6Axes.Joint6.Location.Rotation = Quaternion.Euler(0.0f, 90f, 90f);
					else if (RobotType == RobotType.Nachi)
						robot6Axes.Joint6.Location.Rotation = Quaternion.Euler(-90f, 0.0f, -180f);
					else if (RobotType == RobotType.OTC_Daihen)
						robot6Axes.Joint6.Location.Rotation = Quaternion.Euler(-90f, 180f, 0.0f);
					else if (RobotType == RobotType.SunLiFia)
						robot6Axes.Joint6.Location.Rotation = Quaternion.Euler(0.0f, -90f, -90f);
				}
			}
		}
		public static bool IsCobot(RobotType robotType) => robotType == RobotType.Aubo || robotType == RobotType.Universal;

		/// <summary>
		/// Returns the first child effector flagged active. If none is active it returns the first
		/// one found, and null if there are no end effectors.
		/// </summary>
		public EndEffector GetActiveEndEffector() {
            EndEffector activeEndEffector = null;
            foreach (EndEffector mechanism in GetChildMechanismsByType<EndEffector>()) {
                if (activeEndEffector == null) {
                    activeEndEffector = mechanism;
                }
                
                if (mechanism.IsActiveEffector) {
                    activeEndEffector = mechanism;
					break;
                }
            }
            return activeEndEffector;
        }

		public ConnectionPlace GetEndEffectorConnectionPlace() {
			// The end effector place is the second connection place of LastNode; null when that
			// node has fewer than two places.
			return LastNode.ConnectionPlaces.Count > 1 ? LastNode.ConnectionPlaces[1] : null;
		}

		public bool IsEndEffectorConnectionPlace(ConnectionPlace connPlace) => GetEndEffectorConnectionPlace() == connPlace;

        public static Matrix4x4 GetRobotBaseMatrix(Node robotNode, bool addRelativeDesignLocation, bool fromWorld = false, bool useDesign = true, bool useHome = true) {
		   // A null node gives the identity matrix. Otherwise the result is the node's World
		   // matrix, prefixed by the owner's parent design/home product when
		   // addRelativeDesignLocation is set.
		   Matrix4x4 result = robotNode ? addRelativeDesignLocation ? robotNode.Owner.MultiplyParentsHomeDesignLocation(useDesign, useHome, fromWorld) * robotNode.World : robotNode.World : Matrix4x4.identity;
			if (robotNode)
			{
				Robot6Axes robot;
				// For brands with a different base location, the matrix is shifted along local y
				// by the Joint1 to Joint2 height. For example, a height of 600 appends a
				// translation of (0, 600, 0).
				if ((robot = robotNode.Owner as Robot6Axes) != null && robot.IsDifferentBaseLocation())
				{
					result *= Matrix4x4.Translate(robot.DifferenceBetweenJ1AndJ2_CoordY());
				}
			}
			return result;
		}

		public override void InitFromDonor(Mechanism donor)
		{
			base.InitFromDonor(donor);
			Robot robotDonor;
			if (TryGetMechanismObjectCast(donor, out robotDonor))
			{
				// False skips the template reload so the copied values are kept.
				SetRobotType(robotDonor.RobotType, false);
				AditionalToolTransform = robotDonor.AditionalToolTransform;
				IsMainRobotInAssembly = robotDonor.IsMainRobotInAssembly;
			}
		}

		/// <summary>
		/// True for the listed brands only; every other RobotType returns false.
		/// </summary>
		public static bool IsLegacyOrNotExistsExternalToolsTemplate(RobotType robotType) {
			return
                robotType == RobotType.CRP || 
                robotType == RobotType.Cloos || 
                robotType == RobotType.Estun ||
				robotType == RobotType.Hiwin || 
                robotType == RobotType.Hyundai ||
                robotType == RobotType.Manutec ||
                robotType == RobotType.Mitsubishi ||
                robotType == RobotType.Newker ||
                robotType == RobotType.Toshiba ||
                robotType == RobotType.Turin ||
                robotType == RobotType.OTC_Daihen ||
                robotType == RobotType.Panasonic ||
                robotType == RobotType.Universal;
        }
	}
}
