/*
 * Holds a 1-based array of InpNumber values that can be read by position or by parameter name,
 * where a name's position in Names is used directly as the index into Values. Names are filled
 * lazily by an optional delegate on the first lookup by name, and any bad index or unknown name is
 * logged and read as zero rather than thrown.
 */
using System;

namespace PritaRex.SCPostprocessor
{
    /// <summary> Fills the parameter names of a CLDArray on first lookup by name </summary>
    public delegate void InitNamesProc();

    public class CLDArray
    {
        /// <summary>
        /// Slot 0 is never returned: Count is Length - 1 and valid indexes run 1..Count, so three
        /// parameters need a four-element array.
        /// </summary>
        protected InpNumber[] Values;
        protected string[] Names;

        protected InitNamesProc fInitNamesProc;

        public CLDArray()
        {
            Values = null;
            Names = null;
            fInitNamesProc = null;
        }

        /// <summary>
        /// Runs the init delegate only while Names is null, so it repeats on each lookup until the
        /// delegate sets Names; returns -1 when no entry matches.
        /// </summary>
        int IndexOf(string Name)
        {
            if (Names == null && fInitNamesProc != null)
            {
                fInitNamesProc();
            }
            if (Names != null)
            {
                for (int i = 0; i < Names.Length; i++)
                {
                    if (PritaRex.STDefLib.STDef.SameText(Names[i], Name))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        public int Count { get { if (Values != null) { return Values.Length - 1; } else { return 0; } } }
        public InpNumber this[int Index]
        {
            get
            {
                if (Index > 0 && Index <= Count)
                {
                    return Values[Index];
                }
                else
                {
                    Log.Error(string.Format("CLD array index '{0}' out of bounds [1..{1}]", Index, Count));
                    return new InpNumber(0);
                }
            }
        }
        /// <summary>
        /// A name found at position 0 falls outside 1..Count and is reported as not found.
        /// </summary>
        public InpNumber this[string Name]
        {
            get
            {
                int Index = IndexOf(Name);
                if (Index > 0 && Index <= Count)
                {
                    return Values[Index];
                }
                else
                {
                    Log.Error(string.Format("CLD array parameter identifier '{0}' not found", Name));
                    return new InpNumber(0);
                }
            }
        }
    }
}
