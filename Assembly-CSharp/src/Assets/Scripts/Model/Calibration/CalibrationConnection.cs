namespace Assets.Scripts.Model.Calibration;

public class CalibrationConnection
{
    public string Id { get; set; }

    public long CreatedTimestamp { get; set; }

    public long LastUpdatedTimestamp { get; set; }

    /// <summary>
    /// Stored Calibration Project Reference
    /// </summary>
    public string ActiveProjectId { get; set; }

    /// <summary>
    /// Needs a non-empty Id and both timestamps non-zero.
    /// </summary>
    public bool IsInitialized => Id != null && Id.Length > 0 && CreatedTimestamp != 0 && LastUpdatedTimestamp != 0;

    /// <summary>
    /// Implicit boolean cast overload
    /// </summary>
    public static implicit operator bool(CalibrationConnection conn) => conn != null;
}
