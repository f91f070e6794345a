/*
 * Runs the main assembly scene. It switches between the main view and the various edit and
 * simulation modes, clears the model when a new project starts, asks the user whether to save
 * unsaved changes, and imports XML schemes from dropped or chosen files. MainSceneMode,
 * SelectedMechanism and the two relative connection places are shared by these methods. NewProject
 * must finish its save check before anything is cleared, and mode switches restore or hide the
 * main UI before handing control to the parameter panels. Long operations are wrapped in BlockUI
 * and UnBlockUI.
 */
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Builder;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Data;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Extensions;
using Assets.Scripts.Helper.Data;
using Assets.Scripts.Helper.Scene;
using Assets.Scripts.Model.Presenters;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Profiling;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using static Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Message;
using static Assets.Scripts.Common.Utils.FileUtils;
using static Assets.Scripts.Common.PublicConstants;
using Assets.Scripts.Common;

public partial class MainSceneController : MonoBehaviour
{
    //Main
    [Header("Main")]
    public TreeView MechanismsTree;
    public TreeView STM_EndEffectorsTreeView;
    public MechanismsLibraryPanel MechanismsLibraryPanel;
    public SelectedMechanismPanel SelectedMechanismPanel;
    public STM_ParametersPanel STM_ParametersPanel;
    public MechanismParametersPanel MechanismParametersPanel;
    public SettingsPanel SettingsPanel;
    public TMP_Text VersionText;
    public EventTrigger VersionTextTrigger;
    public CSAxes WorldAxes;
    public Floor Floor;
    public NearestConnectionPlace NearestConnectionPlace;

    public Transform HierarhyMechanismsTransform { get; private set; }
    public Transform HierarhySTMEndEffectorsTransform { get; private set; }
    /// <summary>
    /// Only this class sets it. ResetModel sets it to null, and PrepareMainMode reselects it when a
    /// selection exists.
    /// </summary>
    public MechanismPresenter SelectedMechanism { get; private set; }
    public GameObject AssemblyRootGO;

    //Menu
    [Header("Menu")]
    public AddMechanismMenuController AddMechanismMenu;

    private Camera MainCamera;
    private CameraOrbit CameraOrbit;

    public MainSceneHelper Helper;

    private float LastSelectedMechanismTime;
    private bool IsDragAndDropModeEnabled;
    private bool IsSelectedMechanismMouseLeftHolded;
    private GameObject SelectedGameObject;
    private Vector3 startIntersect;
    /// <summary>
    /// Together with RelativeTargetConnectionPlace, ChangeRelativeConnectorsVisibility shows or
    /// hides it, and ResetModel sets it to null.
    /// </summary>
    private ConnectionPlacePresenter RelativeBaseConnectionPlace;
    private ConnectionPlacePresenter RelativeTargetConnectionPlace;

    #region Events

    public event UnityAction<MechanismPresenter> OnMechanismLoaded;
    public event UnityAction<MechanismPresenter> OnMechanismSelected;
    public event UnityAction OnMechanismUnSelected;
    public event UnityAction OnMechanismRemoved;
    public event UnityAction<Vector2> OnScreenSizeChanged;

    #endregion

    /// <summary>
    /// Written only by SwitchSceneMode. DoFilesDrop and AddFile read it to decide what to do.
    /// </summary>
    public SceneMode MainSceneMode { get; private set; }

    /// <summary>
    /// Returns false when the user cancels or saving fails, and true once the model and scene have
    /// been reset.
    /// </summary>
    async Task<bool> CheckScenePreparedForChangingMode()
    {
        return await NewProject();
    }

    /// <summary>
    /// Always logs the exception. It shows a message box only when showMBox is true, after the
    /// localized title and OK text have been awaited. Because it is async void, callers go on
    /// without waiting for the box.
    /// </summary>
    private async void Error(Exception e, bool showMBox = false)
    {
        MLogger.Error(e);

        if (showMBox)
        {
            await UIContext.MessageBox.Show(e.Message, await Localization.GetLocalizedString(MBError),
                null,await Localization.GetLocalizedString(MBOk));
        }
    }

    private void ResetScene()
    {
        CameraOrbit.ResetRotationPoint();
        SelectedMechanismPanel.ClearSelection();
    }

