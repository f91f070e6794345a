/*
 * Abstract node shared by tool and workpiece sockets. It stores the holder side, a
 * rotation-direction flag, and the default clamp, spindle parameter and channel identifiers as
 * strings. InitFromDonor copies these after Node's own copy, and subclasses call it before copying
 * their own fields.
 */
using System.Runtime.Serialization;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;

namespace Assets.Scripts.Model.MachineNodeType;

[KnownType(typeof(SocketHolderType))]
[DataContract(IsReference = true)]
public abstract class ToolWorkpieceSocket : Node
{
    [DataMember] public SocketHolderType HolderType { get; set; }
    
    [DataMember]
    public bool InverseRotationDirection { get; set; } = true;

    [DataMember]
    public string DefaultClampID { get; set; } = "1";

    [DataMember]
    public string SpindleParamID { get; set; } = "";

    [DataMember]
    public string Channel { get; set; } = "1";

    protected ToolWorkpieceSocket(Mechanism owner) : base(owner)
    {
    }

    public override void InitFromDonor(Node nd)
    {
        if (!nd) return;
        base.InitFromDonor(nd);
        if (nd is ToolWorkpieceSocket donor)
        {
            HolderType = donor.HolderType;
            InverseRotationDirection = donor.InverseRotationDirection;
            DefaultClampID = donor.DefaultClampID;
            SpindleParamID = donor.SpindleParamID;
            Channel = donor.Channel;
        }
    }

    /// <summary>
    /// Unknown is 0, the default HolderType of a new socket.
    /// </summary>
    public enum SocketHolderType
    {
        Unknown = 0,
        LeftLatheSpindle = 1,
        RightLatheSpindle = 2,
    }
}
