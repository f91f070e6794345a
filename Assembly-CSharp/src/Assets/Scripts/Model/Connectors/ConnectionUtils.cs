/*
 * Static helpers that create or remove a parent–child link between two Nodes. Each Make method
 * adds a new ConnectionPlace, captioned with the node's Name, to each node before building the
 * typed connection, whose constructor ties both places to it. UnlinkNodes undoes this by dropping
 * both places. SetConnectionDataFromOtherConnection copies motion settings between connections of
 * the same movable kind.
 */
using System;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Model.MachineNodeType;

namespace Assets.Scripts.Model.Connectors;

public class ConnectionUtils
{
    /// <summary>
    /// Returns true only when the child's incoming place is connected to a place owned by parent;
    /// otherwise nothing changes.
    /// </summary>
    public static bool UnlinkNodes(Node parent, Node child)
    {
        var flag = false;
        if (!parent || !child) return flag;
        var incomingConnectionPlace = child.GetIncomingConnectionPlace(false);
        if (incomingConnectionPlace && !incomingConnectionPlace.IsEmpty() &&
            incomingConnectionPlace.Connection.Parent.Owner == parent)
        {
            // Both endpoint places leave their owners' lists, but only the child place has
            // Connection cleared. The parent place and the connection object keep their
            // references.
            parent.ConnectionPlaces.Remove(incomingConnectionPlace.Connection.Parent);
            child.ConnectionPlaces.Remove(incomingConnectionPlace.Connection.Child);
            incomingConnectionPlace.Connection = null;
            flag = true;
        }

        return flag;
    }

    public static FixedConnection MakeFixedConnection(Node parent, Node child)
    {
        // On any exception the error is logged and null is returned; places already added by then
        // stay in the nodes' lists.
        try
        {
            var connectionPlace = new ConnectionPlace(parent)
            {
                Caption = parent.Name
            };
            parent.ConnectionPlaces.Add(connectionPlace);
            var connectionPlace2 = new ConnectionPlace(child)
            {
                Caption = child.Name
            };
            child.ConnectionPlaces.Add(connectionPlace2);
            return new FixedConnection(connectionPlace, connectionPlace2);
        }
        catch (Exception ex)
        {
            MLogger.Error(ex);
        }

        return null;
    }

    /// <summary>
    /// Same sequence as MakeFixedConnection; hasEngine goes to the connection, which starts with
    /// limits -180 to 180.
    /// </summary>
    public static RotaryConnection MakeRotaryConnection(Node parent, Node child, bool hasEngine = true)
    {
        try
        {
            var connectionPlace = new ConnectionPlace(parent)
            {
                Caption = parent.Name
            };
            parent.ConnectionPlaces.Add(connectionPlace);
            var connectionPlace2 = new ConnectionPlace(child)
            {
                Caption = child.Name
            };
            child.ConnectionPlaces.Add(connectionPlace2);
            return new RotaryConnection(connectionPlace, connectionPlace2, hasEngine);
        }
        catch (Exception ex)
        {
            MLogger.Error(ex);
        }

        return null;
    }

    /// <summary>
    /// Same sequence again; the LinearConnection starts with limits 0 to 1000.
    /// </summary>
    public static LinearConnection MakeLinearConnection(Node parent, Node child, bool hasEngine = true)
    {
        try
        {
            var connectionPlace = new ConnectionPlace(parent)
            {
                Caption = parent.Name
            };
            parent.ConnectionPlaces.Add(connectionPlace);
            var connectionPlace2 = new ConnectionPlace(child)
            {
                Caption = child.Name
            };
            child.ConnectionPlaces.Add(connectionPlace2);
            return new LinearConnection(connectionPlace, connectionPlace2, hasEngine);
        }
        catch (Exception ex)
        {
            MLogger.Error(ex);
        }

        return null;
    }

    /// <summary>
    /// Copies direction, limits, home, design-time value, inversion and the limits flag from
    /// tempConnPlace's connection into sourceConnPlace's. This happens only when both are linear or
    /// both are rotary; mixed kinds or fixed connections change nothing. Setting IsInverted raises
    /// InvertedChanged on the source even if the value is unchanged.
    /// </summary>
    public static void SetConnectionDataFromOtherConnection(ConnectionPlace sourceConnPlace,
        ConnectionPlace tempConnPlace)
    {
        // A null place throws here; only a null Connection returns early.
        if (!sourceConnPlace.Connection || !tempConnPlace.Connection) return;
        if (sourceConnPlace.Connection is LinearConnection sourceLinConnection
            && tempConnPlace.Connection is LinearConnection tempLinConnection)
        {
            sourceLinConnection.Direction = tempLinConnection.Direction;
            // Min and Max go through the clamping setters, so values beyond
            // PublicConstants.Infinity are capped.
            sourceLinConnection.Min = tempLinConnection.Min;
            sourceLinConnection.Max = tempLinConnection.Max;
            sourceLinConnection.Home = tempLinConnection.Home;
            sourceLinConnection.DesignTimeValue = tempLinConnection.DesignTimeValue;
            sourceLinConnection.IsInverted = tempLinConnection.IsInverted;
            sourceLinConnection.IsLimitsEnabled = tempLinConnection.IsLimitsEnabled;
        }
        else
        {
            if (sourceConnPlace.Connection is RotaryConnection sourceRotConnection
                && tempConnPlace.Connection is RotaryConnection tempRotConnection)
            {
                sourceRotConnection.Direction = tempRotConnection.Direction;
                sourceRotConnection.Min = tempRotConnection.Min;
                sourceRotConnection.Max = tempRotConnection.Max;
                sourceRotConnection.Home = tempRotConnection.Home;
                sourceRotConnection.DesignTimeValue = tempRotConnection.DesignTimeValue;
                sourceRotConnection.IsInverted = tempRotConnection.IsInverted;
                sourceRotConnection.IsLimitsEnabled = tempRotConnection.IsLimitsEnabled;
            }
        }
    }
}
