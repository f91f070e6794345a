/*
 * Pairs a robot-cell task enum value with its localized description for display. The description
 * is found by using the enum's numeric value as an index into a fixed list, so the list order must
 * follow the enum's declaration order.
 */
using static ObmeMex.View.ChildPages.RobotMachine;
using ObmeMexLocalization.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObmeMex.Model.Presenters
{
	public class RTKTaskPresenter
	{
		 /// <summary>
		 /// Built once when the class is first used, so the strings reflect the culture current at
		 /// that moment.
		 /// </summary>
		 private static readonly List<String> RTKTaskDescriptions = new List<String>
		{
			ObmeMexLocalization.Properties.Strings.RTKTaskMilling,
			ObmeMexLocalization.Properties.Strings.RTKTaskCutting,
			ObmeMexLocalization.Properties.Strings.RTKTaskPolishing,
			ObmeMexLocalization.Properties.Strings.RTKTaskWelding,
			ObmeMexLocalization.Properties.Strings.RTKTaskCladding,
			ObmeMexLocalization.Properties.Strings.RTKTaskHeatTreatment,
			ObmeMexLocalization.Properties.Strings.RTKTaskJetCutting,
			ObmeMexLocalization.Properties.Strings.RTKTaskPainting,
			ObmeMexLocalization.Properties.Strings.RTKTaskKnifeCutting,
			ObmeMexLocalization.Properties.Strings.RTKTaskSawCutting
		};

		public String Description
		{
			get;
			private set;
		}

		public RTKTask Value
		{
			get;
			private set;
		}

		public RTKTaskPresenter(RTKTask rtkTask)
		{
			this.Description = GetDescription(rtkTask);
			this.Value = rtkTask;
		}

		public static String GetDescription(RTKTask rtkTask)
		{
			// Out-of-range values give an empty description instead of an exception: with ten
			// entries, value 10 returns "" while value 0 returns the first entry.
			if (RTKTaskDescriptions.Count <= (int)rtkTask) return "";
			return RTKTaskDescriptions[(int)rtkTask];
		}

		public override String ToString()
		{
			return GetDescription(this.Value);
		}
	}
}
