/*
 * Concrete workpiece-holding socket with no fields beyond ToolWorkpieceSocket;
 * ToolsBlockNode.InitFromDonor never creates this type when matching a donor.
 */
using System.Runtime.Serialization;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;

namespace Assets.Scripts.Model.MachineNodeType;

[DataContract(IsReference = true)]
[KnownType(typeof(WorkpieceHolderNode))]
[KnownType(typeof(ToolWorkpieceSocket))]
public class WorkpieceHolderNode : ToolWorkpieceSocket
{
    public WorkpieceHolderNode(Mechanism owner) : base(owner)
    {
    }
}
