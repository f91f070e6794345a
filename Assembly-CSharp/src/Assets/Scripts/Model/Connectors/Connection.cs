/*
 * Base for a link from a parent ConnectionPlace to a child one. The constructor points both places
 * back at the new object. The listed subclasses serialize with shared references, so a connection
 * and its two places round-trip as one graph.
 */
using System;
using System.Runtime.Serialization;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Model.MachineNodeType;
using Assets.Scripts.Model.Mechanisms;

namespace Assets.Scripts.Model.Connectors;

[KnownType(typeof(LinearConnection))]
[KnownType(typeof(ConnectionPlace))]
[KnownType(typeof(MovableConnection))]
[KnownType(typeof(RotaryConnection))]
[KnownType(typeof(FixedConnection))]
[DataContract(IsReference = true)]
public abstract class Connection
{
    [DataMember]
    public ConnectionPlace Child { get; private set; }

    [DataMember]
    public ConnectionPlace Parent { get; private set; }

    /// <summary>
    /// Setting each place's Connection overwrites any earlier link on that place; a null argument
    /// throws.
    /// </summary>
    public Connection(ConnectionPlace parent, ConnectionPlace child)
    {
        Child = child;
        Child.Connection = this;
        Parent = parent;
        Parent.Connection = this;
    }

    public string GetName()
    {
        return Parent.Caption + '-' + Child.Caption;
    }

    public void RemoveLinks()
    {
        try
        {
            // Clears only this side; both places keep referencing this connection until they are
            // cleared themselves.
            Child = null;
            Parent = null;
        }
        catch (Exception ex)
        {
            MLogger.Error(ex);
        }
    }

    public virtual void InitFromDonor(Connection donor)
    {
    }

    public static implicit operator bool(Connection exists)
    {
        return exists != null;
    }
}
