using System.Runtime.Serialization;

namespace Assets.Scripts.Model.Mechanisms
{
	/// <summary>
	/// A robot carried on a linear rail. It is built with the kinematic chain of Robot6Axes, which it extends.
	/// </summary>
	[DataContract(IsReference = true)]
	public class RobotOnLinearAxis : Robot6Axes
	{
	}
}
