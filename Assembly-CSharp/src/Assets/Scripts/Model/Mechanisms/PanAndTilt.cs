using System.Runtime.Serialization;

namespace Assets.Scripts.Model.Mechanisms
{
	/// <summary>
	/// A pan-and-tilt positioner: a rotary axis carrying a tilting axis. It is built with the kinematic chain of RotaryTable2Axes, which it extends.
	/// </summary>
	[DataContract(IsReference = true)]
	public class PanAndTilt : RotaryTable2Axes
	{
	}
}
