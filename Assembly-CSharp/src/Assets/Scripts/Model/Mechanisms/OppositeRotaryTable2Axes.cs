using System.Runtime.Serialization;

namespace Assets.Scripts.Model.Mechanisms
{
	/// <summary>
	/// A positioner with two rotary tables facing each other. It is built with the kinematic chain of RotaryTable2Axes, which it extends.
	/// </summary>
	[DataContract(IsReference = true)]
	public class OppositeRotaryTable2Axes : RotaryTable2Axes
	{
	}
}
