/*
 * Severity levels; declaration order gives Info < Warning < Error.
 */
namespace SCStatistic.Controller.Log
{
    public enum LogMessageLevel
    {
        Info,
        Warning,
        Error
    }
}