    /// <summary>
    /// Links are removed while the mechanisms are still listed, so each one can detach from the
    /// others before the list is emptied. Unity's Destroy takes effect at the end of the frame, so
    /// the children still exist for the rest of this method.
    /// </summary>
    private void ResetModel()
    {
        //Remove mechanisms
        foreach (MechanismPresenter mech in Mechanisms)
            mech.RemoveLinks();
        Mechanisms.Clear();

        //Clear floor + remove mechanisms and all the rest except floor
        Floor.DrawFloor(AssemblyRootGO);
        foreach (GameObject go in AssemblyRootGO.GetChilds())
            MonoBehaviour.Destroy(go);

        SelectedMechanism = null;
        RelativeBaseConnectionPlace = null;
        RelativeTargetConnectionPlace = null;
        AssemblyContext.Assembly.ClearData();
        // The data is cleared before listeners are told, so the callbacks see an empty assembly.
        AssemblyContext.Assembly.InvokeDataCleared(); //Clear data using Event-Hook callbacks

        InternalSceneFreeMemory();

        STMEndEffectorsContext.Instance.RemoveSTMEndEffectors();
    }

    /// <summary>
    /// Failures are only logged, because Error is called without showMBox.
    /// </summary>
    private void InternalSceneFreeMemory()
    {
        try
        {
            GraphicGameObjectMaker.ClearCache();
            MechanismPresenterBuilder.ClearCache();
            StartFreeMemory();
        }
        catch (Exception ex)
        {
            Error(ex);
        }
    }

