/*
 * Runs a multi-page editor for one mechanism. Edit clones the given presenter, and every page (3D
 * model, TCP, kinematics, simulation, style) is initialised with that hidden clone, so the
 * original stays untouched while the user works. Each page-entry method first runs CheckPanels for
 * the page being left, which applies that sub-panel's edits to the clone and clears the
 * sub-panels, and only then records the new CurrentPage. ApplyEditMechanismChanges copies the
 * clone back into the original and raises OnApplyChanges: milling machines get their nodes
 * rebuilt, other mechanisms are synced node by node by index. CancelEditMechanismChanged discards
 * the clone and raises OnCancelChanges.
 */
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller;
using Assets.Scripts.Controller.Builder;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Extensions;
using Assets.Scripts.Helper.Axis;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Assets.Scripts.Controller.Context.Data;
public class MechanismParametersPanel : ParametersPanel
{
    /// <summary>
    /// The integer value of each member is passed to Show, HidePanel and ActiveIndex as a page
    /// index, so the member order must match the order of the pages in the panel. For example,
    /// STM_EditTCP is index 5.
    /// </summary>
    public enum MechanismParametersPage
    {
        _3DModel,
        EditTCP,
        Kinematic,
        Simulation,
        Style,
        STM_EditTCP
    }
    /// <summary>
    /// Chosen in Edit and passed back unchanged through OnApplyChanges and OnCancelChanges, so
    /// listeners can tell a new mechanism from an existing one.
    /// </summary>
    public enum Mode
    {
        Add,
        Edit
    }
    public EditMechanism3DModelPanel EditMechanism3DModelPanel;
    public EditTCPPanel EditTCPPanel;
    public EditMechanismKinematicPanel EditMechanismKinematicPanel;
    public SimulationPanel SimulationPanel;
    public EditMechanismStylePanel MechanismColorsPanel;
    public STM_EditTCPPanel STM_EditTCPPanel;
    public GameObject RelativeOptionContent;
    public EditTransformPanel EditTransformPanel;

    /// <summary>
    /// Body's bottom offset is switched between the Footer height and the Buttons height plus 10,
    /// depending on whether the transform editor is shown.
    /// </summary>
    public RectTransform Body;
    public RectTransform Footer;
    public RectTransform Buttons;

    public Button BtnApply;
    public Button BtnNext;
    public Button BtnCancel;

    /// <summary>
    /// The mechanism the panel was opened for. It is written to only in ApplyEditMechanismChanges
    /// and is never changed by the pages themselves.
    /// </summary>
    private MechanismPresenter TargetMechanismPresenter;
    /// <summary>
    /// A clone of the target made in Edit that every page edits. It is set to null after apply or
    /// cancel, so page methods must not run after either.
    /// </summary>
    private MechanismPresenter TemporaryMechanismPresenter;

    /// <summary>
    /// The page whose unapplied edits are pending. CheckPanels reads it before it is overwritten,
    /// and CanCloseActivePanel uses it to decide which page may block leaving.
    /// </summary>
    private MechanismParametersPage CurrentPage;
    private Mode CurrentMode;
    /// <summary>
    /// Raised after the clone's data has been copied into the target and the clone released.
    /// </summary>
    public event UnityAction<MechanismPresenter, Mode> OnApplyChanges;
    public event UnityAction<MechanismPresenter, Mode> OnCancelChanges;
    private void Awake()
    {
        // Specify callback method for UI calb
        CanChangeActivePanel = CanCloseActivePanel;
    }

    public void ShowEditTransformPanel()
    {
        // Moves the body's bottom edge up to the footer height, which leaves room for the
        // transform editor shown below it.
        Body.offsetMin = new Vector2(Body.offsetMin.x, Footer.sizeDelta.y);

        EditTransformPanel.ClearSelection();
        EditTransformPanel.Show();
    }

    public void HideEditTransformPanel()
    {
        // With the transform editor hidden, only the button row plus a 10-unit margin is reserved.
        // For example, a 40-unit button row gives a bottom offset of 50.
        Body.offsetMin = new Vector2(Body.offsetMin.x, Buttons.sizeDelta.y + 10);

        EditTransformPanel.ClearSelection();
        EditTransformPanel.Hide();
    }

    public void ChangeRelativeOptionVisibility(bool vis)
    {
        RelativeOptionContent.SetActive(vis);
        // The transform editor's height follows the option row: 78 when the row is visible and 50
        // when it is hidden. The width is kept as it is.
        RectTransform editTransformRT = EditTransformPanel.GetComponent<RectTransform>();
        if (editTransformRT)
        {
            editTransformRT.sizeDelta = new Vector2(editTransformRT.sizeDelta.x, vis ? 78 : 50);
        }
    }



