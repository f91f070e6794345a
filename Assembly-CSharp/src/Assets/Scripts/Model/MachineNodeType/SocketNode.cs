/*
 * Node for a tool socket that records a tool number, an N value and a parameter object.
 * InitFromDonor makes the end effectors attached to this socket match a donor socket. It clones
 * donor effectors missing here and fixes them to this node, removes extra children from the end,
 * then gives each remaining child its counterpart by index. DisconnectChild drops both endpoint
 * places of a child's incoming connection from their owners.
 */
using System;
using System.Runtime.Serialization;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using UnityEngine;

namespace Assets.Scripts.Model.MachineNodeType;

[DataContract(IsReference = true)]
[KnownType(typeof(SocketNode))]
public class SocketNode : Node
{
    [DataMember] public Node ActiveNode { get; set; }

    [DataMember] public int ToolNumber { get; set; } = -1;

    [DataMember] public int N { get; set; } = -1;

    [DataMember] public CaseNodeParameters Parameters { get; set; } = new();

    public SocketNode(Mechanism owner) : base(owner)
    {
    }

    public override void InitFromDonor(Node donorNode)
    {
        if (!donorNode) return;
        base.InitFromDonor(donorNode);
        if (donorNode is SocketNode socketNode)
        {
            // Children are paired with donor children by list index, so both lists must come back
            // in matching order.
            var childs = GetChilds(false);
            var donorChilds = donorNode.GetChilds(false);
            ToolNumber = socketNode.ToolNumber;
            N = socketNode.N;
            if (childs.Count < donorChilds.Count)
            {
                // Walks donor children from the last index down to the first one this socket
                // lacks. A donor child whose mechanism is not an EndEffector is skipped, which can
                // leave the counts unequal.
                for (var i = donorChilds.Count - 1; i > childs.Count - 1; i--)
                {
                    var donorMechanism = donorChilds[i].Owner;
                    if (donorMechanism is EndEffector effector)
                    {
                        var clone = (EndEffector)effector.CreateClone();
                        clone.BaseNode.ConnectToNode(this, ConnectionType.Fixed);
                    }
                }
            }
            else
            {
                // Removes surplus children from the highest index down, through the owning
                // mechanism.
                for (var i = childs.Count - 1; i > donorChilds.Count - 1; i--)
                {
                    Owner.RemoveNode(childs[i]);
                }
            }

            // Re-reads this socket's children after the changes; the donor list is reused as read
            // before.
            childs = GetChilds(false);
            for (var i = 0; i < childs.Count; i++)
            {
                var child = childs[i].Owner;
                var donorChild = donorChilds[i].Owner;
                if (child is EndEffector node1 && donorChild is EndEffector donor1)
                    node1.InitFromDonor(donor1);
            }
        }
    }

    private void DisconnectChild(Node child)
    {
        var childPlace = child.GetIncomingConnectionPlace();
        var parentPlace = childPlace.Connection.Parent;
        var childPlace2 = childPlace.Connection.Child;
        if (childPlace.Connection.Parent)
        {
            parentPlace.Owner.ConnectionPlaces.Remove(parentPlace);
            parentPlace.Connection = null;
            parentPlace.RemoveLinks();
        }

        if (childPlace.Connection.Child)
        {
            childPlace2.Owner.ConnectionPlaces.Remove(childPlace2);
            childPlace2.Connection = null;
            childPlace2.RemoveLinks();
        }
    }
}

public class CaseNodeParameters
{
}
