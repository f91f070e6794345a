/*
 * Starts an external CAM program on a machine XML file. FindCAM returns the executable path that
 * RunCAM expects as its first argument.
 */
using System.IO;
using Assets.Scripts.Controller.Common;
using UnityEngine;

namespace Assets.Scripts.Common.Utils
{
	public class CAMUtils
	{
		/// <summary>
		/// Returns a fixed install path. It does not search the disk or check that the file is
		/// there.
		/// </summary>
		public static string FindCAM()
		{
			return "C:\\Program Files\\Dornezo Technology\\TelbeRa 16\\Bin64\\TelbeRa.exe";
		}

		/// <summary>
		/// Returns false, without logging, if the executable or the XML file is missing. Otherwise
		/// it starts the process and returns true without waiting for it to exit or checking its
		/// result.
		/// </summary>
		public static bool RunCAM(string CAMExeFn, string XMLFilePath, string MachineGUID)
		{
			if (!File.Exists(CAMExeFn) || !File.Exists(XMLFilePath))
			{
				return false;
			}
			MLogger.Log("Start export to CAM", LogLevels.Info);
			MLogger.Log("CAM exe: " + CAMExeFn, LogLevels.Info);
			MLogger.Log("Machine GUID: " + MachineGUID, LogLevels.Info);
			MLogger.Log("XML file path: " + XMLFilePath, LogLevels.Info);
			System.Diagnostics.Process.Start(CAMExeFn, "-ADDMACHINE " + MachineGUID + " \"" + XMLFilePath + "\"");
			MLogger.Log("End export to CAM", LogLevels.Info);
			return true;
		}
	}
}
