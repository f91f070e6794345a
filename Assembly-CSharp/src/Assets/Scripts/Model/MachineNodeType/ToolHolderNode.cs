/*
 * Tool-holding socket node that adds X, Y and Z axis identifiers, a tool number and an N value to
 * the base socket settings. InitFromDonor copies these after the base classes have copied theirs.
 */
using System.Runtime.Serialization;
using Assets.Scripts.Model.Mechanisms;

namespace Assets.Scripts.Model.MachineNodeType;

[DataContract(IsReference = true)]
[KnownType(typeof(ToolHolderNode))]
[KnownType(typeof(ToolWorkpieceSocket))]
public class ToolHolderNode : ToolWorkpieceSocket
{
    [DataMember]
    public string XAxisId { get; set; } = "AxisX";
    
    [DataMember]
    public string YAxisId { get; set; } = "AxisY";
    
    [DataMember]
    public string ZAxisId { get; set; } = "AxisZ";

    [DataMember]
    public int ToolNumber { get; set; } = -1;

    [DataMember]
    public int N { get; set; } = -1;
    
    public ToolHolderNode(Mechanism owner) : base(owner)
    {
    }

    public override void InitFromDonor(Node donorNode)
    {
        // A null donor returns before any copy; a donor of another socket type supplies only the
        // base settings.
        if (!donorNode) return;
        base.InitFromDonor(donorNode);
        if (donorNode is ToolHolderNode donor)
        {
            XAxisId = donor.XAxisId;
            YAxisId = donor.YAxisId;
            ZAxisId = donor.ZAxisId;
            ToolNumber = donor.ToolNumber;
            N = donor.N;
        }
    }
}
