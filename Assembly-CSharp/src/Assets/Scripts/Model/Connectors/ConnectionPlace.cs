/*
 * Models one endpoint on a Node where a Connection attaches, with a stable GUID, a caption, a
 * local Location and an equipment kind. A place counts as free while Connection is null.
 * ChangeOwner moves only free places between nodes' ConnectionPlaces lists. World asks the owning
 * node's mechanism for the place's world matrix. Serialization preserves references, so parent and
 * child places and their shared connection stay linked.
 */
using System;
using System.Runtime.Serialization;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Model.MachineNodeType;
using Assets.Scripts.Model.Mechanisms;
using UnityEngine;

namespace Assets.Scripts.Model.Connectors;

[KnownType(typeof(ToolWorkpieceSocket))]
[KnownType(typeof(ConnectionPlace))]
[KnownType(typeof(WorkpieceHolderNode))]
[KnownType(typeof(Location))]
[KnownType(typeof(Connection))]
[KnownType(typeof(SocketNode))]
[KnownType(typeof(ToolsBlockNode))]
[KnownType(typeof(ToolHolderNode))]
[KnownType(typeof(Node))]
[DataContract(IsReference = true)]
public class ConnectionPlace
{
    public enum ConnectableEquipment
    {
        Node = 0,
        Workpiece = 1,
        Tool = 2,
        AssemblyEquipment = 3,
    }

    [DataMember]
    public string GUID { get; set; } = Guid.NewGuid().ToString();

    [DataMember]
    public string Caption { get; set; }

    [DataMember]
    public Node Owner { get; private set; }

    [DataMember]
    public Location Location { get; set; }

    [DataMember]
    public Connection Connection { get; set; }

    [DataMember]
    public bool IsFixedLocation { get; set; }

    [DataMember]
    public ConnectableEquipment Equipment { get; set; }

    /// <summary>
    /// Not a DataMember, so it is not serialized; InitFromDonor still copies it.
    /// </summary>
    public bool IsCalibrated { get; set; }

    public bool IsEmpty()
    {
        return Connection == null;
    }

    /// <summary>
    /// Throws once Owner or its own Owner is null, as after RemoveLinks.
    /// </summary>
    public Matrix4x4 World => Owner.Owner.GetConnectionPlaceWorld(this);

    public ConnectionPlace(Node owner)
    {
        Location = new Location();
        Owner = owner;
    }

    public void ChangeOwner(Node node)
    {
        // Does nothing if the place is connected or the target node already lists it. The old
        // owner's list is updated before Owner is replaced.
        if (IsEmpty() && !node.ConnectionPlaces.Contains(this))
        {
            Owner.ConnectionPlaces.Remove(this);
            node.ConnectionPlaces.Add(this);
            Owner = node;
        }
    }

    public Node.ConnectionType GetConnectionType()
    {
        // Movable connections other than linear and rotary fall through to Unset.
        if (!Connection) return Node.ConnectionType.Unset;
        if (Connection is FixedConnection)
            return Node.ConnectionType.Fixed;
        if (Connection is LinearConnection)
            return Node.ConnectionType.Linear;
        if (Connection is RotaryConnection)
            return Node.ConnectionType.Rotary;
        return Node.ConnectionType.Unset;
    }

    public void RemoveLinks()
    {
        try
        {
            // Clears the connection's own Parent and Child first; the opposite place still refers
            // to that connection.
            Connection?.RemoveLinks();
            Owner = null;
            Location = null;
            Connection = null;
        }
        catch (Exception ex)
        {
            MLogger.Error(ex);
        }
    }

    public void InitFromDonor(ConnectionPlace donor)
    {
        if (!donor) return;
        Equipment = donor.Equipment;
        IsFixedLocation = donor.IsFixedLocation;
        IsCalibrated = donor.IsCalibrated;
        Caption = donor.Caption;
        // Writes into this place's existing Location, which is null after RemoveLinks.
        Location.Matrix = donor.Location.Matrix;
    }

    public static implicit operator bool(ConnectionPlace exists)
    {
        return exists != null;
    }
}
