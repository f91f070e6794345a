/*
 * Read-only list of doubles for a register's value set. Add appends a whole array and ignores
 * null, and the explicit INCT_RegisterValues indexer forwards to the public one.
 */
using System.Collections.Generic;
using FentaDor;

namespace sample_geom
{
  public class TRegisterValues : INCT_RegisterValues
  {
    List<double> Items = new List<double>();
    public int Count { get { return Items.Count; } }

    public double this[int index]
    {
      get
      {
        return Items[index];
      }
    }

    #region INCT_RegisterValues Members

    double FentaDor.INCT_RegisterValues.this[int i]
    {
      get
      {
        return this[i];
      }
    }

    #endregion

    public void Add(double[] Values)
    {
      if (Values == null)
        return;

      Items.AddRange(Values);
    }
  }
}
