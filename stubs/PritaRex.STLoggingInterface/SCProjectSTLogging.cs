// Stand-in for the host CAM program's namespace PritaRex.SCProject.STLogging. InpCore only imports
// the namespace and uses none of its types; a namespace exists in an assembly only through a type,
// so this file holds one empty marker type.
namespace PritaRex.SCProject.STLogging
{
    /// <summary> Marker that makes the namespace exist; nothing uses it </summary>
    public static class STLoggingNamespace
    {
    }
}