    // Init panel used for editing and adding mechanism
    public async Task Edit(MechanismPresenter mechanism, bool addMechanismMode)
    {
        // The default page is Kinematic. End effectors open on the TCP page for the current
        // assembly mode, and fixed objects open on the 3D model page. Add mode always starts on
        // the 3D model page, so adding an end effector still opens _3DModel first.
        IsButtonsInteractable = true;
        MechanismParametersPage pageToOpen = MechanismParametersPage.Kinematic;
        if (mechanism.Mechanism is EndEffector)
        {
            pageToOpen = AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.SwissTypeMachineBuilding ?  MechanismParametersPage.STM_EditTCP : MechanismParametersPage.EditTCP;
        } 
        else if(mechanism.Mechanism is FixedObject)
        {
            pageToOpen = MechanismParametersPage._3DModel;
        }
        if (addMechanismMode)
        {
            pageToOpen = MechanismParametersPage._3DModel;
            CurrentMode = Mode.Add;
        }
        else
        {
            CurrentMode = Mode.Edit;
        }
        CurrentPage = pageToOpen;

        ShowEditTransformPanel();

        // All later edits go to the clone, which is created hidden. Its base node is then placed
        // at the world origin with an identity matrix, so the pages edit it in a neutral position.
        TargetMechanismPresenter = mechanism;
        TemporaryMechanismPresenter = await mechanism.CreateClone();
        TemporaryMechanismPresenter.HideVisual();

        MathUtils.SetTransformFromWorldMatrix(TemporaryMechanismPresenter.Base.NodeGO.transform, Matrix4x4.identity, true);

        // The start page is shown before the unsupported pages are hidden. Which pages stay
        // depends on the mechanism type, checked in the order below. A plain end effector loses
        // Kinematic and Simulation, and each end effector keeps only the TCP page that matches the
        // assembly mode.
        Show((int) pageToOpen);
        // Disable unsupported edit pages time line
        if (TargetMechanismPresenter.Mechanism is EndEffector)
        {
            if (!(TargetMechanismPresenter.Mechanism is CompositeEndEffector))
            {
                HidePanel((int)MechanismParametersPage.Kinematic);
                HidePanel((int)MechanismParametersPage.Simulation);

            }
            if (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.SwissTypeMachineBuilding)
            {
                HidePanel((int)MechanismParametersPage.EditTCP);
            } else
            {
                HidePanel((int)MechanismParametersPage.STM_EditTCP);
            }
        }
        else if (TargetMechanismPresenter.Mechanism is FixedTable)
        {
            HidePanel((int)MechanismParametersPage.Simulation);
            HidePanel((int)MechanismParametersPage.EditTCP);
            HidePanel((int)MechanismParametersPage.STM_EditTCP);
        }
        else if(TargetMechanismPresenter.Mechanism is FixedObject)
        {
            // A fixed object keeps only the 3D model and style pages.
            HidePanel((int)MechanismParametersPage.Kinematic);
            HidePanel((int)MechanismParametersPage.Simulation);
            HidePanel((int)MechanismParametersPage.EditTCP);
            HidePanel((int)MechanismParametersPage.STM_EditTCP);
        }else if (TargetMechanismPresenter.Mechanism.GetType() != typeof(CompositeEndEffector))
        {
            HidePanel((int)MechanismParametersPage.EditTCP);
            HidePanel((int)MechanismParametersPage.STM_EditTCP);
        }

        UIContext.MainScene.StartFreeMemory();
    }

    public async Task Edit3DModels()
    {
        // The pending edits of the page being left are applied first. CheckPanels also hides
        // BtnNext when leaving this page, so the button is shown again below only in add mode for
        // mechanisms that are not fixed objects.
        await CheckPanels(CurrentPage);

        if (CurrentMode == Mode.Add && !(TargetMechanismPresenter.Mechanism is FixedObject))
        {
            BtnNext.gameObject.SetActive(true);
        }

        CurrentPage = MechanismParametersPage._3DModel;

        ShowEditTransformPanel();

        // The 3D model page works with the clone's visual hidden, and its connection places are at
        // their design-time values.
        TemporaryMechanismPresenter.HideVisual();

        MainSceneController.ChangeConnectionPositions(TemporaryMechanismPresenter, MainSceneController.ConnPlacePosition.DesignTimeValue);

        await EditMechanism3DModelPanel.Init(TemporaryMechanismPresenter);
    }

