using System.Runtime.Serialization;

namespace Assets.Scripts.Model.Mechanisms
{
	/// <summary>
	/// A delta (parallel) robot. It is built with the kinematic chain of Robot6Axes, which it extends.
	/// </summary>
	[DataContract(IsReference = true)]
	public class Delta : Robot6Axes
	{
	}
}
