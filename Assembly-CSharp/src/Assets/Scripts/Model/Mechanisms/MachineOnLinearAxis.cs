using System.Runtime.Serialization;

namespace Assets.Scripts.Model.Mechanisms
{
	/// <summary>
	/// A machine carried on a linear rail. It is built with the kinematic chain of Rail1LinearAxis, which it extends.
	/// </summary>
	[DataContract(IsReference = true)]
	public class MachineOnLinearAxis : Rail1LinearAxis
	{
	}
}
