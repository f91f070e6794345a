/*
 * Shared identity and description fields for mechanisms from the local library or the server. Two
 * descriptions match by Guid, compared ignoring case, and never match when either Guid is null.
 */
using System;

namespace Assets.Scripts.Controller.Context
{
  public abstract class AbstractMechanismInfo
  {
    public long LastUpdate;
    
    public string Guid     = "";
    public string Type     = "";
    public string Brand    = "";
    public string Model    = "";

    public int AxesCount;

    public string SupportedVersion = "";

    protected AbstractMechanismInfo()
    {
    }

    public virtual bool IsEquals(AbstractMechanismInfo other)
    {
      // Uses the implicit bool conversion below, so a null other gives false.
      if (!other)
      {
        return false;
      }

      return Guid != null && other.Guid != null && Guid.Equals(other.Guid, StringComparison.OrdinalIgnoreCase);
    }

    public static implicit operator bool(AbstractMechanismInfo info)
    {
      return info != null;
    }
  }
}
