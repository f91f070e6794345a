/*
 * Holds one calibration project's stored values: its identity and timestamps, a reference to a
 * connection record, the short and long tool lengths, and probe output offsets for each tool. Its
 * bool conversion is true for any non-null instance.
 */
namespace Assets.Scripts.Model.Calibration;

public class CalibrationProject
{
    public string Id { get; set; }

    /// <summary>
    /// Refers to a connection by identifier; nothing here checks that a matching
    /// CalibrationConnection exists.
    /// </summary>
    public string ConnectionId { get; set; }

    public string Name { get; set; }

    public long CreatedTimestamp { get; set; }

    public long LastUpdatedTimestamp { get; set; }

    #region Short and Long Tool Parameters

    public float ShortToolLength { get; set; }

    public float LongToolLength { get; set; }

    #endregion

    #region Probe Output Offsets

    public float ShortProbeX { get; set; }

    public float ShortProbeY { get; set; }

    public float ShortProbeZ { get; set; }

    public float LongProbeX { get; set; }

    public float LongProbeY { get; set; }

    public float LongProbeZ { get; set; }

    #endregion

    /// <summary>
    /// Implicit boolean cast overload
    /// </summary>
    public static implicit operator bool(CalibrationProject prj) => prj != null;
}
