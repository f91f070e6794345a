/*
 * Shared base for connections that move along or about Direction. It holds travel limits, home and
 * design-time positions, an engine flag, and an inversion flag that raises InvertedChanged
 * whenever it is set. Min and Max are clamped to ±PublicConstants.Infinity on assignment, but
 * ResetLimits writes defaults straight to the fields. InitFromDonor copies every motion setting
 * from another movable connection.
 */
using System;
using System.Runtime.Serialization;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Model.MachineNodeType;
using UnityEngine;

namespace Assets.Scripts.Model.Connectors;

#nullable enable
[DataContract(IsReference = true)]
public abstract class MovableConnection : Connection
{
    [DataMember]
    public Vector3 Direction { get; set; } = Vector3.right;

    [DataMember]
    public bool HasEngine { get; set; } = true;

    [DataMember]
    public bool IsLimitsEnabled { get; set; } = true;

    private float m_Min = -1000f;

    [DataMember]
    public float Min
    {
        get => this.m_Min;
        // Only the lower bound is clamped; nothing keeps Min below Max.
        set => this.m_Min = value < -PublicConstants.Infinity
            ? -PublicConstants.Infinity
            : value;
    }

    private float m_Max = 1000f;

    [DataMember]
    public float Max
    {
        get => this.m_Max;
        set => this.m_Max = value > PublicConstants.Infinity
            ? PublicConstants.Infinity
            : value;
    }

    [DataMember]
    public float Home { get; set; }

    [DataMember]
    public float DesignTimeValue { get; set; }

    private bool m_IsInverted;

    [DataMember]
    public bool IsInverted
    {
        get => this.m_IsInverted;
        set
        {
            this.m_IsInverted = value;
            // Fires on every assignment, even one that leaves the value unchanged, including those
            // from ResetLimits and InitFromDonor.
            this.InvertedChanged?.Invoke(this, value);
        }
    }

    public event EventHandler<bool>? InvertedChanged;

    public MovableConnection(ConnectionPlace Parent, ConnectionPlace Child, bool hasEngine = true) : base(Parent, Child) =>
        this.HasEngine = hasEngine;

    public virtual void ResetLimits()
    {
        // Writes the backing fields directly, bypassing the clamp; HasEngine, Direction and
        // IsLimitsEnabled are left unchanged.
        this.m_Min = -1000f;
        this.m_Max = 1000f;
        this.Home = 0.0f;
        this.DesignTimeValue = 0.0f;
        this.IsInverted = false;
    }

    public static bool TryGetNodeBaseMovableConnection(Node node, out MovableConnection? connection)
    {
        connection = null;
        if (!node)
            return false;
        var incomingConnectionPlace = node.GetIncomingConnectionPlace();
        if (!incomingConnectionPlace || incomingConnectionPlace.IsEmpty())
            return false;
        if (incomingConnectionPlace.Connection is not 
        MovableConnection baseMovableConnection)
            return false;
        // The implicit bool conversion is only a null check, and it is always true after the
        // pattern match.
        if (baseMovableConnection)
        {
            connection = baseMovableConnection;
            return true;
        }

        return false;
    }

    public override void InitFromDonor(Connection donor)
    {
        base.InitFromDonor(donor);
        // A null or non-movable donor leaves this unchanged; the base implementation does nothing.
        if (!donor || donor is not MovableConnection movableConnection)
            return;
        this.Direction = movableConnection.Direction;
        this.Min = movableConnection.Min;
        this.Max = movableConnection.Max;
        this.Home = movableConnection.Home;
        this.DesignTimeValue = movableConnection.DesignTimeValue;
        this.IsInverted = movableConnection.IsInverted;
        this.IsLimitsEnabled = movableConnection.IsLimitsEnabled;
    }
}
#nullable disable
