/*
 * Edits a mechanism through a cloned presenter, page by page, and copies the result back onto the
 * original only when the user applies. Edit clones the target, hides the clone and opens the first
 * page. Each page method first calls CheckPanels with the page being left, which applies that
 * panel's edits to the clone and clears the sub-panels, and then sets up its own panel on the
 * clone. ApplyEditMechanismChanges copies names, transforms, axis parameters, visual models,
 * connection places and connection limits from the clone onto the target by index, then releases
 * the clone. CancelEditMechanismChanged releases the clone without copying anything. Edit must run
 * before any page method, because all of them depend on the clone and on CurrentPage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Data;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Extensions;
using Assets.Scripts.Helper.Axis;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.MachineNodeType;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class STM_ParametersPanel : ParametersPanel
{
    /// <summary>
    /// Edit passes (int)pageToOpen to Show, and NextEditMechanismStage sets ActiveIndex from it, so
    /// the order of these members is used as the page index.
    /// </summary>
    public enum STM_ParametersPage
    {
        _3DModel,
        Kinematic,
        AxesTools,
        Simulation,
        Style
    }

    /// <summary>
    /// Set by Edit and passed to OnApplyChanges and OnCancelChanges; Add also makes the 3D model
    /// page show the Next button.
    /// </summary>
    public enum Mode
    {
        Add,
        Edit
    }

    public EditMechanism3DModelPanel Edit3DModelPanel;
    public STM_EditKinematicPanel STM_EditKinematicPanel;
    public STM_EditNodesTools STM_EditAxesTools;
    public SimulationPanel SimulationPanel;
    public EditMechanismStylePanel MechanismColorsPanel;
    public EditTransformPanel EditTransformPanel;
    public RectTransform Body;
    public RectTransform Footer;
    public RectTransform Buttons;
    public Button BtnApply;
    public Button BtnNext;
    public Button BtnCancel;

    /// <summary>
    /// The presenter being edited; only ApplyEditMechanismChanges writes to it.
    /// </summary>
    private MechanismPresenter TargetMechanismPresenter;
    /// <summary>
    /// Clone created in Edit that every page works on; set to null after apply or cancel.
    /// </summary>
    private MechanismPresenter TemporaryMechanismPresenter;
    /// <summary>
    /// Page last opened; CheckPanels uses it to decide which panel's Apply runs when the user
    /// leaves that page.
    /// </summary>
    private STM_ParametersPage CurrentPage;
    private Mode CurrentMode;

    private void Awake()
    {
        // Uses CanCloseActivePanel as the base panel's gate for page changes.
        CanChangeActivePanel = CanCloseActivePanel;
    }

    public void ShowEditTransformPanel()
    {
        // Moves the body's bottom edge up to the footer's height while the transform panel is
        // shown; HideEditTransformPanel moves it back to the button row height plus a 10-unit
        // margin.
        Body.offsetMin = new Vector2(Body.offsetMin.x, Footer.sizeDelta.y);
        EditTransformPanel.ClearSelection();
        EditTransformPanel.Show();
    }

    public void HideEditTransformPanel()
    {
        Body.offsetMin = new Vector2(Body.offsetMin.x, Buttons.sizeDelta.y + 10);
        EditTransformPanel.ClearSelection();
        EditTransformPanel.Hide();
    }

    /// <summary>
    /// Resolves to true in every case, so the early returns that await it in
    /// ApplyEditMechanismChanges and NextEditMechanismStage are not taken.
    /// </summary>
    private async Task<bool> CanCloseActivePanel()
    {
        var canChange = true;

        return await Task.FromResult(canChange);
    }

    /// <summary>
    ///     Opens a temporary copy of the mechanism for editing
    /// </summary>
    /// <param name="mechanism"></param>
    /// <param name="addMechanismMode">If true, it is add mechanism mode</param>
    /// <returns></returns>
    public async Task Edit(MechanismPresenter mechanism, bool addMechanismMode)
    {
        IsButtonsInteractable = true;

        var uiScene = UIContext.MainScene;

        // Add mode starts on the 3D model page and edit mode starts on the kinematic page.
        var pageToOpen = STM_ParametersPage.Kinematic;
        if (addMechanismMode)
        {
            pageToOpen = STM_ParametersPage._3DModel;
            CurrentMode = Mode.Add;
        }
        else
        {
            pageToOpen = STM_ParametersPage.Kinematic;
            CurrentMode = Mode.Edit;
        }

        // Recorded before Show, so the first page change applies and clears the page opened here.
        CurrentPage = pageToOpen;

        ShowEditTransformPanel();

        TargetMechanismPresenter = mechanism;
        // Every later page edits this clone; the target stays unchanged until
        // ApplyEditMechanismChanges.
        TemporaryMechanismPresenter = await mechanism.CreateClone();
        TemporaryMechanismPresenter.HideVisual();
        // Puts the clone's base node at the world origin with no rotation.
        TemporaryMechanismPresenter.Base.NodeGO.transform.SetTransformFromWorldMatrix(Matrix4x4.identity, true);
        Show((int)pageToOpen, false);
        UIContext.MainScene.StartFreeMemory();
    }

    public async Task EditSTM_3DModel()
    {
        await CheckPanels(CurrentPage);
        // The Next button appears only in add mode; CheckPanels hides it again when the 3D model
        // page is left.
        if (CurrentMode == Mode.Add)
        {
            BtnNext.gameObject.SetActive(true);
        }

        CurrentPage = STM_ParametersPage._3DModel;
        ShowEditTransformPanel();
        // The 3D model page hides the clone's visual, while the other pages show it.
        TemporaryMechanismPresenter.HideVisual();
        // Editing pages place connections at their design-time values; the simulation and style
        // pages use Home instead.
        MainSceneController.ChangeConnectionPositions(TemporaryMechanismPresenter,
            MainSceneController.ConnPlacePosition.DesignTimeValue);
        await Edit3DModelPanel.Init(TemporaryMechanismPresenter);
    }

    public async Task EditSTM_Kinematic()
    {
        await CheckPanels(CurrentPage);
        CurrentPage = STM_ParametersPage.Kinematic;
        ShowEditTransformPanel();
        TemporaryMechanismPresenter.ShowVisual();
        MainSceneController.ChangeConnectionPositions(TemporaryMechanismPresenter,
            MainSceneController.ConnPlacePosition.DesignTimeValue);
        await STM_EditKinematicPanel.Init(TemporaryMechanismPresenter);
    }

    public async Task EditSTM_AxesTools()
    {
        await CheckPanels(CurrentPage);
        CurrentPage = STM_ParametersPage.AxesTools;
        TemporaryMechanismPresenter.ShowVisual();
        MainSceneController.ChangeConnectionPositions(TemporaryMechanismPresenter,
            MainSceneController.ConnPlacePosition.DesignTimeValue);
        await STM_EditAxesTools.Init(TemporaryMechanismPresenter);
    }

    public async Task StartMechanismSimulation()
    {
        await CheckPanels(CurrentPage);
        CurrentPage = STM_ParametersPage.Simulation;
        // The simulation and style pages hide the transform panel and return the body to the
        // button-row layout.
        HideEditTransformPanel();
        TemporaryMechanismPresenter.ShowVisual();
        await STMEndEffectorsContext.Instance.ShowSTMEndEffectors(TemporaryMechanismPresenter);
        MainSceneController.ChangeConnectionPositions(TemporaryMechanismPresenter, MainSceneController.ConnPlacePosition.Home);
        await SimulationPanel.StartSimulation(TemporaryMechanismPresenter);
        // The floor is redrawn around the clone's base node; the null-conditionals skip this if
        // there is no scene or no base.
        UIContext.MainScene?.Floor.DrawFloor(TemporaryMechanismPresenter?.Base?.NodeGO);
    }

    public async Task EditColors()
    {
        await CheckPanels(CurrentPage);
        CurrentPage = STM_ParametersPage.Style;
        HideEditTransformPanel();
        TemporaryMechanismPresenter.ShowVisual();
        MainSceneController.ChangeConnectionPositions(TemporaryMechanismPresenter, MainSceneController.ConnPlacePosition.Home);
        MechanismColorsPanel.Init(TemporaryMechanismPresenter);
        UIContext.MainScene?.Floor.DrawFloor(TemporaryMechanismPresenter?.Base?.NodeGO);
    }

    /// <summary>
    /// Applies the panel of the page being left to the clone. Any exception is logged and
    /// swallowed, so the four Clear calls still run and navigation goes on. SimulationPanel is not
    /// cleared here; it is only stopped when the simulation page is left.
    /// </summary>
    private async Task CheckPanels(STM_ParametersPage lastPage)
    {
        try
        {
            switch (lastPage)
            {
                case STM_ParametersPage._3DModel:
                    await Edit3DModelPanel.Apply();
                    BtnNext.gameObject.SetActive(false);
                    break;
                case STM_ParametersPage.Kinematic:
                    STM_EditKinematicPanel.Apply();
                    break;
                case STM_ParametersPage.AxesTools:
                    STM_EditAxesTools.Apply();
                    break;
                case STM_ParametersPage.Simulation:
                    SimulationPanel.Apply();
                    SimulationPanel.StopSimulation(false);
                    break;
                case STM_ParametersPage.Style:
                    MechanismColorsPanel.Apply();
                    break;
            }
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }

        Edit3DModelPanel.Clear();
        STM_EditKinematicPanel.Clear();
        STM_EditAxesTools.Clear();
        MechanismColorsPanel.Clear();
    }

    public async void ApplyEditMechanismChanges()
    {
        var canChange = await CanCloseActivePanel();
        if (!canChange)
        {
            return;
        }

        // Applies the page that is still open, so its last edits reach the clone before they are
        // copied.
        await CheckPanels(CurrentPage);

        var uiScene = UIContext.MainScene;
        // The UI stays blocked while data is copied; the unblock below runs even if the try block
        // throws.
        uiScene.BlockUI();
        try
        {
            TemporaryMechanismPresenter.HideVisual();

            // If the clone is not a TempMechanismPresenter, this cast throws before the target is
            // touched, and the catch logs the error.
            var tempMechanismPresenter = (TempMechanismPresenter)TemporaryMechanismPresenter;

            TargetMechanismPresenter.Mechanism.Caption = TemporaryMechanismPresenter.Mechanism.Caption;
            TargetMechanismPresenter.UpdateInfo();
            TargetMechanismPresenter.Mechanism.ImportedFilesDataObject = TemporaryMechanismPresenter.Mechanism
                .ImportedFilesDataObject;

            // Pairs nodes by index, so the clone needs at least as many nodes as the target, in
            // the same order.
            for (int i = 0; i < TargetMechanismPresenter.NodePresenters.Count; i++)
            {
                var targetNodePres = TargetMechanismPresenter.NodePresenters[i];
                var tempNodePres = TemporaryMechanismPresenter.NodePresenters[i];
                var targetNode = targetNodePres.Node;
                var tempNode = tempNodePres.Node;

                // Tool blocks and workpiece sockets are skipped here; for SwissType2FBMachine the
                // tool block references are taken from the clone after ReloadVisual.
                if (tempNode is ToolsBlockNode or ToolWorkpieceSocket)
                {
                    continue;
                }

                CopyNodeChanges(targetNode, tempNode, false, ref tempMechanismPresenter);
                // For the last node, entries in SourceTempConnectionPlaces whose flag is false and
                // that have a presenter on the target are detached. The target then gets empty
                // places up to the clone's count, for example 2 added when the target has 2 and
                // the clone has 4, so the index loop below finds a match for each clone place.
                if (targetNode.IsLastNode())
                {
                    var tempMechanism = (TempMechanismPresenter)TemporaryMechanismPresenter;
                    foreach (var tempConnPlace in tempMechanism.SourceTempConnectionPlaces.Keys)
                    {
                        var newlyAdded = tempMechanism.SourceTempConnectionPlaces[tempConnPlace];

                        var placePresenter = targetNodePres.Owner.GetConnectionPlacePresenter(tempConnPlace);

                        // Remove temporary conn place
                        if (!newlyAdded && placePresenter)
                        {
                            tempConnPlace.Owner.ConnectionPlaces.Remove(tempConnPlace);
                            placePresenter.Owner.ConnectionPlacePresenters.Remove(placePresenter);
                            placePresenter.RemoveLinks();
                        }
                    }

                    // Add new empty con places
                    if (targetNode.ConnectionPlaces.Count < tempNode.ConnectionPlaces.Count)
                    {
                        targetNodePres.AddNewEmptyConnectionPlaces(
                            tempNode.ConnectionPlaces.Count - targetNode.ConnectionPlaces.Count);
                    }
                }

                // Indexes the target's places by the clone's count; only the last-node branch
                // above adds missing places to the target.
                for (var j = 0; j < tempNode.ConnectionPlaces.Count; j++)
                {
                    var targetConnPlace = targetNode.ConnectionPlaces[j];
                    var tempConnPlace = tempNode.ConnectionPlaces[j];

                    targetConnPlace.IsFixedLocation = tempConnPlace.IsFixedLocation;
                    targetConnPlace.IsCalibrated = tempConnPlace.IsCalibrated;

                    targetConnPlace.Caption = tempConnPlace.Caption;
                    targetConnPlace.Location.Matrix = tempConnPlace.Location.Matrix;

                    var targetConnPlacePresenter = TargetMechanismPresenter.GetConnectionPlacePresenter(targetConnPlace);
                    // Reload lets the presenter pick up the new matrix; a place with no presenter
                    // is skipped.
                    targetConnPlacePresenter?.Reload();


                    // Limits are copied only when both places have connections of the same kind. A
                    // linear connection paired with a rotary one copies nothing, and rotary
                    // connections have no Direction to copy.
                    if (targetConnPlace.Connection && tempConnPlace.Connection &&
                        targetConnPlace.Connection is LinearConnection linearConnection &&
                        tempConnPlace.Connection is LinearConnection tempLinearConnection)
                    {
                        linearConnection.Direction = tempLinearConnection.Direction;
                        linearConnection.Min = tempLinearConnection.Min;
                        linearConnection.Max = tempLinearConnection.Max;
                        linearConnection.Home = tempLinearConnection.Home;
                        linearConnection.DesignTimeValue = tempLinearConnection.DesignTimeValue;
                        linearConnection.IsInverted = tempLinearConnection.IsInverted;
                        linearConnection.IsLimitsEnabled = tempLinearConnection.IsLimitsEnabled;
                    }

                    if (targetConnPlace.Connection && tempConnPlace.Connection &&
                        targetConnPlace.Connection is RotaryConnection rotaryConnection &&
                        tempConnPlace.Connection is RotaryConnection tempRotaryConnection)
                    {
                        rotaryConnection.Min = tempRotaryConnection.Min;
                        rotaryConnection.Max = tempRotaryConnection.Max;
                        rotaryConnection.Home = tempRotaryConnection.Home;
                        rotaryConnection.DesignTimeValue = tempRotaryConnection.DesignTimeValue;
                        rotaryConnection.IsInverted = tempRotaryConnection.IsInverted;
                        rotaryConnection.IsLimitsEnabled = tempRotaryConnection.IsLimitsEnabled;
                    }
                }
            }

            // Reloads the visuals once, after all node data has been copied.
            await TargetMechanismPresenter.ReloadVisual();

            if (TargetMechanismPresenter.Mechanism is SwissType2FBMachine targetMech)
            {
                // use temp mechanism donor to copy over the toolblock reference
                targetMech.InitToolsBlocksFromDonor((SwissType2FBMachine)TemporaryMechanismPresenter.Mechanism);
            }

            TargetMechanismPresenter.EnableVisualProperties();
            // The clone is unlinked and dropped; the visual models moved over by CopyNodeChanges
            // now belong to the target.
            TemporaryMechanismPresenter.RemoveLinks();
            TemporaryMechanismPresenter = null;
            AssemblyContext.Assembly?.InvokeDataChanged();
            OnApplyChanges?.Invoke(TargetMechanismPresenter, CurrentMode);
            CameraOrbit.IsCustomUIOver = false;
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }

        // Runs even after an exception, so memory is freed and the UI is unblocked.
        UIContext.MainScene.StartFreeMemory();
        uiScene.UnBlockUI();
    }

    /// <summary>
    /// Copies one clone node's state onto the matching target node. Ignored collisions that involve
    /// the clone node are mapped by index to the target mechanism's nodes: a pair between clone
    /// nodes 2 and 5 becomes a pair between target nodes 2 and 5. That pair is added to the
    /// assembly unless an entry with the same first and second nodes, in that order, already
    /// exists.
    /// </summary>
    private static void CopyNodeChanges(Node sourceNode, Node tempNode, bool createAxisParamsIfNotExists,
        ref TempMechanismPresenter tempMechanismPres)
    {
        if (tempMechanismPres.IgnoreCollisionList.Count > 0)
        {
            foreach (var col in tempMechanismPres.IgnoreCollisionList.FindAll(col =>
                         col.FirstNode == tempNode || col.SecondNode == tempNode))
            {
                var tempFirstIdx = tempNode.Owner.Nodes.IndexOf(col.FirstNode);
                var tempSecondIdx = tempNode.Owner.Nodes.IndexOf(col.SecondNode);
                if (tempFirstIdx >= 0 && tempSecondIdx >= 0 && sourceNode.Owner.Nodes.Count > tempFirstIdx &&
                    sourceNode.Owner.Nodes.Count > tempSecondIdx)
                {
                    if (AssemblyContext.Assembly.IgnoreCollisionList.Find(col =>
                            col.FirstNode == sourceNode.Owner.Nodes[tempFirstIdx] &&
                            col.SecondNode == sourceNode.Owner.Nodes[tempSecondIdx]) == null)
                    {
                        AssemblyContext.Assembly.IgnoreCollisionList.Add(new Assembly.IgnoredCollision(
                            sourceNode.Owner.Nodes[tempFirstIdx],
                            sourceNode.Owner.Nodes[tempSecondIdx],
                            col.FirstNodeWithChildren, col.SecondNodeWithChildren));
                    }
                }
            }
        }

        sourceNode.Location.Matrix = tempNode.Location.Matrix;
        sourceNode.Name = tempNode.Name;

        // The only caller here passes false, so a target node without axis parameters does not get
        // any.
        if (createAxisParamsIfNotExists && !sourceNode.AxisParameters)
        {
            sourceNode.InitMachineAxisParameter(true);
        }

        if (sourceNode.AxisParameters)
        {
            sourceNode.AxisParameters.InitFromDonor(tempNode.AxisParameters);
        }

        // The target's old visual is unlinked and the clone's visual is handed over. The clone's
        // reference is then cleared, so the model has a single owner.
        sourceNode.VisualModel?.RemoveLinks();
        sourceNode.VisualModel = tempNode.VisualModel;
        tempNode.VisualModel = null;
    }

    /// <summary>
    /// Advances only from the 3D model page to the kinematic page, by setting ActiveIndex and
    /// notifying; on any other page it only hides Next.
    /// </summary>
    public async void NextEditMechanismStage()
    {
        var canChange = await CanCloseActivePanel();
        if (!canChange)
        {
            return;
        }

        BtnNext.gameObject.SetActive(false);
        switch (CurrentPage)
        {
            case STM_ParametersPage._3DModel:
                ActiveIndex = (int)STM_ParametersPage.Kinematic;
                NotifyActivePanelChanged();
                break;
        }
    }

    /// <summary>
    /// Stops the simulation, clears every sub-panel and releases the clone without copying, so the
    /// target keeps its state from before Edit.
    /// </summary>
    public void CancelEditMechanismChanged()
    {
        BtnNext.gameObject.SetActive(false);
        BtnApply.gameObject.SetActive(true);
        SimulationPanel.StopSimulation(false);
        MechanismColorsPanel.Clear();
        Edit3DModelPanel.Clear();
        STM_EditKinematicPanel.Clear();
        STM_EditAxesTools.Clear();
        if (TemporaryMechanismPresenter)
        {
            if (TemporaryMechanismPresenter is TempMechanismPresenter temp)
            {
                temp.HideVisual();
                temp.RemoveLinks();
            }
        }

        TemporaryMechanismPresenter = null;
        OnCancelChanges?.Invoke(TargetMechanismPresenter, CurrentMode);
        CameraOrbit.IsCustomUIOver = false;
        UIContext.MainScene.StartFreeMemory();
    }

    public event UnityAction<MechanismPresenter, Mode> OnApplyChanges;
    public event UnityAction<MechanismPresenter, Mode> OnCancelChanges;
}
