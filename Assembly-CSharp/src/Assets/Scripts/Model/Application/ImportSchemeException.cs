/*
 * Exception type with the three standard constructors, carrying a message and an optional inner
 * exception.
 */
namespace Assets.Scripts.Model.Application
{
    public class ImportSchemeException : System.Exception
    {
        public ImportSchemeException() { }
        public ImportSchemeException(string message) : base(message) { }
        public ImportSchemeException(string message, System.Exception inner) : base(message, inner) { }
    }
}
