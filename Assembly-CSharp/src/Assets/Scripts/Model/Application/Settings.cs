/*
 * Holds user preferences that Load and Save read from and write to a JSON file with Json.NET.
 * FixZAxis and FloorVisibility raise their events only when the value actually changes, and
 * TriggerHandlers re-raises both with their current values. The recent-schemes list keeps the
 * newest path first. Mechanism type groups count as enabled unless they are stored as false.
 */
using System.Collections.Generic;
using Assets.Scripts.Controller.Common;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using UnityEngine.Events;

namespace Assets.Scripts.Model.Application
{
    public class Settings
    {
        private bool m_FixZAxis = true;
        private bool m_FloorVisibility = true;

        public event UnityAction<bool> OnFixZAxisChanged;
        public event UnityAction<bool> OnFloorVisibilityChanged;

        public string TelbeRaExeFilePath { get; set; }

        public WheelZoomDirection WheelZoomDirection { get; set; } = WheelZoomDirection.ScrollDownZoomOut;

        public bool FixZAxis
        {
            get => m_FixZAxis;
            set
            {
                // Equal values return early, so assigning the current value raises no event,
                // including in Reset when the value is already true.
                if (value == m_FixZAxis)
                {
                    return;
                }

                m_FixZAxis = value;

                OnFixZAxisChanged?.Invoke(m_FixZAxis);
            }
        }

        public bool FloorVisibility
        {
            get => m_FloorVisibility;
            set
            {
                if (value == m_FloorVisibility)
                {
                    return;
                }

                m_FloorVisibility = value;

                OnFloorVisibilityChanged?.Invoke(m_FloorVisibility);
            }
        }

        public float CalculationAccuracy { get; set; } = 0.001f;

        public bool SimplifyCADModels { get; set; } = true;

        public bool AutoAlign { get; set; } = true;

        public List<string> LastOpenedSchemas { get; set; } = new List<string>();
        public int SelectedLCID { get; set; }

        public int AssemblyMode { get; set; }

        public bool PromptTutorial { get; set; } = true;

        public string CalibrationConnectionId { get; set; } = "";

        public int VisualizationQuality { get; set; } = 2;

        public bool SSAO { get; set; } = true;
        public bool ShowValidationMessageJ4J6Limits { get; set; } = true;
        
        public Dictionary<string, bool> EnabledMechanismTypeGroup { get; set; } = new Dictionary<string, bool>();

        public bool RestrictRobotLimits { get; set; } = true;

        /// <summary>
        /// When the JSON lacks Version, Populate makes Json.NET set it to the DefaultValue 0, while
        /// a new Settings starts at 1, so files without the field load as version 0.
        /// </summary>
        [DefaultValue(0), JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public int Version { get; set; } = 1;

        /// <summary>
        /// Raises both events without checking for a change, so listeners receive the current
        /// values even when nothing has changed.
        /// </summary>
        public void TriggerHandlers()
        {
            OnFixZAxisChanged?.Invoke(m_FixZAxis);
            OnFloorVisibilityChanged?.Invoke(m_FloorVisibility);
        }
        
        public void ChangeMechanismTypeGroupState(string groupName, bool state)
        {
            if (EnabledMechanismTypeGroup.ContainsKey(groupName))
                EnabledMechanismTypeGroup[groupName] = state;
            else
                EnabledMechanismTypeGroup.Add(groupName, state);
        }

        public bool GetMechanismTypeGroupState(string groupName)
        {
            // A group that was never stored counts as enabled; only an explicitly stored false
            // disables it.
            return !EnabledMechanismTypeGroup.ContainsKey(groupName) || EnabledMechanismTypeGroup[groupName];
        }
        
        /// <summary>
        /// Moves path to the front and drops earlier entries that differ from it only in case.
        /// Trimming removes just one entry, and only when more than ten are stored, so a list of
        /// ten grows to eleven.
        /// </summary>
        public void AddNewOpenedScheme(string path)
        {
            if (LastOpenedSchemas.Count > 10)
            {
                LastOpenedSchemas.RemoveAt(LastOpenedSchemas.Count - 1);
            }

            var oldOpenedSchemas = new List<string>();

            foreach (var l in LastOpenedSchemas)
            {
                if (!l.ToLower().Equals(path.ToLower()))
                    oldOpenedSchemas.Add(l);
            }

            LastOpenedSchemas.Clear();
            LastOpenedSchemas.Add(path);
            LastOpenedSchemas.AddRange(oldOpenedSchemas);
        }

        public List<string> GetExistsLastOpenedSchemas()
        {
            var existsSchemas = new List<string>();

            // Keeps the stored order, skips files that no longer exist and drops exact duplicates;
            // unlike AddNewOpenedScheme, this duplicate check is case-sensitive.
            foreach (var l in LastOpenedSchemas)
            {
                if (File.Exists(l))
                {
                    if (!existsSchemas.Contains(l))
                        existsSchemas.Add(l);
                }
            }

            return existsSchemas;
        }

        /// <summary>
        /// Restores the display and calculation defaults and a fixed executable path.
        /// LastOpenedSchemas, SelectedLCID, AssemblyMode, PromptTutorial, CalibrationConnectionId,
        /// ShowValidationMessageJ4J6Limits and Version are left untouched.
        /// </summary>
        public void Reset()
        {
            TelbeRaExeFilePath =
                "C:\\Program Files\\Dornezo Technology\\TelbeRa 15\\Bin64\\TelbeRa.exe";
            FixZAxis = true;
            FloorVisibility = true;
            WheelZoomDirection = WheelZoomDirection.ScrollDownZoomOut;
            CalculationAccuracy = 0.001f;
            SimplifyCADModels = true;
            AutoAlign = true;
            SSAO = true;
            RestrictRobotLimits = true;
            VisualizationQuality = 2;
            EnabledMechanismTypeGroup.Clear();
        }

        /// <summary>
        /// Returns null both when the file is missing and when reading or parsing fails (the latter
        /// after logging), so the result alone cannot tell the two apart.
        /// </summary>
        public static Settings Load(string fn)
        {
            if (!File.Exists(fn))
                return null;

            try
            {
                return JsonConvert.DeserializeObject<Settings>(File.ReadAllText(fn));
            }
            catch (Exception ex)
            {
                MLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Any serialization or write error is logged and reported as false instead of being
        /// thrown.
        /// </summary>
        public bool Save(string fn)
        {
            try
            {
                var decompress = JsonConvert.SerializeObject(this);
                File.WriteAllText(fn, decompress, Encoding.UTF8);
                MLogger.Log($"Saved: {fn}", LogLevels.Info, true);
                return true;
            }
            catch (Exception ex)
            {
                MLogger.Error(ex);
                return false;
            }
        }
    }
}
