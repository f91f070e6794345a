/*
 * Rigid connection with no motion parameters; it only passes both places to the base constructor.
 */
using System.Runtime.Serialization;
using Assets.Scripts.Model.MachineNodeType;

namespace Assets.Scripts.Model.Connectors;

[DataContract(IsReference = true)]
public class FixedConnection : Connection
{
    public FixedConnection(ConnectionPlace parent, ConnectionPlace child) : base(parent, child)
    {
    }
}
