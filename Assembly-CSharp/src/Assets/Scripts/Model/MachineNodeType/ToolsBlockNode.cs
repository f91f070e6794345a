/*
 * Node for a block of tool sockets that can be switched on or off. InitFromDonor reshapes this
 * block's children to match a donor block. It creates a new SocketNode or ToolHolderNode for each
 * donor child beyond its own count, fixed-connected to this block and sharing its mechanism. It
 * then removes surplus children from the end and has each child copy its counterpart by index.
 */
using System.Runtime.Serialization;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;

namespace Assets.Scripts.Model.MachineNodeType;

[DataContract(IsReference = true)]
[KnownType(typeof(ToolsBlockNode))]
public class ToolsBlockNode : Node
{
    [DataMember] public bool Enabled { get; set; } = true;

    public ToolsBlockNode(Mechanism owner) : base(owner)
    {
    }

    public override void InitFromDonor(Node nd)
    {
        if (!nd) return;
        base.InitFromDonor(nd);
        if (nd is ToolsBlockNode donor)
        {
            Enabled = donor.Enabled;
            // Unlike in SocketNode, these lists are read with the default argument, and their
            // items are checked as child nodes themselves, not their mechanisms.
            var childs = GetChilds();
            var donorChilds = nd.GetChilds();
            if (childs.Count < donorChilds.Count)
            {
                for (var i = childs.Count; i < donorChilds.Count; i++)
                {
                    var donorChild = donorChilds[i];
                    // Donor children of any other type are not recreated, so the child counts can
                    // stay unequal.
                    if (donorChild is SocketNode)
                    {
                        var socket = new SocketNode(Owner);
                        socket.ConnectToNode(this, ConnectionType.Fixed);
                    }
                    else if (donorChild is ToolHolderNode)
                    {
                        var toolHolder = new ToolHolderNode(Owner);
                        toolHolder.ConnectToNode(this, ConnectionType.Fixed);
                    }
                }
            }
            else
            {
                for (var i = childs.Count - 1; i > donorChilds.Count - 1; i--)
                {
                    Owner.RemoveNode(childs[i]);
                }
            }
            childs = GetChilds();
            for (var i = 0; i < childs.Count; i++)
            {
                if (childs[i] is SocketNode node1)
                    node1.InitFromDonor(donorChilds[i]);
                else
                {
                    if (childs[i] is ToolHolderNode node2)
                        node2.InitFromDonor(donorChilds[i]);
                }
            }
        }
    }
}
