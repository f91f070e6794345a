/*
 * Mirrors the stored application settings in UI controls and writes each change back. PreparePanel
 * copies every value from SettingsContext.Instance.Settings into its control. It runs in Start
 * before the listeners are added, on every Show and after a reset. Each listener updates one
 * setting and saves the whole settings object to SETTINGS_FILEPATH at once. Some listeners also
 * act directly: the SSAO toggle raises OnSSAOChanged, and quality changes apply the Unity quality
 * level. Language and locale changes only trigger layout rebuilds.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Component.UI.DropDown.Extensions;
using Assets.Scripts.Model.Application;
using SFB;
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Localization.Tables;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;

public class SettingsPanel : MonoBehaviour
{
    public RectTransform Content;

    public TMP_Dropdown SelectedLanguage;

    public TMP_Dropdown VisualizationQuality;

    public TMP_InputField InpFieldTelbeRaexeFilePath;

    public Button BtnSelectTelbeRaexe;

    public Toggle ToggleConstrainedRotate;

    public Toggle ToggleInverseMouseZoomDirection;

    public Toggle ToggleSimplifyCADModels;

    public Toggle ToggleAutoAlign;

    public Toggle ToggleSSAO;

    public Toggle ToggleRestrictRobotLimits;

    public event UnityAction<bool> OnSSAOChanged;

    /// <summary>
    /// Only read by InvokeDataChanged to suppress notifications. Nothing here sets it to true.
    /// </summary>
    private bool IsResetMode = false;

    public void Show()
    {
        // Fills the controls before activation. On the first activation, Start then runs
        // PreparePanel again.
        PreparePanel();
        gameObject.SetActive(true);
        // Rebuilds right after activation so Content has correct sizes in the first visible frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(this.Content);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ResetSettings()
    {
        SettingsContext.Instance.Settings.Reset();
        // Saves the defaults before the controls reread them. Once the listeners exist, every
        // toggle whose value changes fires and saves again, and a changed SSAO toggle raises
        // OnSSAOChanged.
        SettingsContext.Instance.Settings.Save(PublicConstants.SETTINGS_FILEPATH);
        PreparePanel();
    }

    private void OnEnable()
    {
        // Called on every activation, and before Start on the first one.
        VisualizationQuality.LocalizeDropDown(this);
    }

    private void Start()
    {
        // Runs before any listener is added, so this first fill triggers no saves or events.
        PreparePanel();

        ToggleConstrainedRotate.onValueChanged.AddListener(delegate
        {
            SettingsContext.Instance.Settings.FixZAxis = ToggleConstrainedRotate.isOn;
            SettingsContext.Instance.Settings.Save(PublicConstants.SETTINGS_FILEPATH);
        });

        ToggleInverseMouseZoomDirection.onValueChanged.AddListener(delegate
        {
            if (ToggleInverseMouseZoomDirection.isOn)
            {
                // On means ScrollDownZoomIn and off means ScrollDownZoomOut. PreparePanel reads
                // the setting back with the same mapping.
                SettingsContext.Instance.Settings.WheelZoomDirection = WheelZoomDirection.ScrollDownZoomIn;
            }
            else
            {
                SettingsContext.Instance.Settings.WheelZoomDirection = WheelZoomDirection.ScrollDownZoomOut;
            }

            SettingsContext.Instance.Settings.Save(PublicConstants.SETTINGS_FILEPATH);
        });

        ToggleSimplifyCADModels.onValueChanged.AddListener(delegate
        {
            SettingsContext.Instance.Settings.SimplifyCADModels = ToggleSimplifyCADModels.isOn;
            SettingsContext.Instance.Settings.Save(PublicConstants.SETTINGS_FILEPATH);
        });

        ToggleAutoAlign.onValueChanged.AddListener(delegate
        {
            SettingsContext.Instance.Settings.AutoAlign = ToggleAutoAlign.isOn;
            SettingsContext.Instance.Settings.Save(PublicConstants.SETTINGS_FILEPATH);
        });

        ToggleSSAO.onValueChanged.AddListener(delegate
        {
            // Subscribers are notified before the value is stored and saved.
            OnSSAOChanged?.Invoke(ToggleSSAO.isOn);

            SettingsContext.Instance.Settings.SSAO = ToggleSSAO.isOn;
            SettingsContext.Instance.Settings.Save(PublicConstants.SETTINGS_FILEPATH);
        });

        ToggleRestrictRobotLimits.onValueChanged.AddListener(delegate
        {
            SettingsContext.Instance.Settings.RestrictRobotLimits = ToggleRestrictRobotLimits.isOn;
            SettingsContext.Instance.Settings.Save(PublicConstants.SETTINGS_FILEPATH);
        });

        BtnSelectTelbeRaexe.onClick.AddListener(async () =>
        {
            try
            {
                var openedFolder = "";
                // The dialog starts in the current file's folder only when that file exists.
                // Otherwise an empty folder is passed.
                if (File.Exists(SettingsContext.Instance.Settings.TelbeRaExeFilePath))
                {
                    openedFolder = Path.GetDirectoryName(SettingsContext.Instance.Settings.TelbeRaExeFilePath);
                }

                var paths = StandaloneFileBrowser.OpenFilePanel(await Localization.GetLocalizedString(Localization.StringsKeys.OpenFileDialog.OFDTextSelectFile), openedFolder, await PublicConstants.GetApplicationsSupportedExt(), false);
                // When the dialog does not return exactly one path, the stored path is unchanged,
                // but the settings are still saved.
                if (paths.Length == 1)
                {
                    var path = paths.GetValue(0);
                    SettingsContext.Instance.Settings.TelbeRaExeFilePath = (string)path;
                    InpFieldTelbeRaexeFilePath.text = (string)path;
                }

                SettingsContext.Instance.Settings.Save(PublicConstants.SETTINGS_FILEPATH);
            }
            catch (Exception e)
            {
                // The listener is async void, so this catch is the only place its exceptions are
                // observed.
                MLogger.Error(e);
            }
        });

        VisualizationQuality.onValueChanged.AddListener(delegate (int value)
        {
            // The dropdown index is used directly as the Unity quality level, so option order must
            // match the project's quality levels.
            SettingsContext.Instance.Settings.VisualizationQuality = value;
            SettingsContext.Instance.Settings.Save(PublicConstants.SETTINGS_FILEPATH);
            QualitySettings.SetQualityLevel(value);
        });

        SelectedLanguage.onValueChanged.AddListener(delegate (int value)
        {
            // Only forces a layout rebuild. No setting is written here.
            LayoutRebuilder.ForceRebuildLayoutImmediate(this.Content);
        });

        LocalizationSettings.SelectedLocaleChanged += locale =>
        {
            // A locale change only marks the layout, so the rebuild happens in the next layout
            // pass rather than immediately.
            LayoutRebuilder.MarkLayoutForRebuild(this.Content);
        };
    }

    private void Update()
    {

    }

    private void InvokeDataChanged()
    {
        if (IsResetMode)
        {
            return;
        }

        // Does nothing when no assembly is loaded.
        AssemblyContext.Assembly?.InvokeDataChanged();
    }

    private void PreparePanel()
    {
        try
        {
            // One try covers every assignment. An exception is logged and leaves the later
            // controls at their old values.
            VisualizationQuality.SetLocalizableDropDownValue(SettingsContext.Instance.Settings.VisualizationQuality);
            ToggleConstrainedRotate.isOn = SettingsContext.Instance.Settings.FixZAxis;
            ToggleInverseMouseZoomDirection.isOn = SettingsContext.Instance.Settings.WheelZoomDirection == WheelZoomDirection.ScrollDownZoomIn;
            ToggleSimplifyCADModels.isOn = SettingsContext.Instance.Settings.SimplifyCADModels;
            ToggleAutoAlign.isOn = SettingsContext.Instance.Settings.AutoAlign;
            ToggleSSAO.isOn = SettingsContext.Instance.Settings.SSAO;
            ToggleRestrictRobotLimits.isOn = SettingsContext.Instance.Settings.RestrictRobotLimits;
            InpFieldTelbeRaexeFilePath.text = SettingsContext.Instance.Settings.TelbeRaExeFilePath;
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }
    }
}
