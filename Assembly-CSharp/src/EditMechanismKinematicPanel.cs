/*
 * Builds a temporary scene of joint markers, link lines and connection-place markers that mirrors
 * a mechanism's node tree, and lets the user hover, select, drag and retype those markers to edit
 * the mechanism's kinematics. Init picks a build path from the assembly mode. The robot-cell path
 * uses InitJoints or InitRailJoint, and the milling-machine path uses InitMachineJoint together
 * with a tree view. PrepareUI then adds one limits row per driven node, and Update runs hover
 * picking, click selection and Left-Control dragging each frame. Every edit is written back to the
 * model nodes and connection places through SetNodeTransform_FromGameObjectToModel. Apply puts the
 * node images back at their captured poses, and Clear destroys everything Init created. The
 * methods share three lookup lists that pair model objects with scene objects: node to joint,
 * connection place to marker, and links. They also share a static limits cache that outlives one
 * panel session.
 */
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Extensions;
using Assets.Scripts.Helper;
using Assets.Scripts.Helper.Axis;
using Assets.Scripts.Helper.Camera;
using Assets.Scripts.Helper.Data;
using Assets.Scripts.Helper.Material;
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
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Assets.Scripts.Controller.Context.Localization.Localization;
using static Assets.Scripts.Model.Assembly.Assembly;
using static Assets.Scripts.Model.Connectors.Connection;
using static Assets.Scripts.Model.Node;
using Assets.Scripts.Common;
using Assets.Scripts.Model;

/// <summary>
/// Панель для редактирования такого свойства механизма, как "Кинематика"
/// </summary>
public class EditMechanismKinematicPanel : MonoBehaviour
{
    /// <summary>
    /// Its left padding is set per mode in Init: 0 in robot-cell mode and 24 in milling mode.
    /// </summary>
    public VerticalLayoutGroup ContentLayout;

    /// <summary>
    /// Parent for the limits rows and joint-parameter rows created in PrepareUI. Init also climbs
    /// from here to find the ScrollRect it scrolls to the bottom.
    /// </summary>
    public Transform Content;

    public Button BtnRevert;

    /// <summary>
    /// Static, so it is shared by every panel instance and survives Clear unless Clear is forced.
    /// PrepareUI appends one entry per limits row, and the Revert button reads the entries by row
    /// index.
    /// </summary>
    public static List<JointLimitsCacheData> LimitsFieldsCacheValues = new List<JointLimitsCacheData>();

    /// <summary>
    /// Header for non-milling modes. ChangeHeaderVisibility shows either this one or HeaderMachine,
    /// and moves the scroll area's top edge down by the height of the header in use.
    /// </summary>
    public RectTransform Header;
    public RectTransform HeaderMachine;
    public RectTransform ScrollViewer;
    /// <summary>
    /// Init picks one of the two limits widget prefabs by mechanism type. The composite
    /// end-effector type-change handler swaps between them again.
    /// </summary>
    public RotationLimits RotationLimitsPrefab;
    public LinearLimits LinearLimitsPrefab;
    public JointLimitsFields JointLimitsEditPrefab;
    /// <summary>
    /// Stub joints stand for fixed, linear and unset connections in the rail and machine builds. In
    /// the machine build their images are cleared.
    /// </summary>
    public KinematicJoint StubKinematicJointPrefab;
    public KinematicJoint KinematicJointPrefab;
    public KinematicJoint KinematicLinearJointPrefab;
    /// <summary>
    /// Used for each base joint (node order 0) and for each connection-place marker, including the
    /// milling tool and workpiece places.
    /// </summary>
    public KinematicJoint KinematicConnectionPlacePrefab;
    public KinematicLink KinematicLinkPrefab;
    public JointParameters JointParametersPrefab;
    /// <summary>
    /// Dimension-display prefabs. InitJointsDimensions instantiates at most one of them, chosen by
    /// mechanism type.
    /// </summary>
    public Robot6AxesJointsDimensions Robot6AxesJointsDimensions;
    public Robot6AxesVerticalJointsDimensions Robot6AxesVerticalJointsDimensions;
    public Cobot6AxesJointsDimensions Cobot6AxesJointsDimensions;
    public RotaryTable1AxisJointsDimensions RotaryTable1AxisJointsDimensions;
    public RotaryTable2AxesJointsDimensions RotaryTable2AxesJointsDimensions;
    public FixedTableJointsDimensions FixedTableJointsDimensions;
    public EditConnectionsPanel EditConnectionsPanel;
    public EditSelectedNodeParametersPanel EditSelectedNodeParametersPanel;
    /// <summary>
    /// Used only in milling-machine mode. Init subscribes its selection and drop events there, and
    /// Clear hides and clears it.
    /// </summary>
    public TreeView MachineNodesTreeView;
    public MachineNodeParameters MachineNodeParameters;
    public MachineConnectorParameters MachineConnectorParameters;

    /// <summary>
    /// World matrix of each non-cloned node's image, captured in Init before any edit.
    /// CompensateNodeImage looks the node up here and returns its image to this pose.
    /// </summary>
    private readonly List<(Node, Matrix4x4)> NodesImagesLocations = new List<(Node, Matrix4x4)>();
    /// <summary>
    /// Image presenters of the non-cloned nodes. In robot-cell mode every one of them is a snapping
    /// candidate while dragging, and all of them have their snap objects hidden when a drag ends or
    /// the panel clears.
    /// </summary>
    private readonly List<OSDObjectPresenter> CachedOsdPresenters = new List<OSDObjectPresenter>();
    /// <summary>
    /// Pairs each model connection place with its marker object. It is searched in both directions:
    /// by place when the connections panel raises events, and by object when a dragged marker
    /// writes back to the model.
    /// </summary>
    private readonly List<(ConnectionPlace, GameObject)> ConnectionPlacesGO = new List<(ConnectionPlace, GameObject)>();
    /// <summary>
    /// The only map from model nodes to their joint markers, and nearly every lookup goes through
    /// it. When a joint is rebuilt for a new connection type, its entry is replaced or removed and
    /// re-added.
    /// </summary>
    private readonly List<(Node, KinematicJoint)> KinematicJointsList = new List<(Node, KinematicJoint)>();
    /// <summary>
    /// Each link draws a line from firstJoint to secondJoint. Reparenting a joint means pointing
    /// its link's firstJoint at the new parent and redrawing.
    /// </summary>
    private readonly List<KinematicLink> KinematicLinksList = new List<KinematicLink>();
    private List<JointParameters> JointParametersFields = new List<JointParameters>();
    private List<JointLimitsFields> LimitsFields = new List<JointLimitsFields>();
    /// <summary>
    /// Holds the visual mode from before a drag so that ExitDragMode can restore it. EnterDragMode
    /// forces TransparentDefault while the drag lasts.
    /// </summary>
    private OSDMaterialHelper.OSDMaterials CachedViewMode = OSDMaterialHelper.OSDMaterials.OSDDefault;

    /// <summary>
    /// Exists only for machines and rails, where Init adds it to BaseJoint. It outlines the image
    /// of the selected node.
    /// </summary>
    private OutlineRenderer OutlineRenderer;
    /// <summary>
    /// Root marker of the joint hierarchy returned by the build methods. In milling mode it is also
    /// the tree view's root, and selecting it shows no parameters.
    /// </summary>
    private GameObject BaseJoint;
    /// <summary>
    /// Robot flange marker, created from the last joint's second connection place. SelectJoint lets
    /// it show a tooltip but never selects it.
    /// </summary>
    private GameObject Flange;
    private GameObject DefaultWorkpieceGO;
    private KinematicJoint ToolConnectionPlace;
    private KinematicJoint WorkpieceConnectionPlace;
    /// <summary>
    /// Widget that draws the travel range of the selected axis. SelectedTransform is the object it
    /// is attached to, and several handlers only redraw when that target matches their joint.
    /// </summary>
    private Limits Limits;
    private JointsDimensions JointsDimensions;
    private MechanismPresenter CurrentMechanism;
    /// <summary>
    /// Node whose material SelectJoint forced to OSDDefault (the milling tool or workpiece owner).
    /// UnSelectJoint uses it to put the current visual mode back on that node.
    /// </summary>
    private NodePresenter NodeWithChangedMaterial;
    /// <summary>
    /// Tool and Part are display models placed under the first child of the milling tool and
    /// workpiece markers, so they move with those markers.
    /// </summary>
    private GameObject Tool;
    private GameObject Part;
    /// <summary>
    /// Helper object placed at the centre of a linear spot axis's image bounds and given the node's
    /// world rotation. When it exists, the limits widget is attached to it instead of the joint, so
    /// the range is drawn across the part.
    /// </summary>
    private GameObject BoundsCenter;

    private OSDObjectPresenter LastSelectedOSD;
    /// <summary>
    /// True between EnterDragMode and ExitDragMode. While it is set, hovering shows no tooltip.
    /// </summary>
    private bool IsDraggingNow;
    /// <summary>
    /// Joint currently under the cursor whose tooltip is showing. SelectJoint compares against it
    /// so that the tooltip is shown once per newly hovered joint, not on every frame.
    /// </summary>
    private GameObject LastIntersectedJoint;
    /// <summary>
    /// Joint chosen by a click, the tree view or a limits row. It is the object moved by
    /// Left-Control dragging and written back to the model.
    /// </summary>
    private GameObject LastSelectedJoint;
    /// <summary>
    /// Inner child of a non-rotary joint that SelectJoint made visible. UnSelectJoint hides it
    /// again in milling and rail modes.
    /// </summary>
    private GameObject LastVisibleJointGO;

    /// <summary>
    /// Also true for any EndEffector mechanism, whatever the assembly mode. This property reads
    /// CurrentMechanism.Mechanism, so it may only be read while a mechanism is loaded.
    /// </summary>
    private bool IsRobotCellBuildingMode => AssemblyContext.Assembly.Mode == AssemblyMode.RobotCellBuilding || CurrentMechanism.Mechanism is EndEffector;

    private bool IsMillMachineBuildingMode => AssemblyContext.Assembly.Mode == AssemblyMode.MillingMachineBuilding;

    /// <summary>
    /// Checks CurrentMechanism first, so unlike the robot-cell property it can be read after Clear.
    /// </summary>
    private bool IsRailEditingMode => CurrentMechanism && CurrentMechanism.Mechanism is Rail1LinearAxis;

    /// <summary>
    /// Rails get more opacity for the unselected parts: 0.15 against the usual 0.03.
    /// </summary>
    private float GetAndvansedModeAlpha()
    {
        // The value is passed to AdvancedModeTransparentDefault when SelectJoint highlights a
        // node. It also falls back to 0.03 when no mechanism is loaded.
        if (!CurrentMechanism || !IsRailEditingMode)
            return 0.03f;

        return 0.15f;
    }

    /// <summary>
    /// Keeps the component of the position along the camera view direction equal to that of the locked position.
    /// </summary>
    private static Vector3 LockViewDepth(Vector3 position, Vector3 lockedPosition)
    {
        // Worked example with forward (0,0,1), locked (0,0,5) and position (2,3,9). The offset
        // (2,3,4) projects onto forward as (0,0,4), and subtracting that gives (2,3,5). The point
        // keeps its screen-plane movement but stays at the locked depth.
        Vector3 forward = UnityEngine.Camera.main.transform.forward;
        return position - Vector3.Project(position - lockedPosition, forward);
    }

    #region Public Methods
    /// <summary>
    /// Очистка панели, и всех созданных объектов
    /// </summary>
    public void Clear(bool force = false)
    {
        // View and visual panels go back to their plain defaults before any object is destroyed.
        UIContext.ViewModePanel.ChangePlaneMode(false, false);
        UIContext.VisualModePanel.ChangeVisMode(OSDMaterialHelper.OSDMaterials.OSDDefault);


        #region ClearingSubordinateObjects
        // Marker objects are destroyed here, but the lists that hold them are cleared only further
        // down. Unity's Destroy takes effect at the end of the frame, so the references stay
        // readable until then.
        foreach ((ConnectionPlace item, GameObject item1) in ConnectionPlacesGO)
            Destroy(item1);
        foreach (JointLimitsFields item in LimitsFields)
            Destroy(item.gameObject);
        foreach ((Node item, KinematicJoint item1) in KinematicJointsList)
            Destroy(item1.gameObject);
        foreach (KinematicLink item in KinematicLinksList)
            Destroy(item.gameObject);
        foreach (JointParameters item in JointParametersFields)
            Destroy(item.gameObject);

        if (force)
        {
            // The cached limits are kept unless the clear is forced, so Revert still works after
            // the panel is reopened.
            LimitsFieldsCacheValues.Clear();
        }

        // Unity's implicit bool conversion is false both for null and for an already destroyed
        // object, so each optional object is destroyed only when it still exists.
        if (Limits)
            Destroy(Limits.gameObject);
        if (JointsDimensions)
            Destroy(JointsDimensions.gameObject);
        if (BaseJoint)
            Destroy(BaseJoint);
        if (Flange)
            Destroy(Flange);
        if (ToolConnectionPlace)
            Destroy(ToolConnectionPlace.gameObject);
        if (WorkpieceConnectionPlace)
            Destroy(WorkpieceConnectionPlace.gameObject);
        if (OutlineRenderer)
            Destroy(OutlineRenderer.gameObject);
        if (Tool)
            Destroy(Tool);
        if (Part)
            Destroy(Part);
        if (BoundsCenter)
            Destroy(BoundsCenter);
        #endregion

        ChangeHeaderVisibility(false);

        // Init hid the world axes while editing, so they are shown again here.
        UIContext.MainScene.WorldAxes.Show();
        // This must run before CurrentMechanism is set to null below, because it reads the
        // mechanism to undo the floor changes Init made for composite end effectors.
        if (CurrentMechanism && CurrentMechanism.Mechanism is CompositeEndEffector)
        {
            UIContext.MainScene.Floor.IsForceDisabling = false;
            UIContext.ViewModePanel.ChangeVisibilityForBtnFloorVis(true);
        }

        // The entries are checked with the null-conditional operator, since a cached presenter may
        // belong to an image that no longer exists.
        foreach (var osd in CachedOsdPresenters)
        {
            osd?.HideAllSnapObjects();
        }
        CachedOsdPresenters.Clear();

        LastSelectedOSD?.HideAllSnapObjects();
        LastSelectedOSD?.RemoveLinks();

        // Every reference is reset, so the next Init starts with no leftover selection, hover
        // target or helper object.
        LastSelectedOSD = null;
        LastVisibleJointGO = null;
        BaseJoint = null;
        Flange = null;
        Limits = null;
        JointsDimensions = null;
        LastIntersectedJoint = null;
        LastSelectedJoint = null;
        DefaultWorkpieceGO = null;
        CurrentMechanism = null;
        ToolConnectionPlace = null;
        WorkpieceConnectionPlace = null;
        OutlineRenderer = null;
        Tool = null;
        Part = null;
        NodeWithChangedMaterial = null;
        BoundsCenter = null;

        // Milling-mode widgets are hidden and cleared unconditionally, which also works when this
        // mode was not in use.
        MachineNodesTreeView.Hide();
        MachineNodeParameters.Hide();
        MachineConnectorParameters.Hide();
        EditSelectedNodeParametersPanel.UnSelect();
        EditConnectionsPanel.Clear();

        // The lists are emptied only after their objects were passed to Destroy above.
        JointParametersFields.Clear();
        MachineNodesTreeView.Clear();
        MachineNodeParameters.Clear();
        MachineConnectorParameters.Clear();
        UIContext.VisualModePanel.Clear();

        LimitsFields.Clear();
        KinematicJointsList.Clear();
        KinematicLinksList.Clear();
        ConnectionPlacesGO.Clear();
        NodesImagesLocations.Clear();

        // The transform panel is hidden before its handler is removed, so it cannot keep editing a
        // joint that is about to vanish.
        UIContext.MechanismParametersPanel.HideEditTransformPanel();
        // All handlers are unsubscribed, so they do not pile up across repeated Init calls. The
        // lambdas subscribed in Init are not removed here.
        UIContext.MechanismParametersPanel.EditTransformPanel.OnTransformEdited -= SetNodeTransform_FromGameObjectToModel;
        UIContext.ViewModePanel.OnViewModeChanged -= ViewModePanel_OnModeChanged;
        UIContext.VisualModePanel.OnModeChanged -= VisualModePanel_OnModeChanged;
    }

