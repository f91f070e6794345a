/*
 * Signals a command-line parsing error; provides the standard exception constructors and is marked
 * serializable.
 */
using System;

namespace OnshapeWPF.Api.ConsoleApp
{
    [Serializable]
    class CommandLineParseException : Exception
    {
        public CommandLineParseException() { }
        public CommandLineParseException(string message) : base(message) { }
        public CommandLineParseException(string message, Exception inner) : base(message, inner) { }

    }
}
