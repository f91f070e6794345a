/*
 * Names the commands the API client accepts as its first argument.
 */
namespace Assets.Scripts.Model.API
{
    public enum APICommands
    {
        ImportGeometries
    }
}
