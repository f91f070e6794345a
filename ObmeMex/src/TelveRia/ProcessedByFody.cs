/*
 * Marker class holding two internal version-string constants, one named for Fody and one for
 * Costura.
 */
using System.Runtime.CompilerServices;

namespace TelveRia
{
    class ProcessedByFody
    {
        internal const string FodyVersion = "6.1.1.0";

        internal const string Costura = "4.1.0.0";
    }
}
