/*
 * Pairs a Machine.MachineType value with its localized text, which is captured in the constructor.
 * The texts are read from Strings once, when the static list is initialized, so later reads return
 * that same text.
 */
using System.Collections.Generic;
using ObmeMexLocalization.Properties;

namespace ObmeMex.Model.Presenters.EnumPresenters
{
    public class MachineTypePresenter
    {
        public string Description { get; private set; }
        public Machine.MachineType Value { get; private set; }

        private static readonly List<string> MachineTypeDescriptions = new List<string>
        {
            Strings.MachineTypeMilling,
            Strings.MachineTypeTurnMilling,
            Strings.MachineTypeLathe,
            Strings.MachineTypeRobot,
            Strings.MachineTypeOther
        };

        public MachineTypePresenter(Machine.MachineType machineType)
        {
            Description = GetDescription(machineType);
            Value = machineType;
        }

        /// <summary>
        /// Indexes the list by the enum's integer value, so the list order must follow the enum
        /// numbering; integer 1 gives MachineTypeTurnMilling. An integer above five gives an empty
        /// string.
        /// </summary>
        public static string GetDescription(Machine.MachineType machineType)
        {
            if (MachineTypeDescriptions.Count < (int)machineType)
                return "";
            return MachineTypeDescriptions[(int)machineType];
        }

        public override string ToString()
        {
            return GetDescription(Value);
        }
    }
}
