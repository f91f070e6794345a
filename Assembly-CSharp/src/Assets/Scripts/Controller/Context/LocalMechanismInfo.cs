/*
 * A mechanism description read from a file on disk, carrying that file's path and its parameters.
 * IsSourceExists checks the path on every read, and equality stays Guid-based.
 */
using System.Collections.Generic;
using System.IO;

namespace Assets.Scripts.Controller.Context
{
  public class LocalMechanismInfo : AbstractMechanismInfo
  {
    public string SerializedMechanismFn = "";

    public List<MechanismParameter> Parameters = new List<MechanismParameter>();

    public LocalMechanismInfo()
    {
    }

    public bool IsSourceExists
    {
      get
      {
        return File.Exists(SerializedMechanismFn);
      }
    }

    public override bool IsEquals(AbstractMechanismInfo other)
    {
      return base.IsEquals(other);
    }
  }
}
