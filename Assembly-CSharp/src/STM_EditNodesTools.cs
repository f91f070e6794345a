/*
 * Edits the tool holders, sockets and spindle tools of a SwissType2FBMachine in the scene. Init
 * mirrors the node hierarchy as kinematic-joint markers, shows end effectors, builds tool-count
 * panels for each node type and snapshots each node image's world matrix; Clear tears this down
 * and unsubscribes. Update raycasts the mouse onto tool markers to hover, select, ctrl-drag with
 * snapping, or open a socket's end-effector menu. Marker moves reach the node model through
 * SetJointTransform_FromGameObjectToModel, which the transform panel also fires, and Apply puts
 * node images back at their snapshot. ToolsConnectionPlaces and KinematicJointsList link markers
 * to nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Data;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Extensions;
using Assets.Scripts.Helper.Data;
using Assets.Scripts.Helper.Material;
using Assets.Scripts.Model;
using Assets.Scripts.Model.MachineNodeType;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using UnityEngine;
using UnityEngine.Events;

public class STM_EditNodesTools : MonoBehaviour
{
    /// <summary>
    /// Spacer row instantiated under Content to separate panel groups; the spacers made for C1, C2,
    /// X1 and B also become accordion children.
    /// </summary>
    public GameObject SpaceTemplate;
    /// <summary>
    /// Parent transform for every panel, accordion and spacer that PrepareUI instantiates.
    /// </summary>
    public Transform Content;

    /// <summary>
    /// Side panel listing the tools of one tools block. The edit-tools callbacks built in PrepareUI
    /// toggle it with Select and UnSelect, and count or end-effector changes refresh it through
    /// UpdateUI while it is visible.
    /// </summary>
    public STM_EditSelectedNodeToolsPanel STM_EditSelectedNodeToolsPanel;
    
    /// <summary>
    /// InitJoint uses this prefab for every joint below the root, whatever the incoming connection
    /// type is.
    /// </summary>
    public KinematicJoint StubKinematicJointPrefab;
    /// <summary>
    /// Used for the root joint built from the base node and for every tool or socket marker created
    /// under a tools block.
    /// </summary>
    public KinematicJoint KinematicConnectionPlacePrefab;
    
    public ColoredImageAccordion ColoredImageAccordionPrefab;
    public STM_NodeSpindle STM_SpindlePanelPrefab;
    public STM_NodeTools STM_NodeToolCountPrefab;
    
    /// <summary>
    /// OSD presenters found on node images during Init. Dragging snaps against them, and Clear and
    /// ExitDragMode hide their snap objects.
    /// </summary>
    private readonly List<OSDObjectPresenter> CachedOsdPresenters = new List<OSDObjectPresenter>();
    /// <summary>
    /// World matrix of each node image, taken in Init before any edit. Apply moves images back to
    /// these; nodes created later have no entry.
    /// </summary>
    private readonly List<(Node, Matrix4x4)> NodesImagesLocations = new List<(Node, Matrix4x4)>();

    /// <summary>
    /// Node whose tools are being edited, set by SelectJoint: the marker's own node for C1/C2-typed
    /// markers, otherwise the grandparent of the tool node. Ctrl-drag needs it set, and a new end
    /// effector is activated only while it is set; UnSelectJoint resets it.
    /// </summary>
    private Node CurrentEditableNode;
    private MechanismPresenter MechanismPresenter;

    /// <summary>
    /// One entry per node that InitJoint visited, in depth-first order; GetJointByNode returns the
    /// first match.
    /// </summary>
    private List<(Node, KinematicJoint)> KinematicJointsList = new List<(Node, KinematicJoint)>();

    /// <summary>
    /// Panels and accordions that Clear destroys.
    /// </summary>
    private List<GameObject> AccordionItems = new List<GameObject>();

    /// <summary>
    /// One entry per tool or socket marker: the marker joint, its node, and the holder model
    /// instantiated under it, which is null when the connector type matches no prefab. Lookups by
    /// marker or by node take the first match.
    /// </summary>
    private List<(KinematicJoint, Node, GameObject)> ToolsConnectionPlaces = new();
    
    /// <summary>
    /// Joints of tools-block nodes. Update drops raycast hits that belong to them, so blocks cannot
    /// be hovered or selected.
    /// </summary>
    private List<GameObject> NonSelectableJointsGOs = new();
    
    /// <summary>
    /// Root joint built from the base node; SelectJoint refuses to select it.
    /// </summary>
    private GameObject BaseJoint;

    #region Click orientation variables
    private OSDObjectPresenter LastSelectedOSD;
    
    /// <summary>
    /// True between EnterDragMode and ExitDragMode; while it is set, hovering shows no tooltip.
    /// </summary>
    private bool IsDraggingNow = false;
    /// <summary>
    /// Mouse position from the previous frame. Update acts only when the mouse has stayed within
    /// tolerance of it.
    /// </summary>
    private Vector3 LastMousePos;
    /// <summary>
    /// Joint that currently shows hover axes and a tooltip.
    /// </summary>
    private GameObject LastIntersectedJoint;
    /// <summary>
    /// Joint clicked last; the ctrl-drag moves it, and UnSelectJoint clears it.
    /// </summary>
    private GameObject LastSelectedJoint;
    #endregion

    #region Additional properties
    /// <summary>
    /// Unchecked cast. It throws InvalidCastException for any other mechanism and
    /// NullReferenceException after Clear; InitJoint and the selection code rely on it.
    /// </summary>
    private SwissType2FBMachine SwissType2FBMachine => (SwissType2FBMachine)MechanismPresenter.Mechanism;
    #endregion

    public void Clear()
    {
        // Reverts the visual mode that Init and selection switched to transparent.
        UIContext.VisualModePanel.AdvancedModeTransparentDefault(false);
        UIContext.VisualModePanel.ChangeVisMode(OSDMaterialHelper.OSDMaterials.OSDDefault);

        foreach (var accItem in AccordionItems)
        {
            Destroy(accItem.gameObject);
        }

        foreach (var joint in KinematicJointsList)
        {
            Destroy(joint.Item2.gameObject);
        }

        foreach (var (connPlace, _, _) in ToolsConnectionPlaces)
        {
            Destroy(connPlace.gameObject);
        }

        foreach (var osdPres in CachedOsdPresenters)
        {
            // Entries are null-checked because a presenter's object may already be destroyed by
            // the time Clear runs.
            osdPres?.HideAllSnapObjects();
        }
        
        CachedOsdPresenters.Clear();

        NodesImagesLocations.Clear();

        AccordionItems.Clear();

        KinematicJointsList.Clear();
        
        ToolsConnectionPlaces.Clear();
        
        NonSelectableJointsGOs.Clear();

        BaseJoint = null;
        
        MechanismPresenter = null;

        CurrentEditableNode = null;
        
        LastSelectedOSD = null;
        
        // Pairs with the += in Init. Without it, the next Init would register the handler a second
        // time and every transform edit would be written back twice.
        UIContext.STM_ParametersPanel.EditTransformPanel.OnTransformEdited -= SetJointTransform_FromGameObjectToModel;
        
        STM_EditSelectedNodeToolsPanel.Hide();
        
        // Removes the end effectors that Init showed through ShowSTMEndEffectors.
        STMEndEffectorsContext.Instance.RemoveSTMEndEffectors();
    }

    /// <summary>
    /// Needs a presenter whose mechanism is a SwissType2FBMachine, since InitJoint casts it. The
    /// joint tree is awaited first because PrepareUI finds block joints through GetJointByNode.
    /// PrepareUI itself is async void, so Init can return before every panel and marker exists.
    /// </summary>
    public async Task Init(MechanismPresenter mechanismPresenter)
    {
        this.MechanismPresenter = mechanismPresenter;
        
        UIContext.VisualModePanel.ReInit(mechanismPresenter, ConstantsContext.Instance.STM_NodesColors);
        
        UIContext.STM_ParametersPanel.HideEditTransformPanel();
        
        #region Common joint init
        // Recursion starts at nodeOrder 0, so the base node gets the connection-place prefab and
        // all its descendants get stubs.
        BaseJoint = await InitJoint(mechanismPresenter.Mechanism, mechanismPresenter.Mechanism.BaseNode, true);
        if (BaseJoint)
        {
            // Shrinks the first child of the root joint to 0.6 of its size on each axis.
            BaseJoint.transform.GetChild(0).localScale = new Vector3(0.6f, 0.6f, 0.6f);
        }
        #endregion
        
        await STMEndEffectorsContext.Instance.ShowSTMEndEffectors(mechanismPresenter);

        PrepareUI(mechanismPresenter);

        foreach (var nd in MechanismPresenter.NodePresenters)
        {
            // Captured here, before the user moves anything, so Apply has an untouched reference
            // for each image.
            NodesImagesLocations.Add((nd.Node, nd.ImageGO.transform.localToWorldMatrix));
            
            OSDObjectPresenter osdObjPres = nd.ImageGO.transform.GetComponent<OSDObjectPresenter>();
            if (osdObjPres)
            {
                CachedOsdPresenters.Add(osdObjPres);
            }
        }

        // Edits made in the transform panel go through the same write-back as mouse drags.
        UIContext.STM_ParametersPanel.EditTransformPanel.OnTransformEdited +=
            SetJointTransform_FromGameObjectToModel;
        
        UIContext.VisualModePanel.ChangeVisMode(OSDMaterialHelper.OSDMaterials.TransparentDefault);
    }
    
    /// <summary>
    /// Reloads node locations from the model. Then, for every non-base presenter whose image has
    /// moved off its Init snapshot, it puts the image back at the cached world matrix and passes
    /// the image's resulting local TRS on as the visual model location. Nothing happens before Init
    /// or after Clear.
    /// </summary>
    public void Apply()
    {
        if (!MechanismPresenter) return;
        MechanismPresenter.ReloadNodesLocation();
        foreach (var curNd in MechanismPresenter.NodePresenters)
        {
            // The base presenter's image is left wherever ReloadNodesLocation put it.
            if(curNd == MechanismPresenter.Base) continue;
            
            (Node, Matrix4x4) cached = NodesImagesLocations.Find((n => n.Item1 == curNd.Node));
            // Find returns the default tuple when the node has no snapshot, for example a tool
            // node added through the count panels. Such nodes are left as ReloadNodesLocation
            // placed them.
            if(cached.Item1 == null) continue;
            
            Matrix4x4 nodeMatrix = cached.Item2;
            if (curNd.ImageGO.transform.localToWorldMatrix != nodeMatrix)
            {
                // The world matrix is applied first and the local values are read back afterwards,
                // so the matrix passed on is relative to the image's current parent.
                MathUtils.SetTransformFromWorldMatrix(curNd.ImageGO.transform, nodeMatrix);
                Matrix4x4 curNdVisModelMatr =
                    Matrix4x4.TRS(curNd.ImageGO.transform.localPosition, curNd.ImageGO.transform.localRotation,
                        curNd.ImageGO.transform.localScale);
                MechanismPresenter.ReloadNodeVisualModelLocation(curNd.Node, curNdVisModelMatr);
            }
        }
    }

    /// <summary>
    /// Builds panels only for a SwissType2FBMachine, and only for nodes of type C1, C2, X1, B, Y2
    /// and Z2; other nodes get no panel.
    /// </summary>
    private async void PrepareUI(MechanismPresenter mechanismPresenter)
    {
        if (mechanismPresenter.Mechanism is SwissType2FBMachine swissType2FBMachine)
        {
            // Prefix for the names of the tool and socket nodes that OnCountChanged creates.
            string toolCaption = await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextTools);
            await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextSocket);

            // Shared count callback; it returns false to reject a change and true once model and
            // markers match. Growing adds newValue - oldValue nodes: tool holders for the X1 turn
            // block and both B blocks, sockets for the X1 drive, Y2 and Z2 blocks. Each new node
            // is named prefix plus child count + 1 and placed 30 units further in X and Y than the
            // last child, or at (30, 30, 0) when it is the first. Example: last child at (10, 0,
            // 0), 2→3 gives prefix3 at (40, 30, 0).
            async Task<bool> OnCountChanged(int oldValue, int newValue, ToolsBlockNode toolsBlockNode)
            {
                if (newValue > oldValue)
                {
                    if (!toolsBlockNode) return false;
                    List<Node> addedNodes = new List<Node>();
                    for (int i = 0; i < (newValue - oldValue); i++)
                    {
                        Node newNd = null;
                        if (toolsBlockNode == swissType2FBMachine.X1TurnBlockNode ||
                            toolsBlockNode == swissType2FBMachine.BTools1BlockNode ||
                            toolsBlockNode == swissType2FBMachine.BTools2BlockNode)
                        {
                            newNd = new ToolHolderNode(swissType2FBMachine);
                        }
                        else if(toolsBlockNode == swissType2FBMachine.X1DriveBlockNode || toolsBlockNode == swissType2FBMachine.Y2SocketsBlockNode || toolsBlockNode == swissType2FBMachine.Z2SocketsBlockNode)
                        {
                            newNd = new SocketNode(swissType2FBMachine);
                        }
                        // Stays null for any other block, so nothing is created for it and only
                        // the nodes actually made get markers.
                        if (newNd)
                        {
                            // The child list is read again on each pass, after the previous new
                            // node was connected.
                            var childNds = toolsBlockNode.GetChilds(true);
                            newNd.Name = toolCaption + (childNds.Count + 1);
                            newNd.Location.Position = (childNds.Count > 0 ? childNds.Last().Location.Position : Vector3.zero) +
                                                      new Vector3(30, 30);
                            newNd.ConnectToNode(toolsBlockNode, Node.ConnectionType.Fixed);
                            addedNodes.Add(newNd);
                        }
                    }

                    // Markers are created only for the nodes added in this call, under the block's
                    // existing joint.
                    InitToolsBlockNodeConnectionPlacesGO(GetJointByNode(toolsBlockNode), addedNodes);
                }
                else if (newValue < oldValue)
                {
                    // Shrinking removes children from the end of the list, clamped to how many
                    // exist. Example: 5 children and 5→2 give removeCount 3, so i runs 4, 3, 2 and
                    // the first two children stay.
                    int removeCount = oldValue - newValue;
                    List<Node> removed = new List<Node>();
                    List<Node> childs = toolsBlockNode.GetChilds(true);
                    // A shrink on an empty block is rejected.
                    if (childs.Count == 0)
                    {
                        return false;
                    }

                    if (childs.Count < removeCount)
                    {
                        removeCount = childs.Count;
                    }

                    for (int i = childs.Count - 1; i >= childs.Count - removeCount; i--)
                    {
                        swissType2FBMachine.RemoveNode(childs[i]);
                        removed.Add(childs[i]);
                    }

                    foreach (Node curRemoved in removed)
                    {
                        (KinematicJoint, Node, GameObject) conPlace =
                            this.ToolsConnectionPlaces.Find(c => c.Item2 == curRemoved);
                        // Removed nodes without a marker are skipped. For a marker, its entry is
                        // dropped first so later lookups miss it, a socket's end effector is
                        // hidden, and the marker is destroyed with its holder model. The selection
                        // is then cleared because the selected marker may be the one destroyed.
                        if (conPlace != default)
                        {
                            ToolsConnectionPlaces.Remove(conPlace);
                            if (curRemoved is SocketNode sockNode)
                            {
                                STMEndEffectorsContext.Instance.HideSocketNodeEndEffector(sockNode);
                            }
                            Destroy(conPlace.Item1.gameObject);
                            UnSelectJoint();
                        }
                    }
                }

                // The refresh keeps the tools side panel's list in step with the block's new
                // children.
                if (STM_EditSelectedNodeToolsPanel.IsVisible())
                {
                    STM_EditSelectedNodeToolsPanel.UpdateUI();
                }

                return true;
            }

            foreach (var nd in swissType2FBMachine.Nodes)
            {
                SwissTypeMachine.STM_NodeType curNodeType = swissType2FBMachine.GetNodeTypeByNode(nd);
                if (curNodeType is SwissTypeMachine.STM_NodeType.C1 or SwissTypeMachine.STM_NodeType.C2 or SwissTypeMachine.STM_NodeType.X1 or SwissTypeMachine.STM_NodeType.B or SwissTypeMachine.STM_NodeType.Y2 or SwissTypeMachine.STM_NodeType.Z2)
                {
                    // Y2 and Z2 get one flat panel; the other four types are wrapped in a colored
                    // accordion.
                    bool isExpandable = curNodeType is not (SwissTypeMachine.STM_NodeType.Y2 or SwissTypeMachine.STM_NodeType.Z2);
                    
                    GameObject joint = GetJointByNode(nd);
                    var nodeParameters = ConstantsContext.Instance.GetSTM_NodeParametersByType(curNodeType);

                    NodePresenter ndPres = MechanismPresenter.GetNodePresenter(nd);
                    
                    OSDObjectPresenter osdObjPres = ndPres.ImageGO.GetComponent<OSDObjectPresenter>();

                    // The edit-tools lambdas below capture this variable, declared anew for each
                    // node, so they show the type-specific caption assigned in the branches rather
                    // than this default.
                    string caption = await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextTools);
                    if (isExpandable)
                    {
                        ColoredImageAccordion accordionComponent =
                            Instantiate(ColoredImageAccordionPrefab, Content);
                        accordionComponent.SetColor(nodeParameters.Color);
                        
                        List<GameObject> childsItems = new List<GameObject>();
                        // Spindle nodes get a spindle panel bound to the main spindle here, and to
                        // the sub spindle for C2.
                        if (curNodeType is SwissTypeMachine.STM_NodeType.C1)
                        {
                            caption = await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextSpindle);
                            STM_NodeSpindle spindlePanel = Instantiate(STM_SpindlePanelPrefab, Content);
                            spindlePanel.Init(nd, swissType2FBMachine.MainSpindle);
                            AccordionItems.Add(spindlePanel.gameObject);
                            childsItems.Add(spindlePanel.gameObject);
                            childsItems.Add(Instantiate(SpaceTemplate, Content));
                        }
                        else if (curNodeType is SwissTypeMachine.STM_NodeType.C2)
                        {
                            caption = await Localization.GetLocalizedString(Localization
                                .StringsKeys.Text.TextCounterSpindle);
                            STM_NodeSpindle spindlePanel = Instantiate(STM_SpindlePanelPrefab, Content);
                            spindlePanel.Init(nd, swissType2FBMachine.SubSpindle);
                            AccordionItems.Add(spindlePanel.gameObject);
                            childsItems.Add(spindlePanel.gameObject);
                            childsItems.Add(Instantiate(SpaceTemplate, Content));
                        }
                        else if (curNodeType is SwissTypeMachine.STM_NodeType.X1)
                        {
                            caption = await Localization.GetLocalizedString(Localization
                                .StringsKeys.Text.TextX1ToolsSockets);
                            // Markers for both X1 blocks are created before their count panels, so
                            // counts and markers start in step.
                            InitToolsBlockConnectionPlacesGO(swissType2FBMachine.X1TurnBlockNode);
                            InitToolsBlockConnectionPlacesGO(swissType2FBMachine.X1DriveBlockNode);

                            STM_NodeTools latheToolsPanel = Instantiate(STM_NodeToolCountPrefab, Content);
                            latheToolsPanel.Init(await Localization.GetLocalizedString(Localization
                                    .StringsKeys.Text.TextTurnTools),
                                swissType2FBMachine.X1TurnBlockNode.GetChilds(true).Count, swissType2FBMachine.X1TurnBlockNode, isSocketsParent: false, countChangedCallback: OnCountChanged, editToolsCallback:
                                toolsBlockNode =>
                                {
                                    // Edit-tools callback. A missing or empty block is ignored.
                                    // With a node under edit, transparent mode is re-applied
                                    // around that node's image and markers of other groups are
                                    // hidden. Clicking the block that is already open closes the
                                    // side panel. Any other block opens it with this node's
                                    // presenter, and an end-effector change on a socket then
                                    // refreshes that socket's holder model.
                                    if (!toolsBlockNode || toolsBlockNode.GetChilds(true).Count == 0) return;
                                    
                                    if (CurrentEditableNode)
                                    {
                                        UIContext.VisualModePanel.AdvancedModeTransparentDefault(true,
                                            GetOSDObjectPresenterByNode(CurrentEditableNode)?.gameObject);
                                        
                                        ChangeAllToolBlocksToolsVisibility(false, CurrentEditableNode);
                                    }

                                    if (STM_EditSelectedNodeToolsPanel.ToolsBlockNode == toolsBlockNode)
                                    {
                                        STM_EditSelectedNodeToolsPanel.UnSelect();
                                    }
                                    else
                                    {
                                        STM_EditSelectedNodeToolsPanel.Select(caption, toolsBlockNode,
                                            ndPres, (sockNd, endEffector) =>
                                            {
                                                UpdateSocketVisualObjectVis(sockNd);
                                            });
                                    }
                                });
                            AccordionItems.Add(latheToolsPanel.gameObject);

                            STM_NodeTools millToolsPanel = Instantiate(STM_NodeToolCountPrefab, Content);
                            millToolsPanel.Init(await Localization.GetLocalizedString(Localization
                                    .StringsKeys.Text.TextDriveTools),
                                swissType2FBMachine.X1DriveBlockNode.GetChilds(true).Count, swissType2FBMachine.X1DriveBlockNode, isSocketsParent: true, countChangedCallback: OnCountChanged, editToolsCallback:
                                toolsBlockNode =>
                                {
                                    // Same behaviour as the turn-tools callback, for the drive
                                    // block.
                                    if (!toolsBlockNode || toolsBlockNode.GetChilds(true).Count == 0) return;
                                    
                                    if (CurrentEditableNode)
                                    {
                                        UIContext.VisualModePanel.AdvancedModeTransparentDefault(true,
                                            GetOSDObjectPresenterByNode(CurrentEditableNode)?.gameObject);

                                        ChangeAllToolBlocksToolsVisibility(false, CurrentEditableNode);
                                    }

                                    if (STM_EditSelectedNodeToolsPanel.ToolsBlockNode == toolsBlockNode)
                                    {
                                        STM_EditSelectedNodeToolsPanel.UnSelect();
                                    }
                                    else
                                    {
                                        STM_EditSelectedNodeToolsPanel.Select(caption, toolsBlockNode,
                                            ndPres, (sockNd, endEffector) =>
                                            {
                                                UpdateSocketVisualObjectVis(sockNd);
                                            });
                                    }
                                });
                            AccordionItems.Add(millToolsPanel.gameObject);

                            childsItems.Add(latheToolsPanel.gameObject);
                            childsItems.Add(millToolsPanel.gameObject);
                            childsItems.Add(Instantiate(SpaceTemplate, Content));
                        }
                        else if (curNodeType is SwissTypeMachine.STM_NodeType.B)
                        {
                            caption = await Localization.GetLocalizedString(Localization
                                .StringsKeys.Text.TextBTools);
                            InitToolsBlockConnectionPlacesGO(swissType2FBMachine.BTools1BlockNode);
                            InitToolsBlockConnectionPlacesGO(swissType2FBMachine.BTools2BlockNode);

                            STM_NodeTools tools1Panel = Instantiate(STM_NodeToolCountPrefab, Content);

                            // Both B panels are instantiated before either Init, so each panel's
                            // count callback can reach the other one.
                            STM_NodeTools tools2Panel = Instantiate(STM_NodeToolCountPrefab, Content);

                            tools1Panel.Init(await Localization.GetLocalizedString(Localization
                                    .StringsKeys.Text.TextMainAxialTools),
                                swissType2FBMachine.BTools1BlockNode.GetChilds(true).Count, swissType2FBMachine.BTools1BlockNode, isSocketsParent: false, countChangedCallback:
                                async (oldCount, newCount, toolBlock) =>
                                {
                                    // The two B blocks are exclusive. Changing the main axial
                                    // count while the counter axial block has tools needs consent,
                                    // and on consent the counter panel is set to zero before the
                                    // change is applied.
                                    if (swissType2FBMachine.BTools2BlockNode.GetChilds(true).Count > 0)
                                    {
                                        // Only RightButtonClick counts as consent; any other
                                        // result returns false and the model is left unchanged.
                                        if (await UIContext.MessageBox.Show(await PhraseResolver.ResolvePhrase(Localization.StringsKeys.Text.TextAxisBActiveToolBlock, await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextCounterAxialTools)), await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBWarning), await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBCancel), await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBContinue), default, default, default, true, true, true, false) != MessageBoxPanel.MessageBoxResult.RightButtonClick)
                                        {
                                            return false;
                                        }
                                        
                                        tools2Panel.SetToolsCount(0);
                                    }
                                    return await OnCountChanged(oldCount, newCount, toolBlock);
                                }, editToolsCallback:
                                toolsBlockNode =>
                                {
                                    // Same edit-tools behaviour as for X1, here for the main axial
                                    // block.
                                    if (!toolsBlockNode || toolsBlockNode.GetChilds(true).Count == 0) return;
                                    
                                    if (CurrentEditableNode)
                                    {
                                        UIContext.VisualModePanel.AdvancedModeTransparentDefault(true,
                                            GetOSDObjectPresenterByNode(CurrentEditableNode)?.gameObject);
                                        
                                        ChangeAllToolBlocksToolsVisibility(false, CurrentEditableNode);
                                    }

                                    if (STM_EditSelectedNodeToolsPanel.ToolsBlockNode == toolsBlockNode)
                                    {
                                        STM_EditSelectedNodeToolsPanel.UnSelect();
                                    }
                                    else
                                    {
                                        STM_EditSelectedNodeToolsPanel.Select(caption, toolsBlockNode,
                                            ndPres, (sockNd, endEffector) =>
                                            {
                                                UpdateSocketVisualObjectVis(sockNd);
                                            });
                                    }
                                });
                            tools2Panel.Init(await Localization.GetLocalizedString(Localization
                                    .StringsKeys.Text.TextCounterAxialTools),
                                swissType2FBMachine.BTools2BlockNode.GetChilds(true).Count, swissType2FBMachine.BTools2BlockNode, isSocketsParent: false, countChangedCallback:
                                async (oldCount, newCount, toolBlock) =>
                                {
                                    // Mirror of the main axial check: while main axial tools
                                    // exist, a change here needs consent and zeroes the main panel
                                    // first.
                                    if (swissType2FBMachine.BTools1BlockNode.GetChilds(true).Count > 0)
                                    {
                                        if (await UIContext.MessageBox.Show(await PhraseResolver.ResolvePhrase(Localization.StringsKeys.Text.TextAxisBActiveToolBlock, await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextMainAxialTools)), await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBWarning), await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBCancel), await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBContinue), default, default, default, true, true, true, false) != MessageBoxPanel.MessageBoxResult.RightButtonClick)
                                        {
                                            return false;
                                        }
                                        
                                        tools1Panel.SetToolsCount(0);
                                    }
                                    return await OnCountChanged(oldCount, newCount, toolBlock);
                                }, editToolsCallback:
                                toolsBlockNode =>
                                {
                                    // Same edit-tools behaviour, for the counter axial block.
                                    if (!toolsBlockNode || toolsBlockNode.GetChilds(true).Count == 0) return;
                                    
                                    if (CurrentEditableNode)
                                    {
                                        UIContext.VisualModePanel.AdvancedModeTransparentDefault(true,
                                            GetOSDObjectPresenterByNode(CurrentEditableNode)?.gameObject);
                                        
                                        ChangeAllToolBlocksToolsVisibility(false, CurrentEditableNode);
                                    }

                                    if (STM_EditSelectedNodeToolsPanel.ToolsBlockNode == toolsBlockNode)
                                    {
                                        STM_EditSelectedNodeToolsPanel.UnSelect();
                                    }
                                    else
                                    {
                                        STM_EditSelectedNodeToolsPanel.Select(caption, toolsBlockNode,
                                            ndPres, (sockNd, endEffector) =>
                                            {
                                                UpdateSocketVisualObjectVis(sockNd);
                                            });
                                    }
                                });
                            AccordionItems.Add(tools1Panel.gameObject);
                            AccordionItems.Add(tools2Panel.gameObject);

                            childsItems.Add(tools1Panel.gameObject);
                            childsItems.Add(tools2Panel.gameObject);
                            childsItems.Add(Instantiate(SpaceTemplate, Content));
                        }

                        // The accordion receives its panels and spacer as children only after they
                        // all exist.
                        accordionComponent.Init(caption, false, childsItems.ToArray());
                        AccordionItems.Add(accordionComponent.gameObject);
                    }
                    else if(curNodeType is SwissTypeMachine.STM_NodeType.Y2)
                    {
                        caption = await Localization.GetLocalizedString(Localization
                            .StringsKeys.Text.TextY2Sockets);
                        InitToolsBlockConnectionPlacesGO(swissType2FBMachine.Y2SocketsBlockNode);
                        
                        STM_NodeTools toolsPanel = Instantiate(STM_NodeToolCountPrefab, Content);
                        // Y2 and Z2 blocks hold sockets, so OnCountChanged creates SocketNode
                        // children for them.
                        toolsPanel.Init(caption,
                            swissType2FBMachine.Y2SocketsBlockNode.GetChilds(true).Count, swissType2FBMachine.Y2SocketsBlockNode, isSocketsParent: true, countChangedCallback: OnCountChanged,  editToolsCallback:
                            toolsBlockNode =>
                            {
                                // Same edit-tools behaviour, for the Y2 block.
                                if (!toolsBlockNode || toolsBlockNode.GetChilds(true).Count == 0) return;
                                
                                if (CurrentEditableNode)
                                {
                                    UIContext.VisualModePanel.AdvancedModeTransparentDefault(true,
                                        GetOSDObjectPresenterByNode(CurrentEditableNode)?.gameObject);
                                    
                                    ChangeAllToolBlocksToolsVisibility(false, CurrentEditableNode);
                                }

                                if (STM_EditSelectedNodeToolsPanel.ToolsBlockNode == toolsBlockNode)
                                {
                                    STM_EditSelectedNodeToolsPanel.UnSelect();
                                }
                                else
                                {
                                    STM_EditSelectedNodeToolsPanel.Select(caption, toolsBlockNode,
                                        ndPres, (sockNd, endEffector) =>
                                        {
                                            UpdateSocketVisualObjectVis(sockNd);
                                        });
                                }
                            });
                        toolsPanel.ChangeTitleStyle(true, true);
                        toolsPanel.ChangeColoredImageColor(nodeParameters.Color);
                        // A spacer follows the Y2 panel; it is not kept in AccordionItems.
                        Instantiate(SpaceTemplate, Content);
                        AccordionItems.Add(toolsPanel.gameObject);
                    }
                    else if(curNodeType is SwissTypeMachine.STM_NodeType.Z2)
                    {
                        caption = await Localization.GetLocalizedString(Localization
                            .StringsKeys.Text.TextZ2Sockets);
                        InitToolsBlockConnectionPlacesGO(swissType2FBMachine.Z2SocketsBlockNode);
                        
                        STM_NodeTools toolsPanel = Instantiate(STM_NodeToolCountPrefab, Content);
                        toolsPanel.Init(caption,
                            swissType2FBMachine.Z2SocketsBlockNode.GetChilds(true).Count, swissType2FBMachine.Z2SocketsBlockNode, isSocketsParent: true, countChangedCallback: OnCountChanged,  editToolsCallback:
                            toolsBlockNode =>
                            {
                                // Same edit-tools behaviour, for the Z2 block.
                                if (!toolsBlockNode || toolsBlockNode.GetChilds(true).Count == 0) return;
                                
                                if (CurrentEditableNode)
                                {
                                    UIContext.VisualModePanel.AdvancedModeTransparentDefault(true,
                                        GetOSDObjectPresenterByNode(CurrentEditableNode)?.gameObject);

                                    ChangeAllToolBlocksToolsVisibility(false, CurrentEditableNode);
                                }

                                if (STM_EditSelectedNodeToolsPanel.ToolsBlockNode == toolsBlockNode)
                                {
                                    STM_EditSelectedNodeToolsPanel.UnSelect();
                                }
                                else
                                {
                                    STM_EditSelectedNodeToolsPanel.Select(caption, toolsBlockNode,
                                        ndPres, (sockNd, endEffector) =>
                                        {
                                            UpdateSocketVisualObjectVis(sockNd);
                                        });
                                }
                            });
                        toolsPanel.ChangeTitleStyle(true, true);
                        toolsPanel.ChangeColoredImageColor(nodeParameters.Color);
                        AccordionItems.Add(toolsPanel.gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns null for a null node, for a node without a presenter, and for an image without the
    /// component.
    /// </summary>
    private OSDObjectPresenter GetOSDObjectPresenterByNode(Node nd)
    {
        if (!nd) return null;
        var nodePres = MechanismPresenter.GetNodePresenter(nd);
        if (nodePres)
        {
            return nodePres.ImageGO.GetComponent<OSDObjectPresenter>();
        }
        
        return null;
    }
    
    /// <summary>
    /// Adapter for the transform panel's event; the rotation mode is not used.
    /// </summary>
    private void SetJointTransform_FromGameObjectToModel(Transform target, EditTransformPanel.TransformPanelRotationMode mode)
    {
        SetJointTransform_FromGameObjectToModel(target.gameObject);
    }

    /// <summary>
    /// Writes a marker's local pose into its tool node. Targets that are not registered markers,
    /// such as hierarchy joints, are ignored. The branch follows the type of CurrentEditableNode,
    /// not the type of the marker's node. The non-spindle path rounds the position and copies the
    /// rotation, then re-shows the parent block's end effectors so they follow the moved tool.
    /// Because the method is async void, that refresh may finish after the caller has moved on.
    /// </summary>
    private async void SetJointTransform_FromGameObjectToModel(GameObject targetGO)
    {
        if (!targetGO) return;

        Node nodeByKinematicConnection = GetNodeByAddedKinematicConnector(targetGO.GetComponent<KinematicJoint>());
        if (nodeByKinematicConnection)
        {
            SwissTypeMachine.STM_NodeType curNodeType = SwissType2FBMachine.GetNodeTypeByNode(CurrentEditableNode);
         
            if (curNodeType is SwissTypeMachine.STM_NodeType.C1 or SwissTypeMachine.STM_NodeType.C2)
            {
                // On the spindles only the position is written back. The visual model is
                // recomputed as the new matrix inverse times the old matrix times the old visual
                // matrix, which keeps it fixed in the world while the node origin moves.
                Matrix4x4 visModelMatr = nodeByKinematicConnection.Location.Matrix;
                nodeByKinematicConnection.Location.Position = MathUtils.GetRoundedVector3(targetGO.transform.localPosition);
                nodeByKinematicConnection.VisualModel.Location.Matrix =
                    nodeByKinematicConnection.Location.Matrix.inverse * visModelMatr *
                    nodeByKinematicConnection.VisualModel.Location.Matrix;
            }
            else
            {
                nodeByKinematicConnection.Location.Position = MathUtils.GetRoundedVector3(targetGO.transform.localPosition);
                nodeByKinematicConnection.Location.Rotation = targetGO.transform.localRotation;
                if (nodeByKinematicConnection.GetParent() is ToolsBlockNode toolsBlockNode)
                {
                    await STMEndEffectorsContext.Instance.ShowToolsBlockEndEffectors(toolsBlockNode, MechanismPresenter);
                }
            }
        }
    }

    /// <summary>
    /// Starts a ctrl-drag: hover feedback is dropped, and the selected socket's end effector and
    /// its tools are hidden while it moves.
    /// </summary>
    private void EnterDragMode()
    {
        IsDraggingNow = true;
        ClearLastIntersectedJoint(); 
        ChangeSocketEndEffectorVisibility(LastSelectedJoint, false);
    }

    /// <summary>
    /// Ends a drag: closes the context menu, hides every cached snap object and shows the selected
    /// socket's end effector again.
    /// </summary>
    private void ExitDragMode()
    {
        UIContext.ContextMenu.Hide();
        foreach(var osd in CachedOsdPresenters)
        {
            osd?.HideAllSnapObjects();
        }

        LastSelectedOSD = null;
        LastSelectedOSD?.HideAllSnapObjects();
        IsDraggingNow = false;
        ChangeSocketEndEffectorVisibility(LastSelectedJoint, true);
    }

    private void Update()
    {
        // Clicks and hovers over UI elements never reach the scene markers.
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject()) return;

        Vector3 currMouse = Input.mousePosition;
        // Frame gating. When MathUtils.V3Equal with tolerance 0.1 reports that the mouse moved
        // since the last frame, that frame only records the position. Hovering, clicks, dragging
        // and snapping are handled only on frames where the mouse stays still, so a click made
        // while the mouse moves is not seen.
        bool mousePosChanged = !MathUtils.V3Equal(LastMousePos, currMouse, 0.1f);
        if (mousePosChanged)
        {
            LastMousePos = currMouse;
            return;
        }

        LastMousePos = currMouse;

        Ray ray = Camera.main.ScreenPointToRay(currMouse);
        var hits = Physics.RaycastAll(ray);
        List<GameObject> jointGameObjList = new List<GameObject>();
        // The joint root is the grandparent of the hit collider. Hits under tools-block joints are
        // skipped, and the last collected joint is the one used.
        foreach (var hit in hits.SortHits(PublicConstants.kinematicJointImageTag))
        {
            if (hit.transform.parent && hit.transform.parent.parent &&
                !NonSelectableJointsGOs.Contains(hit.transform.parent.parent.gameObject))
            {
                jointGameObjList.Add(hit.transform.parent.parent.gameObject);
            }
        }

        if (jointGameObjList.Count > 0)
        {
            // Passing whether any mouse button went down this frame lets one call handle both
            // hover and click selection.
            SelectJoint(jointGameObjList.Last(), Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) ||
                                                 Input.GetMouseButtonDown(2),
                currMouse);
        }
        else
        {
            // Empty space: the hover is cleared, any button closes the context menu, and a left
            // click drops the selection.
            ClearLastIntersectedJoint();
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2))
            {
                UIContext.ContextMenu.Hide();
            }

            if (Input.GetMouseButtonDown(0))
            {
                UnSelectJoint();
            }
        }

        // Holding left Ctrl while a node is under edit enters drag mode. Releasing it, or losing
        // the edited node, lets the else branch leave drag mode.
        if (Input.GetKey(KeyCode.LeftControl) && CurrentEditableNode)
        {
            UIContext.ContextMenu.Hide();
            if (IsDraggingNow == false)
            {
                EnterDragMode();
            }

            if (Input.GetMouseButton(0) && LastSelectedJoint)
            {
                // The mouse is unprojected at the joint's current screen depth, so the joint moves
                // in a plane facing the camera without changing its distance from it.
                Vector3 pointInWorldSpace = Camera.main.ScreenToWorldPoint(new Vector3(currMouse.x, currMouse.y,
                    Camera.main.WorldToScreenPoint(LastSelectedJoint.transform.position).z));
                LastSelectedJoint.transform.position = pointInWorldSpace;
                SetJointTransform_FromGameObjectToModel(LastSelectedJoint);

                UIContext.STM_ParametersPanel.EditTransformPanel.ResetObjectRotationAndPosition();
                // Snap candidates are every cached image when a spindle is being edited, otherwise
                // only the edited node's image. The first presenter that reports a snap point with
                // a non-negative distance wins. The joint jumps there and is written back a second
                // time, replacing the raw drag position.
                List<OSDObjectPresenter> nodesPresenters = new();
                if (CurrentEditableNode)
                {
                    SwissTypeMachine.STM_NodeType curNodeType = SwissType2FBMachine.GetNodeTypeByNode(CurrentEditableNode);
                    if (curNodeType is SwissTypeMachine.STM_NodeType.C1 or SwissTypeMachine.STM_NodeType.C2)
                    {
                        nodesPresenters.AddRange(CachedOsdPresenters);
                    }
                    else
                    {
                        nodesPresenters.Add(GetOSDObjectPresenterByNode(CurrentEditableNode));
                    }
                }
                else
                {
                    nodesPresenters.AddRange(CachedOsdPresenters);
                }

                foreach (var osd in nodesPresenters)
                {
                    if (osd != null &&
                        osd.ShowNearSnapPoints(currMouse, 10, 20, out var result, out _, out float distance) &&
                        distance >= 0)
                    {
                        LastSelectedJoint.transform.position = result;
                        SetJointTransform_FromGameObjectToModel(LastSelectedJoint);
                        UIContext.STM_ParametersPanel.EditTransformPanel.ResetObjectRotationAndPosition();
                        break;
                    }
                }
            }
        }
        else
        {
            // Without Ctrl, a right-click on a joint opens the socket context menu; otherwise a
            // drag still in progress is ended.
            if (Input.GetKeyDown(KeyCode.Mouse1) && jointGameObjList.Count > 0)
            {
                KinematicJoint addedKinematicJoint = jointGameObjList.Last().GetComponent<KinematicJoint>();
                if (!addedKinematicJoint) return;

                ShowSelectedConnectorContextMenu(addedKinematicJoint);
            }
            else if (IsDraggingNow)
            {
                ExitDragMode();
            }
        }
    }

    /// <summary>
    /// Builds an Add and a Remove submenu for a socket marker. Nothing is shown when the assembly
    /// holds no EndEffector mechanisms or the marker's node is not a SocketNode. Add lists the
    /// assembly's end effectors whose GUID, compared without case, is not yet attached to the
    /// socket. Remove lists the attached ones, found as owners of the socket's direct children.
    /// </summary>
    private async void ShowSelectedConnectorContextMenu(KinematicJoint kinJoint)
    {
        if (AssemblyContext.Assembly.GetMechanisms<EndEffector>().Count == 0) return;

        var node = GetNodeByAddedKinematicConnector(kinJoint);
        if (node && node is SocketNode socketNd)
        {
            ContextMenu.ContextMenuItem addItem =
                new ContextMenu.ContextMenuItem(
                    await Localization.GetLocalizedString(Localization.StringsKeys.Menu.MItemAddEndEffector), null);
            
            ContextMenu.ContextMenuItem removeItem =
                new ContextMenu.ContextMenuItem(
                    await Localization.GetLocalizedString(Localization.StringsKeys.Menu.MItemRemoveEndEffector), null);
            
            List<EndEffector> socketEndEffectors = new();
            foreach (var selNodeChild in socketNd.GetChilds(false))
            {
                if (selNodeChild.Owner is EndEffector endEff)
                {
                    socketEndEffectors.Add(endEff);
                }
            }
            
            foreach (var curEndEff in AssemblyContext.Assembly.GetMechanisms<EndEffector>())
            {
                if (!socketEndEffectors.Find(eff => eff.GUID.Equals(curEndEff.GUID, StringComparison.CurrentCultureIgnoreCase)))
                {
                    addItem.AddNewSubMenuItem(new ContextMenu.ContextMenuItem(curEndEff.Caption, async () =>
                    {
                        // needSetDisabled is true when the socket already carries an end effector.
                        // The new one is then attached but neither activated nor shown, so only
                        // the first end effector on a socket, added while a node is under edit,
                        // becomes active and visible.
                        bool needSetDisabled = false;
                        foreach (var child in socketNd.GetChilds(false))
                        {
                            if (child.Owner is EndEffector)
                            {
                                needSetDisabled = true;
                                break;
                            }
                        }
                        
                        // The object returned by CreateClone is the one connected to the socket
                        // with a fixed connection.
                        EndEffector newEndEffector = (EndEffector)curEndEff.CreateClone();
                        newEndEffector.BaseNode.ConnectToNode(socketNd, Node.ConnectionType.Fixed);
                        if (!needSetDisabled && CurrentEditableNode)
                        {
                            newEndEffector.IsActiveEffector = true;
                            await STMEndEffectorsContext.Instance.ShowEndEffector(newEndEffector, MechanismPresenter.GetNodePresenter(CurrentEditableNode), true);
                        }

                        UIContext.ContextMenu.Hide();
                        if (STM_EditSelectedNodeToolsPanel.IsVisible())
                        {
                            STM_EditSelectedNodeToolsPanel.UpdateUI();
                        }
                    }));
                }
            }

            foreach (var curEndEff in socketEndEffectors)
            {
                removeItem.AddNewSubMenuItem(new ContextMenu.ContextMenuItem(curEndEff.Caption, () =>
                {
                    // RemoveEndEffector reports success. The socket's end-effector display is
                    // hidden only when the removed end effector was the active one.
                    if (STMEndEffectorsContext.Instance.RemoveEndEffector(socketNd, curEndEff))
                    {
                        if (curEndEff.IsActiveEffector)
                        {
                            STMEndEffectorsContext.Instance.HideSocketNodeEndEffector(socketNd);
                        }
                    }

                    UIContext.ContextMenu.Hide();
                    if (STM_EditSelectedNodeToolsPanel.IsVisible())
                    {
                        STM_EditSelectedNodeToolsPanel.UpdateUI();
                    }
                }));
            }

            UIContext.ContextMenu.Show(Input.mousePosition, addItem, removeItem);
        }
    }

    /// <summary>
    /// A block without a joint gets no markers.
    /// </summary>
    private void InitToolsBlockConnectionPlacesGO(ToolsBlockNode toolsBlockNode)
    {
        if (!toolsBlockNode) return;
        var parentNdGO = GetJointByNode(toolsBlockNode);
        if (!parentNdGO) return;
        
        // Markers are parented under the block's joint, so each marker's local pose is the tool
        // node's location in block space.
        InitToolsBlockNodeConnectionPlacesGO(parentNdGO, toolsBlockNode.GetChilds(true));
    }
    
    /// <summary>
    /// The connector type of each node decides which holder model its marker gets.
    /// </summary>
    private void InitToolsBlockNodeConnectionPlacesGO(GameObject parentNdGO, List<Node> toolNodes)
    {
        foreach (var mNode in toolNodes)
        {
            InitToolsBlockNodeConnectionPlacesGO(parentNdGO, mNode, SwissType2FBMachine.GetConnectorTypeByToolHolderNode(mNode));
        }
    }
    
    /// <summary>
    /// Creates one marker for a tool node. It is parented to the block joint, posed from the node's
    /// location, keeps its axes hidden until hovered, is registered as a transform-panel target
    /// under the node name, and gets a holder model chosen by connector type. The tooltip localizes
    /// the name without its trailing digits: "Drill12" becomes localized "Drill" plus "12", and
    /// "Drill3" becomes localized "Drill" plus "3". Names ending in a non-digit stay as they are.
    /// </summary>
    private async void InitToolsBlockNodeConnectionPlacesGO(GameObject parentNdGO, Node toolNode, SwissTypeMachine.STM_ConnectorType connectorType)
    {
        KinematicJoint connPlace = Instantiate(KinematicConnectionPlacePrefab, parentNdGO.transform);
        connPlace.transform.localPosition = toolNode.Location.Position;
        connPlace.transform.localRotation = toolNode.Location.Rotation;
        connPlace.AxesAlwaysVisible = false;
        connPlace.HideAxes();
        
        string toolTipText = toolNode.Name;
        if (toolTipText is { Length: > 0 })
        {
            // Two trailing characters are kept whenever the second-to-last one is a digit, without
            // checking the last one; for example, "A1b" keeps "1b" and localizes "A".
            if (toolTipText.Length > 1 && Int32.TryParse(toolTipText[toolTipText.Length - 2].ToString() ?? "", out _))
            {
                toolTipText = await Localization.GetLocalizedStringByValue(toolTipText.Substring(0, toolTipText.Length - 2)) +
                              toolTipText.Substring(toolTipText.Length - 2, 2);
            }
            else
            {
                if (Int32.TryParse(toolTipText[toolTipText.Length - 1].ToString() ?? "", out _))
                {
                    toolTipText = await Localization.GetLocalizedStringByValue(toolTipText.Substring(0, toolTipText.Length - 1)) +
                                  toolTipText.Substring(toolTipText.Length - 1, 1);
                }
            }
        }
        connPlace.SetToolTipText(toolTipText);
        connPlace.name = toolNode.Name;
        UIContext.STM_ParametersPanel.EditTransformPanel.AddRelativeTarget(connPlace.name, connPlace.transform, false);
        GameObject toolHolderGO = null;
        if (connectorType == SwissType2FBMachine.STM_ConnectorType.LatheTool)
        {
            toolHolderGO = Instantiate(PrefabsContext.Instance.CuttingToolPrefab, connPlace.transform);
        }
        else if (connectorType == SwissType2FBMachine.STM_ConnectorType.MillTool)
        {
            toolHolderGO = Instantiate(PrefabsContext.Instance.MillToolPrefab, connPlace.transform);
            // Mill and socket models are scaled to 0.15 of their prefab size; the lathe model
            // keeps its scale.
            toolHolderGO.transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);
        }
        else if (connectorType == SwissType2FBMachine.STM_ConnectorType.Socket)
        {
            toolHolderGO = Instantiate(PrefabsContext.Instance.Socket2Prefab, connPlace.transform);
            toolHolderGO.transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);
        }

        if (toolHolderGO)
        {
            // Every holder model is turned by Euler angles (0, 0, 180) relative to its marker.
            toolHolderGO.transform.localRotation = MathUtils.EulerToQuaternion(0, 0, 180);
        }
        
        // Registered before the visibility update, which finds the marker by node. When
        // localization awaited above, the method's caller has already moved on, so the marker is
        // registered only after localization completes.
        ToolsConnectionPlaces.Add((connPlace, toolNode, toolHolderGO)); 

        UpdateSocketVisualObjectVis(toolNode);
    }

    /// <summary>
    /// For a socket marker, hides the first child of its holder model while the socket has an
    /// active end effector and shows it otherwise. Non-socket nodes, unregistered nodes and markers
    /// without a model are ignored.
    /// </summary>
    private void UpdateSocketVisualObjectVis(Node toolNode)
    {
        if (toolNode is not SocketNode sockNode) return;
        (KinematicJoint, Node, GameObject) conPlace =
            this.ToolsConnectionPlaces.Find(c => c.Item2 == toolNode);
        if (conPlace != default && conPlace.Item3)
        {
            MechanismPresenter endEffector = STMEndEffectorsContext.Instance.GetSocketActiveEndEffector(sockNode);
            conPlace.Item3.transform.GetChild(0).gameObject.SetActive(!endEffector);
        }
    }
    
    /// <summary>
    /// Shows or hides a socket marker's active end effector and its tools after refreshing the
    /// holder model; non-socket markers are ignored.
    /// </summary>
    private void ChangeSocketEndEffectorVisibility(GameObject socketGO, bool visibility)
    {
        if(!socketGO) return;
        if (GetNodeByAddedKinematicConnector(socketGO.GetComponent<KinematicJoint>()) is SocketNode sockNode)
        {
            UpdateSocketVisualObjectVis(sockNode);
            var sockEndEffect = STMEndEffectorsContext.Instance.GetSocketActiveEndEffector(sockNode);
            if (sockEndEffect)
            {
                if (visibility)
                {
                    sockEndEffect.ShowVisual();
                }
                else
                {
                    sockEndEffect.HideVisual();
                }
            }
            STMEndEffectorsContext.Instance.ChangeActiveEndEffectorToolsVisibility(sockNode, visibility);
        }
    }

    /// <summary>
    /// Shows or hides every marker outside the group of excludeToolsBlock. Markers whose nodes are
    /// C1/C2-typed are compared to it directly. Other markers are grouped by the tool node's
    /// grandparent, which matches how SelectJoint sets CurrentEditableNode. Example: with X1
    /// excluded, markers whose grandparent is X1 stay and all others toggle. Non-spindle markers
    /// without a parent or grandparent are left alone. For sockets, the base object of the active
    /// end effector toggles too.
    /// </summary>
    private void ChangeAllToolBlocksToolsVisibility(bool visible, Node excludeToolsBlock = null)
    {
        foreach (var block in ToolsConnectionPlaces)
        {
            SwissTypeMachine.STM_NodeType curNodeType = SwissType2FBMachine.GetNodeTypeByNode(block.Item2);
            if (curNodeType is SwissTypeMachine.STM_NodeType.C1 or SwissTypeMachine.STM_NodeType.C2)
            {
                if (excludeToolsBlock != block.Item2)
                {
                    block.Item1.gameObject.SetActive(visible);
                }
            }
            else
            {
                if (block.Item2.GetParent())
                {
                    Node blockNd = block.Item2.GetParent().GetParent();
                    if (blockNd && blockNd != excludeToolsBlock)
                    {
                        block.Item1.gameObject.SetActive(visible);

                        if (block.Item2 is SocketNode socketNd)
                        {
                            MechanismPresenter curSocketEndEfComp = STMEndEffectorsContext.Instance.GetSocketActiveEndEffector(socketNd);
                            if (curSocketEndEfComp)
                            {
                                curSocketEndEfComp.Base.NodeGO.SetActive(visible);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns null when the node is null or has no joint; a missing entry comes back as the
    /// default tuple with a null joint.
    /// </summary>
    private GameObject GetJointByNode(Node node)
    {
        if (!node) return null;
        var result = KinematicJointsList.Find(n => n.Item1 == node);
        if (result.Item2)
        {
            return result.Item2.gameObject;
        }

        return null;
    }

    /// <summary>
    /// Maps a marker to its tool node. Hierarchy joints and the root are not in
    /// ToolsConnectionPlaces and map to null, which is how callers tell markers apart from other
    /// joints.
    /// </summary>
    private Node GetNodeByAddedKinematicConnector(KinematicJoint kinJoint)
    {
        if (!kinJoint) return null;
        var hideToolPlaceResult = ToolsConnectionPlaces.Find(n => n.Item1 == kinJoint);
        if (hideToolPlaceResult.Item2)
        {
            return hideToolPlaceResult.Item2;
        }

        return null;
    }

    /// <summary>
    /// Reverse lookup from a tool node to its marker; returns null when there is none.
    /// </summary>
    private KinematicJoint GetAddedKinematicConnectorByNode(Node nd)
    {
        if (!nd) return null;
        var hideToolPlaceResult = ToolsConnectionPlaces.Find(n => n.Item2 == nd);
        if (hideToolPlaceResult.Item2)
        {
            return hideToolPlaceResult.Item1;
        }

        return null;
    }

    /// <summary>
    /// Depth-first build of the joint tree. nodeOrder is 0 only on the root call, which gets the
    /// connection-place prefab; deeper calls pass ++nodeOrder, which is at least 1, so they get
    /// stubs. Each joint is registered and added to the transform panel as base and target under
    /// the node name. Tools-block and tool-workpiece-socket nodes end the recursion. Children are
    /// awaited one at a time, which keeps KinematicJointsList in traversal order.
    /// </summary>
    private async Task<GameObject> InitJoint(Mechanism mech, Node node, bool checkChilds, int nodeOrder = 0, GameObject parentJoint = null)
    {
        GameObject addedJointGO = null;
        Node.ConnectionType connectionType = node.GetIncomingConnectionType();
        if (nodeOrder == 0)
        {
            addedJointGO = Instantiate(KinematicConnectionPlacePrefab).gameObject;
        }
        else
        {
            switch (connectionType)
            {
                case Node.ConnectionType.Fixed:
                    addedJointGO = Instantiate(StubKinematicJointPrefab).gameObject;
                    break;
                case Node.ConnectionType.Linear:
                    addedJointGO = Instantiate(StubKinematicJointPrefab).gameObject; 
                    break;
                case Node.ConnectionType.Rotary:
                    addedJointGO = Instantiate(StubKinematicJointPrefab).gameObject; 
                    break;
            }

            // Only non-root joints are named after their node.
            addedJointGO.name = node.Name;
        }
        
        KinematicJoint kinJoint = addedJointGO.GetComponent<KinematicJoint>();
        KinematicJointsList.Add((node, kinJoint));

        UIContext.STM_ParametersPanel.EditTransformPanel.AddRelativeBase(node.Name, kinJoint.transform, false);
        UIContext.STM_ParametersPanel.EditTransformPanel.AddRelativeTarget(node.Name, kinJoint.transform, false);

        if (parentJoint)
        {
            // Child joints sit under their parent's joint, so the local pose set below is relative
            // to that joint.
            addedJointGO.transform.parent = parentJoint.transform;
            var nodePres = MechanismPresenter.GetNodePresenter(node);
            if (nodePres)
            {
                var osdObjPres = nodePres.ImageGO.GetComponent<OSDObjectPresenter>();
                if (osdObjPres)
                {
                    if (addedJointGO.transform.childCount > 0)
                    {
                        // The joint's first child is hidden for nodes whose image carries an OSD
                        // presenter.
                        addedJointGO.transform.GetChild(0).gameObject.SetActive(false);
                    }

                    SwissTypeMachine.STM_NodeType curNodeType =
                        SwissType2FBMachine.GetNodeTypeByNode(nodePres.Node);

                    // C1/C2-typed joints keep the prefab's local pose; all others copy the node's
                    // location.
                    if (curNodeType is not (SwissTypeMachine.STM_NodeType.C1 or SwissTypeMachine.STM_NodeType.C2))
                    {
                        addedJointGO.transform.localRotation = nodePres.Node.Location.Rotation;
                        addedJointGO.transform.localPosition = nodePres.Node.Location.Position;
                    }

                    if (curNodeType is SwissTypeMachine.STM_NodeType.B)
                    {
                        kinJoint.SetToolTipText(nodePres.Node.Name);
                    }
                    else
                    {
                        // Nodes other than B move that first child to the world-space centre of
                        // the image's mesh-collider bounds; B nodes get a name tooltip instead.
                        addedJointGO.transform.GetChild(0).position = osdObjPres.MeshCollider.bounds.center;
                    }
                }
            }
        }

        // Blocks and workpiece sockets lose their images, get a recalculated collider and take
        // their pose from the full location matrix. Blocks are also excluded from hovering.
        if (node is ToolWorkpieceSocket or ToolsBlockNode)
        {
            kinJoint.ClearImages();
            kinJoint.RecalcCollider();
            MathUtils.SetTransformFromLocalMatrix(kinJoint.transform, node.Location);
            if (node is ToolsBlockNode)
            {
                NonSelectableJointsGOs.Add(addedJointGO);
            }

            checkChilds = false;
        }

        if (checkChilds)
        {
            foreach (var child_node in node.GetChilds(true))
            {
                // Children that are the machine's C1 or C2 nodes get no joint from this recursion.
                if (child_node != SwissType2FBMachine.C1 && child_node != SwissType2FBMachine.C2)
                {
                    await InitJoint(mech, child_node, true, ++nodeOrder,
                        addedJointGO);
                }
            }
        }

        return addedJointGO;
    }

    /// <summary>
    /// Handles hover and click for tool markers only; any other joint returns null before any
    /// feedback. Hovering shows axes, plus a tooltip when the joint is newly hovered and no drag is
    /// running. A button press on a marker that is not already selected replaces the selection,
    /// highlights the marker, sets CurrentEditableNode, hides the markers of other groups and opens
    /// the transform panel. A press on the already-selected marker changes nothing.
    /// </summary>
    private KinematicJoint SelectJoint(GameObject gameObj, bool isButtonDown, Vector3? mousePos = null, bool showToolTip = true)
    {
        KinematicJoint kinJoint = gameObj.GetComponent<KinematicJoint>();
        if (kinJoint == null) return null;
        if (!GetNodeByAddedKinematicConnector(kinJoint)) return null;

        kinJoint.ShowAxes();
        if (gameObj != LastIntersectedJoint)
        {
            ClearLastIntersectedJoint();
            if(!IsDraggingNow & showToolTip)
            {
                kinJoint.ShowToolTip(mousePos);
            }

            LastIntersectedJoint = gameObj;
        }
       
        if (gameObj != LastSelectedJoint & isButtonDown)
        {
            UnSelectJoint();
            if (gameObj != BaseJoint)
            {
                kinJoint.Select();
                LastSelectedJoint = gameObj;

                Node selNode = GetNodeByAddedKinematicConnector(kinJoint);
                if (selNode && selNode.GetParent())
                {
                    SwissTypeMachine.STM_NodeType curNodeType =
                        SwissType2FBMachine.GetNodeTypeByNode(selNode);
                    // C1/C2-typed markers edit their own node. Others edit the grandparent, which
                    // ChangeAllToolBlocksToolsVisibility then uses as the group to keep visible.
                    if (curNodeType is SwissTypeMachine.STM_NodeType.C1 or SwissTypeMachine.STM_NodeType.C2)
                    {
                        CurrentEditableNode = selNode;
                    }
                    else
                    {
                        if(selNode.GetParent())
                        {
                            CurrentEditableNode = selNode.GetParent().GetParent();
                        }
                    }

                    SwissTypeMachine.STM_NodeType curEditableNodeType =
                        SwissType2FBMachine.GetNodeTypeByNode(CurrentEditableNode);
                    
                    if (CurrentEditableNode)
                    {
                        UIContext.VisualModePanel.AdvancedModeTransparentDefault(true,
                            GetOSDObjectPresenterByNode(CurrentEditableNode)?.gameObject);
                    }

                    ChangeAllToolBlocksToolsVisibility(false, CurrentEditableNode);

                    // A selected socket shows its active end effector's tools; UnSelectJoint hides
                    // them again.
                    if (selNode is SocketNode sockNode)
                    {
                        STMEndEffectorsContext.Instance.ChangeActiveEndEffectorToolsVisibility(sockNode, true);
                    }
                }

                UIContext.STM_ParametersPanel.ShowEditTransformPanel();
                UIContext.STM_ParametersPanel.EditTransformPanel.ClearSelection();
                // The relative base is the joint of the marker's parent node, the tools block, so
                // the panel works in the same space as the marker's local pose.
                UIContext.STM_ParametersPanel.EditTransformPanel.SelectRelativeBase(GetJointByNode(selNode.GetParent())
                    .transform);
                UIContext.STM_ParametersPanel.EditTransformPanel.SelectRelativeTarget(gameObj.transform);
                UIContext.STM_ParametersPanel.EditTransformPanel.Select(gameObj.transform);
                // The first three handlers show the rotate arrow for X, Y and Z; the fourth hides
                // all arrows.
                UIContext.STM_ParametersPanel.EditTransformPanel.SetRotationPositionClickEventHandlers(
                    () =>
                    {
                        kinJoint.ShowRotateArrow(SnapAxis.X);
                    },
                    () =>
                    {
                        kinJoint.ShowRotateArrow(SnapAxis.Y);
                    },
                    () =>
                    {
                        kinJoint.ShowRotateArrow(SnapAxis.Z);
                    },
                    () =>
                    {
                        kinJoint.HideAllRotateArrows();
                    });
            }
        }

        return kinJoint;
    }

    /// <summary>
    /// Drops hover feedback from the previously hovered joint.
    /// </summary>
    private void ClearLastIntersectedJoint()
    {
        if (LastIntersectedJoint != null)
        {
            KinematicJoint prevKinJoint = LastIntersectedJoint.GetComponent<KinematicJoint>();
            prevKinJoint.HideToolTip();
            prevKinJoint.HideAxes();
        }

        LastIntersectedJoint = null;
    }

    /// <summary>
    /// Clears the selection. When a joint was selected, it loses its tooltip, arrows, axes and
    /// highlight, a socket's end-effector tools are hidden, and all markers are shown again.
    /// Outlines, transparent mode, CurrentEditableNode and the transform panel are reset in every
    /// case.
    /// </summary>
    private void UnSelectJoint()
    {
        if (LastSelectedJoint)
        {
            KinematicJoint lastSelKinJoint = LastSelectedJoint.GetComponent<KinematicJoint>();
            lastSelKinJoint.HideToolTip();
            lastSelKinJoint.HideAllRotateArrows();
            lastSelKinJoint.HideAxes();
            lastSelKinJoint.UnSelect();
            Node selNd = GetNodeByAddedKinematicConnector(lastSelKinJoint);
            if (selNd)
            {
                if (selNd is SocketNode sockNode)
                {
                    STMEndEffectorsContext.Instance.ChangeActiveEndEffectorToolsVisibility(sockNode, false);
                }
            }
            ChangeAllToolBlocksToolsVisibility(true);
        }
        
        STMEndEffectorsContext.Instance.HideAllOutlines();
        
        UIContext.VisualModePanel.AdvancedModeTransparentDefault(false);
        CurrentEditableNode = null;

        LastSelectedJoint = null;
        
        UIContext.STM_ParametersPanel.EditTransformPanel.DropDownRelativeBase.value = -1;
        UIContext.STM_ParametersPanel.EditTransformPanel.DropDownRelativeTarget.value = -1;
        UIContext.STM_ParametersPanel.EditTransformPanel.ClearSelection();
        UIContext.STM_ParametersPanel.HideEditTransformPanel();
    }
}
