/*
 * Upload stages: ready, in progress, and three end states.
 */
namespace SCStatistic.Model
{
    public enum Status
    {
        Ready,
        Uploading,
        Completed,
        Cancelled,
        Error
    }
}
