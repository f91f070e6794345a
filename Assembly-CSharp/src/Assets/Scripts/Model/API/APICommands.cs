/*
 * Kinds of API command; ImportGeometries is currently the only one.
 */
namespace Assets.Scripts.Model.API
{
    public enum APICommands
    {
        ImportGeometries,
    }
}
