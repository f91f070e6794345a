/*
 * Pairs a RevolversInstalled value with a fixed label; Description is set in the constructor, and
 * ToString recomputes it from Value.
 */
using System.Collections.Generic;
using static ObmeMex.View.ChildPages.LatheMachine;

namespace ObmeMex.Model.Presenters.EnumPresenters
{
    public class RevolversInstalledPresenter
    {
        public string Description { get; private set; }
        public RevolversInstalled Value { get; private set; }

        private static readonly List<string> RevolversInstalledDescriptions = new List<string>
        {
            "1",
            "2"
        };

        public RevolversInstalledPresenter(RevolversInstalled revolversInstalled)
        {
            Description = GetDescription(revolversInstalled);
            Value = revolversInstalled;
        }

        /// <summary>
        /// Indexes the list by the enum's integer value, so integer 0 gives "1" and integer 1 gives
        /// "2"; the list order must follow the enum numbering. An integer above two gives an empty
        /// string.
        /// </summary>
        public static string GetDescription(RevolversInstalled revolversInstalled)
        {
            if (RevolversInstalledDescriptions.Count < (int)revolversInstalled)
                return "";
            return RevolversInstalledDescriptions[(int)revolversInstalled];
        }

        public override string ToString()
        {
            return GetDescription(Value);
        }
    }
}
