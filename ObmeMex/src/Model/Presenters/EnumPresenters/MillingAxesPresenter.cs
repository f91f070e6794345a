/*
 * Pairs a MillingAxes value with a fixed, non-localized axis label; Description is set in the
 * constructor, and ToString recomputes it from Value.
 */
using System.Collections.Generic;
using static ObmeMex.View.ChildPages.MillingMachine;

namespace ObmeMex.Model.Presenters.EnumPresenters
{
    public class MillingAxesPresenter
    {
        public string Description { get; private set; }
        public MillingAxes Value { get; private set; }

        private static readonly List<string> MillingAxesDescriptions = new List<string>
        {
            "2.5",
            "3",
            "4",
            "4(3+1)",
            "5",
            "5(3+2)",
            "6"
        };

        public MillingAxesPresenter(MillingAxes millingAxes)
        {
            Description = GetDescription(millingAxes);
            Value = millingAxes;
        }

        /// <summary>
        /// Indexes the list by the enum's integer value, so integer 3 gives "4(3+1)"; the list
        /// order must follow the enum numbering. An integer above seven gives an empty string.
        /// </summary>
        public static string GetDescription(MillingAxes millingAxes)
        {
            if (MillingAxesDescriptions.Count < (int)millingAxes)
                return "";
            return MillingAxesDescriptions[(int)millingAxes];
        }

        public override string ToString()
        {
            return GetDescription(Value);
        }
    }
}
