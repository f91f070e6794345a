/*
 * Builds the main toolbar and registers application-wide startup handlers. Awake initializes
 * UIContext and PublicConstants, starts file logging, then subscribes handlers for license
 * loading, localization, the assembly name and mode, quit requests, the toolbar buttons and native
 * file drag-and-drop. Start then wires the run and stop simulation buttons against the main scene
 * captured at that moment. PrepareToSceneMode restores the top-level project controls in Main mode
 * and hides them in the edit and simulation modes. The CanQuit flag is shared between the quit
 * handler and the save-prompt callbacks, so a quit confirmed through the prompt passes on its
 * second request.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Extensions;
using UnityEngine.EventSystems;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Common;
using System;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using System.Threading.Tasks;
using UnityEngine.Localization.Settings;
using static Assets.Scripts.Controller.NativeConnectors.LicenseManager;
using Assets.Scripts.Helper.Data;
using System.Diagnostics;
using System.IO;
using Assets.Scripts.Model.FilesDragAndDrop;
using System.Collections.Generic;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Tools;

/// <summary>
/// Represents main menu and tool-bar panel functionality
/// Class implements MonoBehaviour
/// </summary>
public class ToolBarPanel : MonoBehaviour
{
    public GameObject ToolbarLeft;
    public GameObject ToolbarRight;
    /// <summary>
    /// Assembly name editable text
    /// </summary>
    public EditableStringCaption AssemblyName;
    /// <summary>
    /// Tooltip over the assembly name; before each show its text becomes the shortened path of the
    /// saved assembly file, or an empty string when no such file exists.
    /// </summary>
    public UITooltip AssemblyNameTooltip;
    /// <summary>
    /// Main menu controller
    /// </summary>
    public MainMenuController MainMenu;
    /// <summary>
    /// Load from library menu controller
    /// </summary>
    public LoadFromLibraryMenuController LoadFromLibrary;
    /// <summary>
    /// Load menu controller
    /// </summary>
    public LoadMenuController LoadMenu;
    /// <summary>
    /// Save menu controller
    /// </summary>
    public SaveMenuController SaveMenu;
    /// <summary>
    /// Export and run CAM-program menu button
    /// </summary>
    public Button BtnExportToCAM;
    /// <summary>
    /// Start simulation button
    /// </summary>
    public Button BtnRunSimulation;
    /// <summary>
    /// Stop simulation button
    /// </summary>
    public Button BtnStopSimulation;
    /// <summary>
    /// Assembly settings menu controller
    /// </summary>
    public AssemblySettingsMenuController AssemblySettingsMenu;
    /// <summary>
    /// New project button
    /// </summary>
    public Button BtnNewProject;
    /// <summary>
    /// Send feedback button
    /// </summary>
    public Button BtnFeedBack;
    /// <summary>
    /// Help button
    /// </summary>
    public Button BtnHelp;
    /// <summary>
    /// Assembly mode controller
    /// </summary>
    public AssemblyModeController AssemblyModeController;
    /// <summary>
    /// Panel rect transform
    /// </summary>
    private RectTransform PanelRectTransform;
    /// <summary>
    /// Flag means that quit can be called
    /// </summary>
    private bool CanQuit;

    /// <summary>
    /// Awake callback
    /// </summary>
    async void Awake()
    {
        // UIContext must be initialized first, because the next lines read
        // UIContext.MechanismParametersPanel and every later handler goes through UIContext
        // members.
        UIContext.Initialize();
        PanelRectTransform = GetComponent<RectTransform>();
        var parentCanvas = GetComponentInParent<Canvas>();
        var mechParamsPanelRectTransform = UIContext.MechanismParametersPanel.GetComponent<RectTransform>();
        var paramsPanelWidth = mechParamsPanelRectTransform.sizeDelta.x;
        // PublicConstants receives the parent canvas scale factor, this panel's height from
        // sizeDelta.y and the mechanism parameters panel width from sizeDelta.x, so it depends on
        // both RectTransforms being fetched just above.
        PublicConstants.FirstInit(parentCanvas.scaleFactor, PanelRectTransform.sizeDelta.y, paramsPanelWidth);
        MLogger.SwitchLogToFile(PublicConstants.MachineMainMakerLog, false);
        // Logging is switched to the log file before this first entry is written.
        MLogger.Log("Application started", LogLevels.Info, true);
        // license manager
        ApplicationContext.LoadLicenseConfigurationCallback += (LicenseConfiguration config) =>
        {
            // A configuration that converts to false, or one whose app license is inactive,
            // triggers a localized error box; the work is dispatched to the main thread because
            // the callback may not arrive there and Unity UI must be touched only from it.
            if (!config || !config.IsAppLicenseActive)
                ThreadDispatcher.Instance.InvokeInMainThread(async () =>
                {
                    await UIContext.MessageBox.Show($"{await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBLicenseBlocked)}\n", await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBError), null, await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBOk));
                    // In the editor the current process is the editor itself, so the kill is
                    // skipped there; in a build the process is killed as soon as the box is
                    // dismissed.
                    if (!Application.isEditor)
                        Process.GetCurrentProcess().Kill();
                });
        };
        // when localization loaded
        LocalizationSettings.InitializationOperation.Completed += (handle) =>
        {
            // Once localization is ready, strings are preloaded and the locale is chosen: a
            // positive PrefferedLanguage wins, otherwise the saved LCID is used, e.g.
            // PrefferedLanguage 0 falls back to Settings.SelectedLCID. The assembly name is then
            // translated for that locale.
            Localization.PreloadStringsData();
            // prepare assembly name for translation
            Localization.SetLocale(ApplicationContext.PrefferedLanguage > 0 ? ApplicationContext.PrefferedLanguage : SettingsContext.Instance.Settings.SelectedLCID);
            AssemblyContext.Assembly.TranslateName();
        };
        // when localization changed
        LocalizationSettings.SelectedLocaleChanged += (locale) =>
        {
            // On every locale change the assembly name is retranslated, the selected mechanism is
            // reselected so its displayed name updates, and the new locale's LCID is stored and
            // saved, so the next start picks it up through SelectedLCID.
            AssemblyContext.Assembly.TranslateName();
            // update selection name
            UIContext.MainScene.ReselectMechanism();
            // save settings
            SettingsContext.Instance.Settings.SelectedLCID = LocalizationSettings.SelectedLocale.Identifier.CultureInfo.LCID;
            SettingsContext.Instance.SaveAppSettings();
        };
        // if app started on first run
        if (ApplicationContext.IsFirstRun)
            ApplicationContext.OnFirstRun();
        // set path to OSDMaker directory
        if (!ApplicationContext.AddedOSDMakerSeachPath)
        {
            // Appends the OSDMaker\bin folder under the current working directory to this
            // process's PATH with a semicolon separator; the ApplicationContext flag keeps the
            // folder from being appended a second time.
            Environment.SetEnvironmentVariable("PATH", Environment.GetEnvironmentVariable("PATH") + @";" + Directory.GetCurrentDirectory() + @"\OSDMaker\bin");
            ApplicationContext.AddedOSDMakerSeachPath = true;
        }
        // floor visibility
        SettingsContext.Instance.Settings.OnFloorVisibilityChanged += (bool state) =>
        {
            // Floor visibility follows the settings flag directly: true shows the scene floor,
            // false hides it.
            if (state)
                UIContext.MainScene.Floor.Show();
            else
                UIContext.MainScene.Floor.Hide();
        };
        // assembly name in panel
        AssemblyName.Text.text = AssemblyContext.Assembly.Name;
        // The line above sets the caption once for the name present at startup; this handler keeps
        // it in step with every later rename.
        AssemblyContext.Assembly.OnAssemblyNameChanged += () => AssemblyName.Text.text = AssemblyContext.Assembly.Name;
        AssemblyContext.Assembly.OnAssemblyModeChanged += async (Assembly.AssemblyMode mode) =>
        {
            // Robot cell mode hides the coordinate system caption and allows loading from the
            // library; milling mode enables and sets a localized machine caption and disallows
            // library loading; Swiss-type mode hides the caption and disallows library loading.
            // Any other mode changes neither.
            if (mode == Assembly.AssemblyMode.RobotCellBuilding)
            {
                UIContext.MainScene.WorldAxes.HideCaption();
                UIContext.MainScene.WorldAxes.CSCaptionEnabled = false;
                LoadFromLibrary.interactable = true;
            }
            else if (mode == Assembly.AssemblyMode.MillingMachineBuilding)
            {
                UIContext.MainScene.WorldAxes.CSCaptionEnabled = true;
                // The mode can change before localization has finished loading, so the handler
                // yields until Localization.IsInitialized is true before fetching the caption
                // string.
                while (!Localization.IsInitialized)
                    await Task.Yield();
                UIContext.MainScene.WorldAxes.UpdateCaption(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextMachineCS), 18);
                LoadFromLibrary.interactable = false;
            }
            else if (mode == Assembly.AssemblyMode.SwissTypeMachineBuilding)
            {
                UIContext.MainScene.WorldAxes.HideCaption();
                UIContext.MainScene.WorldAxes.CSCaptionEnabled = false;
                LoadFromLibrary.interactable = false;
            }
            // update z-axes floor visibility state
            UIContext.ViewModePanel.ChangeVisibilityForBtnFloorVis(true);
            // Whatever the mode, the floor visibility button is made visible and the floor state
            // is refreshed for the new mode.
            UIContext.MainScene.Floor.UpdateFloorVisibility();
            // FixZAxis ends up true only in RobotCellBuilding mode and false in every other mode.
            SettingsContext.Instance.Settings.FixZAxis = AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.RobotCellBuilding;
        };
        // editable name on text changed
        AssemblyName.OnTextChanged += (string value) =>
        {
            // A name that is empty or only whitespace is rejected and the caption reverts to the
            // stored name, e.g. "   " restores the old text. Any other value is stored untrimmed,
            // so " Cell " keeps its spaces, and the assembly is flagged as changed.
            if (value.Trim().Length > 0)
            {
                AssemblyContext.Assembly.Name = value;
                AssemblyContext.Assembly.InvokeDataChanged();
            }
            else
            {
                AssemblyName.Text.text = AssemblyContext.Assembly.Name;
            }
        };
        // Opens the folder holding the saved assembly file in the system file browser, only when
        // the file name is set, the file exists and its folder exists; otherwise the click does
        // nothing.
        AssemblyName.OnRightButtonClicked += () =>
        {
            // open file explorer window with assembly file
            if (AssemblyContext.Assembly.XMLFileName != null)
                if (File.Exists(AssemblyContext.Assembly.XMLFileName))
                {
                    var folderName = Path.GetDirectoryName(AssemblyContext.Assembly.XMLFileName);
                    if (Directory.Exists(folderName))
                        Application.OpenURL("file://" + folderName);
                }
        };

        AssemblyNameTooltip.HandleBeforeShow += () =>
        {
            if (AssemblyContext.Assembly.XMLFileName != null)
                if (File.Exists(AssemblyContext.Assembly.XMLFileName))
                {
                    // The path is shortened by CutPath with a limit of 90 before display; the
                    // early return keeps the empty-text fallback below from overwriting it.
                    AssemblyNameTooltip.ChangeText(AssemblyContext.Assembly.XMLFileName.CutPath(90));
                    return;
                }
            AssemblyNameTooltip.ChangeText("");
        };

        // check if quit request confirmed
        Application.wantsToQuit += () =>
        {
            // Without a valid license, or with an inactive license or invalid configuration, the
            // quit is allowed at once, skipping the save prompt, hook removal and cache clearing.
            if (!ApplicationContext.IsValidLicense || ApplicationContext.InactiveLicenseOrInvalidConfiguration)
                return true;
            // ask user if he wants to save unsaved changes
            if (!CanQuit && AssemblyContext.Assembly.DataChanged)
            {
                // With unsaved data and no confirmed quit, the prompt is shown without awaiting
                // and this call returns false, which cancels this quit. Both prompt callbacks set
                // CanQuit and call Application.Quit again, so the handler runs once more and lets
                // it through. The scene is captured now so the save callback uses it even if
                // UIContext changes later.
                var mainScene = UIContext.MainScene;
                UIContext.MessageBox.ShowWithoutAwait(
                    PhraseResolver.ResolvePhrase(Localization.StringsKeys.Message.MBSaveChangesTo, AssemblyContext.Assembly.Name).Result,
                    Localization.GetLocalizedString(Localization.StringsKeys.Message.MBWarning).Result,
                    Localization.GetLocalizedString(Localization.StringsKeys.Message.MBNo).Result,
                    Localization.GetLocalizedString(Localization.StringsKeys.Message.MBYes).Result,
                    () =>
                    {
                        // This callback quits without saving.
                        CanQuit = true;
                        Application.Quit();
                    },
                    async () =>
                    {
                        // The save is awaited, so Quit runs only after the save has finished.
                        if (mainScene != null)
                            await mainScene.SaveAssembly(false);
                        // CanQuit is set only after the save call returns, so the second quit
                        // request does not reopen the prompt.
                        CanQuit = true;
                        Application.Quit();
                    }
                    );

            }
            else
                CanQuit = true;
            // Cleanup runs only when the quit proceeds: the drag-and-drop hook is removed and the
            // images cache of each mechanism in the assembly is cleared before true is returned.
            if (CanQuit)
                UnityDragAndDropHook.UninstallHook();
            // clear mechanism images cache
            if (CanQuit)
                foreach (Mechanism mech in AssemblyContext.Assembly.Mechanisms)
                    AssemblyContext.Assembly.ClearMechanismImagesCache(mech);
            return CanQuit;

        };

        BtnNewProject.onClick.AddListener(async () =>
        {
            // Each button handler first clears the EventSystem selection so the clicked button
            // does not stay selected.
            EventSystem.current.SetSelectedGameObject(null);
            await UIContext.MainScene.NewProject();
        }
        );

        BtnExportToCAM.onClick.AddListener(async () =>
        {
            EventSystem.current.SetSelectedGameObject(null);
            // The CAM program is launched only when the save reports success, so it gets the path
            // of the just-saved XML file together with the assembly Guid and the executable path
            // from settings.
            if (await UIContext.MainScene.SaveAssembly(false, true))
                CAMUtils.RunCAM(SettingsContext.Instance.Settings.TelbeRaExeFilePath, AssemblyContext.Assembly.XMLFileName, AssemblyContext.Assembly.Guid);
        }
        );

        BtnFeedBack.onClick.AddListener(() =>
        {
            EventSystem.current.SetSelectedGameObject(null);
            // Opens the support request window; nothing from the assembly is passed to it.
            SendSupportMessageUtils.OpenSendRequestWindow();
        }
        );

        BtnHelp.onClick.AddListener(() =>
        {
            EventSystem.current.SetSelectedGameObject(null);
            // Each of the three assembly modes opens its own help URL through Process.Start; any
            // other mode opens nothing.
            switch (AssemblyContext.Assembly.Mode)
            {
                case Assembly.AssemblyMode.RobotCellBuilding:
                    Process.Start(PublicConstants.HELP_URL_ROBOTS);
                    break;
                case Assembly.AssemblyMode.MillingMachineBuilding:
                    Process.Start(PublicConstants.HELP_URL_MACHINES);
                    break;
                case Assembly.AssemblyMode.SwissTypeMachineBuilding:
                    Process.Start(PublicConstants.HELP_URL_SWISS_MACHINES);
                    break;
            }
        });

        // The native drag-and-drop hook is installed here and removed in the quit handler; dropped
        // file paths go to the main scene, and the drop position is ignored.
        UnityDragAndDropHook.InstallHook();
        UnityDragAndDropHook.OnDroppedFiles += (List<string> files, POINT aPos) =>
        {
            UIContext.MainScene.DoFilesDrop(files);
        };
    }

    /// <summary>
    /// Flag settings menu opened
    /// </summary>
    public bool IsSettingsMenuOpened
    {
        // Reflects only the settings panel's own active flag, not whether its parents are active.
        get { return MainMenu.SettingsPanel.gameObject.activeSelf; }
    }

    /// <summary>
    /// Unity runs Awake before Start on the same object, so UIContext is already initialized when
    /// PrepareSimulationButtons captures UIContext.MainScene.
    /// </summary>
    private void Start()
    {
        // initialize all simulation button states/events
        PrepareSimulationButtons();
    }

    /// <summary>
    /// OnDisable callback
    /// </summary>
    private void OnDisable()
    {
        // Releases the ApplicationContext hooks whenever this toolbar is disabled, which Unity
        // also does before the object is destroyed.
        ApplicationContext.ReleaseHooks();
    }

    /// <summary>
    /// Prepare menus according with scene mode
    /// </summary>
    /// <param name="mode">Scene mode</param>
    public void PrepareToSceneMode(MainSceneController.SceneMode mode)
    {
        // Main brings back save, library, settings, new project and CAM export and resets the main
        // menu items; every edit, style, TCP and simulation mode, robot or STM, hides the same
        // controls and puts the main menu into edit mode; AssemblySimulation, AssemblySettings and
        // STM_AxesTools leave the toolbar as it is.
        switch (mode)
        {
            case MainSceneController.SceneMode.Main:
                LoadMenu.ChangeBtnLoadMode(true);
                SaveMenu.Show();
                LoadFromLibrary.Show();
                // Entering Main always shows Run and hides Stop, returning the simulation pair to
                // its idle state.
                ShowButton(BtnRunSimulation);
                HideButton(BtnStopSimulation);
                AssemblySettingsMenu.Show();
                ShowButton(BtnNewProject);
                ShowButton(BtnExportToCAM);
                MainMenu.ResetItemsEnableState();
                break;
            case MainSceneController.SceneMode.Edit3DModel:
                LoadMenu.Hide();
                SaveMenu.Hide();
                LoadFromLibrary.Hide();
                HideButton(BtnRunSimulation);
                HideButton(BtnStopSimulation);
                AssemblySettingsMenu.Hide();
                HideButton(BtnNewProject);
                HideButton(BtnExportToCAM);
                MainMenu.PrepareForEditMode();
                break;
            case MainSceneController.SceneMode.EditKinematic:
                LoadMenu.Hide();
                SaveMenu.Hide();
                LoadFromLibrary.Hide();
                HideButton(BtnRunSimulation);
                HideButton(BtnStopSimulation);
                AssemblySettingsMenu.Hide();
                HideButton(BtnNewProject);
                HideButton(BtnExportToCAM);
                MainMenu.PrepareForEditMode();
                break;
            case MainSceneController.SceneMode.MechanismSimulation:
                LoadMenu.Hide();
                SaveMenu.Hide();
                LoadFromLibrary.Hide();
                HideButton(BtnRunSimulation);
                HideButton(BtnStopSimulation);
                AssemblySettingsMenu.Hide();
                HideButton(BtnNewProject);
                HideButton(BtnExportToCAM);
                MainMenu.PrepareForEditMode();
                break;
            case MainSceneController.SceneMode.EditStyle:
                LoadMenu.Hide();
                SaveMenu.Hide();
                LoadFromLibrary.Hide();
                HideButton(BtnRunSimulation);
                HideButton(BtnStopSimulation);
                AssemblySettingsMenu.Hide();
                HideButton(BtnNewProject);
                HideButton(BtnExportToCAM);
                MainMenu.PrepareForEditMode();
                break;
            case MainSceneController.SceneMode.EditTCP:
                LoadMenu.Hide();
                SaveMenu.Hide();
                LoadFromLibrary.Hide();
                HideButton(BtnRunSimulation);
                HideButton(BtnStopSimulation);
                AssemblySettingsMenu.Hide();
                HideButton(BtnNewProject);
                HideButton(BtnExportToCAM);
                MainMenu.PrepareForEditMode();
                break;
            case MainSceneController.SceneMode.STM_Edit3DModel:
                LoadMenu.Hide();
                SaveMenu.Hide();
                LoadFromLibrary.Hide();
                HideButton(BtnRunSimulation);
                HideButton(BtnStopSimulation);
                AssemblySettingsMenu.Hide();
                HideButton(BtnNewProject);
                HideButton(BtnExportToCAM);
                MainMenu.PrepareForEditMode();
                break;
            case MainSceneController.SceneMode.STM_EditKinematic:
                LoadMenu.Hide();
                SaveMenu.Hide();
                LoadFromLibrary.Hide();
                HideButton(BtnRunSimulation);
                HideButton(BtnStopSimulation);
                AssemblySettingsMenu.Hide();
                HideButton(BtnNewProject);
                HideButton(BtnExportToCAM);
                MainMenu.PrepareForEditMode();
                break;
            case MainSceneController.SceneMode.STM_Simulation:
                LoadMenu.Hide();
                SaveMenu.Hide();
                LoadFromLibrary.Hide();
                HideButton(BtnRunSimulation);
                HideButton(BtnStopSimulation);
                AssemblySettingsMenu.Hide();
                HideButton(BtnNewProject);
                HideButton(BtnExportToCAM);
                MainMenu.PrepareForEditMode();
                break;
            case MainSceneController.SceneMode.STM_EditStyle:
                LoadMenu.Hide();
                SaveMenu.Hide();
                LoadFromLibrary.Hide();
                HideButton(BtnRunSimulation);
                HideButton(BtnStopSimulation);
                AssemblySettingsMenu.Hide();
                HideButton(BtnNewProject);
                HideButton(BtnExportToCAM);
                MainMenu.PrepareForEditMode();
                break;
            case MainSceneController.SceneMode.STM_EditTCP:
                LoadMenu.Hide();
                SaveMenu.Hide();
                LoadFromLibrary.Hide();
                HideButton(BtnRunSimulation);
                HideButton(BtnStopSimulation);
                AssemblySettingsMenu.Hide();
                HideButton(BtnNewProject);
                HideButton(BtnExportToCAM);
                MainMenu.PrepareForEditMode();
                break;
            case MainSceneController.SceneMode.AssemblySimulation:
            case MainSceneController.SceneMode.AssemblySettings:
            case MainSceneController.SceneMode.STM_AxesTools:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Prepare sumulation buttons functionality
    /// </summary>
    private void PrepareSimulationButtons()
    {
        // The main scene is captured once, so both button handlers keep using this instance for
        // every click.
        MainSceneController mainSceneController = UIContext.MainScene;
        // on run simulation
        BtnRunSimulation.ResetAndAddOnClickEvent(async () =>
        {
            EventSystem.current.SetSelectedGameObject(null);
            // close assembly settings is it's opened
            if (mainSceneController.MainSceneMode == MainSceneController.SceneMode.AssemblySettings)
                mainSceneController.CloseAssemblySettings();
            // Assembly settings, if open, were closed just above; the buttons swap only when
            // RunSimulation reports success, so a failed start leaves Run visible.
            if (await mainSceneController.RunSimulation())
            {
                HideButton(BtnRunSimulation);
                ShowButton(BtnStopSimulation);
            }
        }
        );
        // on stop simulation
        BtnStopSimulation.ResetAndAddOnClickEvent(() =>
        {
            EventSystem.current.SetSelectedGameObject(null);
            StopSimulation(true, mainSceneController);
        }
        );
    }

    /// <summary>
    /// Stop simulation with tollbar bottons correction.
    /// </summary>
    public void StopSimulation(bool smoothEnabled, MainSceneController mainSceneController)
    {
        // The button swap is passed as a callback, so Run reappears only when the scene controller
        // invokes it after its stop, smooth or not, as smoothEnabled requests.
        mainSceneController.StopSimulation(smoothEnabled, () =>
        {
            HideButton(BtnStopSimulation);
            ShowButton(BtnRunSimulation);
        }
        );
    }

    /// <summary>
    /// Make button visible
    /// </summary>
    /// <param name="btn">Button</param>
    private void ShowButton(Button btn)
    {
        // A null button is skipped here.
        btn?.gameObject.SetActive(true);
    }
    /// <summary>
    /// Make button hidden
    /// </summary>
    /// <param name="btn">Button</param>
    private void HideButton(Button btn)
    {
        // hide tooltip if button has one
        UITooltip tooltip = btn.GetComponent<UITooltip>();
        if (tooltip)
            tooltip.HideToolTip();
        btn.gameObject.SetActive(false);
    }
}