    /// <summary>
    /// инициализация панели
    /// </summary>
    public async Task Init(MechanismPresenter mechanismPresenter)
    {
        #region Init
        // This has to be set first: the mode properties and most helpers read CurrentMechanism.
        CurrentMechanism = mechanismPresenter;
        CurrentMechanism.EnableVisualProperties();
        UIContext.ViewModePanel.ChangePlaneMode(false, false);
        UIContext.VisualModePanel.ReInit(mechanismPresenter);

        UIContext.MainScene.WorldAxes.Hide();
        UIContext.MechanismParametersPanel.HideEditTransformPanel();
        // Rotary tables, fixed tables, robots and the exact EndEffector type get the rotation
        // widget, while rails and machines get the linear widget. Other mechanisms start with no
        // widget unless the composite branch below creates one.
        if (mechanismPresenter.Mechanism is RotaryTable1Axis || mechanismPresenter.Mechanism is FixedTable || mechanismPresenter.Mechanism is Robot || mechanismPresenter.Mechanism.GetType() == typeof(EndEffector))
        {
            Limits = Instantiate(RotationLimitsPrefab);
        }
        else if (mechanismPresenter.Mechanism is Rail1LinearAxis || mechanismPresenter.Mechanism is Machine)
        {
            Limits = Instantiate(LinearLimitsPrefab);
        }

        // For a composite end effector, the widget type follows the spot axis's incoming
        // connection: linear gives the linear widget at image scale 0.4, anything else gives the
        // rotation widget at 0.2. The floor is force-disabled and its button hidden, and Clear
        // reverses both.
        if (mechanismPresenter.Mechanism is CompositeEndEffector cee)
        {
            UIContext.MainScene.Floor.IsForceDisabling = true;
            UIContext.ViewModePanel.ChangeVisibilityForBtnFloorVis(false);
            if (cee.SpotAxis.GetIncomingConnectionType() is ConnectionType.Linear)
            {
                Limits = Instantiate(LinearLimitsPrefab);
                Limits.ImagesScale = 0.4f;
            }
            else
            {
                Limits = Instantiate(RotationLimitsPrefab);
                Limits.ImagesScale = 0.2f;
            }
        }

        var cam = UnityEngine.Camera.main.GetComponent<CameraOrbit>();
        cam.ZoomExtents(false, true, 1.5f);

        // One frame is yielded after zooming, before the joints are built.
        await Task.Yield();

        // Dimensions are created before the joints because InitJoints registers each new joint
        // with JointsDimensions as it goes.
        InitJointsDimensions(mechanismPresenter);

        // Kinematic lines are drawn at width 1.4 in milling mode and at 2 otherwise.
        LinesWidthContext.Instance.ChangeKinematicLineWidth(IsMillMachineBuildingMode ? 1.4f : 2f);

        if (IsRobotCellBuildingMode || mechanismPresenter.Mechanism is CompositeEndEffector)
        {
            // Transforms are synced so that colliders used for bounds match the poses from this
            // frame.
            Physics.SyncTransforms();
            // Rails are built with InitRailJoint with checkChilds on, so their whole chain is
            // built. Every other robot-cell mechanism, and composite end effectors, goes through
            // InitJoints, which recurses by itself.
            if (mechanismPresenter.Mechanism is Rail1LinearAxis rail)
                BaseJoint = await InitRailJoint(rail, mechanismPresenter.Mechanism.BaseNode, true);
            else
                BaseJoint = await InitJoints(mechanismPresenter.Mechanism, mechanismPresenter.Mechanism.BaseNode);
        }
        else if (IsMillMachineBuildingMode)
        {
            Physics.SyncTransforms();
            // Builds the full machine tree from the base node. The base gets the connection-place
            // marker, and its coordinate-system caption is enabled and set to the localized
            // machine CS text at size 18.
            BaseJoint = await InitMachineJoint(mechanismPresenter.Mechanism, mechanismPresenter.Mechanism.BaseNode, true);
            var csAxes = BaseJoint.GetComponentInChildren<CSAxes>();
            csAxes.CSCaptionEnabled = true;
            csAxes.UpdateCaption(await GetLocalizedString(StringsKeys.Text.TextMachineCS), 18);

            // The tool and workpiece markers hang under the joint of the node that owns each
            // place. They are placed at the place's world location from base and have no link
            // line, because addLinks is false.
            if (CurrentMechanism.Mechanism is MillingMachine mill)
            {
                var toolJoint = GetJointByNode(mill.ToolConnectionPlace.Owner);
                if (toolJoint)
                {
                    ToolConnectionPlace = await AddNewConnectionPlacePresenter(toolJoint, mill.ToolConnectionPlace, false);
                    MathUtils.SetTransformFromWorldMatrix(ToolConnectionPlace.transform, mill.ToolConnectionPlace.Owner.Owner.GetConnectionPlaceLocationFromBase(mill.ToolConnectionPlace), true);
                    // The tool model goes under the marker's first child and is flipped 180° about
                    // X. It is then scaled in proportion to the base node's geometry.
                    Tool = Instantiate(PrefabsContext.Instance.MillToolPrefab, ToolConnectionPlace.transform.GetChild(0));
                    Tool.transform.localEulerAngles = new Vector3(180, 0);
                    MathUtils.SetProportionalScale(CurrentMechanism.Base.NodeGO, Tool, 10f, true);
                }

                var workpieceJoint = GetJointByNode(mill.WorkpieceConnectionPlace.Owner);
                if (workpieceJoint)
                {
                    WorkpieceConnectionPlace = await AddNewConnectionPlacePresenter(workpieceJoint, mill.WorkpieceConnectionPlace, false);
                    MathUtils.SetTransformFromWorldMatrix(WorkpieceConnectionPlace.transform, mill.WorkpieceConnectionPlace.Owner.Owner.GetConnectionPlaceLocationFromBase(mill.WorkpieceConnectionPlace), true);
                    Part = Instantiate(PrefabsContext.Instance.PartPrefab, WorkpieceConnectionPlace.transform.GetChild(0));
                    // The workpiece marker takes the part's mesh for its collider, so hover
                    // raycasts hit the part's shape.
                    WorkpieceConnectionPlace.MeshCollider.sharedMesh = Part.GetComponentInChildren<MeshCollider>().sharedMesh;
                }
            }
        }

        // The base marker's inner child is shrunk to 0.6 of its prefab size.
        if (BaseJoint)
        {
            BaseJoint.transform.GetChild(0).localScale = new Vector3(0.6f, 0.6f, 0.6f);
        }

        // Machines and rails get an outline renderer on the base joint. SelectJoint then uses it
        // to highlight node images.
        if (CurrentMechanism.Mechanism is Machine && BaseJoint)
            OutlineRenderer = BaseJoint.AddComponent<OutlineRenderer>();

        if (IsRailEditingMode)
        {
            OutlineRenderer = BaseJoint.AddComponent<OutlineRenderer>();
        }

        // PrepareUI must come after the joints exist, because it resolves each row's joint through
        // GetJointByNode.
        PrepareUI(mechanismPresenter);

        foreach (NodePresenter nodePresenter in mechanismPresenter.NodePresenters)
        {
            //клоны пропускаем
            if (nodePresenter.Node.IsClonedNode)
            {
                continue;
            }

            // The image world pose of each non-clone node is captured, so Apply can put the images
            // back.
            NodesImagesLocations.Add((nodePresenter.Node, nodePresenter.ImageGO.transform.localToWorldMatrix));

            // Only images with a presenter are cached. These are the images later searched for
            // snap points.
            var osd = nodePresenter.ImageGO.transform.GetComponent<OSDObjectPresenter>();
            if (osd)
            {
                CachedOsdPresenters.Add(osd);
            }
        }

        if (IsRobotCellBuildingMode)
        {
            ContentLayout.padding.left = 0;
            if (CurrentMechanism.Mechanism is RotaryTable1Axis || CurrentMechanism.Mechanism is RotaryTable2Axes || CurrentMechanism.Mechanism is FixedTable || CurrentMechanism.Mechanism is Rail1LinearAxis || CurrentMechanism.Mechanism is Rail2LinearAxes || CurrentMechanism.Mechanism is Rail3LinearAxes)
            {
                List<ConnectionPlace> connPlaces = new List<ConnectionPlace>();
                List<ConnectionPlace> selectedPlaces = new List<ConnectionPlace>();

                // The panel lists places that have no connection, or whose connection has this
                // place's owner on the parent side. Of these, the non-empty ones start out
                // selected.
                foreach ((ConnectionPlace cp, GameObject) item in ConnectionPlacesGO)
                {
                    if (!item.cp.Connection || item.cp.Connection.Parent.Owner == item.cp.Owner)
                    {
                        connPlaces.Add(item.cp);
                        if (!item.cp.IsEmpty())
                            selectedPlaces.Add(item.cp);
                    }
                }

                // Removing a place tears down its marker, the link that ends at it, and the model
                // entry, in that order. It also marks the place as removed on the presenter, which
                // is cast to TempMechanismPresenter.
                EditConnectionsPanel.OnItemRemoved += (ConnectionPlace connPlace) =>
                {
                    if (!TryGetConnectionPlacesGOByConnectionPlace(connPlace, out var connPlaceGO))
                        return;

                    var kj = connPlaceGO.GetComponent<KinematicJoint>();
                    if (!kj)
                        return;

                    if (LastSelectedJoint == connPlaceGO)
                        ClearLastSelectedJoint();

                    // When more than one link ends at the marker, the last one in the list is
                    // kept.
                    KinematicLink link = null;
                    foreach (var item in KinematicLinksList)
                    {
                        if (item.secondJoint == connPlaceGO)
                            link = item;
                    }

                    if (link)
                    {
                        link.PrepareForDestroying();
                        KinematicLinksList.Remove(link);
                        Destroy(link);
                    }

                    // The model place is removed only when the event carries a non-null place. The
                    // RemoveAll that follows drops any entry holding this marker either way.
                    if (connPlace)
                    {
                        connPlace.Owner.ConnectionPlaces.Remove(connPlace);
                        ((TempMechanismPresenter)CurrentMechanism).SetConnectionPlaceIsRemovedFlag(connPlace);
                        ConnectionPlacesGO.RemoveAll(c => c.Item1 == connPlace && c.Item2 == connPlaceGO);
                    }

                    ConnectionPlacesGO.RemoveAll(c => c.Item2 == connPlaceGO);

                    // The marker is detached before Destroy, so it leaves the joint hierarchy at
                    // once, not at the end of the frame.
                    connPlaceGO.transform.parent = null;
                    Destroy(connPlaceGO);

                    // The default workpiece is assigned to the dimension display again after the
                    // removal.
                    SetJointsDimensionsWorkpiece(DefaultWorkpieceGO);
                };

                EditConnectionsPanel.OnItemSelected += (ConnectionPlace connPlace) =>
                {
                    if (!TryGetConnectionPlacesGOByConnectionPlace(connPlace, out var connPlaceGO))
                        return;

                    SelectJoint(connPlaceGO, true);
                };

                // A rename updates both the marker tooltip and the model place's Caption, so the
                // list, the scene and the model keep the same name.
                EditConnectionsPanel.OnItemNameChanged += (ConnectionPlace target, string name) =>
                {
                    if (!TryGetConnectionPlacesGOByConnectionPlace(target, out var connPlaceGO))
                        return;

                    var kj = connPlaceGO.GetComponent<KinematicJoint>();
                    if (!kj)
                        return;

                    kj.SetToolTipText(name);
                    var connPlaceItem = ConnectionPlacesGO.Find(c => c.Item2 == connPlaceGO);
                    if (connPlaceItem.Item1)
                        connPlaceItem.Item1.Caption = name;
                };

                // The panel gets a factory that adds a new frame through AddNewFrame, and a
                // resolver that maps a place to its marker object, or null if it has none.
                EditConnectionsPanel.Init(connPlaces, selectedPlaces, () => { return AddNewFrame(); },
                    (connPlace) =>
                    {
                        foreach ((ConnectionPlace, GameObject Item2) item in ConnectionPlacesGO)
                        {
                            if (item.Item1 == connPlace)
                                return item.Item2;
                        }
                        return null;
                    });
                // Moved to the last sibling so that it is drawn above its sibling UI elements.
                EditConnectionsPanel.transform.SetAsLastSibling();
            }

            // This runs only for tables that have at least one connection place marker.
            if ((CurrentMechanism.Mechanism is RotaryTable1Axis || CurrentMechanism.Mechanism is RotaryTable2Axes || CurrentMechanism.Mechanism is FixedTable) && ConnectionPlacesGO.Count > 0)
            {
                // The first connection place serves as the table's workpiece for the dimension
                // display.
                DefaultWorkpieceGO = ConnectionPlacesGO[0].Item2;
                SetJointsDimensionsWorkpiece(DefaultWorkpieceGO);
            }
        }
        else if (IsMillMachineBuildingMode)
        {
            // This cast requires a MillingMachine. The mode check above only proves the assembly
            // is in milling mode.
            MillingMachine millMachine = (MillingMachine)CurrentMechanism.Mechanism;

            ContentLayout.padding.left = 24;

            // The tree view only lists transforms tagged as kinematic joints.
            MachineNodesTreeView.SetAllowedTags(new string[] { PublicConstants.kinematicJointTag });

            // This is captured by the selection handler and keeps its value across selections, so
            // the previously selected entry can be updated on the next change.
            Transform lastSelectedTransform = null;
            MachineNodesTreeView.OnSelectionChanged += (Transform target) =>
            {
                if (lastSelectedTransform != null)
                    MachineNodesTreeView.ChangeThirdOptionEnabledParam(lastSelectedTransform, true);

                MachineNodesTreeView.ChangeThirdOptionEnabledParam(target, true);
                lastSelectedTransform = target;

                // Compares the selection against the tool and workpiece transforms, which must
                // exist by now. If Init did not create either of them, this line throws.
                if (target == BaseJoint.transform)
                {
                    MachineConnectorParameters.Hide();
                    MachineNodeParameters.Hide();
                    UIContext.MechanismParametersPanel.EditTransformPanel.ClearSelection();
                    UIContext.MechanismParametersPanel.EditTransformPanel.Hide();
                    OutlineRenderer?.ClearRenderers();
                    UIContext.VisualModePanel.AdvancedModeTransparentDefault(false, null, 0.03f);
                    UnityEngine.Debug.Log("Selected Base");
                }
                else if (target == ToolConnectionPlace.transform)
                {
                    MachineNodeParameters.Hide();
                    MachineConnectorParameters.Show();
                    MachineConnectorParameters.Init(millMachine.ToolConnectionPlace);
                    SelectJoint(ToolConnectionPlace.gameObject, true);
                    UnityEngine.Debug.Log("Selected Tool");
                }
                else if (target == WorkpieceConnectionPlace.transform)
                {
                    MachineNodeParameters.Hide();
                    MachineConnectorParameters.Show();
                    MachineConnectorParameters.Init(millMachine.WorkpieceConnectionPlace);
                    SelectJoint(WorkpieceConnectionPlace.gameObject, true);
                    UnityEngine.Debug.Log("Selected Workpiece");
                }
                else if (target.CompareTag(PublicConstants.kinematicJointTag))
                {
                    // A regular joint shows node parameters. For a linear joint with a visual mode
                    // other than OSDDefault, the limits widget is attached to the joint's inner
                    // child and the axis direction is rotated into world space.
                    MachineConnectorParameters.Hide();
                    MachineNodeParameters.Show();
                    MachineNodeParameters.Init(GetNodePresenterByJoint(target.gameObject));

                    var nodeTarget = GetNodeByJoint(target.gameObject);
                    if (nodeTarget && nodeTarget.GetIncomingConnectionType() == ConnectionType.Linear && UIContext.VisualModePanel.CurrentVisMode != OSDMaterialHelper.OSDMaterials.OSDDefault)
                    {
                        var c = nodeTarget.GetIncomingMovableConnection();
                        // When limits are disabled, the handler returns early and SelectJoint
                        // below is skipped.
                        if (!c.IsLimitsEnabled)
                            return;

                        var mnConn = nodeTarget.GetIncomingMovableConnection();
                        Vector3 conndir = target.transform.GetChild(0).rotation * mnConn.Direction;
                        CalculateNodeImageBoundsMinMax(nodeTarget, conndir, out var deltaMin, out var deltaMax);
                        // The drawn range is widened by the image margins, while the real limits
                        // are passed separately. For example, Min 0, Max 500 and a margin of 40
                        // give a drawn span of -40 to 540.
                        Limits?.Select(target.GetChild(0), c.Min - deltaMin, c.Max + deltaMax, c.Min, c.Max, c.Home, c.DesignTimeValue, nodeTarget.AxisParameters.Scale, c.IsInverted, conndir, true);
                    }

                    SelectJoint(target.gameObject, true);
                }
            };

            MachineNodesTreeView.OnItemDropped += (Transform oldParent, Transform target, Transform newParent) =>
            {
                // These local helpers compare against the tool, workpiece and base transforms,
                // which the drop handler uses to tell what was dragged and onto what.
                bool WorkpieceConnectionPlaceTransformCurrent(Transform current)
                {
                    return current == WorkpieceConnectionPlace.transform;
                }

                bool ToolConnectionPlaceTransformCurrent(Transform current)
                {
                    return current == ToolConnectionPlace.transform;
                }

                bool BaseJointTransformCurrent(Transform current)
                {
                    return current == BaseJoint.transform;
                }

                MillingMachine GetMillingMachine()
                {
                    return (MillingMachine)CurrentMechanism.Mechanism;
                }

                void CopyParent(Transform targetTransform, Transform newParentTransform)
                {
                    // CopyParent does nothing when the new parent is not a kinematic joint, so
                    // children are never moved under an unrelated transform.
                    if (!GetJointByTransform(newParentTransform))
                        return;

                    // Every joint linked as a child of targetTransform is moved to
                    // newParentTransform. A tool or workpiece place owned by targetTransform's
                    // node moves with them.
                    var childs = GetJointChilds(targetTransform);
                    foreach (var c in childs)
                        ApplyNewParent(c.transform, newParentTransform);

                    var node = GetNodeByJoint(targetTransform.gameObject);
                    if (node && GetMillingMachine().ToolConnectionPlace.Owner == node)
                        ApplyNewParent(ToolConnectionPlace.transform, newParentTransform);
                    else if (node && GetMillingMachine().WorkpieceConnectionPlace.Owner == node)
                        ApplyNewParent(WorkpieceConnectionPlace.transform, newParentTransform);
                }

                void ApplyNewParent(Transform targetTransform, Transform newParentTransform)
                {
                    if (!newParentTransform)
                        return;

                    var currentNodePresenter = GetNodePresenterByJoint(targetTransform.gameObject);
                    // Connection places are only reparented in the scene and relinked. Their model
                    // owner is changed separately, by ChangeConnectionPlaceMillingMachinePointer.
                    if (targetTransform == ToolConnectionPlace.transform || targetTransform == WorkpieceConnectionPlace.transform)
                    {
                        targetTransform.SetParent(newParentTransform);
                        UpdateJointKinematicLink(targetTransform, newParentTransform);
                    }
                    else
                    {
                        NodePresenter parentNodePresenter = GetNodePresenterByJoint(newParentTransform.gameObject);
                        // A joint is moved only when both it and the new parent resolve to node
                        // presenters, so the model and the scene cannot diverge on a half-known
                        // drop.
                        if (currentNodePresenter && parentNodePresenter)
                        {
                            // The model connection is rebuilt as Unset before the scene object is
                            // reparented. The scene hierarchy and the model hierarchy have to stay
                            // in step.
                            currentNodePresenter.ConnectToNode(parentNodePresenter, ConnectionType.Unset);
                            targetTransform.SetParent(newParentTransform);
                            UpdateJointKinematicLink(targetTransform, newParentTransform);
                        }
                    }
                }

                // Points the milling machine's tool or workpiece place at the node of
                // parentNodePres. Nothing happens when that presenter is null.
                void ChangeConnectionPlaceMillingMachinePointer(Transform current, NodePresenter parentNodePres)
                {
                    if (!parentNodePres)
                        return;

                    if (WorkpieceConnectionPlaceTransformCurrent(current))
                        GetMillingMachine().WorkpieceConnectionPlace.ChangeOwner(parentNodePres.Node);
                    else if (ToolConnectionPlaceTransformCurrent(current))
                        GetMillingMachine().ToolConnectionPlace.ChangeOwner(parentNodePres.Node);
                }

                // The dragged item is the tool or the workpiece place.
                if (ToolConnectionPlaceTransformCurrent(target) || WorkpieceConnectionPlaceTransformCurrent(target))
                {
                    if (ToolConnectionPlaceTransformCurrent(newParent) || WorkpieceConnectionPlaceTransformCurrent(newParent))
                    {
                        // Swapping the tool and the workpiece: each one takes the other's parent,
                        // and then the owners in the model and the first joints of the links are
                        // swapped to match.
                        Transform tmp = newParent.parent;
                        newParent.parent = oldParent;
                        target.parent = tmp;

                        // The owners are read from the swapped parents: the target now sits under
                        // tmp, and the other place sits under oldParent.
                        ChangeConnectionPlaceMillingMachinePointer(target, GetNodePresenterByJoint(tmp.gameObject));
                        ChangeConnectionPlaceMillingMachinePointer(newParent, GetNodePresenterByJoint(oldParent.gameObject));

                        KinematicLink linkTarget = GetKinematicLinkBySecondJoint(target.gameObject);
                        KinematicLink linkNewParent = GetKinematicLinkBySecondJoint(newParent.gameObject);

                        if (linkNewParent && linkTarget)
                        {
                            GameObject gameObjTmp = linkNewParent.firstJoint;
                            linkNewParent.firstJoint = linkTarget.firstJoint;
                            linkTarget.firstJoint = gameObjTmp;
                        }
                    }
                    else
                    {
                        // A place dropped onto a joint takes that joint's node as its owner, and
                        // its link now starts at that joint.
                        ChangeConnectionPlaceMillingMachinePointer(target, GetNodePresenterByJoint(newParent.gameObject));
                        UpdateJointKinematicLink(target, newParent);
                    }
                }
                else
                {
                    NodePresenter targetNodePresenter = GetNodePresenterByJoint(target.gameObject);
                    if (targetNodePresenter)
                    {
                        if (ToolConnectionPlaceTransformCurrent(newParent) || WorkpieceConnectionPlaceTransformCurrent(newParent))
                        {
                            // Dropping a joint onto a connection place puts the joint in that
                            // place's position: the joint moves under the place's parent, its
                            // former children go to the old parent, and the place becomes the
                            // joint's child.
                            ApplyNewParent(target, GetJointParent(newParent)?.transform);
                            CopyParent(target, oldParent);

                            ApplyNewParent(newParent, target);

                            ChangeConnectionPlaceMillingMachinePointer(newParent, targetNodePresenter);

                            MachineNodesTreeView.SortDrawersByOriginHierarchy();
                        }
                        else if (BaseJointTransformCurrent(newParent))
                        {
                            // A joint dropped onto the base first hands its children to its old
                            // parent, then goes under the base.
                            CopyParent(target, oldParent);
                            ApplyNewParent(target, newParent);
                        }
                        else
                        {
                            // When a joint is dropped onto another joint, the dragged joint's
                            // children first move to its old parent, then the target's children
                            // move to the dragged joint, and then the dragged joint goes under the
                            // target. This order keeps the joints from forming a cycle.
                            CopyParent(target, oldParent);
                            CopyParent(newParent, target);
                            ApplyNewParent(target, newParent);
                        }
                    }
                }
            };

            // Keeps the scene object name equal to the node name, so the tree view shows the new
            // name.
            MachineNodeParameters.OnNodeNameChanged += (NodePresenter node) =>
            {
                if (!node)
                    return;

                GetJointByNode(node.Node).name = node.Node.Name;
            };

            // A type change makes sure the node has axis parameters, rebuilds its joint with the
            // matching prefab, and refreshes the tree to select the new joint. LastVisibleJointGO
            // is cleared because it may point at the destroyed joint's child.
            MachineNodeParameters.OnNodeTypeChanged += async (NodePresenter node, ConnectionType newType) =>
            {
                if (!node)
                    return;

                if (!node.Node.AxisParameters)
                    AxesParametersHelper.InitMachineAxisParameter(node.Node);

                GameObject addedJoint = await ChangeMachineJointType(node, newType);
                if (addedJoint)
                {
                    MachineNodesTreeView.Refresh(true);
                    MachineNodesTreeView.Select(addedJoint.transform);
                }
                LastVisibleJointGO = null;

                // Scrolls to the bottom, where the parameters for the changed node are shown.
                ScrollRect scrollRect = Content.GetComponentInParent<ScrollRect>();
                if (scrollRect)
                    StartCoroutine(StructuresExtensions.ScrollToBottom(scrollRect));
            };

            // The axis address is derived from the new direction first. The joint is then
            // re-aimed, and for rotary connections its pose is written back to the model.
            MachineNodeParameters.OnNodeDirectionChanged += (NodePresenter node) =>
            {
                if (!node)
                    return;

                AxesParametersHelper.SetMachineAxisAdressByDirection(node.Node);
                ChangeMachineJointDirection(GetJointByNode(node.Node), node.Node);
            };

            // Limits are redrawn only when the widget is attached to something. The connection's
            // local Direction is passed, not a world-space direction.
            MachineNodeParameters.OnValueChanged += (NodePresenter node) =>
            {
                if (!node)
                    return;

                if (Limits && Limits.SelectedTransform)
                {
                    MovableConnection conn = node.Node.GetIncomingMovableConnection();
                    if (!conn)
                        return;

                    CalculateNodeImageBoundsMinMax(node.Node, conn, out var deltaMin, out var deltaMax);
                    Limits?.ChangeLimits(conn.Min - deltaMin, conn.Max + deltaMax, conn.Min, conn.Max, conn.Home, conn.DesignTimeValue, node.Node.AxisParameters.Scale, conn.IsInverted, conn.Direction);
                    Limits?.Redraw();
                }
            };

            // The tree is filled from BaseJoint's hierarchy and starts with the base selected,
            // which shows no parameters.
            MachineNodesTreeView.Refresh(false);
            MachineNodesTreeView.Show();
            MachineNodesTreeView.SetRoot(BaseJoint.transform);
            MachineNodesTreeView.Select(BaseJoint.transform);

            // The tree's height is set to its preferred height, and its width is kept.
            var rt = MachineNodesTreeView.GetComponent<RectTransform>();
            if (rt)
                rt.sizeDelta = new Vector2(rt.sizeDelta.x, MachineNodesTreeView.PreferedHeight);
        }

        // Subscribed once per Init. Clear unsubscribes this method and the two mode handlers
        // below, so they do not pile up across sessions.
        UIContext.MechanismParametersPanel.EditTransformPanel.OnTransformEdited += SetNodeTransform_FromGameObjectToModel;
        #endregion

        UIContext.ViewModePanel.OnViewModeChanged += ViewModePanel_OnModeChanged;
        UIContext.VisualModePanel.OnModeChanged += VisualModePanel_OnModeChanged;

        if (JointsDimensions)
            JointsDimensions.Show();

        // The first visual mode is set last, after the mode handlers are attached.
        UIContext.VisualModePanel.ChangeVisMode(OSDMaterialHelper.OSDMaterials.TransparentDefault);
    }
    #endregion

