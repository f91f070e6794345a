/*
 * Straight-line movable connection whose constructor sets limits 0 to 1000; its inherited
 * ResetLimits restores -1000 to 1000.
 */
using System.Runtime.Serialization;
using Assets.Scripts.Common;
using Assets.Scripts.Model.MachineNodeType;

namespace Assets.Scripts.Model.Connectors;

#nullable enable
[DataContract(IsReference = true)]
public class LinearConnection : MovableConnection
{
    public LinearConnection(ConnectionPlace Parent, ConnectionPlace Child, bool hasEngine = true) : base(Parent, Child,
        hasEngine)
    {
        this.Min = 0.0f;
        this.Max = 1000f;
    }
}
#nullable disable
