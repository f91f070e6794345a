/*
 * Pairs a RobotAdditionalAxis value with its localized text. The five texts are read from Strings
 * once, when the static list is initialized; Description is set in the constructor, and ToString
 * recomputes it from Value.
 */
using System.Collections.Generic;
using ObmeMexLocalization.Properties;
using static ObmeMex.View.ChildPages.RobotMachine;

namespace ObmeMex.Model.Presenters.EnumPresenters
{
    public class RobotAdditionalAxisPresenter
    {
        public string Description { get; private set; }
        public RobotAdditionalAxis Value { get; private set; }

        private static readonly List<string> RobotAdditionalAxisDescriptions = new List<string>
        {
            Strings.RobotAdditionalAxisPositioner1Axis,
            Strings.RobotAdditionalAxisPositioner2Axes,
            Strings.RobotAdditionalAxisStaticTable,
            Strings.RobotAdditionalAxisCommentAboutRTK,
            Strings.RobotAdditionalAxisEmpty
        };

        public RobotAdditionalAxisPresenter(RobotAdditionalAxis robotAdditionalAxis)
        {
            Description = GetDescription(robotAdditionalAxis);
            Value = robotAdditionalAxis;
        }

        /// <summary>
        /// Indexes the list by the enum's integer value, so integer 2 gives
        /// RobotAdditionalAxisStaticTable; the list order must follow the enum numbering. An
        /// integer above five gives an empty string.
        /// </summary>
        public static string GetDescription(RobotAdditionalAxis robotAdditionalAxis)
        {
            if (RobotAdditionalAxisDescriptions.Count < (int)robotAdditionalAxis)
                return "";
            return RobotAdditionalAxisDescriptions[(int)robotAdditionalAxis];
        }

        public override string ToString()
        {
            return GetDescription(Value);
        }
    }
}
