/*
 * Drives a multi-page assembly parameters dialog whose pages are child panels shown through the
 * base class by integer index taken from the page enum. Switching pages routes through Awake's
 * handler into Enable, which records the current page, sets which footer buttons are visible and
 * lazily initialises the chosen child panel. Apply commits all six child panels only after the
 * Axes page agrees to close. Cancel and Close reset or clear them and raise the cancel event.
 * CurrentPage is the shared state that Disable and the close check read.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Model.Mechanisms;

/// <summary>
/// Each public child panel field must be assigned, since the page handlers and button handlers
/// dereference them without null checks.
/// </summary>
public class AssemblyParametersPanel : ParametersPanel {
    public AssemblySettingsPanel AssemblySettingsPanel;
    public AxesParametersPanel AxesParametersPanel;
    public CollisionPanel CollisionPanel;
    public SimulationPanel SimulationPanel;
    public LeadsPanel LeadsPanel;
    public STM_ToolsParametersPanel STM_ToolsParametersPanel;

    public RectTransform Body;
    public RectTransform Buttons;

    public Button BtnApply;
    public Button BtnNext;
    public Button BtnCancel;
    public Button BtnClose;

    /// <summary>
    /// Holds the page last passed to Enable; Disable, CanCloseActivePanel and the Prepare methods
    /// all branch on it.
    /// </summary>
    private AssemblyParametersPage CurrentPage;

    public event UnityAction OnApplyChanges;
    public event UnityAction OnCancelChanges;

    /// <summary>
    /// The list instance is kept and refilled rather than replaced, so references to it held
    /// elsewhere stay valid.
    /// </summary>
    public List<Robot> AssemblyRobots = new List<Robot>();

    /// <summary>
    /// Each value is cast to int and passed to Show or HidePanel as a panel index, so a value's
    /// number selects the panel at that position.
    /// </summary>
    public enum AssemblyParametersPage {
        Settings = 0,
        Axes = 1,
        Collision = 2,
        Simulation = 3,
        Leads = 4,
        STM_ToolsParameters = 5,
    }

    /// <summary>
    /// Clears first, then copies the given items; a null list makes AddRange throw after the old
    /// contents are already gone.
    /// </summary>
    public void SetAssemblyRobots(List<Robot> robots) {
        AssemblyRobots.Clear();
        AssemblyRobots.AddRange(robots);
    }

    /// <summary>
    /// ShowAllPanels runs first so that each call starts from every panel visible and only hides
    /// what the chosen mode excludes.
    /// </summary>
    public void SimulationMode(bool enabled) {
        ShowAllPanels();
        // Simulation mode leaves the Simulation page as the only page not hidden.
        if (enabled) {
            HidePanel((int)AssemblyParametersPage.Settings);
            HidePanel((int)AssemblyParametersPage.Axes);
            HidePanel((int)AssemblyParametersPage.Collision);
            HidePanel((int)AssemblyParametersPage.Leads);
            HidePanel((int)AssemblyParametersPage.STM_ToolsParameters);
            return;
        }

        HidePanel((int)AssemblyParametersPage.Simulation);
        // Outside simulation, the tools page is shown only when the assembly mode is
        // SwissTypeMachineBuilding and hidden in every other mode.
        if (AssemblyContext.Assembly.Mode == Assets.Scripts.Model.Assembly.Assembly.AssemblyMode.SwissTypeMachineBuilding) {
            Show((int)AssemblyParametersPage.STM_ToolsParameters, false);
            return;
        }
        HidePanel((int)AssemblyParametersPage.STM_ToolsParameters);
    }

    private void Awake() {
        // Makes the base class ask CanCloseActivePanel before it changes pages, so the Axes page
        // can refuse.
        CanChangeActivePanel = CanCloseActivePanel;
        // Maps the newly active panel's GameObject back to its page and enables it; a panel
        // matching none of the six is ignored.
        OnPanelChanged += async controllerPanel => {
            if (controllerPanel.Panel == AssemblySettingsPanel.gameObject) {
                await Enable(AssemblyParametersPage.Settings);
            } else if (controllerPanel.Panel == AxesParametersPanel.gameObject) {
                await Enable(AssemblyParametersPage.Axes);
            } else if (controllerPanel.Panel == CollisionPanel.gameObject) {
                await Enable(AssemblyParametersPage.Collision);
            } else if (controllerPanel.Panel == SimulationPanel.gameObject) {
                await Enable(AssemblyParametersPage.Simulation);
            } else if (controllerPanel.Panel == LeadsPanel.gameObject) {
                await Enable(AssemblyParametersPage.Leads);
            } else if (controllerPanel.Panel == STM_ToolsParametersPanel.gameObject) {
                await Enable(AssemblyParametersPage.STM_ToolsParameters);
            }
        };
    }

    /// <summary>
    /// Defaults to the Settings page. Returns whether the page's panel is ready, and false for a
    /// value outside the enum.
    /// </summary>
    public async Task<bool> Enable(AssemblyParametersPage targetPage = AssemblyParametersPage.Settings) {
        // Set before the Prepare call, so the CheckPanels call inside Prepare acts on the page
        // being opened; for example, opening Leads clears its fields before the IsInitialized
        // check.
        CurrentPage = targetPage;
        Show((int)targetPage, false);

        switch (targetPage) {
            case AssemblyParametersPage.Settings:
                BtnApply.gameObject.SetActive(true);
                BtnCancel.gameObject.SetActive(true);
                BtnClose.gameObject.SetActive(false);
                return PrepareSettingsPanel();
            case AssemblyParametersPage.Axes:
                BtnApply.gameObject.SetActive(true);
                BtnCancel.gameObject.SetActive(true);
                BtnClose.gameObject.SetActive(false);
                return PrepareAxesParametersPanel();
            case AssemblyParametersPage.Collision:
                BtnApply.gameObject.SetActive(true);
                BtnCancel.gameObject.SetActive(true);
                BtnClose.gameObject.SetActive(false);
                return PrepareCollisionPanel();
            // Only Simulation swaps Apply and Cancel for Close and hides Next; the other cases
            // leave Next as it was.
            case AssemblyParametersPage.Simulation:
                BtnApply.gameObject.SetActive(false);
                BtnNext.gameObject.SetActive(false);
                BtnCancel.gameObject.SetActive(false);
                BtnClose.gameObject.SetActive(true);
                return await PrepareSimulationPanel();
            case AssemblyParametersPage.Leads:
                BtnApply.gameObject.SetActive(true);
                BtnCancel.gameObject.SetActive(true);
                BtnClose.gameObject.SetActive(false);
                return await PrepareLeadsPanel();
            case AssemblyParametersPage.STM_ToolsParameters:
                BtnApply.gameObject.SetActive(true);
                BtnCancel.gameObject.SetActive(true);
                BtnClose.gameObject.SetActive(false);
                return PrepareSTM_ToolsParametersPanel();
            default:
                return false;
        }
    }

    /// <summary>
    /// Hides through the base class and then undoes unsaved edits on whichever page was current.
    /// </summary>
    public void Disable(bool smoothEnabled = false, UnityAction callback = null) {
        base.Hide();
        switch (CurrentPage) {
            case AssemblyParametersPage.Settings:
                AssemblySettingsPanel.ResetToCachedValues();
                callback?.Invoke();
                break;
            case AssemblyParametersPage.Axes:
                AxesParametersPanel.ResetToCachedValues();
                callback?.Invoke();
                break;
            case AssemblyParametersPage.Collision:
                callback?.Invoke();
                break;
            // Here the callback and smoothEnabled go to StopSimulation instead of being invoked
            // directly.
            case AssemblyParametersPage.Simulation:
                SimulationPanel.StopSimulation(smoothEnabled, callback);
                break;
            case AssemblyParametersPage.Leads:
                callback?.Invoke();
                break;
            case AssemblyParametersPage.STM_ToolsParameters:
                STM_ToolsParametersPanel.ResetToCachedValues();
                callback?.Invoke();
                break;
        }
    }

    /// <summary>
    /// Exceptions from the clearing calls are logged rather than thrown, so a failing child panel
    /// does not stop the page switch. Settings and Axes have no case and are left untouched.
    /// </summary>
    private void CheckPanels(AssemblyParametersPage lastPage) {
        try {
            switch (lastPage) {
                case AssemblyParametersPage.Collision:
                    CollisionPanel.ClearDropDownSelection();
                    break;
                case AssemblyParametersPage.Simulation:
                    SimulationPanel.StopSimulation(false, null);
                    break;
                case AssemblyParametersPage.Leads:
                    LeadsPanel.ClearFields();
                    break;
                case AssemblyParametersPage.STM_ToolsParameters:
                    STM_ToolsParametersPanel.Clear();
                    break;
            }
        } catch (Exception exception) {
            MLogger.Error(exception);
        }
    }

    /// <summary>
    /// Only the Axes page is asked; every other page may always close.
    /// </summary>
    private async Task<bool> CanCloseActivePanel() {
        bool canClose = true;
        if (CurrentPage == AssemblyParametersPage.Axes) {
            bool? answer = await AxesParametersPanel.CanClosePanel();
            // A null answer is treated as undecided and the question is asked again until a true
            // or false comes back.
            while (!answer.HasValue) {
                answer = await AxesParametersPanel.CanClosePanel();
            }
            canClose = answer.Value;
        }
        return canClose;
    }

    public async Task<bool> PrepareSimulationPanel() {
        CheckPanels(CurrentPage);
        return await SimulationPanel.StartSimulation(UIContext.MainScene.Mechanisms, false);
    }

    public async Task<bool> PrepareLeadsPanel() {
        CheckPanels(CurrentPage);
        // The || short-circuits, so Init runs only while the panel is not yet initialised; later
        // visits reuse the existing state.
        return LeadsPanel.IsInitialized || await LeadsPanel.Init(UIContext.MainScene.Mechanisms);
    }

    public bool PrepareSTM_ToolsParametersPanel() {
        CheckPanels(CurrentPage);
        return STM_ToolsParametersPanel.IsInitialized || STM_ToolsParametersPanel.Init(AssemblyContext.Assembly.Mechanisms);
    }

    public bool PrepareSettingsPanel() {
        CheckPanels(CurrentPage);
        return AssemblySettingsPanel.IsInitialized || AssemblySettingsPanel.Init(AssemblyContext.Assembly.AssemblySettings);
    }

    public bool PrepareAxesParametersPanel() {
        CheckPanels(CurrentPage);
        return AxesParametersPanel.IsInitialized || AxesParametersPanel.Init(AssemblyContext.Assembly.Mechanisms);
    }

    public bool PrepareCollisionPanel() {
        CheckPanels(CurrentPage);
        // Init here returns a task, and reading Result waits for it synchronously instead of
        // awaiting.
        return CollisionPanel.IsInitialized || CollisionPanel.Init(UIContext.MainScene.Mechanisms).Result;
    }

    /// <summary>
    /// Applies every child panel, not just the current one, so edits made on several pages are
    /// committed together.
    /// </summary>
    public async void BtnApplyClick() {
        // If the Axes page refuses, the dialog stays open and nothing is applied.
        if (!await CanCloseActivePanel()) {
            return;
        }
        Hide();
        AssemblySettingsPanel.Apply();
        AxesParametersPanel.Apply();
        CollisionPanel.Apply();
        // Any running simulation is stopped without smoothing and without a callback before the
        // apply event is raised.
        SimulationPanel.StopSimulation(false, null);
        LeadsPanel.Apply();
        STM_ToolsParametersPanel.Apply();
        UIContext.ToolBarPanel.AssemblySettingsMenu.ChangeVisual(false);
        OnApplyChanges?.Invoke();
        CameraOrbit.IsCustomUIOver = false;
    }

    public void BtnNextClick() {
        CameraOrbit.IsCustomUIOver = false;
    }

    /// <summary>
    /// Restores cached values where a panel has them and clears Collision and Leads, then raises
    /// OnCancelChanges.
    /// </summary>
    public void BtnCancelClick() {
        Hide();
        AssemblySettingsPanel.ResetToCachedValues();
        AxesParametersPanel.ResetToCachedValues();
        CollisionPanel.Clear();
        SimulationPanel.StopSimulation(false, null);
        LeadsPanel.Clear();
        STM_ToolsParametersPanel.ResetToCachedValues();
        UIContext.ToolBarPanel.AssemblySettingsMenu.ChangeVisual(false);
        OnCancelChanges?.Invoke();
        CameraOrbit.IsCustomUIOver = false;
    }

    /// <summary>
    /// Performs the same steps as BtnCancelClick, so closing from the Simulation page also reports
    /// a cancel to OnCancelChanges subscribers.
    /// </summary>
    public void BtnCloseClick() {
        Hide();
        AssemblySettingsPanel.ResetToCachedValues();
        AxesParametersPanel.ResetToCachedValues();
        CollisionPanel.Clear();
        SimulationPanel.StopSimulation(false, null);
        LeadsPanel.Clear();
        STM_ToolsParametersPanel.ResetToCachedValues();
        UIContext.ToolBarPanel.AssemblySettingsMenu.ChangeVisual(false);
        OnCancelChanges?.Invoke();
        CameraOrbit.IsCustomUIOver = false;
    }
}
