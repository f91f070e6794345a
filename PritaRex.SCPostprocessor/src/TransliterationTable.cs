/*
 * Converts text by replacing substrings according to an ordered list of pairs. TranslitPair holds
 * one original and its replacement. TransliterationTable keeps the pairs in insertion order and
 * can look them up by either side. Transliterator.Convert walks a table from the first pair to the
 * last, applying the lower, capitalized and upper forms of each. Default starts as a lazily built
 * Russian-to-Latin table shared by every caller, so changes to that table affect later
 * conversions.
 */
using System;
using System.Collections.Generic;

namespace PritaRex.SCPostprocessor
{
    using STDefLib;

    public struct TranslitPair
    {
        public string Original;
        public string Replacing;

        public TranslitPair(string original, string replacing)
        {
            Original = original;
            Replacing = replacing;
        }

        /// <summary>
        /// Index 0 addresses Original and index 1 addresses Replacing, which lets Convert build the
        /// capitalized pair in one loop; other indexes read as empty and writes to them do nothing.
        /// </summary>
        public string this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return Original;
                    case 1: return Replacing;
                    default: return "";
                }
            }

            set
            {
                switch (index)
                {                    
                    case 0: Original = value; break;
                    case 1: Replacing = value; break;
                }
            }
        }
    }

    public class TransliterationTable
    {
        private List<TranslitPair> fDictionary;

        public TransliterationTable()
        {
            fDictionary = new List<TranslitPair>();
        }

        /// <summary>
        /// Copies the array's pairs in order; the array must not be null, since its Length is read.
        /// </summary>
        public TransliterationTable(TranslitPair[] dictionary) : this()
        {
            for (int i=0; i< dictionary.Length; i++)
                fDictionary.Add(dictionary[i]);
        }

        public int Length { get { return fDictionary.Count; } }

        public TranslitPair this[int index]
        {
            get { return (fDictionary[index]); }
        }

        public void AddPair(string original, string replacing)
        {
            fDictionary.Add(new TranslitPair(original, replacing));
        }

        /// <summary>
        /// toIndex must lie between 0 and Length, or List.Insert throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void InsertPair(int toIndex, string original, string replacing)
        {
            fDictionary.Insert(toIndex, new TranslitPair(original, replacing));
        }

        /// <summary>
        /// An index outside 0 to Length-1 is ignored instead of throwing.
        /// </summary>
        public void DeletePair(int index)
        {
            if (index >= 0 && index < fDictionary.Count)
                fDictionary.RemoveAt(index);
        }

        /// <summary>
        /// Returns the first matching position, or -1 when there is none; matching uses SameText,
        /// and the two methods below follow the same rule.
        /// </summary>
        public int IndexOfOriginal(string original)
        {
            int res = -1;
            for (int i = 0; i < fDictionary.Count; i++)
            {
                if (fDictionary[i].Original.SameText(original))
                {
                    res = i;
                    break;
                }
            }
            return res;
        }

        public int IndexOfReplacing(string replacing)
        {
            int res = -1;
            for (int i = 0; i < fDictionary.Count; i++)
            {
                if (fDictionary[i].Replacing.SameText(replacing))
                {
                    res = i;
                    break;
                }
            }
            return res;
        }

        public int IndexOf(string original, string replacing)
        {
            int res = -1;
            for (int i = 0; i < fDictionary.Count; i++)
            {
                TranslitPair pair = fDictionary[i];
                if (pair.Original.SameText(original) && pair.Replacing.SameText(replacing))
                {
                    res = i;
                    break;
                }
            }
            return res;
        }
    }

    public static class Transliterator
    {
        private static TransliterationTable fRussian;

        static Transliterator()
        {
            // Reading Russian here builds and caches the built-in table, so Default starts as that
            // table until a caller assigns another.
            Default = Russian;
        }

        public static TransliterationTable Default { get; set; }

        public static string Convert(string source)
        {
            return Convert(source, Default);
        }

        /// <summary>
        /// Applies pairs in table order, each in lower, capitalized and upper form, with those
        /// three replacements made in that order. The output of one pair is input to the next, so a
        /// Replacing that contains a later Original is converted again. An empty Original makes
        /// String.Replace throw ArgumentException, and an empty Replacing deletes the letter.
        /// </summary>
        public static string Convert(string source, TransliterationTable table)
        {
            string res = source;

            // A null or empty source is returned as given, and a null table leaves the text
            // unchanged, which also covers Default being set to null.
            if (String.IsNullOrEmpty(res) || table is null)
                return res;

            for (int i = 0; i < table.Length; i++)
            {
                TranslitPair pair = table[i];

                TranslitPair tpl = new TranslitPair(pair.Original.ToLower(), pair.Replacing.ToLower());
                TranslitPair tpu = new TranslitPair(pair.Original.ToUpper(), pair.Replacing.ToUpper());
                TranslitPair tpc = new TranslitPair("", "");
                // Builds the capitalized form, with the first letter uppercased and the rest
                // lowercased; for example щ and shh give Щ and Shh.
                for (int k = 0; k <= 1; k++)
                {
                    if (pair[k].Length >= 1)
                    {
                        tpc[k] = pair[k][0].ToString().ToUpper();
                        if (pair[k].Length > 1)
                            tpc[k] = tpc[k] + pair[k].Substring(1).ToLower();
                    }
                }


                // For a one-letter Original the capitalized and upper forms are equal, so the
                // capitalized replacement runs first and takes effect: Щ becomes Shh, not SHH.
                res = res.Replace(tpl.Original, tpl.Replacing);
                res = res.Replace(tpc.Original, tpc.Replacing);
                res = res.Replace(tpu.Original, tpu.Replacing);
            }

            return res;
        }

        public static TransliterationTable Russian
        {
            get
            {
                // Built once on first access and then returned as the same instance, so AddPair or
                // DeletePair on it changes every later conversion that uses it.
                if (fRussian is null)
                {
                    fRussian = new TransliterationTable(new TranslitPair[]
                    {
                        new TranslitPair("а","a"),
                        new TranslitPair("б","b"),
                        new TranslitPair("в","v"),
                        new TranslitPair("г","g"),
                        new TranslitPair("д","d"),
                        new TranslitPair("е","e"),
                        new TranslitPair("ё","yo"),
                        new TranslitPair("ж","zh"),
                        new TranslitPair("з","z"),
                        new TranslitPair("и","i"),
                        new TranslitPair("й","i"),
                        new TranslitPair("к","k"),
                        new TranslitPair("л","l"),
                        new TranslitPair("м","m"),
                        new TranslitPair("н","n"),
                        new TranslitPair("о","o"),
                        new TranslitPair("п","p"),
                        new TranslitPair("р","r"),
                        new TranslitPair("с","s"),
                        new TranslitPair("т","t"),
                        new TranslitPair("у","u"),
                        new TranslitPair("ф","f"),
                        new TranslitPair("х","h"),
                        new TranslitPair("ц","c"),
                        new TranslitPair("ч","ch"),
                        new TranslitPair("ш","sh"),
                        new TranslitPair("щ","shh"),
                        new TranslitPair("ъ","" ),
                        new TranslitPair("ы","y" ),
                        new TranslitPair("ь",""),
                        new TranslitPair("э","e"),
                        new TranslitPair("ю","yu"),
                        new TranslitPair("я","ya")
                    });
                }

                return fRussian;
            }
        }

    }
  
} // namespace PritaRex.SCPostprocessor
