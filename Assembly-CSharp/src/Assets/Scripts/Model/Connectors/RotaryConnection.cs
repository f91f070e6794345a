/*
 * Rotating movable connection whose limits are -180 to 180 after creation and after ResetLimits.
 */
using System.Runtime.Serialization;

namespace Assets.Scripts.Model.Connectors;

#nullable enable
[DataContract(IsReference = true)]
[KnownType(typeof(RotaryConnection))]
public class RotaryConnection : MovableConnection
{
    public RotaryConnection(ConnectionPlace Parent, ConnectionPlace Child, bool hasEngine = true) : base(Parent, Child,
        hasEngine)
    {
        this.Min = -180f;
        this.Max = 180f;
    }

    public override void ResetLimits()
    {
        // The base reset clears home, design-time value and inversion; the rotary range is then
        // reapplied.
        base.ResetLimits();
        this.Min = -180f;
        this.Max = 180f;
    }
}
#nullable disable
