/*
 * Three severity levels, numbered 0 to 2 in the order Info, Warning, Error.
 */
namespace ObmeMex.Controller
{
    public enum LogMessageLevel
    {
        Info = 0,
        Warning = 1,
        Error = 2,
    }
}
