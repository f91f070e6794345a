/*
 * Holds one static assembly for the whole process, together with its load and save sessions.
 * IsLoaded is true once that assembly holds at least one mechanism.
 */
using Assets.Scripts.Model.Assembly;

namespace Assets.Scripts.Controller.Context
{
  public class AssemblyContext
  {
    public static Assembly Assembly { get; } = new Assembly();
    public static AssemblyDeserializationSession LoadSession { get; } = new AssemblyDeserializationSession();
    public static AssemblySerizalizationSession SaveSession { get; } = new AssemblySerizalizationSession();

    public static bool IsLoaded
    {
      get
      {
        return Assembly.Mechanisms.Count > 0;
      }
    }
  }
}
