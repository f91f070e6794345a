/*
 * Allowed numeric values for one register, exposed by count and index. Add appends a whole array
 * and ignores null, so a register without a list reports Count 0.
 */
using System.Collections.Generic;
using FentaDor;

namespace sample_geom_5x
{
    public class TRegisterValues : INCT_RegisterValues
    {
        List<double> Items = new List<double>();

        public int Count { get { return Items.Count; } }
        public double this[int index] { get { return Items[index]; } }

        public void Add(double[] Values)
        {
            if (Values != null)
            {
                Items.AddRange(Values);
            }
        }
    }
}
