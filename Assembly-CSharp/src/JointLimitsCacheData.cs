/*
 * Keeps a copy of a movable connection's Min, Max, inverted and limits-enabled values so
 * RevertFromCache can write them back later.
 */
using Assets.Scripts.Model;
using Assets.Scripts.Model.Connectors;

public class JointLimitsCacheData
{
    public Node Node;

    public float CachedMin { get; set; } = 0;
    public float CachedMax { get; set; } = 0;
    public bool CachedIsInverted { get; set; } = false;
    public bool CachedIsLimitsEnabled { get; set; } = true;

    public JointLimitsCacheData(Node nd, MovableConnection conn)
    {
        // With no connection, Node stays null and the defaults remain: 0, 0, not inverted, limits
        // on.
        if (!conn) { return; }

        Node = nd;
        Reinit(conn);
    }

    public void Reinit(MovableConnection conn)
    {
        CachedMin = conn.Min;
        CachedMax = conn.Max;
        CachedIsInverted = conn.IsInverted;
        CachedIsLimitsEnabled = conn.IsLimitsEnabled;
    }

    public void RevertFromCache(Node node)
    {
        // Restores onto the connection found for the node passed in, not the stored Node; if no
        // connection is found, nothing changes.
        if (MovableConnection.TryGetNodeBaseMovableConnection(node, out MovableConnection conn))
        {
            conn.Min = CachedMin;
            conn.Max = CachedMax;
            conn.IsInverted = CachedIsInverted;
            conn.IsLimitsEnabled = CachedIsLimitsEnabled;
        }
    }
}
