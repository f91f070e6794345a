/*
 * Pairs a Machine.UnitInstalled value with localized installed or not-installed text, read from
 * Strings once when the static list is initialized.
 */
using System.Collections.Generic;
using ObmeMexLocalization.Properties;

namespace ObmeMex.Model.Presenters.EnumPresenters
{
    public class UnitInstalledPresenter
    {
        public string Description { get; private set; }
        public Machine.UnitInstalled Value { get; private set; }

        private static readonly List<string> UnitInstalledDescriptions = new List<string>
        {
            Strings.UnitInstalled,
            Strings.UnitIsNotInstalled,
        };

        public UnitInstalledPresenter(Machine.UnitInstalled unitInstalled)
        {
            Description = GetDescription(unitInstalled);
            Value = unitInstalled;
        }

        /// <summary>
        /// Integer 0 gives UnitInstalled and 1 gives UnitIsNotInstalled, so the list order must
        /// follow the enum numbering; an integer above two gives an empty string.
        /// </summary>
        public static string GetDescription(Machine.UnitInstalled unitInstalled)
        {
            if (UnitInstalledDescriptions.Count < (int)unitInstalled)
                return "";
            return UnitInstalledDescriptions[(int)unitInstalled];
        }

        public override string ToString()
        {
            return GetDescription(Value);
        }
    }
}