    public async Task EditTCP()
    {
        // CheckPanels reads CurrentPage, so CurrentPage must be overwritten only after it has run.
        // Otherwise the edits of the page being left would not be applied.
        await CheckPanels(CurrentPage);

        CurrentPage = MechanismParametersPage.EditTCP;

        HideEditTransformPanel();

        TemporaryMechanismPresenter.ShowVisual();

        EditTCPPanel.Init(TemporaryMechanismPresenter);
    }

    public async Task STM_EditTCP()
    {
        await CheckPanels(CurrentPage);

        CurrentPage = MechanismParametersPage.STM_EditTCP;

        HideEditTransformPanel();

        TemporaryMechanismPresenter.ShowVisual();

        STM_EditTCPPanel.Init(TemporaryMechanismPresenter);
    }

    public async Task EditKinematic()
    {
        await CheckPanels(CurrentPage);

        CurrentPage = MechanismParametersPage.Kinematic;

        ShowEditTransformPanel();

        TemporaryMechanismPresenter.ShowVisual();

        // The kinematic page places connections at design-time values, while the simulation and
        // style pages use Home. The floor is redrawn under the clone's base node once the panel is
        // ready.
        MainSceneController.ChangeConnectionPositions(TemporaryMechanismPresenter, MainSceneController.ConnPlacePosition.DesignTimeValue);

        await EditMechanismKinematicPanel.Init(TemporaryMechanismPresenter);

        UIContext.MainScene?.Floor.DrawFloor(TemporaryMechanismPresenter?.Base?.NodeGO);
    }

    public async Task StartMechanismSimulation()
    {
        await CheckPanels(CurrentPage);
        CurrentPage = MechanismParametersPage.Simulation;

        HideEditTransformPanel();

        TemporaryMechanismPresenter.ShowVisual();
        // The STM end effectors are shown and the connections are moved to their home position
        // before the simulation starts, so it starts from that pose.
        await STMEndEffectorsContext.Instance.ShowSTMEndEffectors(TemporaryMechanismPresenter);
        MainSceneController.ChangeConnectionPositions(TemporaryMechanismPresenter, MainSceneController.ConnPlacePosition.Home);

        await SimulationPanel.StartSimulation(TemporaryMechanismPresenter);
        UIContext.MainScene?.Floor.DrawFloor(TemporaryMechanismPresenter?.Base?.NodeGO);
    }

    public async Task EditColors()
    {
        await CheckPanels(CurrentPage);

        CurrentPage = MechanismParametersPage.Style;

        HideEditTransformPanel();

        TemporaryMechanismPresenter.ShowVisual();
        // The style page also shows connections at Home, and it redraws the floor under the clone
        // like the kinematic and simulation pages do.
        MainSceneController.ChangeConnectionPositions(TemporaryMechanismPresenter, MainSceneController.ConnPlacePosition.Home);

        MechanismColorsPanel.Init(TemporaryMechanismPresenter);
        UIContext.MainScene?.Floor.DrawFloor(TemporaryMechanismPresenter?.Base?.NodeGO);
    }

    // Process all panels that can contain changes
    private async Task CheckPanels(MechanismParametersPage lastPage)
    {
        // Only the page that was left gets its Apply call. Leaving the simulation page also stops
        // the running simulation. An exception from any Apply is logged and swallowed, so the
        // clearing below still runs and navigation continues.
        try
        {
            switch (lastPage)
            {
                case MechanismParametersPage._3DModel:
                    await EditMechanism3DModelPanel.Apply();
                    BtnNext.gameObject.SetActive(false);
                    break;
                case MechanismParametersPage.EditTCP:
                    EditTCPPanel.Apply();
                    break;
                case MechanismParametersPage.Kinematic:
                    EditMechanismKinematicPanel.Apply();
                    break;
                case MechanismParametersPage.Simulation:
                    SimulationPanel.Apply();
                    SimulationPanel.StopSimulation(false);
                    break;
                case MechanismParametersPage.Style:
                    MechanismColorsPanel.Apply();
                    break;
                case MechanismParametersPage.STM_EditTCP:
                    STM_EditTCPPanel.Apply();
                    break;
            }
        }catch(Exception ex)
        {
            MLogger.Error(ex);
        }
        // All five editing sub-panels are cleared whatever page was left. The simulation panel is
        // not among them and is only stopped when its own page is left.
        EditTCPPanel.Clear();
        EditMechanism3DModelPanel.Clear();
        EditMechanismKinematicPanel.Clear();
        MechanismColorsPanel.Clear();
        STM_EditTCPPanel.Clear();
    }