    /// <summary>
    /// Starts at 0, so the first collection happens once 10 seconds have passed since startup. For
    /// example, after a collection at 12.0 s, a call at 20 s is skipped (8 &lt; 10) and a call at
    /// 22.5 s collects.
    /// </summary>
    private float LastTimeGCCollected;
    private Vector2 LastScreenSize;
    private void GCCollect()
    {
        if (Time.realtimeSinceStartup - LastTimeGCCollected > 10)
        {
            GC.Collect();
            LastTimeGCCollected = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// GC.Collect is throttled by GCCollect, but unloading unused assets is started on every call
    /// and runs asynchronously. The memory figures are logged only after that operation completes.
    /// </summary>
    public void StartFreeMemory(bool printMemoryInfo = false)
    {
        GCCollect();
        var ad = Resources.UnloadUnusedAssets();
        ad.completed += (data) =>
        {
            if (printMemoryInfo)
            {
                // 1048576 = 1024 × 1024 bytes per megabyte. Integer division truncates, so
                // 1,572,864 bytes prints as 1 mb.
                int kSize = 1048576;
                var measure = " mb";
                MLogger.Log($"Total allocated: {Profiler.GetTotalAllocatedMemoryLong() / kSize}" + measure);
                MLogger.Log($"Total Mono Heap: {Profiler.GetMonoHeapSizeLong() / kSize}" + measure);
                MLogger.Log($"Used Mono: {Profiler.GetMonoUsedSizeLong() / kSize}" + measure);
            }
        };
    }

    /// <summary>
    /// Disables camera orbiting, shows the loading image with the status text, and keeps the app
    /// running without focus. UnBlockUI reverses all three, so the two calls should be paired.
    /// </summary>
    public void BlockUI(string status="")
    {
        CameraOrbit.IsDisabled = true;
        UIContext.LoadingImage.Show(status);
        Application.runInBackground = true;
    }

    public void UnBlockUI()
    {
        CameraOrbit.IsDisabled = false;
        UIContext.LoadingImage.Hide();
        Application.runInBackground = false;
    }

    /// <summary>
    /// Async void, so SwitchSceneMode does not wait for it. The STM end effectors of the reselected
    /// mechanism are awaited before the floor is redrawn and the camera zooms to extents.
    /// </summary>
    async void PrepareMainMode()
    {
        VersionTextTrigger.enabled = true;
        MechanismsTree.Show();
        ChangeSTMEndEffectorsTreeViewVisibility();
        AddMechanismMenu.Show();
        UIContext.ViewModePanel.Show();
        ShowVisibleMechanisms();
        MechanismParametersPanel.Hide();
        MechanismParametersPanel.ShowAllPanels();
        STM_ParametersPanel.Hide();
        STM_ParametersPanel.ShowAllPanels();
        AdjustViewModePanelPosition();
        // A Unity object converts to false when it is null or destroyed.
        if (SelectedMechanism)
        {
            ReselectMechanism();
            var stmMech = FindSTMMechanismPresenter();
            await STMEndEffectorsContext.Instance.ShowSTMEndEffectors(stmMech);
        }
        Floor.DrawFloor(AssemblyRootGO);
        CameraOrbit.SwitchViewportRectToMainMode();
        CameraOrbit.ZoomExtents();
        ChangeConnectionPositions(Mechanisms, ConnPlacePosition.Home);
        UIContext.ToolBarPanel.AssemblyModeController.interactable = true;
    }

    /// <summary>
    /// The view mode panel is shown here too, not hidden. Its position is adjusted only after the
    /// other panels change, so the width reflects whichever parameter panel is now active.
    /// </summary>
    void HideMainSceneComponents()
    {
        VersionTextTrigger.enabled = false;
        UIContext.ContextMenu.Hide();
        AddMechanismMenu.Hide();
        MechanismsTree.Hide();
        STM_EndEffectorsTreeView.Hide();
        SelectedMechanismPanel.Hide();
        UIContext.ViewModePanel.Show();
        UIContext.ToolBarPanel.AssemblyModeController.interactable = false;
        AdjustViewModePanelPosition();
        ChangeRelativeConnectorsVisibility(false);
        CameraOrbit.SwitchViewportRectToEditMode();
    }

    /// <summary>
    /// Clears the main scene for an edit mode. It hides the mechanisms and main components, turns
    /// off the selected mechanism's additional connector visualization, and removes the STM end
    /// effectors.
    /// </summary>
    void PrepareEditMode()
    {
        HideAllMechanisms(null);
        HideMainSceneComponents();
        Helper.CheckMechanismAdditionalConnectorsVisualization(SelectedMechanism, false);
        STMEndEffectorsContext.Instance.RemoveSTMEndEffectors();
    }

    /// <summary>
    /// Each place is touched only when both the presenter and its VisualObject exist.
    /// </summary>
    private void ChangeRelativeConnectorsVisibility(bool vis)
    {
        if (RelativeBaseConnectionPlace && RelativeBaseConnectionPlace.VisualObject)
        {
            if (vis)
                RelativeBaseConnectionPlace.VisualObject.Show();
            else
                RelativeBaseConnectionPlace.VisualObject.Hide();
        }

        if (RelativeTargetConnectionPlace && RelativeTargetConnectionPlace.VisualObject)
        {
            if (vis)
                RelativeTargetConnectionPlace.VisualObject.Show();
            else
                RelativeTargetConnectionPlace.VisualObject.Hide();
        }
    }

    /// <summary>
    /// Falls back to 300 when there is no RectTransform. Otherwise it returns sizeDelta.x, which
    /// equals the width only when the horizontal anchors coincide. The two methods below follow the
    /// same pattern.
    /// </summary>
    public float GetMechParametersPanelWidth()
    {
        float paramPanelWidth = 300;
        var rect = MechanismParametersPanel.GetComponent<RectTransform>();
        if(rect)
            paramPanelWidth = rect.sizeDelta.x;
        return paramPanelWidth;
    }

    public float GetSTM_ParametersPanelWidth()
    {
        float paramPanelWidth = 300;
        var rect = STM_ParametersPanel.GetComponent<RectTransform>();
        if (rect)
            paramPanelWidth = rect.sizeDelta.x;
        return paramPanelWidth;
    }

    public float GetAssemblyParametersPanelWidth()
    {
        float paramPanelWidth = 300;
        var rect = UIContext.AssemblyParametersPanel.GetComponent<RectTransform>();
        if (rect)
            paramPanelWidth = rect.sizeDelta.x;
        return paramPanelWidth;
    }

    /// <summary>
    /// Uses the first active panel in the order mechanism, STM, assembly. It moves the right edge
    /// of the view mode panel's parent left by that panel's width. For example, a width of 300
    /// gives offsetMax.x = -300, and when no panel is active it gives 0.
    /// </summary>
    void AdjustViewModePanelPosition()
    {
        if (UIContext.ViewModePanel && UIContext.ViewModePanel.transform.parent)
        {
            var paramPanelWidth = 0f;
            if (MechanismParametersPanel.gameObject.activeInHierarchy)
                paramPanelWidth = GetMechParametersPanelWidth();
            else if (STM_ParametersPanel.gameObject.activeInHierarchy)
                paramPanelWidth = GetSTM_ParametersPanelWidth();
            else if (UIContext.AssemblyParametersPanel.gameObject.activeInHierarchy)
                paramPanelWidth = GetAssemblyParametersPanelWidth();

            var rect2 = UIContext.ViewModePanel.transform.parent.GetComponent<RectTransform>();
            if (rect2)
                rect2.offsetMax = new Vector2(-paramPanelWidth, rect2.offsetMax.y);
        }
    }

    /// <summary>
    /// The new mode is stored before the same-mode check, so repeating the current mode changes
    /// nothing else. The toolbar is prepared before the mode-specific work. Each non-main case
    /// awaits its panel and then calls FinishSceneModeSwitch(true).
    /// </summary>
    async void SwitchSceneMode(SceneMode currentMode)
    {
        var prevSceneMode = MainSceneMode;
        MainSceneMode = currentMode;
        if (prevSceneMode == currentMode)
            return;

        UIContext.ToolBarPanel.PrepareToSceneMode(currentMode);

        switch (currentMode)
        {
            case SceneMode.Main:
                // The main UI is rebuilt only when leaving one of these modes. Coming from any
                // other mode leaves the scene as it is.
                if (prevSceneMode == SceneMode.Edit3DModel ||
                    prevSceneMode == SceneMode.EditTCP ||
                    prevSceneMode == SceneMode.EditKinematic ||
                    prevSceneMode == SceneMode.MechanismSimulation ||
                    prevSceneMode == SceneMode.AssemblySimulation ||
                    prevSceneMode == SceneMode.AssemblySettings ||
                    prevSceneMode == SceneMode.EditStyle ||
                    prevSceneMode == SceneMode.STM_Edit3DModel ||
                    prevSceneMode == SceneMode.STM_EditKinematic ||
                    prevSceneMode == SceneMode.STM_AxesTools ||
                    prevSceneMode == SceneMode.STM_Simulation ||
                    prevSceneMode == SceneMode.STM_EditStyle ||
                    prevSceneMode == SceneMode.STM_EditTCP)
                    PrepareMainMode();
                break;
            case SceneMode.Edit3DModel:
                PrepareEditMode();
                await MechanismParametersPanel.Edit3DModels();
                FinishSceneModeSwitch(true);
                break;

            case SceneMode.EditTCP:
                PrepareEditMode();
                await MechanismParametersPanel.EditTCP();
                FinishSceneModeSwitch(true);
                break;

            case SceneMode.EditKinematic:
                PrepareEditMode();
                await MechanismParametersPanel.EditKinematic();
                FinishSceneModeSwitch(true);
                break;

            // The simulation and style cases skip PrepareEditMode, so mechanisms and main
            // components stay visible.
            case SceneMode.MechanismSimulation:
                await MechanismParametersPanel.StartMechanismSimulation();
                FinishSceneModeSwitch(true);
                break;

            // The assembly modes only hide the main scene components and have no panel work to
            // await.
            case SceneMode.AssemblySimulation:
                HideMainSceneComponents();
                FinishSceneModeSwitch(true);
                break;

            case SceneMode.AssemblySettings:
                HideMainSceneComponents();
                FinishSceneModeSwitch(true);
                break;
            case SceneMode.EditStyle:
                await MechanismParametersPanel.EditColors();
                FinishSceneModeSwitch(true);
                break;

            case SceneMode.STM_Edit3DModel:
                PrepareEditMode();
                await STM_ParametersPanel.EditSTM_3DModel();
                FinishSceneModeSwitch(true);
                break;

            case SceneMode.STM_EditKinematic:
                PrepareEditMode();
                await STM_ParametersPanel.EditSTM_Kinematic();
                FinishSceneModeSwitch(true);
                break;

            case SceneMode.STM_AxesTools:
                PrepareEditMode();
                await STM_ParametersPanel.EditSTM_AxesTools();
                FinishSceneModeSwitch(true);
                break;

            case SceneMode.STM_Simulation:
                await STM_ParametersPanel.StartMechanismSimulation();
                FinishSceneModeSwitch(true);
                break;
            case SceneMode.STM_EditStyle:
                await STM_ParametersPanel.EditColors();
                FinishSceneModeSwitch(true);
                break;

            case SceneMode.STM_EditTCP:
                PrepareEditMode();
                await MechanismParametersPanel.STM_EditTCP();
                FinishSceneModeSwitch(true);
                break;
            default: break;
        }
    }

    #region Actions

    /// <summary>
    /// A true result means "abort". The prompt appears only when data changed and at least one
    /// mechanism exists. Yes saves and aborts only if saving fails, close aborts, and No or no
    /// changes returns false to continue.
    /// </summary>
    private async Task<bool> CheckIfNeedSaveScheme()
    {
        if (AssemblyContext.Assembly.DataChanged && AssemblyContext.Assembly.Mechanisms.Count > 0)
        {
            var result = await UIContext.MessageBox.Show(await PhraseResolver.ResolvePhrase(MBSaveChangesTo,
                    AssemblyContext.Assembly.Name),
                await Localization.GetLocalizedString(MBWarning), await Localization.GetLocalizedString(MBNo),
                await Localization.GetLocalizedString(MBYes));

            if (result == MessageBoxPanel.MessageBoxResult.RightButtonClick)
            {
                var saveResult = await SaveAssembly(false, true);
                return !saveResult;
            }

            if (result == MessageBoxPanel.MessageBoxResult.CloseButtonClick)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false when aborted. The simulation is stopped and the mechanism unselected while the
    /// model still exists, then the model and after it the scene view are reset.
    /// </summary>
    public async Task<bool> NewProject()
    {
        if (await CheckIfNeedSaveScheme())
            return false;

        UIContext.ToolBarPanel.StopSimulation(false, this);
        UnSelectMechanism(true);
        ResetModel();
        ResetScene();
        
        return true;
    }

    #endregion

    /// <summary>
    /// A null list and any mode other than Main are ignored. Files are checked in order. The first
    /// one that resolves to a scheme file through its parent directory, or that ends in .xml in any
    /// case, is imported, and the loop stops.
    /// </summary>
    public async void DoFilesDrop(List<string> files)
    {
        if(files == null)
            return;
        if (MainSceneMode == SceneMode.Main)
        {
            foreach (var file in files)
            {
                if(IsSchemeParentDirGetSchemeFile(file, out var schemePath))
                {
                    await ImportFromXML(schemePath);
                    return;
                }
                if (file.ToLower().EndsWith(".xml"))
                {
                    await ImportFromXML(file);
                    return;
                }
            }
        }
       
    }

    /// <summary>
    /// Routes to the 3D-model panel of the current edit mode, or opens a scheme in Main. Other
    /// modes do nothing. OpenSchemeFile is async void, so it is not awaited.
    /// </summary>
    public async Task AddFile()
    {
        if (MainSceneMode == SceneMode.Edit3DModel)
            await MechanismParametersPanel.EditMechanism3DModelPanel.AddFile();
        else if (MainSceneMode == SceneMode.STM_Edit3DModel)
            await STM_ParametersPanel.Edit3DModelPanel.AddFile();
        else if (MainSceneMode == SceneMode.Main)
            OpenSchemeFile();
    }

    public async Task PromtTutorial()
    {
        var mbResult = await UIContext.MessageBox.Show(await PhraseResolver.ResolvePhrase(MBWelcomeToMM,
                MachineMakerVersion),
            AppName, 
            await Localization.GetLocalizedString(MBNo),
            await Localization.GetLocalizedString(MBYes));
        // Yes opens the tutorial video. Any other result, including closing the box, stores
        // PromptTutorial = false and saves the settings, while Yes leaves the setting unchanged.
        if (mbResult == MessageBoxPanel.MessageBoxResult.RightButtonClick)
            Process.Start(TUTORIAL_VIDEO_URL);
        else
        {
            SettingsContext.Instance.Settings.PromptTutorial = false;
            SettingsContext.Instance.SaveAppSettings();
        }
    }

    /// <summary>
    /// Stops if the save check aborts. The dialog allows a single selection, and the first path
    /// that exists, is non-empty and has an .xml extension is imported.
    /// </summary>
    public async void OpenSchemeFile()
    {
        if (await CheckIfNeedSaveScheme())
            return;

        var paths = SFB.StandaloneFileBrowser.OpenFilePanel(
            await Localization.GetLocalizedString(Localization.StringsKeys.OpenFileDialog.OFDTextSelectFile),
            "",
            GetSchemeSupportedFilesExt(), false);
        foreach (var path in paths)
        {
            // The path is lowercased before taking the extension, so ".XML" also matches.
            if(!IsFileNotExistsOrEmpty(path) && Path.GetExtension(path.ToLower()).Equals(".xml"))
            {
                await ImportFromXML(path);
                break;
            }
        }
    }
}
