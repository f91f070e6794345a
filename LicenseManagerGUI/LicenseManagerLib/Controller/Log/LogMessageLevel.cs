/*
 * Severity that Logger.Log writes after the timestamp; Info by default.
 */
namespace LicenseManagerLib.Controller.Log
{
    public enum LogMessageLevel
    {
        Info,
        Warning,
        Error
    }
}