    /// <summary>
    /// Only the 3D model and kinematic pages can block leaving. Their CanClosePanel returns a
    /// nullable bool, and a null answer is asked again until it is true or false. Every other page
    /// returns true.
    /// </summary>
    private async Task<bool> CanCloseActivePanel()
    {
        bool result = true;

        switch (CurrentPage)
        {
            case MechanismParametersPage._3DModel:
                // vis is declared in the first case but also used by the second, since a switch
                // shares one scope.
                bool? vis;
                while ((vis = await EditMechanism3DModelPanel.CanClosePanel()) == null) ;
                result = vis.Value;
                break;
            case MechanismParametersPage.Kinematic:
                while ((vis = await EditMechanismKinematicPanel.CanClosePanel()) == null) ;
                result = vis.Value;
                break;
        }

        return result;
    }




    /// <summary>
    /// Runs as async void, so callers cannot await it. Errors inside the try are logged rather than
    /// raised. If the page refuses to close, it returns before the UI is blocked. Otherwise the
    /// current page's edits are applied to the clone before anything is copied into the target.
    /// </summary>
    public async void ApplyEditMechanismChanges()
    {
        if (!await CanCloseActivePanel())
            return;
        await CheckPanels(CurrentPage);
        UIContext.MainScene.BlockUI();

        try
        {
            TemporaryMechanismPresenter.HideVisual();
            // The clone is expected to be a TempMechanismPresenter, whose IgnoreCollisionList and
            // SourceTempConnectionPlaces are read during the copy. If it is not, the cast throws
            // and the catch below logs it.
            TempMechanismPresenter tempMechanismPres = (TempMechanismPresenter)TemporaryMechanismPresenter;

            { // Save on TargetMechanismPresenter
                TargetMechanismPresenter.Mechanism.InitFromDonor(TemporaryMechanismPresenter.Mechanism);
                TargetMechanismPresenter.UpdateInfo();

                // In milling-machine mode the target is rebuilt. Every node except the base is
                // removed, then new nodes are created from the clone's node presenters,
                // reconnected by index, and given the clone's tool and workpiece places.
                if (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.MillingMachineBuilding)
                {
                    MillingMachine targetMillMechanism = (MillingMachine)TargetMechanismPresenter.Mechanism;
                    targetMillMechanism.ToolHolderType = ((MillingMachine)TemporaryMechanismPresenter.Mechanism).ToolHolderType.Clone();
                    // The assembly's ignore list is emptied here. It is refilled by
                    // setNodePresenter with the clone's pairs, mapped onto target nodes.
                    AssemblyContext.Assembly.IgnoreCollisionList.Clear();
                    foreach (var cur in TargetMechanismPresenter.NodePresenters)
                    {
                        // The base node stays, but only its tool, workpiece and incoming base
                        // connection places survive. All of its connection place presenters and
                        // their objects are destroyed.
                        if (cur.Node.IsBaseNode())
                        {
                            foreach(var a in cur.ConnectionPlacePresenters)
                            {
                                UnityEngine.Object.DestroyImmediate(a.GameObject);
                                UnityEngine.Object.DestroyImmediate(a.HierarchyGO);
                                if(a.VisualObject)
                                    UnityEngine.Object.DestroyImmediate(a.VisualObject.gameObject);
                            }
                            cur.ConnectionPlacePresenters.Clear();
                            cur.Node.ConnectionPlaces.RemoveAll(c => c != targetMillMechanism.ToolConnectionPlace && c != targetMillMechanism.WorkpieceConnectionPlace && c != targetMillMechanism.IncomingBaseConnectionPlace);
                            continue;
                        }
                        else
                        {
                            AssemblyContext.Assembly.IgnoreCollisionList.RemoveAll(col => col.FirstNode == cur.Node || col.SecondNode == cur.Node);
                        }
                        // Nodes are removed from the mechanism inside the loop. The presenter list
                        // itself is only trimmed afterwards by RemoveAll, so the foreach never
                        // changes the list it is iterating.
                        TargetMechanismPresenter.Mechanism.RemoveNode(cur.Node);
                        UnityEngine.Object.DestroyImmediate(cur.NodeGO);
                        UnityEngine.Object.DestroyImmediate(cur.ImageGO);
                    }
                    TargetMechanismPresenter.NodePresenters.RemoveAll(n => !n.Node.IsBaseNode());
                    foreach (var node in TemporaryMechanismPresenter.NodePresenters)
                    {
                        if (node.Node.IsBaseNode())
                        {
                            // The clone's base node data goes into the existing target base node
                            // without creating axis parameters. Every other clone node becomes a
                            // new fixed node with the same name, and gets axis parameters if it
                            // lacks them.
                            setNodePresenter(TargetMechanismPresenter.Mechanism.BaseNode, node.Node, false);
                        }
                        else
                        {
                            Node tempNode1 = TargetMechanismPresenter.Mechanism.AddNode(node.Node.Name, null, Node.ConnectionType.Fixed);

                            setNodePresenter(tempNode1, node.Node, true);
                            await TargetMechanismPresenter.AddNewNodePresenter(tempNode1);
                            // Returns control to the scheduler after each presenter is added, so
                            // the rebuild is spread across several continuations.
                            await Task.Yield();
                        }
                    }

                    // Parents are matched by position: the target's nodes were appended in the
                    // same order as the clone's, so index i means the same node in both lists. For
                    // example, if clone node 3 has its parent at index 1, target node 3 is
                    // connected to target node 1 with the clone's connection type and connection
                    // data. A parent that is not found in the list is skipped.
                    for (int i = 1; i < TemporaryMechanismPresenter.Mechanism.Nodes.Count; i++)
                    {
                        Node nodeT = TemporaryMechanismPresenter.Mechanism.Nodes[i];
                        Node parentT = nodeT.GetParent();
                        int idx = TemporaryMechanismPresenter.Mechanism.Nodes.IndexOf(parentT);
                        if (idx >= 0)
                        {
                            Node source = TargetMechanismPresenter.Mechanism.Nodes[i];
                            Node parsource = TargetMechanismPresenter.Mechanism.Nodes[idx];
                            source.ConnectToNode(parsource, nodeT.GetIncomingConnectionType());
                            ConnectionUtils.SetConnectionDataFromOtherConnection(source.GetIncomingConnectionPlace(), nodeT.GetIncomingConnectionPlace());
                        }
                    }
                    var tempMillMechanism = (MillingMachine)TemporaryMechanismPresenter.Mechanism;
                    var targetMillMechanism2 = (MillingMachine)TargetMechanismPresenter.Mechanism;
                    
                    // The tool and workpiece places move to the target nodes at the same indexes
                    // as their owners in the clone. Then their matrix and caption are copied.
                    var idxOfTempToolConnectionPlace = TemporaryMechanismPresenter.Mechanism.Nodes.IndexOf(tempMillMechanism.ToolConnectionPlace.Owner);
                    var idxOfTempWorkpiece = TemporaryMechanismPresenter.Mechanism.Nodes.IndexOf(tempMillMechanism.WorkpieceConnectionPlace.Owner);
                    
                    targetMillMechanism2.ToolConnectionPlace.ChangeOwner(targetMillMechanism2.Nodes[idxOfTempToolConnectionPlace]);
                    targetMillMechanism2.WorkpieceConnectionPlace.ChangeOwner(targetMillMechanism2.Nodes[idxOfTempWorkpiece]);
                    
                    targetMillMechanism2.ToolConnectionPlace.Location.Matrix = tempMillMechanism.ToolConnectionPlace.Location.Matrix;
                    targetMillMechanism2.ToolConnectionPlace.Caption = tempMillMechanism.ToolConnectionPlace.Caption;
                    
                    targetMillMechanism2.WorkpieceConnectionPlace.Location.Matrix = tempMillMechanism.WorkpieceConnectionPlace.Location.Matrix;
                    targetMillMechanism2.WorkpieceConnectionPlace.Caption = tempMillMechanism.WorkpieceConnectionPlace.Caption;
                    
                    // After the rebuild, each non-base node's object is placed under its parent's
                    // object, and the connection places of every node presenter are set up again.
                    foreach (var nodePresenter in TargetMechanismPresenter.NodePresenters)
                    {
                        if (!nodePresenter.Node.IsBaseNode())
                        {
                            var parentPresenter = TargetMechanismPresenter.GetNodePresenter(nodePresenter.Node.GetParent());
                            if (parentPresenter)
                                nodePresenter.NodeGO.transform.parent = parentPresenter.NodeGO.transform;
                        }
                        await MechanismPresenterBuilder.InitConnPlaces(nodePresenter);
                    }
                }
                else
                {
                    // In any other assembly mode, only Swiss-type machine assemblies and end
                    // effectors have their node data copied. Other mechanisms go straight to the
                    // visual reload below.
                    if (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.SwissTypeMachineBuilding || TargetMechanismPresenter.Mechanism is EndEffector)
                    {
                        // Target and clone node presenters are paired by list index. Cloned nodes
                        // are skipped because their presenters are removed and rebuilt after the
                        // copy.
                        for (int i = 0; i < TargetMechanismPresenter.NodePresenters.Count; i++)
                        {
                            NodePresenter nodePresenter = TargetMechanismPresenter.NodePresenters[i];
                            if (!nodePresenter.Node.IsClonedNode)
                            {
                                // -------- START ----- Set values of temporary node presenters to real mechanism
                                NodePresenter tempNodePresenter = TemporaryMechanismPresenter.NodePresenters[i];
                                Node sourceNode = nodePresenter.Node;
                                Node tempNode = tempNodePresenter.Node;
                                setNodePresenter(sourceNode, tempNode, false);
                                // On the last node, connection places that have no counterpart in
                                // the clone are removed together with their presenters. Then empty
                                // places are added until the count matches the clone. For example,
                                // 2 source places against 4 clone places adds 2.
                                if (sourceNode.IsLastNode())
                                {
                                    TempMechanismPresenter tempPresenter = (TempMechanismPresenter) TemporaryMechanismPresenter;
                                    foreach (var item in tempPresenter.SourceTempConnectionPlaces)
                                    {
                                        var key = item.Key;
                                        var tempConPlace = item.Value;
                                        ConnectionPlacePresenter removeConnPlace = nodePresenter.Owner.GetConnectionPlacePresenter(key);
                                        if (!tempConPlace && removeConnPlace)
                                        {
                                            key.Owner.ConnectionPlaces.Remove(key);
                                            removeConnPlace.Owner.ConnectionPlacePresenters.Remove(removeConnPlace);
                                            removeConnPlace.RemoveLinks();
                                        }
                                    }
                                    if (sourceNode.ConnectionPlaces.Count < tempNode.ConnectionPlaces.Count)
                                    {
                                        nodePresenter.AddNewEmptyConnectionPlaces(tempNode.ConnectionPlaces.Count - sourceNode.ConnectionPlaces.Count);
                                    }
                                }
                                // The node is reconnected to its own parent only when the clone
                                // changed the incoming connection type, as in a switch between
                                // fixed and movable.
                                if (!tempNode.IsBaseNode() && tempNode.GetIncomingConnectionType() != sourceNode.GetIncomingConnectionType())
                                {
                                    sourceNode.ConnectToNode(sourceNode.GetParent(), tempNode.GetIncomingConnectionType());
                                }
                                // Places are copied by index, only as far as the target has
                                // places, and each copied place's presenter is reloaded.
                                for (int j = 0; j < tempNode.ConnectionPlaces.Count; j++)
                                {
                                    if (j < sourceNode.ConnectionPlaces.Count)
                                    {
                                        ConnectionPlace tempConnePlace = tempNode.ConnectionPlaces[j];
                                        ConnectionPlace sourceConnePlace = sourceNode.ConnectionPlaces[j];
                                        sourceConnePlace.InitFromDonor(tempConnePlace);
                                        TargetMechanismPresenter.GetConnectionPlacePresenter(sourceConnePlace)?.Reload();
                                        if (sourceConnePlace.Connection && tempConnePlace.Connection)
                                        {

                                            // The target's engine flag is written onto the clone's
                                            // connection before the donor copy, so the copy reads
                                            // the target's own HasEngine value.
                                            if (sourceConnePlace.Connection is MovableConnection sourceConneMovable && tempConnePlace.Connection is MovableConnection tempConneMovable)
                                            {
                                                tempConneMovable.HasEngine = sourceConneMovable.HasEngine;
                                            }
                                            else if (!(sourceConnePlace.Connection is FixedConnection) ||
                                                     !(tempConnePlace.Connection is FixedConnection))
                                            {
                                                // Connection types that do not match are only logged
                                                // at Info level, and the copy below is still
                                                // attempted.
                                                MLogger.Log(
                                                    "Error: Type of Temp and Source connection place in " +
                                                    "'MechanismParametersPanel.ApplyEditMechanismChanges() ID:2' do not match",
                                                    LogLevels.Info);
                                            }

                                            sourceConnePlace.Connection?.InitFromDonor(tempConnePlace.Connection);
                                        }
                                    }
                                }
                                // ----------------- END ----------------------------------------------

                                if (!(TargetMechanismPresenter.Mechanism is Robot ||
                                      TargetMechanismPresenter.Mechanism is EndEffector ||
                                      TargetMechanismPresenter.Mechanism is Machine) && sourceNode.IsLastNode())
                                {
                                    // This hierarchy fix-up only applies to mechanisms that are
                                    // not robots, end effectors or machines. It re-parents what
                                    // hangs below the last node's outgoing places.
                                    List<ConnectionPlace> outcomingConnectors = sourceNode.GetOutcomingConnectionPlaces();

                                    if (outcomingConnectors.Count > 0)
                                    {
                                        if (outcomingConnectors.Count == 1 && !outcomingConnectors[0].IsEmpty()) //For fixed and type machines
                                        {
                                            // With a single connected outgoing place, the first
                                            // child mechanism in its hierarchy object is moved
                                            // under the owning mechanism's hierarchy. Then the
                                            // place's hierarchy object is destroyed at the end of
                                            // the frame.
                                            ConnectionPlacePresenter novyParent = nodePresenter.ConnectionPlacePresenters.Find(
                                                c => c.ConnectionPlace == outcomingConnectors[0]);

                                            if (novyParent.HierarchyGO)
                                            {
                                                List<GameObject> children = novyParent.HierarchyGO.GetChilds();
                                                if (children.Count > 0)
                                                {
                                                    var ch = UIContext.MainScene?.Helper.FindMechanismPresenterByHierarchyGO(children[0]);
                                                    if (ch)
                                                    {
                                                        ch.HierarchyGO.transform.parent = novyParent.Owner.Owner.HierarchyGO.transform;
                                                    }
                                                }
                                            }

                                            UnityEngine.Object.Destroy(novyParent.HierarchyGO);
                                        }
                                        else // only mobile machines
                                        {
                                            // Each outgoing place that has no hierarchy object
                                            // gets one, and a mechanism already connected to that
                                            // place is moved under it.
                                            foreach (ConnectionPlacePresenter cpp in nodePresenter
                                                .ConnectionPlacePresenters)
                                            {
                                                if (outcomingConnectors.Contains(cpp.ConnectionPlace))
                                                {
                                                    if (!cpp.HierarchyGO)
                                                    {
                                                        cpp.InitHierarchyGO();
                                                        if (!cpp.ConnectionPlace.IsEmpty())
                                                        {
                                                            var ch = UIContext.MainScene?.Helper.FindMechanismPresenterByMechanism(cpp.ConnectionPlace.Connection.Child.Owner.Owner);
                                                            if (ch)
                                                            {
                                                                ch.HierarchyGO.transform.parent = cpp.HierarchyGO.transform;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // ----------------- END ----------------------------------------------

                await TargetMechanismPresenter.ReloadVisual();
                // Cloned node presenters are removed before the composite effector's spot axis is
                // cloned again, and they are rebuilt only afterwards. This way they follow the
                // clone count copied from the temporary effector.
                TargetMechanismPresenter.RemoveClonedNodesPresenters();
                if (TargetMechanismPresenter.Mechanism is EndEffector endEffector && TemporaryMechanismPresenter.Mechanism is EndEffector tempEffector)
                {
                    // An end effector that is not the active one stays hidden after the reload.
                    // Every end effector gets its additional TCP transform back.
                    if (!endEffector.IsActiveEffector)
                    {
                        TargetMechanismPresenter.HideVisual();
                    }

                    UIContext.MainScene.Helper.AddAditionalTransformToTCP(TargetMechanismPresenter);

                    if (TemporaryMechanismPresenter.Mechanism is CompositeEndEffector tempCompositeEndEffector)
                    {
                        if (TargetMechanismPresenter.Mechanism is CompositeEndEffector compositeEndEffector)
                        {
                            compositeEndEffector.CloneSpotAxis(tempCompositeEndEffector.SpotAxis.ClonedNodes.Count);
                        }
                    }
                }

                TargetMechanismPresenter.InitClonedNodesPresenters();
                if (TargetMechanismPresenter.Mechanism is Robot && TemporaryMechanismPresenter.Mechanism is Robot)
                {
                    UIContext.MainScene.Helper.InitRobotAdditionalConnectors(TargetMechanismPresenter);
                }


                // Visual properties are turned back on only for a target that is visible.
                if (TargetMechanismPresenter.IsVisible())
                {
                    TargetMechanismPresenter.ShowVisual();
                    TargetMechanismPresenter.EnableVisualProperties();
                }
            }

            // The clone is released and the field set to null before listeners run. The reference
            // is gone before OnApplyChanges is raised.
            TemporaryMechanismPresenter.RemoveLinks();
            TemporaryMechanismPresenter = null;

            AssemblyContext.Assembly?.InvokeDataChanged();
            OnApplyChanges?.Invoke(TargetMechanismPresenter, CurrentMode);
            CameraOrbit.IsCustomUIOver = false;
            // Copies one clone node into one target node. The clone's ignored collision pairs that
            // involve the node are moved over by node index: a pair of clone nodes 2 and 4 becomes
            // target nodes 2 and 4. Pairs whose indexes are missing in either mechanism are
            // skipped, and so is a pair already listed with the same first and second node.
            void setNodePresenter(Node sourceNode, Node tempNode, bool createAxisParamsIfNotExists)
            {
                if (tempMechanismPres.IgnoreCollisionList.Count > 0)
                {
                    var arr = tempMechanismPres.IgnoreCollisionList.FindAll(col => col.FirstNode == tempNode || col.SecondNode == tempNode);
                    foreach (var item in arr)
                    {
                        var tempFirstIdx = tempNode.Owner.Nodes.IndexOf(item.FirstNode);
                        var tempSecondIdx = tempNode.Owner.Nodes.IndexOf(item.SecondNode);
                        if (tempFirstIdx >= 0 && tempSecondIdx >= 0 && sourceNode.Owner.Nodes.Count > tempFirstIdx && sourceNode.Owner.Nodes.Count > tempSecondIdx && AssemblyContext.Assembly.IgnoreCollisionList.Find(col => col.FirstNode == sourceNode.Owner.Nodes[tempFirstIdx] && col.SecondNode == sourceNode.Owner.Nodes[tempSecondIdx]) == null)
                        {
                            AssemblyContext.Assembly.IgnoreCollisionList.Add(new Assembly.IgnoredCollision(sourceNode.Owner.Nodes[tempFirstIdx], sourceNode.Owner.Nodes[tempSecondIdx], item.FirstNodeWithChildren, item.SecondNodeWithChildren));
                        }
                    }
                }

                // Node transform
                sourceNode.Location.Matrix = tempNode.Location.Matrix;
                // Axis parameters are created only when requested and missing. Without them, the
                // clone's axis values are not copied.
                sourceNode.Name = tempNode.Name;

                // Axis Values
                if (createAxisParamsIfNotExists && !sourceNode.AxisParameters)
                {
                    AxesParametersHelper.InitMachineAxisParameter(sourceNode, true);
                }
                if (sourceNode.AxisParameters)
                {
                    sourceNode.AxisParameters.InitFromDonor(tempNode.AxisParameters);
                }
                // The visual model is handed over rather than shared. The target's old model is
                // unlinked, and the clone's reference is cleared so only the target holds the
                // model.
                sourceNode.VisualModel?.RemoveLinks();
                sourceNode.VisualModel = tempNode.VisualModel;
                tempNode.VisualModel = null;
            }
        }
        catch (Exception ex)
        {
            MLogger.Error(ex);
        }
        // These two calls run even after a logged error, so the UI blocked above is always
        // unblocked.
        UIContext.MainScene.StartFreeMemory();
        UIContext.MainScene.UnBlockUI();
    }

    /// <summary>
    /// Only leaving the 3D model page moves forward. End effectors go to the TCP page for the
    /// assembly mode (STM_EditTCP, index 5, in Swiss-type mode), and everything else goes to
    /// Kinematic. On any other page this only hides Next, once the current page allows closing.
    /// </summary>
    public async void NextEditMechanismStage()
    {
        if (!await CanCloseActivePanel())
            return;
        BtnNext.gameObject.SetActive(false);

        if (CurrentPage == MechanismParametersPage._3DModel)
        {
            ActiveIndex = TargetMechanismPresenter.Mechanism is EndEffector ? (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.SwissTypeMachineBuilding ? (int)MechanismParametersPage.STM_EditTCP : (int)MechanismParametersPage.EditTCP) : (int) MechanismParametersPage.Kinematic;
            NotifyActivePanelChanged();
        }
    }

    /// <summary>
    /// Discards all pending edits. The simulation is stopped, the kinematic panel is cleared with
    /// true and the others without arguments, and the clone is hidden and unlinked only when it is
    /// a TempMechanismPresenter. The target was never written to, so it stays as it was before
    /// Edit.
    /// </summary>
    public void CancelEditMechanismChanged()
    {
        BtnNext.gameObject.SetActive(false);
        BtnApply.gameObject.SetActive(true);
        SimulationPanel.StopSimulation(false);

        EditTCPPanel.Clear();
        EditMechanismKinematicPanel.Clear(true);
        EditMechanism3DModelPanel.Clear();
        MechanismColorsPanel.Clear();
        STM_EditTCPPanel.Clear();

        if (TemporaryMechanismPresenter)
        {
            if(TemporaryMechanismPresenter is TempMechanismPresenter tempMechanismPresenter)
            {
                tempMechanismPresenter.HideVisual();

                tempMechanismPresenter.RemoveLinks();
            }
        }
        TemporaryMechanismPresenter = null;
        // The field is set to null before the event, so listeners get only the untouched target
        // and the mode.
        OnCancelChanges?.Invoke(TargetMechanismPresenter, CurrentMode);
        CameraOrbit.IsCustomUIOver = false;
        UIContext.MainScene.StartFreeMemory();
    }
}
