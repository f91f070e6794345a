/*
 * Keeps the mapping from axis register names to equipment axis indexes that TInterpreter.InitAxes
 * builds. It answers name lookups for linear moves and registers every index with the linear
 * motion former.
 */
namespace sample
{
    using System.Collections.Generic;
    using TallaRex;

    public class TMoveAxis
    {
        public string Name { get; set; }

        public int Idx { get; set; }
    }

    public class TMoveAxes
    {
        private List<TMoveAxis> Items = new List<TMoveAxis>();

        public void Add(string Name, int Idx)
        {
            var Item = new TMoveAxis();
            Item.Name = Name;
            Item.Idx = Idx;
            Items.Add(Item);
        }

        public TMoveAxis Find(string Name)
        {
            // Returns the first exact, case-sensitive name match, or null if none, so a later
            // duplicate name is never found.
            return Items.Find(It => It.Name == Name);
        }

        public void InitLMF(INCT_LinearMotionFormer LMF)
        {
            // Clears the former's index list first, so repeated calls do not accumulate duplicate
            // indexes.
            LMF.ClearAxesIndexes();
            foreach (var it in Items)
            {
                LMF.InitAxisIndex(it.Idx);
            }
        }
    }
}