    /// <summary>
    /// Passes the connection's Direction as stored, without rotating it into world space. The
    /// caller must decide whether that frame is right.
    /// </summary>
    public void CalculateNodeImageBoundsMinMax(Node node, MovableConnection conn, out float deltaMin, out float deltaMax)
    {
        CalculateNodeImageBoundsMinMax(node, conn.Direction, out deltaMin, out deltaMax);
    }

    /// <summary>
    /// Both margins are 0 when the node has no image presenter. Otherwise they are computed from
    /// the image's world-space collider bounds.
    /// </summary>
    public void CalculateNodeImageBoundsMinMax(Node node, Vector3 connDirection, out float deltaMin, out float deltaMax)
    {
        deltaMax = 0;
        deltaMin = 0;

        var osd = GetOSDObjectPresenterByNode(node);
        if (osd)
        {
            var bounds = osd.MeshCollider.bounds;
            GetBoundsNearestVertexFromCenter(bounds, connDirection, out var angle, out var nearestVertex);
            // The limit margin is the length of the bounds corner vector projected onto the axis.
            // For example, a corner 10 units away at 60° to the axis gives 10·cos60° = 5, which is
            // added at both ends.
            var delta = (float)(nearestVertex.magnitude * Math.Cos(MathUtils.DegreesToRadians(angle)));

            deltaMin = delta;
            deltaMax = delta;
        }
    }

    /// <summary>
    /// The eight corners are taken relative to the bounds centre, and the one with the smallest
    /// angle to the direction wins. Because the comparison is strict, the first corner in list
    /// order is kept on a tie. For a cube with half-size 1 and direction (1,0,0), corner (1,1,1) is
    /// found at about 54.7°, and √3·cos(54.7°) = 1, the half-size along the axis.
    /// </summary>
    internal static void GetBoundsNearestVertexFromCenter(Bounds bounds, Vector3 direction, out float angle, out Vector3 nearestVertex)
    {
        List<Vector3> boundsVertices = new List<Vector3>();
        boundsVertices.Add(new Vector3(bounds.min.x, bounds.min.y, bounds.min.z) - bounds.center);
        boundsVertices.Add(new Vector3(bounds.max.x, bounds.max.y, bounds.max.z) - bounds.center);
        boundsVertices.Add(new Vector3(bounds.min.x, bounds.min.y, bounds.max.z) - bounds.center);
        boundsVertices.Add(new Vector3(bounds.min.x, bounds.max.y, bounds.min.z) - bounds.center);
        boundsVertices.Add(new Vector3(bounds.max.x, bounds.min.y, bounds.min.z) - bounds.center);
        boundsVertices.Add(new Vector3(bounds.max.x, bounds.max.y, bounds.min.z) - bounds.center);
        boundsVertices.Add(new Vector3(bounds.max.x, bounds.min.y, bounds.max.z) - bounds.center);
        boundsVertices.Add(new Vector3(bounds.min.x, bounds.max.y, bounds.max.z) - bounds.center);

        // Only corners within 90° of the direction count. If none qualify, the angle stays 90 and
        // the vertex is bounds.min, which is not centered, so delta becomes about 0 because cos
        // 90° is 0.
        angle = 90;
        nearestVertex = bounds.min;
        foreach (var boundsVertice in boundsVertices)
        {
            var angleBuf = Vector3.Angle(direction, boundsVertice);
            if (angleBuf < angle)
            {
                angle = angleBuf;
                nearestVertex = boundsVertice;
            }
        }
    }

    /// <summary>
    /// Outside milling mode, closing is always allowed. In milling mode, invalid min or max fields
    /// block closing after a warning.
    /// </summary>
    public async Task<bool?> CanClosePanel()
    {
        if (IsMillMachineBuildingMode)
        {
            if (!MachineNodeParameters.IsFieldsValid)
            {
                await UIContext.MessageBox.Show(await GetLocalizedString(StringsKeys.Message.MBIncorrectMinMaxValues), await GetLocalizedString(StringsKeys.Message.MBWarning), null, await GetLocalizedString(StringsKeys.Message.MBOk));

                return false;
            }

            // The duplicate-axis check runs only for machines with 4 or 6 nodes. Each linear axis
            // must use a distinct X, Y or Z direction.
            if (CurrentMechanism.NodePresenters.Count == 4 || CurrentMechanism.NodePresenters.Count == 6)
            {
                List<NodePresenter> nodesDefinedAsXAxis = new List<NodePresenter>();
                List<NodePresenter> nodesDefinedAsYAxis = new List<NodePresenter>();
                List<NodePresenter> nodesDefinedAsZAxis = new List<NodePresenter>();

                foreach (var item in CurrentMechanism.NodePresenters)
                {
                    if (!item.Node.IsBaseNode())
                    {
                        var c = item.Node.GetIncomingMovableConnection();
                        if (c && c is LinearConnection)
                        {
                            // Unity's Vector3 equality is approximate, so directions that differ
                            // only by tiny rounding still count as the same axis.
                            if (c.Direction == MathUtils.LeftAxisX)
                            {
                                nodesDefinedAsXAxis.Add(item);
                            }
                            else if (c.Direction == MathUtils.LeftAxisY)
                            {
                                nodesDefinedAsYAxis.Add(item);
                            }
                            else if (c.Direction == MathUtils.LeftAxisZ)
                            {
                                nodesDefinedAsZAxis.Add(item);
                            }
                        }
                    }
                }

                // The warning lists one sentence for each axis that has more than one node.
                if (nodesDefinedAsXAxis.Count > 1 || nodesDefinedAsYAxis.Count > 1 || nodesDefinedAsZAxis.Count > 1)
                {
                    string message = await GetLocalizedString(StringsKeys.Message.MBNodesUseSameAxis);
                    if (nodesDefinedAsXAxis.Count > 1)
                        message += await BuildNodesListNames(nodesDefinedAsXAxis, "X");
                    if (nodesDefinedAsYAxis.Count > 1)
                        message += await BuildNodesListNames(nodesDefinedAsYAxis, "Y");
                    if (nodesDefinedAsZAxis.Count > 1)
                        message += await BuildNodesListNames(nodesDefinedAsZAxis, "Z");
                    var result = await UIContext.MessageBox.Show(message, await GetLocalizedString(StringsKeys.Message.MBWarning), await GetLocalizedString(StringsKeys.Message.MBCancel), await GetLocalizedString(StringsKeys.Message.MBContinue));
                    // Closing goes ahead only when the user picks Continue, which is the right
                    // button.
                    return result == MessageBoxPanel.MessageBoxResult.RightButtonClick;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Worked example: nodes A and B on axis "X" give nodesText " A, B". The resolved phrase is
    /// then followed by " X. ".
    /// </summary>
    internal static async Task<string> BuildNodesListNames(List<NodePresenter> nodes, string axis)
    {
        string nodesText = " ";
        for (int i = 0; i < nodes.Count; i++)
        {
            // Names are joined with ", " and no separator follows the last one. For example, A, B.
            nodesText += nodes[i].Node.Name + ((i < nodes.Count - 1) ? ", " : "");
        }
        return await PhraseResolver.ResolvePhrase(StringsKeys.Message.MBIsDefinedAsAxis, nodesText) + " " + axis + ". ";
    }

    /// <summary>
    /// Does nothing when no mechanism is loaded.
    /// </summary>
    public void Apply()
    {
        if (!CurrentMechanism)
            return;

        // The node locations are reloaded first. Images are then put back at the world poses
        // captured in Init, so the meshes do not follow the moved joints.
        CurrentMechanism.ReloadNodesLocation();

        CompensateNodesImages();

        // For a composite end effector, the clone count is rewritten into the model, and the clone
        // presenters are then rebuilt from it.
        if (CurrentMechanism.Mechanism is CompositeEndEffector cmp)
        {
            //перезаписываем в модель клоны
            cmp.CloneSpotAxis(cmp.SpotAxis.ClonedNodes.Count);
            //пересоздаем представления клонов (исходя из модели)
            //для того, чтобы клоны были на тех же местах, что и в панели
            CurrentMechanism.RemoveClonedNodesPresenters();
            CurrentMechanism.InitClonedNodesPresenters();
        }
    }

    /// <summary>
    /// The Revert listener is added once per component, so it stays in place across Init and Clear
    /// cycles.
    /// </summary>
    private void Start()
    {
        #region EventsSubscribing
        BtnRevert.onClick.AddListener(() =>
        {
            // Each row is reverted from the cache entry at the same index, and its fields are then
            // reloaded from the node.
            for (int i = 0; i < LimitsFields.Count; i++)
            {
                JointLimitsFields limitsField = LimitsFields[i];
                // The cache entries line up with LimitsFields by index. A row with no matching
                // cache entry gets only its values reassigned, not reverted.
                if(LimitsFieldsCacheValues.Count > 0 && LimitsFieldsCacheValues.Count > i)
                {
                    LimitsFieldsCacheValues[i].RevertFromCache(limitsField.Node);
                }

                limitsField.ReassignValues(true);
            }

            // The limits widget is hidden, because its values may no longer match the reverted
            // rows.
            Limits?.Hide();
        });
        #endregion
    }

    /// <summary>
    /// Tooltips and the limits widget are cleared so they do not follow the joint while it moves.
    /// On rails, the selected inner child is also hidden.
    /// </summary>
    private void EnterDragMode()
    {
        IsDraggingNow = true;
        HideLastIntersectedJointTooltip();

        if (Limits)
        {
            if (IsRailEditingMode && Limits.SelectedTransform)
            {
                Limits.SelectedTransform.gameObject.SetActive(false);
            }

            Limits.SelectedTransform = null;
            Limits.Hide();
        }

        // The current view mode is saved here and restored when dragging ends.
        CachedViewMode = UIContext.VisualModePanel.CurrentVisMode;
        UIContext.VisualModePanel.ChangeVisMode(OSDMaterialHelper.OSDMaterials.TransparentDefault);
        // The dimension display is hidden while dragging. ExitDragMode shows it again unless the
        // restored mode is OSDDefault.
        JointsDimensions?.gameObject?.SetActive(false);
    }

    private void ExitDragMode()
    {
        // The snap markers shown during the drag are removed. A selected workpiece goes back to
        // alpha 0.8, the value UnSelectJoint also restores after selection set 0.4.
        HideAllSnapObjects();

        ChangeWorkpieceModelTransparency(0.8f);
        LastSelectedOSD?.HideAllSnapObjects();
        LastSelectedOSD = null;
        IsDraggingNow = false;
        UIContext.VisualModePanel.ChangeVisMode(CachedViewMode);
        if (CachedViewMode != OSDMaterialHelper.OSDMaterials.OSDDefault)
            JointsDimensions?.gameObject?.SetActive(true);
    }

    private void HideAllSnapObjects()
    {
        foreach (OSDObjectPresenter osdObjectPresenter in CachedOsdPresenters)
        {
            osdObjectPresenter?.HideAllSnapObjects();
        }
    }

    private void CheckLimitsFields()
    {
        // Enter or Tab moves focus through the limit fields. When a row has no next field, focus
        // goes to the Min field of the following row, and the last row wraps back to index 0.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Tab))
        {
            // Looks for the row whose field has focus. When no field is focused, nothing happens.
            JointLimitsFields currentField = null;
            foreach (JointLimitsFields limField in LimitsFields)
            {
                if (limField.IsFieldsFocused())
                {
                    currentField = limField;
                    break;
                }
            }

            if (currentField && !currentField.SelectNextField())
            {
                int idx = LimitsFields.IndexOf(currentField);
                // IndexOf returns -1 only if the field is missing, but the field was just found in
                // this list, so idx is always a valid index here.
                if (idx < LimitsFields.Count)
                {
                    // Wraps around. With three rows, leaving the last field of row index 2 gives
                    // nextidx 0, so focus goes to row 0's Min field.
                    int nextidx = idx + 1;
                    if (idx + 1 == LimitsFields.Count)
                        nextidx = 0;

                    LimitsFields[nextidx].MinField.Select();
                }
            }
        }
    }

    private void Update()
    {
        // Keyboard navigation runs before the UI check, so Enter and Tab still work while the
        // pointer is over the panel.
        CheckLimitsFields();

        // No scene picking happens while the pointer is over UI, so clicks on panel controls do
        // not unselect joints.
        if (EventSystem.current.IsPointerOverGameObject())
            return;

        Vector3 mousePosition = Input.mousePosition;
        bool isButtonDown = Input.GetMouseButtonDown(0);

        // All hits along the ray are collected, not only the first, so a joint hidden behind
        // geometry can still be found.
        var hits = Physics.RaycastAll(UnityEngine.Camera.main.ScreenPointToRay(mousePosition));
        List<GameObject> intersectJointsList = new List<GameObject>();
        foreach (var item in hits)
        {
            GameObject intersectJointBuf = null;
            // A hit on a joint image maps to the image's grandparent, which is the joint itself.
            // Hits inside the workpiece or tool marker map to that marker.
            if (item.collider.CompareTag(PublicConstants.kinematicJointImageTag) && item.transform.parent && item.transform.parent.parent)
            {
                intersectJointBuf = item.transform.parent.parent.gameObject;
            }
            else if (WorkpieceConnectionPlace && WorkpieceConnectionPlace.gameObject.ContainsChild(item.transform.gameObject))
            {
                intersectJointBuf = WorkpieceConnectionPlace.gameObject;
            }
            else if (ToolConnectionPlace && ToolConnectionPlace.gameObject.ContainsChild(item.transform.gameObject))
            {
                intersectJointBuf = ToolConnectionPlace.gameObject;
            }

            if (intersectJointBuf)
            {

                var node = GetNodeByJoint(intersectJointBuf);
                // In milling mode only rotary joints can be picked by hovering. Linear and fixed
                // joints are reached through the tree view instead.
                if (IsMillMachineBuildingMode && node && node.GetIncomingConnectionType() != ConnectionType.Rotary)
                    continue;

                intersectJointsList.Add(intersectJointBuf);
            }
        }

        if (LastSelectedJoint != null && intersectJointsList.Contains(LastSelectedJoint))
        {
            // Once the selected joint is under the cursor, other joints are dropped from the hit
            // list so they cannot take over the selection. The tool and workpiece places stay in
            // the list.
            intersectJointsList.RemoveAll((g) => g != LastSelectedJoint && g != ToolConnectionPlace?.gameObject && g != WorkpieceConnectionPlace?.gameObject);
        }

        // Composite end effectors snap to everything. Rotary joints snap to arc points, linear
        // joints to lines, and anything else to everything.
        OSDObjectPresenter.SnapMode GetSnapModeByMechanismType()
        {
            var node = GetNodeByJoint(LastSelectedJoint);
            if (node && node.Owner is CompositeEndEffector)
                return OSDObjectPresenter.SnapMode.All;

            if (node && node.GetIncomingConnectionType() == ConnectionType.Rotary)
                return OSDObjectPresenter.SnapMode.SnapArcPoint;
            if (node && node.GetIncomingConnectionType() == ConnectionType.Linear)
                return OSDObjectPresenter.SnapMode.SnapLine;
            return OSDObjectPresenter.SnapMode.All;
        }

        // Robots draw no nearby snap objects, and other mechanisms draw one.
        int GetDrawableNearObjectsCountByMechanismType()
        {
            if (CurrentMechanism.Mechanism is Robot)
                return 0;

            return 1;
        }

        if (intersectJointsList.Count > 0)
        {
            // When several joints are under the cursor, the last raycast hit wins. RaycastAll
            // gives no distance order, so this choice is not guaranteed to be the nearest joint.
            GameObject intersectedJoint = intersectJointsList.Last();
            SelectJoint(intersectedJoint, isButtonDown, mousePosition);
        }
        else
        {
            // Hovering over nothing drops the tooltip, and a click on empty space unselects and
            // hides the limits.
            ClearLastIntersectedJoint();
            if (isButtonDown)
            {
                UnSelectJoint();
                Limits?.Hide();
            }
        }

        bool isLockZ = false;
        bool canMoveJointWithMouse = true;
        // A robot can be moved with the mouse only when the camera looks along an axis, and in
        // that case the drag is locked to a plane.
        if (CurrentMechanism && CurrentMechanism.Mechanism is Robot)
        {
            canMoveJointWithMouse = false;
            if (CameraHelper.IsCameraOrientedAlongAnyAxis(UnityEngine.Camera.main, 1f))
            {
                isLockZ = true;
                canMoveJointWithMouse = true;
            }
        }

        if (canMoveJointWithMouse)
        {
            // Holding Left Control enters drag mode. Releasing it exits that mode and restores the
            // cached view.
            if (Input.GetKey(KeyCode.LeftControl))
            {
                if (!IsDraggingNow)
                {
                    EnterDragMode();
                }

                if (Input.GetMouseButton(0) && LastSelectedJoint)
                {
                    // The screen point keeps the z that Input.mousePosition carries. Without the
                    // lock, the joint takes the depth that conversion gives.
                    Vector3 mouseWorldVector = UnityEngine.Camera.main.ScreenToWorldPoint(mousePosition);
                    // The position captured here keeps its depth along the view direction when
                    // the lock is on. For a robot, the lock applies only when the camera looks
                    // along an axis.
                    Vector3 lastZAxisPos = LastSelectedJoint.transform.position;
                    LastSelectedJoint.transform.position = mouseWorldVector;
                    if (isLockZ)
                    {
                        LastSelectedJoint.transform.position = LockViewDepth(LastSelectedJoint.transform.position, lastZAxisPos);
                    }

                    // The joint's new pose is written to the model first, and the transform
                    // panel's fields are then reset to match it.
                    SetNodeTransform_FromGameObjectToModel(LastSelectedJoint);
                    UIContext.MechanismParametersPanel.EditTransformPanel.ResetObjectRotationAndPosition(false);

                    // In robot-cell mode every cached image is a snap candidate. In milling mode
                    // only the selected node's image is, or, for the tool or workpiece place, the
                    // image of the node that owns it.
                    List<OSDObjectPresenter> osdObjectPresenters = new List<OSDObjectPresenter>();
                    if (IsRobotCellBuildingMode)
                    {
                        osdObjectPresenters.AddRange(CachedOsdPresenters);
                    }
                    else if (IsMillMachineBuildingMode)
                    {
                        Node nodeJoint = GetNodeByJoint(LastSelectedJoint);
                        if (!nodeJoint && CurrentMechanism.Mechanism is MillingMachine mill)
                        {
                            if (LastSelectedJoint == ToolConnectionPlace.gameObject)
                                nodeJoint = mill.ToolConnectionPlace.Owner;
                            else if (LastSelectedJoint == WorkpieceConnectionPlace.gameObject)
                                nodeJoint = mill.WorkpieceConnectionPlace.Owner;
                        }

                        if (nodeJoint)
                        {
                            var np = CurrentMechanism.GetNodePresenter(nodeJoint);
                            if (np)
                                osdObjectPresenters.Add(np.ImageGO.transform.GetComponent<OSDObjectPresenter>());
                        }
                    }

                    foreach (OSDObjectPresenter osd in osdObjectPresenters)
                    {
                        //ищем ближайший объект, если он есть, позиционируем джонт на найденом расстоянии
                        if (osd != null && osd.ShowNearSnapPoints(mousePosition, 10f, 20f, out Vector3 point, out Vector3 orientDir, out float angle, GetSnapModeByMechanismType(), GetDrawableNearObjectsCountByMechanismType(), true) && angle >= 0)
                        {
                            LastSelectedJoint.transform.position = point;
                            // Holding Left Shift keeps the snapped depth and skips the depth lock.
                            if (isLockZ && !Input.GetKey(KeyCode.LeftShift))
                            {
                                LastSelectedJoint.transform.position = LockViewDepth(LastSelectedJoint.transform.position, lastZAxisPos);
                            }

                            SetNodeTransform_FromGameObjectToModel(LastSelectedJoint);
                            UIContext.MechanismParametersPanel.EditTransformPanel.ResetObjectRotationAndPosition(false);

                            // Returning here skips the rest of Update for this frame, including
                            // the drag-exit check further down.
                            return;
                        }
                    }


                }
            }
            else
            {
                // Releasing Left Control ends the drag, even when no joint was moved.
                if (IsDraggingNow)
                {
                    ExitDragMode();
                }
            }
        }
    }

    #region Utility

    private void VisualModePanel_OnModeChanged(OSDMaterialHelper.OSDMaterials mode)
    {
        // TransparentDefault and Ghost show the kinematics, the dimensions and an attached limits
        // widget. OSDDefault hides all three. Other modes change nothing.
        switch (mode)
        {
            case OSDMaterialHelper.OSDMaterials.TransparentDefault:
                if (Limits && Limits.SelectedTransform)
                    Limits.Show();
                JointsDimensions?.Show();
                ChangeKinematicsComponentVisibility(true);
                break;

            case OSDMaterialHelper.OSDMaterials.Ghost:
                if (Limits && Limits.SelectedTransform)
                    Limits.Show();
                JointsDimensions?.Show();
                ChangeKinematicsComponentVisibility(true);
                break;

            case OSDMaterialHelper.OSDMaterials.OSDDefault:
                if (Limits && Limits.SelectedTransform)
                    Limits.Hide();
                JointsDimensions?.Hide();
                ChangeKinematicsComponentVisibility(false);
                break;

            default:
                break;
        }
    }
    private void ViewModePanel_OnModeChanged(ViewModePanel.ViewModes mode)
    {
        // Only the exact Robot6Axes type is handled. Front and Right map to a side view that
        // depends on the robot's kinematic plane. Bottom is ignored, and Top is passed through
        // unchanged.
        if (CurrentMechanism.Mechanism.GetType() == typeof(Robot6Axes))
        {
            Robot6Axes rob6Axes = (Robot6Axes)CurrentMechanism.Mechanism;
            switch (mode)
            {
                case ViewModePanel.ViewModes.Bottom:
                    break;

                case ViewModePanel.ViewModes.Top:
                    ((Robot6AxesJointsDimensions)JointsDimensions).ChangeCS(mode);
                    break;

                case ViewModePanel.ViewModes.Front:
                    ((Robot6AxesJointsDimensions)JointsDimensions).ChangeCS(rob6Axes.IsKinematicPlaneZY() ? ViewModePanel.ViewModes.Left : ViewModePanel.ViewModes.Back);
                    break;

                case ViewModePanel.ViewModes.Right:
                    ((Robot6AxesJointsDimensions)JointsDimensions).ChangeCS(rob6Axes.IsKinematicPlaneZY() ? ViewModePanel.ViewModes.Back : ViewModePanel.ViewModes.Left);
                    break;
            }
        }
    }

    private void ChangeHeaderVisibility(bool vis)
    {
        if (IsMillMachineBuildingMode)
        {
            // In milling mode the regular header stays hidden, and only the machine header follows
            // vis.
            Header.gameObject.SetActive(false);
            HeaderMachine.gameObject.SetActive(vis);
            // In milling mode the scroll area always starts below the machine header, whether that
            // header is visible or not.
            ScrollViewer.offsetMax = new Vector2(ScrollViewer.offsetMax.x, -HeaderMachine.sizeDelta.y);
        }
        else
        {
            Header.gameObject.SetActive(vis);
            HeaderMachine.gameObject.SetActive(false);
            // Example: with a header 40 units tall, showing it moves the scroll area's top edge
            // down 40, and hiding it puts the edge back at 0.
            ScrollViewer.offsetMax = new Vector2(ScrollViewer.offsetMax.x, vis ? -Header.sizeDelta.y : 0);
        }
    }

    private void PrepareUI(MechanismPresenter mechPresenter)
    {
        if (IsMillMachineBuildingMode)
        {
            ChangeHeaderVisibility(true);
        }

        // Limit rows are built only for mechanisms with more than one node. Fixed tables, plain
        // end effectors and milling machines are excluded.
        if (mechPresenter.Mechanism.Nodes.Count > 1 &&
            !(mechPresenter.Mechanism is FixedTable) &&
            !(mechPresenter.Mechanism.GetType() == typeof(EndEffector)) &&
            !(mechPresenter.Mechanism is MillingMachine))
        {
            ChangeHeaderVisibility(true);

            foreach (NodePresenter curNodePres in mechPresenter.NodePresenters)
            {
                // Rows are created only for non-cloned, non-base nodes whose incoming connection
                // has an engine.
                if (!curNodePres.Node.IsClonedNode && curNodePres != mechPresenter.Base && MovableConnection.TryGetNodeBaseMovableConnection(curNodePres.Node, out MovableConnection conn) && conn.HasEngine)
                {
                    #region Create_UI

                    // One limits row is created per qualifying node, in presenter order. The
                    // Revert button relies on this order matching the cache.
                    JointLimitsFields addedInputs = Instantiate(JointLimitsEditPrefab, Content);

                    EditTransformPanel tp = UIContext.MechanismParametersPanel.EditTransformPanel;

                    // Index of this presenter in its owner's list, used below to choose the Init
                    // flag.
                    int curPresIndex = curNodePres.Owner.NodePresenters.IndexOf(curNodePres);

                    // The direction defaults to +X when the mechanism has no entry for this node.
                    // It is used only by the plain-joint branches.
                    Vector3 direction = new Vector3(1, 0, 0);
                    if (curNodePres.Node.Owner.JointsDirections.TryGetValue(curNodePres.Node, out Vector3 directionBuf))
                        direction = directionBuf;

                    GameObject nodeJoint = GetJointByNode(curNodePres.Node);

                    // Attaches the limits widget for this node. Rails use the joint's inner child,
                    // composite linear axes use BoundsCenter with margins added, and everything
                    // else uses the joint (its inner child in milling mode) without margins.
                    void selectLimits()
                    {
                        if (!conn.IsLimitsEnabled || UIContext.VisualModePanel.CurrentVisMode == OSDMaterialHelper.OSDMaterials.OSDDefault)
                            return;

                        if (IsRobotCellBuildingMode && mechPresenter.Mechanism is Rail1LinearAxis)
                        {
                            SelectJoint(nodeJoint, true);
                            var connDirection = curNodePres.Node.GetIncomingMovableConnection();
                            Vector3 conndir = nodeJoint.transform.GetChild(0).rotation * connDirection.Direction;
                            CalculateNodeImageBoundsMinMax(curNodePres.Node, conndir, out var deltaMin, out var deltaMax);
                            Limits?.Select(nodeJoint.transform.GetChild(0), conn.Min - deltaMin, conn.Max + deltaMax, conn.Min, conn.Max, conn.Home, conn.DesignTimeValue, curNodePres.Node.AxisParameters.Scale, conn.IsInverted, conn.Direction);
                        }
                        else
                        {
                            if (BoundsCenter)
                            {
                                SelectJoint(nodeJoint, true);
                                BoundsCenter.transform.rotation = curNodePres.Node.World.rotation;
                                MovableConnection connDirection = curNodePres.Node.GetIncomingMovableConnection();
                                Vector3 conndir = nodeJoint.transform.rotation * connDirection.Direction;
                                CalculateNodeImageBoundsMinMax(curNodePres.Node, conndir, out var deltaMin, out var deltaMax);
                                Limits?.Select(BoundsCenter.transform, conn.Min - deltaMin, conn.Max + deltaMax, conn.Min, conn.Max, conn.Home, conn.DesignTimeValue, curNodePres.Node.AxisParameters.Scale, conn.IsInverted, conn.Direction);
                            }
                            else
                            {
                                SelectJoint(nodeJoint, true);
                                Limits?.Select(IsMillMachineBuildingMode ? nodeJoint.transform.GetChild(0) : nodeJoint.transform, conn.Min, conn.Max, conn.Min, conn.Max, conn.Home, conn.DesignTimeValue, curNodePres.Node.AxisParameters.Scale, conn.IsInverted, direction);
                            }
                        }
                    }

                    // Cloned-node data is refreshed on every value change, even when limits are
                    // off. The widget is then redrawn only if it is already attached to this
                    // node's target.
                    void compositeHandler()
                    {
                        if (curNodePres.Node.Owner is CompositeEndEffector cee)
                            cee.UpdateClonedNodesData(cee.SpotAxis);

                        if (!conn.IsLimitsEnabled || UIContext.VisualModePanel.CurrentVisMode == OSDMaterialHelper.OSDMaterials.OSDDefault)
                            return;

                        if (IsRobotCellBuildingMode && mechPresenter.Mechanism is Rail1LinearAxis)
                        {
                            SelectJoint(nodeJoint, true);
                            if (Limits && Limits.SelectedTransform == nodeJoint.transform.GetChild(0))
                            {
                                var connDirection = curNodePres.Node.GetIncomingMovableConnection();
                                Vector3 conndir = nodeJoint.transform.GetChild(0).rotation * connDirection.Direction;
                                CalculateNodeImageBoundsMinMax(curNodePres.Node, conndir, out var deltaMin, out var deltaMax);
                                Limits?.ChangeLimits(conn.Min - deltaMin, conn.Max + deltaMax, conn.Min, conn.Max, conn.Home, conn.DesignTimeValue, curNodePres.Node.AxisParameters.Scale, conn.IsInverted, conn.Direction);
                            }
                        }
                        else
                        {
                            if (BoundsCenter)
                            {
                                if (Limits && Limits.SelectedTransform == BoundsCenter.transform)
                                {
                                    BoundsCenter.transform.rotation = nodeJoint.transform.rotation;
                                    MovableConnection connDirection = curNodePres.Node.GetIncomingMovableConnection();
                                    Vector3 conndir = nodeJoint.transform.rotation * connDirection.Direction;
                                    CalculateNodeImageBoundsMinMax(curNodePres.Node, conndir, out var deltaMin, out var deltaMax);
                                    Limits?.ChangeLimits(conn.Min - deltaMin, conn.Max + deltaMax, conn.Min, conn.Max, conn.Home, conn.DesignTimeValue, curNodePres.Node.AxisParameters.Scale, conn.IsInverted, conn.Direction);
                                }
                            }
                            else
                            {
                                if (Limits && Limits.SelectedTransform == nodeJoint.transform)
                                {
                                    Limits?.ChangeLimits(conn.Min, conn.Max, conn.Min, conn.Max, conn.Home, conn.DesignTimeValue, curNodePres.Node.AxisParameters.Scale, conn.IsInverted, direction);
                                }
                            }
                        }
                    }

                    // The transform and parameter handlers are attached only when the node has a
                    // joint. The disable handler below is attached either way.
                    if (nodeJoint)
                    {
                        // The handler re-resolves nodeJoint because the joint object can be
                        // replaced when the connection type changes.
                        tp.OnTransformEdited += (transform, mode) =>
                        {
                            if (!nodeJoint)
                                nodeJoint = GetJointByNode(curNodePres.Node);

                            if (!nodeJoint)
                                return;

                            if (!conn.IsLimitsEnabled || UIContext.VisualModePanel.CurrentVisMode == OSDMaterialHelper.OSDMaterials.OSDDefault)
                                return;

                            if (IsRobotCellBuildingMode && mechPresenter.Mechanism is Rail1LinearAxis)
                            {
                                if (Limits && Limits.SelectedTransform == nodeJoint.transform.GetChild(0))
                                {
                                    MovableConnection connDirection = curNodePres.Node.GetIncomingMovableConnection();
                                    Vector3 conndir = nodeJoint.transform.GetChild(0).rotation * connDirection.Direction;
                                    CalculateNodeImageBoundsMinMax(curNodePres.Node, conndir, out var deltaMin, out var deltaMax);
                                    Limits?.ChangeLimits(conn.Min - deltaMin, conn.Max + deltaMax, conn.Min, conn.Max, conn.Home, conn.DesignTimeValue, curNodePres.Node.AxisParameters.Scale, conn.IsInverted, conn.Direction);
                                }
                            }
                            else
                            {
                                if (BoundsCenter && Limits && Limits.SelectedTransform == BoundsCenter.transform)
                                {
                                    BoundsCenter.transform.rotation = nodeJoint.transform.rotation;
                                    MovableConnection connDirection = curNodePres.Node.GetIncomingMovableConnection();
                                    Vector3 conndir = nodeJoint.transform.rotation * connDirection.Direction;
                                    CalculateNodeImageBoundsMinMax(curNodePres.Node, conndir, out var deltaMin, out var deltaMax);
                                    Limits?.ChangeLimits(conn.Min - deltaMin, conn.Max + deltaMax, conn.Min, conn.Max, conn.Home, conn.DesignTimeValue, curNodePres.Node.AxisParameters.Scale, conn.IsInverted, conn.Direction);
                                }
                            }
                        };
                        addedInputs.OnValueChanged += compositeHandler;
                        // Starting to edit a limit closes the parameter panel if it shows a
                        // different node, and then attaches the limits widget to this node.
                        addedInputs.OnLimitFieldStartEdit += () =>
                        {
                            if (EditSelectedNodeParametersPanel.IsVisible() && EditSelectedNodeParametersPanel.Node != curNodePres.Node)
                                EditSelectedNodeParametersPanel.UnSelect();

                            selectLimits();
                        };
                        // Pressing the axis-parameters control a second time for the same node
                        // closes the panel, so the control works as a toggle.
                        addedInputs.OnStartEditAxisParameters += (posY) =>
                        {
                            if (EditSelectedNodeParametersPanel.IsVisible() && EditSelectedNodeParametersPanel.Node == curNodePres.Node)
                            {
                                EditSelectedNodeParametersPanel.UnSelect();
                                return;
                            }

                            // UnSelect drops the handlers added for the node shown before.
                            EditSelectedNodeParametersPanel.UnSelect();
                            EditSelectedNodeParametersPanel.Select(curNodePres.Node, posY);
                            EditSelectedNodeParametersPanel.OnStartHomePosEdit += selectLimits;
                            EditSelectedNodeParametersPanel.OnHomePosValueChanged += compositeHandler;
                            EditSelectedNodeParametersPanel.OnScaleValueChanged += compositeHandler;
                        };
                    }
                    addedInputs.OnLimitFieldDisabled += () => Limits.Hide();
                    // This evaluates as (Robot && index 4) || index 6, because && binds tighter
                    // than ||. Index 6 sets the flag for any mechanism type.
                    addedInputs.Init(curNodePres.Node, mechPresenter.Mechanism is Robot && curPresIndex == 4 || curPresIndex == 6);
                    LimitsFields.Add(addedInputs);
                    // The cache is filled only while it is smaller than the presenter count, so
                    // reopening the panel without a forced Clear keeps the first values captured.
                    // The Revert button restores those values.
                    if (LimitsFieldsCacheValues.Count < mechPresenter.NodePresenters.Count)
                    {
                        // Each entry snapshots the node's connection. Entries are matched to rows
                        // by index in the Revert handler and by node in the type-change handler.
                        LimitsFieldsCacheValues.Add(new JointLimitsCacheData(curNodePres.Node, conn));
                    }

                    if (curNodePres.Node.Owner is CompositeEndEffector compositeEndEffector)
                    {
                        // The clone slider starts at the clone count plus one, because the count
                        // includes the original spot axis.
                        JointParameters addedNodeParams = Instantiate(JointParametersPrefab, Content);
                        addedNodeParams.Init(curNodePres, compositeEndEffector.SpotAxis.ClonedNodes.Count + 1, AssemblyContext.Assembly.Mode != AssemblyMode.SwissTypeMachineBuilding);
                        addedNodeParams.OnConnectionTypeChanged += async  (ConnectionType type) =>
                        {
                            int prevCount = compositeEndEffector.SpotAxis.ClonedNodes.Count;

                            // The clone count is dropped to 1 before the joint object is swapped,
                            // and prevCount+1 is restored at the end. This keeps clones from being
                            // rebuilt against the old joint.
                            addedNodeParams.OnMultiplyCountChanged?.Invoke(1);

                            if (MovableConnection.TryGetNodeBaseMovableConnection(curNodePres.Node, out MovableConnection newConn))
                                conn = newConn;

                            // newConn is read even when TryGetNodeBaseMovableConnection returned
                            // false. A new linear axis starts with a Max of 100.
                            if (type == ConnectionType.Linear)
                                newConn.Max = 100;

                            // The row's fields reload from the node, which now has the new
                            // connection.
                            addedInputs.ReassignValues(false);

                            // The cached snapshot for this node is re-pointed at the new
                            // connection, so Revert restores values of the right type.
                            foreach (var restoreItem in LimitsFieldsCacheValues)
                            {
                                if (restoreItem.Node == curNodePres.Node)
                                {
                                    restoreItem.Reinit(newConn);
                                }
                            }
                            //старое сочленение
                            var oldJoint = nodeJoint;
                            //ИНИЦИАЛИЗАЦИЯ НОВОГО СОЧЛЕНЕНИЯ
                            GameObject newJoint = null;
                            // The replacement joint goes under BaseJoint, and its inner child is
                            // given the same 0.2 scale InitJoints uses for composite end
                            // effectors.
                            if (type == ConnectionType.Linear)
                                newJoint = Instantiate(KinematicLinearJointPrefab, BaseJoint.transform).gameObject;
                            else
                                newJoint = Instantiate(KinematicJointPrefab, BaseJoint.transform).gameObject;

                            newJoint.transform.GetChild(0).localScale = new Vector3(0.2f, 0.2f, 0.2f);

                            string name = await GetLocalizedStringByValue(curNodePres.Node.Name);
                            newJoint.name = name;
                            newJoint.GetComponent<KinematicJoint>().SetToolTipText(name);

                            nodeJoint = newJoint;
                            // The new joint copies the old joint's world matrix before the old one
                            // is destroyed, so it keeps the same pose.
                            MathUtils.SetTransformFromWorldMatrix(nodeJoint.transform, oldJoint.transform.localToWorldMatrix, true);

                            // If the transform panel was editing the old joint, it is reopened on
                            // the new one.
                            if (UIContext.MechanismParametersPanel.EditTransformPanel.SelectedTarget == oldJoint.transform)
                            {
                                UIContext.MechanismParametersPanel.HideEditTransformPanel();
                                UIContext.MechanismParametersPanel.ShowEditTransformPanel();
                                UIContext.MechanismParametersPanel.EditTransformPanel.Select(nodeJoint.transform);
                            }

                            if (LastSelectedJoint == oldJoint)
                            {
                                ClearLastSelectedJoint();
                                SelectJoint(nodeJoint, true);
                            }

                            // The link that ended at the old joint now ends at the new joint and
                            // is redrawn.
                            int linkIdx = KinematicLinksList.FindIndex((KinematicLink p) => p.secondJoint == oldJoint);
                            if (linkIdx >= 0)
                            {
                                KinematicLinksList[linkIdx].secondJoint = nodeJoint;
                                KinematicLinksList[linkIdx].Redraw(true);
                            }

                            // The node's entry in the joint list is replaced, so later lookups
                            // find the new joint.
                            int idx = KinematicJointsList.FindIndex((p) => p.Item1 == curNodePres.Node);
                            if (idx >= 0)
                            {
                                KinematicJointsList[idx] = (curNodePres.Node, newJoint.GetComponent<KinematicJoint>());
                            }

                            // The Limits widget is swapped for one matching the new axis type. Its
                            // previous active state is copied over so its visibility does not
                            // change.
                            bool active = Limits.gameObject.activeSelf;
                            Destroy(Limits.gameObject);

                            if (type == ConnectionType.Linear)
                            {
                                Limits = Instantiate(LinearLimitsPrefab);
                                // A linear axis gets a fresh BoundsCenter at the image bounds
                                // centre, with the node's world rotation. A rotary axis removes
                                // BoundsCenter right away, so the checks below see it as gone.
                                BoundsCenter = new GameObject("BoundsCenter");
                                BoundsCenter.transform.rotation = curNodePres.Node.World.rotation;
                                var imgObj = curNodePres.ImageGO.GetComponent<OSDObjectPresenter>();
                                if (imgObj)
                                    BoundsCenter.transform.position = imgObj.MeshCollider.bounds.center;
                                Limits.ImagesScale = 0.4f;
                            }
                            else
                            {
                                Limits = Instantiate(RotationLimitsPrefab);
                                DestroyImmediate(BoundsCenter);
                                BoundsCenter = null;
                                Limits.ImagesScale = 0.2f;
                            }

                            if (BoundsCenter)
                            {
                                Vector3 connDirection = nodeJoint.transform.rotation * newConn.Direction;
                                CalculateNodeImageBoundsMinMax(curNodePres.Node, connDirection, out var deltaMin, out var deltaMax);
                                Limits?.Select(BoundsCenter.transform, conn.Min - deltaMin, conn.Max + deltaMax, conn.Min, conn.Max, conn.Home, conn.DesignTimeValue, curNodePres.Node.AxisParameters.Scale, conn.IsInverted, conn.Direction);
                            }
                            else
                                Limits?.Select(nodeJoint.transform, conn.Min, conn.Max, conn.Min, conn.Max, conn.Home, conn.DesignTimeValue, curNodePres.Node.AxisParameters.Scale, conn.IsInverted, direction);

                            if (active)
                                Limits.Show();
                            else
                                Limits.Hide();

                            // The old joint is destroyed only after every reference to it has been
                            // moved to the new joint: the transform panel target, the selection,
                            // the link, and the joint list.
                            Destroy(oldJoint);

                            addedNodeParams.OnMultiplyCountChanged?.Invoke(prevCount + 1);
                        };
                        // The count includes the original, so count 4 rebuilds 3 clones. Clone
                        // presenters are removed first, because their stored positions were based
                        // on the old spot-axis pose.
                        addedNodeParams.OnMultiplyCountChanged += (int count) =>
                        {
                            try
                            {
                                //уничтожение старых клонов в модели
                                //потому что их позиция записана в модель на старых позициях
                                //а так как мы изменили положение размножаемого соединения, то
                                //позиция клонов не актуальна
                                mechPresenter.RemoveClonedNodesPresenters();

                                //получаем Presenter размножаемого соединения
                                NodePresenter spotAxisPresenter = mechPresenter.NodePresenters[1];
                                //получаем joint размножаемого соединения
                                GameObject spotAxisJoint = GetJointByNode(spotAxisPresenter.Node);
                                //записываем в модель данные о 
                                //относительном смещении поверхности соединения
                                spotAxisPresenter.Node.VisualModel.Location.Matrix = spotAxisJoint.transform.localToWorldMatrix.inverse * spotAxisPresenter.ImageGO.transform.localToWorldMatrix;

                                //пересоздаем клонов в модели
                                compositeEndEffector.CloneSpotAxis(count - 1);
                                //пересоздаем клонов в отображении
                                mechPresenter.InitClonedNodesPresenters();

                                //применяем текущий режим отображения к новым клонам
                                UIContext.VisualModePanel.ChangeVisMode(UIContext.VisualModePanel.CurrentVisMode);
                            }
                            catch (Exception e)
                            {
                                // A failure during the clone rebuild is logged, and the slider
                                // callback does not throw.
                                Debug.Log(e);
                                MLogger.Error(e);
                            }
                        };
                        JointParametersFields.Add(addedNodeParams);
                    }


                    #endregion
                }
            }
        }
    }

    private NodePresenter GetNodePresenterByJoint(GameObject joint)
    {
        if (!joint)
            return null;

        // The default tuple from Find has a null node, so an unknown joint gives
        // GetNodePresenter(null).
        var joints = KinematicJointsList.Find((n) => n.Item2.gameObject == joint);
        return CurrentMechanism.GetNodePresenter(joints.Item1);
    }

    /// <summary>
    /// An unknown joint gives null, because Find returns a default tuple.
    /// </summary>
    private Node GetNodeByJoint(GameObject joint)
    {
        if (!joint)
            return null;

        (Node, KinematicJoint) nodeJointBuf = KinematicJointsList.Find((n) => n.Item2.gameObject == joint);

        return nodeJointBuf.Item1;
    }

    /// <summary>
    /// Returns the joint's GameObject, or null when the node is null or has no entry.
    /// </summary>
    private GameObject GetJointByNode(Node node)
    {
        if (!node)
            return null;

        (Node, KinematicJoint) nodeJointBuf = KinematicJointsList.Find((n) => n.Item1 == node);
        if (nodeJointBuf.Item2)
            return nodeJointBuf.Item2.gameObject;

        return null;
    }

    private KinematicJoint GetJointByTransform(Transform target)
    {
        var res = KinematicJointsList.Find((j) => j.Item2.transform == target);
        // When the list has no entry, this falls back to the nearest KinematicJoint above the
        // transform.
        if (res.Item1 != null || res.Item2 != null)
            return res.Item2;

        return target.GetComponentInParent<KinematicJoint>();
    }

    /// <summary>
    /// Find returns a default tuple on a miss, so a hit is recognised by either field being set.
    /// </summary>
    private bool TryGetConnectionPlacesGOByConnectionPlace(ConnectionPlace connectionPlace, out GameObject connPlaceGO)
    {
        bool res = false;
        connPlaceGO = null;
        if (!connectionPlace)
            return res;

        var bufCPGO = ConnectionPlacesGO.Find((c) => c.Item1 == connectionPlace);

        if (bufCPGO.Item1 != null || bufCPGO.Item2 != null)
        {
            connPlaceGO = bufCPGO.Item2;
            res = true;
        }

        return res;
    }

    /// <summary>
    /// Returns the image presenter of a node's image, or null when the node, its presenter or the
    /// component is missing.
    /// </summary>
    private OSDObjectPresenter GetOSDObjectPresenterByNode(Node nd)
    {
        if (!nd)
            return null;

        var np = CurrentMechanism.GetNodePresenter(nd);
        if (np)
        {
            return np.ImageGO.GetComponent<OSDObjectPresenter>();
        }

        return null;
    }

    /// <summary>
    /// Removes the first entry for the node and reports whether anything was removed. A null node
    /// returns false.
    /// </summary>
    private bool RemoveJointByNode(Node node)
    {
        if (!node)
            return false;

        (Node, KinematicJoint) findedJoint = new();

        foreach ((Node, KinematicJoint) j in KinematicJointsList)
        {
            if (j.Item1 == node)
            {
                findedJoint = j;
                break;
            }
        }

        if (findedJoint.Item1 == node)
        {
            return KinematicJointsList.Remove(findedJoint);
        }

        return false;
    }

    /// <summary>
    /// Returns the first link that ends at the given object, or null when there is none.
    /// </summary>
    private KinematicLink GetKinematicLinkBySecondJoint(GameObject secondJoint)
    {
        foreach (var link in KinematicLinksList)
        {
            if (link.secondJoint == secondJoint)
                return link;
        }
        return null;
    }

    /// <summary>
    /// The link's first joint is preferred as the logical parent. Without a link, the search starts
    /// at the scene parent, so the target's own KinematicJoint is skipped.
    /// </summary>
    private KinematicJoint GetJointParent(Transform target)
    {
        KinematicJoint kinJoint = null;

        KinematicLink linkBuf = GetKinematicLinkBySecondJoint(target.gameObject);
        if (linkBuf && linkBuf.firstJoint)
            kinJoint = GetJointByTransform(linkBuf.firstJoint.transform);

        if (!kinJoint)
            kinJoint = target.parent ? target.parent.GetComponentInParent<KinematicJoint>() : target.GetComponentInParent<KinematicJoint>();

        return kinJoint;
    }

    /// <summary>
    /// Children are found through links, not through the scene hierarchy, so each one is a joint
    /// whose link starts at the target.
    /// </summary>
    private List<KinematicJoint> GetJointChilds(Transform target)
    {
        List<KinematicJoint> childBuf = new List<KinematicJoint>();

        foreach (var link in KinematicLinksList)
        {
            if (link.firstJoint == target.gameObject)
            {
                KinematicJoint kinJoint = GetJointByTransform(link.secondJoint.transform);
                if (kinJoint)
                    childBuf.Add(kinJoint);
            }
        }

        return childBuf;
    }

    /// <summary>
    /// Only direct children tagged as kinematic joints are frozen. Deeper descendants move with
    /// them. Links ending at the node and at each restored child are redrawn.
    /// </summary>
    private void SetJointPosition(GameObject node, Vector3 position, bool freezeChilds = true)
    {
        if (!node)
            return;

        List<(Transform, Vector3)> childsBuf = new();

        for (int i = 0; i < node.transform.childCount; i++)
        {
            Transform buf = node.transform.GetChild(i);
            if (buf.CompareTag(PublicConstants.kinematicJointTag))
                childsBuf.Add((buf, buf.position));
        }

        // Direct child joints are saved before the move and put back afterwards, so that they stay
        // fixed in world space.
        node.transform.position = position;
        GetKinematicLinkBySecondJoint(node)?.Redraw(true);

        if (freezeChilds)
        {
            foreach ((Transform, Vector3) childBuf in childsBuf)
            {
                childBuf.Item1.position = childBuf.Item2;
                GetKinematicLinkBySecondJoint(childBuf.Item1.gameObject)?.Redraw(true);
            }
        }
    }

    /// <summary>
    /// Setting up to dir rotates the joint so that its local Y axis points along the axis
    /// direction. Each frozen child gets its world rotation and position back and is written to the
    /// model.
    /// </summary>
    private void SetJointDirection(GameObject node, Vector3 dir, bool freezeChilds = true)
    {
        if (!node)
            return;

        List<(Transform, Quaternion, Vector3)> childsBuf = new();

        for (int i = 0; i < node.transform.childCount; i++)
        {
            Transform buf = node.transform.GetChild(i);
            if (buf.CompareTag(PublicConstants.kinematicJointTag))
                childsBuf.Add((buf, buf.rotation, buf.position));
        }

        // The joint's up axis is aligned with the axis direction. Children are restored and their
        // model poses are rewritten.
        node.transform.up = dir;
        GetKinematicLinkBySecondJoint(node)?.Redraw(true);

        if (freezeChilds)
        {
            foreach ((Transform, Quaternion, Vector3) childBuf in childsBuf)
            {
                childBuf.Item1.rotation = childBuf.Item2;
                childBuf.Item1.position = childBuf.Item3;
                GetKinematicLinkBySecondJoint(childBuf.Item1.gameObject)?.Redraw(true);
                SetNodeTransform_FromGameObjectToModel(childBuf.Item1, EditTransformPanel.TransformPanelRotationMode.DefaultEuler);
            }
        }
    }

    /// <summary>
    /// Only applies while the workpiece marker is selected. The alpha is set on the first object
    /// found with the part-model tag.
    /// </summary>
    private void ChangeWorkpieceModelTransparency(float alpha)
    {
        if (!LastSelectedJoint || !WorkpieceConnectionPlace)
            return;

        if (LastSelectedJoint == WorkpieceConnectionPlace.gameObject)
        {
            var partBuf = WorkpieceConnectionPlace.gameObject.FindObjectsByTag(PublicConstants.partModel);
            if (partBuf.Count > 0)
                OSDMaterialHelper.ChangeOSDTransparentShaderColorAlpha(partBuf[0], alpha);
        }
    }

    /// <summary>
    /// Hovering and clicking share this path: hover only updates the tooltip, and a click on a
    /// joint that is not already selected changes the selection. It returns the joint component, or
    /// null when the object has none.
    /// </summary>
    private KinematicJoint SelectJoint(GameObject gameObj, bool isButtonDown, Vector3? mousePos = null, bool showToolTip = true)
    {
        KinematicJoint kinJoint = gameObj.GetComponent<KinematicJoint>();

        if (kinJoint == null)
            return null;

        // The tooltip is shown once, when the hovered joint changes, and not while dragging or
        // when it is turned off.
        if (gameObj != LastIntersectedJoint)
        {
            ClearLastIntersectedJoint();
            if (!IsDraggingNow && showToolTip)
                kinJoint.ShowToolTip(mousePos);
            LastIntersectedJoint = gameObj;
        }

        if (gameObj != LastSelectedJoint && isButtonDown)
        {
            UnSelectJoint();
            // The base and the flange can be hovered but never selected.
            if (gameObj != BaseJoint && gameObj != Flange)
            {
                kinJoint.Select();
                LastSelectedJoint = gameObj;

                // Outlines the node's image and turns the other images transparent. For the
                // milling tool and workpiece owners, it also forces that node to OSDDefault so it
                // stands out.
                void setTransparentNode(Node nd, bool changeNodeVisualToOSDDefault = false)
                {
                    if (!nd)
                        return;

                    var node = CurrentMechanism.GetNodePresenter(nd);
                    if (node)
                    {
                        OutlineRenderer?.HighLightImage(node.ImageGO);
                        UIContext.VisualModePanel.AdvancedModeTransparentDefault(true, node.ImageGO, GetAndvansedModeAlpha());
                        if (changeNodeVisualToOSDDefault)
                        {
                            NodeWithChangedMaterial = node;
                            OSDMaterialHelper.ChangeVisMode(node, OSDMaterialHelper.OSDMaterials.OSDDefault);
                        }
                    }
                }

                Node gameNode = GetNodeByJoint(gameObj);
                if (gameNode)
                {
                    // Rotary joints show their axes, except on a robot's last node. Other joints
                    // make their inner child visible, and UnSelectJoint later hides it.
                    if (gameNode.GetIncomingConnectionType() == ConnectionType.Rotary)
                    {
                        if (CurrentMechanism.Mechanism is Robot robot && gameNode != robot.LastNode)
                            kinJoint.ShowAxes();
                    }
                    else
                    {
                        LastVisibleJointGO = kinJoint.transform.GetChild(0).gameObject;
                        LastVisibleJointGO.SetActive(true);
                    }


                    setTransparentNode(gameNode);
                }

                if (IsMillMachineBuildingMode)
                {
                    if (CurrentMechanism.Mechanism is MillingMachine mm)
                    {
                        if (kinJoint == ToolConnectionPlace && mm.ToolConnectionPlace.Owner)
                            setTransparentNode(mm.ToolConnectionPlace.Owner, true);
                        else if (kinJoint == WorkpieceConnectionPlace && mm.WorkpieceConnectionPlace.Owner)
                        {
                            setTransparentNode(mm.WorkpieceConnectionPlace.Owner, true);
                            ChangeWorkpieceModelTransparency(0.4f);
                        }
                    }
                }

                // The transform panel is shown for connection places, in robot-cell mode, and for
                // rotary joints that are not the base. It is hidden for linear joints in milling
                // mode.
                if (!gameNode || IsRobotCellBuildingMode || (!gameNode.IsBaseNode() && gameNode.GetIncomingConnectionType() == ConnectionType.Rotary))
                {
                    UIContext.MechanismParametersPanel.ShowEditTransformPanel();

                    if (IsRobotCellBuildingMode && IsRailEditingMode && gameNode && !gameNode.IsBaseNode())
                    {
                        UIContext.MechanismParametersPanel.EditTransformPanel.DisableMoveInputFields();
                        UIContext.MechanismParametersPanel.EditTransformPanel.Select(gameObj.transform.GetChild(0), null, null, false);
                    }
                    else
                        UIContext.MechanismParametersPanel.EditTransformPanel.Select(gameObj.transform, null, null, false);

                    // Robot joints other than the last one get rotate-arrow handlers, so clicking
                    // a rotation field shows the arrow for that axis.
                    if (CurrentMechanism.Mechanism is Robot rob && gameNode != rob.LastNode)
                    {
                        UIContext.MechanismParametersPanel.EditTransformPanel.SetRotationPositionClickEventHandlers
                               (() => kinJoint.ShowRotateArrow(SnapAxis.X),
                                () => kinJoint.ShowRotateArrow(SnapAxis.Y),
                                () => kinJoint.ShowRotateArrow(SnapAxis.Z),
                                () => kinJoint.HideAllRotateArrows());
                    }
                }
                else
                {
                    UIContext.MechanismParametersPanel.HideEditTransformPanel();
                }
                // Find returns a default tuple when nothing matches, so the panel is passed null.
                EditConnectionsPanel?.Select(ConnectionPlacesGO.Find((p) => p.Item2 == kinJoint.gameObject).Item1);

                if (IsMillMachineBuildingMode)
                {
                    // Keeps the tree view's selection in step with scene picking.
                    MachineNodesTreeView?.Select(gameObj.transform);
                }
            }
        }

        return kinJoint;
    }

    private void UnSelectJoint()
    {
        // Highlighting is undone first: outlines, transparency, snap markers and any forced
        // material.
        OutlineRenderer?.ClearRenderers();

        // Re-applying the current mode removes the transparency that the selection had added.
        UIContext.VisualModePanel.ChangeVisMode(UIContext.VisualModePanel.CurrentVisMode);

        HideAllSnapObjects();

        if (NodeWithChangedMaterial)
        {
            ChangeWorkpieceModelTransparency(0.8f);
            OSDMaterialHelper.ChangeVisMode(NodeWithChangedMaterial, UIContext.VisualModePanel.CurrentVisMode);
            NodeWithChangedMaterial = null;
        }

        if (Limits)
        {
            // The widget is hidden and detached, so the handlers that check SelectedTransform stop
            // redrawing it.
            Limits.Hide();
            Limits.SelectedTransform = null;
        }

        if (LastSelectedJoint)
        {
            KinematicJoint kinJoint = LastSelectedJoint.GetComponent<KinematicJoint>();
            kinJoint.HideToolTip();
            kinJoint.HideAllRotateArrows();
            kinJoint.HideAxes();
            kinJoint.UnSelect();

            // The inner child made visible by selection is hidden again only in milling mode and
            // in rail editing.
            if (LastVisibleJointGO)
            {
                if (IsMillMachineBuildingMode)
                {
                    LastVisibleJointGO.SetActive(false);
                }
                if (IsRobotCellBuildingMode && IsRailEditingMode)
                {
                    LastVisibleJointGO.SetActive(false);
                }
            }

            EditConnectionsPanel?.UnSelectAll();

            if (IsMillMachineBuildingMode)
            {
                MachineNodesTreeView?.Select(null);
            }

            if (IsMillMachineBuildingMode)
            {
                MachineNodeParameters?.Hide();
            }
        }

        // The selection is cleared even when nothing was selected, and the transform panel is
        // hidden either way.
        LastSelectedJoint = null;
        UIContext.MechanismParametersPanel.HideEditTransformPanel();
    }

    private void ClearLastSelectedJoint()
    {
        // A lighter form of UnSelectJoint: it resets the joint and the transform panel, but leaves
        // highlighting, materials and the limits widget as they are.
        if (LastSelectedJoint)
        {
            KinematicJoint kinJoint = LastSelectedJoint.GetComponent<KinematicJoint>();
            kinJoint.HideToolTip();
            kinJoint.HideAllRotateArrows();
            kinJoint.HideAxes();
            kinJoint.UnSelect();
            EditConnectionsPanel?.UnSelectAll();
        }

        LastSelectedJoint = null;
        UIContext.MechanismParametersPanel.HideEditTransformPanel();
    }

    private void HideLastIntersectedJointTooltip()
    {
        // Hides the tooltip of the hovered joint but keeps it as the hover target.
        // ClearLastIntersectedJoint below also drops the reference.
        if (LastIntersectedJoint != null)
            LastIntersectedJoint.GetComponent<KinematicJoint>().HideToolTip();
    }

    private void ClearLastIntersectedJoint()
    {
        HideLastIntersectedJointTooltip();
        LastIntersectedJoint = null;
    }

    private void ChangeKinematicsComponentVisibility(bool visible)
    {
        // Only the base and the link lines are toggled. The base is the root of the joint
        // hierarchy, so turning it off also hides every joint under it.
        BaseJoint?.SetActive(visible);
        foreach (KinematicLink link in KinematicLinksList)
        {
            link?.gameObject.SetActive(visible);
        }
    }

    private void InitJointsDimensions(MechanismPresenter mechanismPresenter)
    {
        // The first matching type wins. The table checks compare exact types, so subclasses of
        // those tables get no dimension display.
        if (mechanismPresenter.Mechanism is Cobot6Axes)
        {
            JointsDimensions = Instantiate(Cobot6AxesJointsDimensions);
            UIContext.ViewModePanel.ChangePlaneMode(true, true);
        }
        else if (mechanismPresenter.Mechanism is Robot6Axes)
        {
            Robot6Axes rob6Axes = (Robot6Axes)mechanismPresenter.Mechanism;
            // Staubli robots use the vertical prefab. Both choices are then used through the
            // Robot6AxesJointsDimensions type.
            JointsDimensions = rob6Axes.RobotType == RobotType.Staubli ? Instantiate(Robot6AxesVerticalJointsDimensions) : Instantiate(Robot6AxesJointsDimensions);
            ((Robot6AxesJointsDimensions)JointsDimensions).Init(!rob6Axes.IsKinematicPlaneZY());
            UIContext.ViewModePanel.ChangePlaneMode(rob6Axes.IsKinematicPlaneZY(), true);
        }
        else if (mechanismPresenter.Mechanism.GetType() == typeof(RotaryTable1Axis))
        {
            JointsDimensions = Instantiate(RotaryTable1AxisJointsDimensions);
        }
        else if (mechanismPresenter.Mechanism.GetType() == typeof(RotaryTable2Axes))
        {
            JointsDimensions = Instantiate(RotaryTable2AxesJointsDimensions);
        }
        else if (mechanismPresenter.Mechanism.GetType() == typeof(FixedTable))
        {
            JointsDimensions = Instantiate(FixedTableJointsDimensions);
        }

        // When the dimension display moves a joint, the joint's pose is written to the model the
        // same way as a drag is.
        if (JointsDimensions)
            JointsDimensions.OnJointTranformEdited += (GameObject nodeGO) =>
            {
                SetNodeTransform_FromGameObjectToModel(nodeGO);
                UIContext.MechanismParametersPanel.EditTransformPanel.ResetObjectRotationAndPosition(false);
            };
    }

    /// <summary>
    /// Only the three table types use a workpiece joint. For other mechanisms this does nothing,
    /// and a null workpiece is ignored.
    /// </summary>
    private void SetJointsDimensionsWorkpiece(GameObject workpiece)
    {
        if (!workpiece)
            return;

        if (CurrentMechanism.Mechanism.GetType() == typeof(RotaryTable1Axis))
            ((RotaryTable1AxisJointsDimensions)JointsDimensions).AssignWorkPieceJoint(workpiece);
        else if (CurrentMechanism.Mechanism.GetType() == typeof(RotaryTable2Axes))
            ((RotaryTable2AxesJointsDimensions)JointsDimensions).AssignWorkPieceJoint(workpiece);
        else if (CurrentMechanism.Mechanism.GetType() == typeof(FixedTable))
            ((FixedTableJointsDimensions)JointsDimensions).AssignWorkPieceJoint(workpiece);
    }

    /// <summary>
    /// The rotation mode is ignored. Both overloads end up in the GameObject version.
    /// </summary>
    private void SetNodeTransform_FromGameObjectToModel(Transform target, EditTransformPanel.TransformPanelRotationMode mode)
    {
        SetNodeTransform_FromGameObjectToModel(target.gameObject);
    }

    /// <summary>
    /// Writes a moved marker's pose into the model: node joints update their node's Location, and
    /// connection-place markers update the place. Rails take their own path.
    /// </summary>
    private void SetNodeTransform_FromGameObjectToModel(GameObject targetGO)
    {
        if (!targetGO)
            return;

        // Rails use their own write-back, because for rails the inner child carries the rotation.
        if (CurrentMechanism && IsRailEditingMode)
        {
            SetRailNodeTransform_FromGameObjectToModel(targetGO);
            return;
        }

        (Node, KinematicJoint) nodeJointBuf = KinematicJointsList.Find((o) => o.Item2.gameObject == targetGO);
        if (nodeJointBuf.Item1 != null)
        {
            // The fixed-location connectors are read before the node's location changes, so their
            // paired matrices describe the pose from before the move.
            var fixedPlaces = CurrentMechanism.Mechanism.GetAllConnectorsWithFixedLocation();
            // The position is rounded before it is stored, and the rotation is copied as it is.
            nodeJointBuf.Item1.Location.Position = MathUtils.GetRoundedVector3(targetGO.transform.localPosition);
            nodeJointBuf.Item1.Location.Rotation = targetGO.transform.localRotation;
            foreach ((ConnectionPlace, Matrix4x4) cur in fixedPlaces)
            {
                // Keeps connectors with a fixed location where they were in world space. The
                // stored matrix is multiplied by the inverse of its current world matrix and then
                // by the world matrix captured before the move, so the node move is cancelled out
                // for that connector.
                cur.Item1.Location.Matrix = cur.Item1.Location.Matrix * cur.Item1.World.inverse * cur.Item2;
                (ConnectionPlace, GameObject) connPlaceGO = ConnectionPlacesGO.Find(k => k.Item1 == cur.Item1);
                if (connPlaceGO.Item2)
                    MathUtils.SetTransformFromLocalMatrix(connPlaceGO.Item2.transform, cur.Item1.Location.Matrix, true);
            }
        }
        else
        {
            (ConnectionPlace, GameObject) connPlaceGO = ConnectionPlacesGO.Find(k => k.Item2 == targetGO);
            if (connPlaceGO.Item1 != null)
            {
                if (IsRobotCellBuildingMode)
                {
                    // In robot-cell mode a connection place stores the marker's local pose
                    // directly.
                    connPlaceGO.Item1.Location.Position = MathUtils.GetRoundedVector3(targetGO.transform.localPosition);
                    connPlaceGO.Item1.Location.Rotation = targetGO.transform.localRotation;
                }
                else if (IsMillMachineBuildingMode)
                {
                    // Writes the connector's world pose back as a local change. The location from
                    // base is undone, then the scene's world matrix is applied, so the stored
                    // matrix ends up producing the dragged pose.
                    connPlaceGO.Item1.Location.Matrix *= connPlaceGO.Item1.Owner.Owner.GetConnectionPlaceLocationFromBase(connPlaceGO.Item1).inverse * targetGO.transform.localToWorldMatrix;
                }
            }
        }
    }

    /// <summary>
    /// On rails the object passed in is a joint's inner child, and its parent is the joint.
    /// Connection-place markers are handled in the else branch.
    /// </summary>
    private void SetRailNodeTransform_FromGameObjectToModel(GameObject transformGO)
    {
        if (!transformGO)
            return;

        Transform jointGO = transformGO.transform.parent;

        (Node, KinematicJoint) nodeJointBuf = KinematicJointsList.Find((o) => o.Item2.gameObject == jointGO);
        // This branch runs when the parent is not in the joint list, but its next line looks up
        // that same parent. This means jointNode is null there.
        if (nodeJointBuf.Item1 == null && nodeJointBuf.Item2 == null && !transformGO.tag.Equals(PublicConstants.kinematicJointTag))
        {
            Node jointNode = KinematicJointsList.Find((o) => o.Item2.gameObject == jointGO.gameObject).Item1;
            // The node's rotation becomes the joint's local rotation combined with the inner
            // child's local rotation.
            jointNode.Location.Rotation = jointGO.localRotation * transformGO.transform.localRotation;
            
            var childs = KinematicJointsList.FindAll(p => p.Item2.transform != jointGO && jointGO.gameObject.ContainsChild(p.Item2.gameObject));
            foreach (var child in childs)
            {
                // Re-bases each child joint's model matrix so that its location from the base
                // matches where its joint sits in the scene, using the joint position and the
                // first child's rotation at unit scale.
                child.Item1.Location.Matrix *= child.Item1.Owner.GetNodeLocationFromBase(child.Item1).inverse *
                    Matrix4x4.TRS(child.Item2.transform.position, child.Item2.transform.GetChild(0).rotation, Vector3.one);
            }

            // Every connection place marker is written back after the node's rotation changes, so
            // the model places match their markers in the scene.
            foreach ((ConnectionPlace, GameObject) connPlaceGO in ConnectionPlacesGO)
            {
                connPlaceGO.Item1.Location.Matrix *= connPlaceGO.Item1.Owner.Owner.GetConnectionPlaceLocationFromBase(connPlaceGO.Item1).inverse * connPlaceGO.Item2.transform.localToWorldMatrix;
            }
        }
        else
        {
            (ConnectionPlace, GameObject) connPlaceGO = ConnectionPlacesGO.Find(k => k.Item2 == transformGO);
            if (connPlaceGO.Item1 != null)
            {
                connPlaceGO.Item1.Location.Matrix *= connPlaceGO.Item1.Owner.Owner.GetConnectionPlaceLocationFromBase(connPlaceGO.Item1).inverse * transformGO.transform.localToWorldMatrix;
            }
        }
    }

    private void CompensateNodesImages()
    {
        if (!CurrentMechanism)
            return;

        // The base is skipped: only moving nodes have images that need compensating.
        foreach (NodePresenter nodePres in CurrentMechanism.NodePresenters)
        {
            if (nodePres == CurrentMechanism.Base)
                continue;
            CompensateNodeImage(nodePres);
        }
    }

    private void CompensateNodeImage(NodePresenter nodePres)
    {
        // Nodes without a pose captured in Init, such as clones, are left as they are.
        var nodeOriginImageLocation = NodesImagesLocations.Find((n) => n.Item1 == nodePres.Node);
        if (nodeOriginImageLocation.Item1 != null)
        {
            // запись в постоянную координатную сетку ImageGO
            Matrix4x4 curMatrix4x4 = nodeOriginImageLocation.Item2;
            MathUtils.SetTransformFromWorldMatrix(nodePres.ImageGO.transform, curMatrix4x4, true);

            Matrix4x4 compensatedMatrix4x4 = Matrix4x4.TRS(nodePres.ImageGO.transform.localPosition, nodePres.ImageGO.transform.localRotation, nodePres.ImageGO.transform.localScale);
            // The image is set back to its captured world pose. The local matrix that results is
            // then stored as the node's visual offset.
            CurrentMechanism.ReloadNodeVisualModelLocation(nodePres.Node, compensatedMatrix4x4);
        }
    }

    /// <summary>
    /// Collects the joints that sit directly under the node's joint in the scene, including the
    /// tool and workpiece markers. It reads both markers, so it expects milling mode.
    /// </summary>
    private List<KinematicJoint> GetChildKinematicJoints(NodePresenter node)
    {
        List<KinematicJoint> childs = new List<KinematicJoint>();
        if (!node)
            return childs;

        GameObject findedJoint = GetJointByNode(node.Node);
        if (!findedJoint)
            return childs;

        if (ToolConnectionPlace.transform.parent == findedJoint.transform)
            childs.Add(ToolConnectionPlace);
        if (WorkpieceConnectionPlace.transform.parent == findedJoint.transform)
            childs.Add(WorkpieceConnectionPlace);

        foreach ((Node Item1, KinematicJoint Item2) item in KinematicJointsList)
        {
            if (item.Item2.transform.parent == findedJoint.transform)
                childs.Add(item.Item2);
        }
        return childs;
    }

    /// <summary>
    /// Keeps only the tool and workpiece markers among the node's direct scene children.
    /// </summary>
    private List<KinematicJoint> GetChildKinematicConnectionPlaces(NodePresenter node)
    {
        List<KinematicJoint> connPlacesChilds = new();
        foreach (KinematicJoint child in GetChildKinematicJoints(node))
        {
            if (child == ToolConnectionPlace || child == WorkpieceConnectionPlace)
                connPlacesChilds.Add(child);
        }
        return connPlacesChilds;
    }

    /// <summary>
    /// Only the link is changed, from the new parent joint to the target. Scene parenting is left
    /// to the caller.
    /// </summary>
    private void UpdateJointKinematicLink(Transform target, Transform newParent)
    {
        KinematicJoint target__KinematicJoint = GetJointByTransform(target);
        KinematicJoint newParent_KinematicJoint = GetJointByTransform(newParent);
        if (!target__KinematicJoint || !newParent_KinematicJoint)
            return;
        KinematicLink findedLink = GetKinematicLinkBySecondJoint(target__KinematicJoint.gameObject);
        if (findedLink)
        {
            findedLink.firstJoint = newParent_KinematicJoint.gameObject;
            findedLink.Redraw(true);
        }
    }

    /// <summary>
    /// The old joint's children and its link are collected, and its entry is dropped. A replacement
    /// is then built and takes over the children, the link and the tree position.
    /// </summary>
    private async Task<GameObject> ChangeMachineJointType(NodePresenter node, ConnectionType type)
    {
        if (!node)
            return null;

        KinematicLink link = null;
        List<KinematicJoint> childNodes = new();
        GameObject findedJoint = GetJointByNode(node.Node);
        if (findedJoint)
        {
            childNodes = GetChildKinematicJoints(node);
            link = GetKinematicLinkBySecondJoint(findedJoint);
            // The old entry is removed from the joint list before the replacement is created, so
            // that GetJointByNode(node) resolves to the new joint.
            RemoveJointByNode(node.Node);
        }
        // When the parent has no joint of its own, BaseJoint is used as the parent.
        GameObject nodeParent = GetJointByNode(node.Node.GetParent());
        if (!nodeParent)
            nodeParent = BaseJoint;

        // Node order -1 skips the base-marker case, so the prefab follows the connection type.
        // With checkChilds false, the existing child joints are reused and not rebuilt.
        GameObject added = await InitMachineJoint(CurrentMechanism.Mechanism, node.Node, false, -1, nodeParent);
        ChangeMachineJointDirection(added, node.Node);
        
        if (link)
        {
            // The incoming link now ends at the new joint.
            link.secondJoint = added;
            link.Redraw(false);
        }

        // The sibling index is read before the old joint is destroyed, so the new joint can take
        // its place in the tree order. If findedJoint is null, this line throws.
        int siblingIndex = findedJoint.transform.GetSiblingIndex();
        ReconnectChildMachineNodes(childNodes, added);

        // DestroyImmediate is used instead of Destroy so the old joint leaves the hierarchy before
        // the sibling index is applied and the tree refreshes.
        DestroyImmediate(findedJoint);
        added.transform.SetSiblingIndex(siblingIndex);

        return added;
    }

    /// <summary>
    /// Only rotary connections are re-aimed along their direction, and the new pose is written to
    /// the model. Linear and fixed joints keep their pose.
    /// </summary>
    private void ChangeMachineJointDirection(GameObject kinJoint, Node node)
    {
        if (!kinJoint || !node)
            return;

        if (MovableConnection.TryGetNodeBaseMovableConnection(node, out MovableConnection conn))
        {
            if (conn is RotaryConnection)
            {
                SetJointDirection(kinJoint, conn.Direction);
                SetNodeTransform_FromGameObjectToModel(kinJoint);
            }
        }
    }

    /// <summary>
    /// With no new joint, the children go under BaseJoint. Each child's incoming link is re-pointed
    /// and redrawn.
    /// </summary>
    private void ReconnectChildMachineNodes(List<KinematicJoint> childJoints, GameObject addedKinJoint)
    {
        if (!addedKinJoint)
            addedKinJoint = BaseJoint;

        foreach (KinematicJoint cj in childJoints)
        {
            cj.transform.parent = addedKinJoint.transform;
            KinematicLink link = GetKinematicLinkBySecondJoint(cj.gameObject);
            if (link)
            {
                link.firstJoint = addedKinJoint;
                link.Redraw(true);
            }
        }
    }

    /// <summary>
    /// Инициализация объекта GameObject для текущего Node
    /// </summary>
    private async Task<GameObject> InitRailJoint(Rail1LinearAxis rail, Node node, bool checkChilds, int nodeOrder = 0, GameObject parentJoint = null)
    {
        GameObject addedJointGO = null;
        ConnectionType nodeIncConnType = node.GetIncomingConnectionType();
        // The first node, order 0, is shown as a connection-place marker. nodeOrder is shared by
        // pre-increment through the recursion, so later nodes get increasing numbers.
        if (nodeOrder == 0)
        {
            addedJointGO = Instantiate(KinematicConnectionPlacePrefab).gameObject;
        }
        else
        {
            // Only rotary connections get the full joint prefab. Fixed, linear and unset
            // connections get stub joints.
            switch (nodeIncConnType)
            {
                case ConnectionType.Fixed:
                    addedJointGO = Instantiate(StubKinematicJointPrefab).gameObject;
                    break;
                case ConnectionType.Linear:
                    addedJointGO = Instantiate(StubKinematicJointPrefab).gameObject;
                    break;
                case ConnectionType.Rotary:
                    addedJointGO = Instantiate(KinematicJointPrefab).gameObject;
                    break;
                case ConnectionType.Unset:
                    addedJointGO = Instantiate(StubKinematicJointPrefab).gameObject;
                    break;
            }
        }

        string name = await GetLocalizedStringByValue(node.Name);
        addedJointGO.name = name;

        KinematicJoint addedJoint = addedJointGO.GetComponent<KinematicJoint>();
        if (addedJoint)
        {
            // The rail's inner image is hidden at first, and becomes visible when its joint is
            // selected.
            if (addedJoint.transform.childCount > 0)
                addedJoint.transform.GetChild(0).gameObject.SetActive(false);

            addedJoint.SetToolTipText(name);
            // Raycasting is turned off on this joint's collider.
            addedJoint.ChangeColliderRaycasting(false);
            KinematicJointsList.Add((node, addedJoint));
        }

        if (parentJoint)
        {
            addedJointGO.transform.parent = parentJoint.transform;

            NodePresenter np = CurrentMechanism.GetNodePresenter(node);
            if (np)
            {
                OSDObjectPresenter osd = np.ImageGO.GetComponent<OSDObjectPresenter>();
                if (osd)
                {
                    Transform buf = addedJointGO.transform.GetChild(0);

                    // The joint takes the node's local pose, and its inner child is then moved to
                    // the image bounds centre in world space.
                    addedJointGO.transform.localRotation = node.Location.Rotation;
                    addedJointGO.transform.localPosition = node.Location.Position;

                    // Only the inner child is centered on the image bounds. The joint itself keeps
                    // the node's own pose.
                    buf.position = osd.MeshCollider.bounds.center;
                }
            }
        }

        // Connection places of the last node are placed at their world location from the rail
        // base, without links.
        if (node.IsLastNode())
        {
            foreach (ConnectionPlace cur in node.GetOutcomingConnectionPlaces(false))
            {
                KinematicJoint connPlaceGO = await AddNewConnectionPlacePresenter(addedJoint.gameObject, cur, false);
                MathUtils.SetTransformFromWorldMatrix(connPlaceGO.transform, rail.GetConnectionPlaceLocationFromBase(cur), true);
            }
        }

        if (checkChilds)
        {
            foreach (var child in node.GetChilds(true))
            {
                // nodeOrder is a value parameter, so the pre-increment counts siblings within one
                // call. Example: base 0 with children A and B gives A 1 and B 2, and A's first
                // child gets 2. Only the value 0 changes behaviour.
                await InitRailJoint(rail, child, true, ++nodeOrder, addedJointGO);
            }
        }

        return addedJointGO;
    }

    /// <summary>
    /// Инициализация объекта GameObject для текущего Node
    /// </summary>
    private async Task<GameObject> InitMachineJoint(Mechanism mech, Node node, bool checkChilds, int nodeOrder = 0, GameObject parentJoint = null)
    {
        GameObject addedJointGO = null;
        ConnectionType nodeIncConnType = node.GetIncomingConnectionType();
        bool isStubKinJoint = false;
        // The base node gets the connection-place marker. Other nodes get a prefab by connection
        // type, and stub images are cleared.
        if (nodeOrder == 0)
        {
            addedJointGO = Instantiate(KinematicConnectionPlacePrefab).gameObject;
        }
        else
        {
            switch (nodeIncConnType)
            {
                case ConnectionType.Fixed:
                    addedJointGO = Instantiate(StubKinematicJointPrefab).gameObject;
                    isStubKinJoint = true;
                    break;
                case ConnectionType.Linear:
                    addedJointGO = Instantiate(StubKinematicJointPrefab).gameObject;
                    isStubKinJoint = true;
                    break;
                case ConnectionType.Rotary:
                    addedJointGO = Instantiate(KinematicJointPrefab).gameObject;
                    break;
                case ConnectionType.Unset:
                    addedJointGO = Instantiate(StubKinematicJointPrefab).gameObject;
                    isStubKinJoint = true;
                    break;
            }
        }

        string name = await GetLocalizedStringByValue(node.Name);
        addedJointGO.name = name;

        KinematicJoint addedJoint = addedJointGO.GetComponent<KinematicJoint>();
        if (addedJoint)
        {
            addedJoint.SetToolTipText(name);
            if (isStubKinJoint)
            {
                addedJoint.ClearImages();
            }
            KinematicJointsList.Add((node, addedJoint));
        }

        if (parentJoint)
        {
            addedJointGO.transform.parent = parentJoint.transform;

            // On rails, the inner child takes the node's rotation.
            if (mech is Rail1LinearAxis)
            {
                addedJointGO.transform.GetChild(0).rotation = node.Location.Rotation;
            }

            // Linear and fixed joints are shown at the center of their image mesh. Rotary joints
            // take the node's location from base.
            if (nodeIncConnType is ConnectionType.Linear or ConnectionType.Fixed)
            {
                NodePresenter np = CurrentMechanism.GetNodePresenter(node);
                if (np)
                {
                    OSDObjectPresenter osd = np.ImageGO.GetComponent<OSDObjectPresenter>();
                    if (osd)
                    {
                        addedJointGO.transform.GetChild(0).position = osd.MeshCollider.bounds.center;
                    }
                }
            }
            else
            {
                MathUtils.SetTransformFromWorldMatrix(addedJointGO.transform, node.Owner.GetNodeLocationFromBase(node), true);
            }
        }

        // When checkChilds is false, only this node's joint is built. ChangeMachineJointType
        // depends on this to reuse the existing children.
        if (checkChilds)
        {
            foreach (var child in node.GetChilds(true))
            {
                await InitMachineJoint(mech, child, true, ++nodeOrder, addedJointGO);
            }
        }

        return addedJointGO;
    }

    /// <summary>
    /// Инициализация объекта GameObject для текущего Node
    /// </summary>
    private async Task<GameObject> InitJoints(Mechanism mech, Node node, int nodeOrder = 0, GameObject parentJoint = null)
    {
        KinematicJoint addedJoint;
        // The base gets the connection-place marker. Every joint of a rail uses the linear prefab.
        // A composite end effector picks the prefab from the incoming connection, and any other
        // mechanism uses the rotary prefab.
        if (nodeOrder == 0)
            addedJoint = Instantiate(KinematicConnectionPlacePrefab);
        else if (mech is Rail1LinearAxis)
            addedJoint = Instantiate(KinematicLinearJointPrefab);
        else if (mech is CompositeEndEffector)
        {
            if (node.GetIncomingConnectionType() is ConnectionType.Linear)
            {
                addedJoint = Instantiate(KinematicLinearJointPrefab);

                // For a composite end effector's linear axis, BoundsCenter is set up here, so
                // PrepareUI's limits handlers can attach the widget to it.
                BoundsCenter = new GameObject("BoundsCenter");
                BoundsCenter.transform.rotation = node.World.rotation;
                var np = CurrentMechanism.GetNodePresenter(node);
                if (np)
                {
                    var osd = np.ImageGO.GetComponent<OSDObjectPresenter>();
                    if (osd)
                        BoundsCenter.transform.position = osd.MeshCollider.bounds.center;
                }
            }
            else
                addedJoint = Instantiate(KinematicJointPrefab);

            addedJoint.transform.GetChild(0).localScale = new Vector3(0.2f, 0.2f, 0.2f);
        }
        else
            addedJoint = Instantiate(KinematicJointPrefab);

        // The collider of this one joint is turned off so that it cannot be picked.
        if (mech is Robot6AxesHeavyDuty rob8 && node == rob8.Joint2_1)
        {
            addedJoint.MeshCollider.gameObject.SetActive(false);
        }

        string name = await GetLocalizedStringByValue(node.Name);
        addedJoint.name = name;
        addedJoint.SetToolTipText(name);
        // Each joint is registered before its children are built, so that lookups during recursion
        // find it.
        KinematicJointsList.Add((node, addedJoint));
        // The node's index in the mechanism decides which dimension slot this joint fills.
        JointsDimensions?.AssignJoint(addedJoint.gameObject, CurrentMechanism.Mechanism.Nodes.IndexOf(node));

        if (parentJoint)
        {
            addedJoint.transform.parent = parentJoint.transform;
            // The joint takes the node's local pose under its parent joint, which matches the
            // parent-child layout of the model.
            addedJoint.transform.localPosition = node.Location.Position;
            addedJoint.transform.localRotation = node.Location.Rotation;
        }

        // Robot6Axes also gets a flange at Joint6, even when Joint6 is not the last node.
        if (node.IsLastNode() || (mech is Robot6Axes rob6 && node == rob6.Joint6))
        {
            // On a robot, the flange comes from the second connection place. The additional tool
            // rotation is applied to it first.
            if (mech is Robot robot && node.ConnectionPlaces.Count > 1)
            {
                KinematicJoint flangeConnector = await AddNewConnectionPlacePresenter(addedJoint.gameObject, node.ConnectionPlaces[1], true);
                flangeConnector.SetToolTipText(await GetLocalizedString(StringsKeys.Text.TextFlange));
                Flange = flangeConnector.gameObject;
                Flange.transform.localRotation = MathUtils.EulerToQuaternion(robot.AditionalToolTransform) * Flange.transform.localRotation;
            }
            else if (CurrentMechanism.Mechanism is not CompositeEndEffector)
                foreach (ConnectionPlace curConnPlace in node.GetOutcomingConnectionPlaces(false))
                {
                    await AddNewConnectionPlacePresenter(addedJoint.gameObject, curConnPlace, false);
                }
        }

        foreach (Node curChild in node.GetChilds(true))
        {
            //клоны пропускаем
            if (curChild.IsClonedNode)
            {
                continue;
            }

            // Yields between children so that building a long chain is spread over frames.
            await Task.Yield();
            // A link from this joint to each non-cloned child is created after the child's subtree
            // is built.
            GameObject childJoint = await InitJoints(mech, curChild, ++nodeOrder, addedJoint.gameObject);
            KinematicLink kinLink = Instantiate(KinematicLinkPrefab).GetComponent<KinematicLink>();

            kinLink.name = "Link-" + addedJoint.name + "-" + childJoint.name;
            kinLink.firstJoint = addedJoint.gameObject;
            kinLink.secondJoint = childJoint;

            KinematicLinksList.Add(kinLink);
        }

        return addedJoint.gameObject;
    }

    /// <summary>
    /// Places the marker at the place's local pose under the given joint and registers the pair in
    /// ConnectionPlacesGO. When addLinks is set, a link from the joint to the marker is also
    /// created.
    /// </summary>
    private async Task<KinematicJoint> AddNewConnectionPlacePresenter(GameObject addedJoint, ConnectionPlace connectionPlace, bool addLinks = true)
    {
        KinematicJoint kinJoint = Instantiate(KinematicConnectionPlacePrefab);

        string name = await GetLocalizedStringByValue(connectionPlace.Caption);
        kinJoint.name = name;
        kinJoint.SetToolTipText(name);
        kinJoint.transform.parent = addedJoint.transform;
        kinJoint.transform.localPosition = connectionPlace.Location.Position;
        kinJoint.transform.localRotation = connectionPlace.Location.Rotation;

        if (addLinks)
        {
            KinematicLink kinLink = Instantiate(KinematicLinkPrefab).GetComponent<KinematicLink>();
            kinLink.name = "Link-" + addedJoint.name + "-" + connectionPlace.Caption;
            kinLink.firstJoint = addedJoint;
            kinLink.secondJoint = kinJoint.gameObject;

            KinematicLinksList.Add(kinLink);
        }

        ConnectionPlacesGO.Add((connectionPlace, kinJoint.gameObject));

        return kinJoint;
    }

    private async Task<ConnectionPlace> AddNewFrame()
    {
        // The new place belongs to the mechanism's last node, even though the variable is named
        // for the base.
        NodePresenter baseNodePres = CurrentMechanism.LastNode;
        ConnectionPlace addedConnPlace = new ConnectionPlace(baseNodePres.Node)
        {
            Caption = await GetLocalizedString(StringsKeys.Text.TextConnector) + "-" + baseNodePres.Node.ConnectionPlaces.Count
        };

        // When the list is empty, the new place keeps its default position. A new place is set 100
        // units further in X and in Z from the last place.
        ConnectionPlace lastConnPlace = baseNodePres.Node.ConnectionPlaces.LastOrDefault();
        if (lastConnPlace)
            addedConnPlace.Location.Position = new Vector3(lastConnPlace.Location.Position.x + 100, lastConnPlace.Location.Position.y, lastConnPlace.Location.Position.z + 100);

        baseNodePres.Node.ConnectionPlaces.Add(addedConnPlace);

        // Looks up the marker of the previous last place, if that place has a marker.
        var g = ConnectionPlacesGO.Find(c => c.Item1 == lastConnPlace);

        // The new place is attached under the same joint as the last place when there is one, and
        // under the node object otherwise.
        await AddNewConnectionPlacePresenter(g.Item2 ? g.Item2.transform.parent.gameObject : baseNodePres.NodeGO, addedConnPlace);

        return addedConnPlace;
    }
    #endregion
}
