/*
 * Runs an interactive kinematic editing session for a machine mechanism. Init builds a tree of
 * joint GameObjects that mirrors the node hierarchy, saves each node image's world matrix, creates
 * one limits row per non-base node and subscribes to the visual-mode and transform-edit events.
 * Each frame, Update raycasts from the mouse: hovering a movable joint shows its tooltip, a click
 * selects it, and holding Left Control drags it and snaps it to nearby points. Every joint edit is
 * written back into the node model, and Apply restores the saved image placements. Init only
 * appends to lists and adds handlers, so Clear is what returns the panel to an empty state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Data;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Extensions;
using Assets.Scripts.Helper.Material;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.MachineNodeType;
using Assets.Scripts.Model.Presenters;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class STM_EditKinematicPanel : MonoBehaviour
{

    /// <summary>
    /// Parent under which PrepareUI instantiates one limits-field row for each non-base node.
    /// </summary>
    public RectTransform Content;

    public STM_JointLimitsFields STM_JointLimitsFieldsPrefab;

    public LinearLimits LinearLimitsPrefab;

    public RotationLimits RotationLimitsPrefab;

    /// <summary>
    /// InitJoint instantiates this for every node except the root of the recursion.
    /// </summary>
    public KinematicJoint StubKinematicJointPrefab;

    public KinematicJoint KinematicJointPrefab;

    /// <summary>
    /// InitJoint instantiates this only for the root call, where nodeOrder is 0.
    /// </summary>
    public KinematicJoint KinematicConnectionPlacePrefab;
    #region generation

    /// <summary>
    /// Added to the base joint only when the mechanism is a Machine.
    /// </summary>
    private OutlineRenderer OutlineRenderer;
    private MechanismPresenter Mechanism;
    /// <summary>
    /// Node of the last clicked movable joint. UnSelectJoint and Clear leave it unchanged, so
    /// Control-dragging and Ghost mode still refer to it after the joint is deselected.
    /// </summary>
    private Node CurrentEditableToolsNode;
    /// <summary>
    /// Root of the joint tree that InitJoint returns for the base node. Every other joint is
    /// parented under it.
    /// </summary>
    private GameObject BaseJoint;
    /// <summary>
    /// A single gizmo instance of each kind is created hidden in Init and then retargeted to
    /// whichever node's limits are being edited.
    /// </summary>
    private LinearLimits LinearLimits;
    private RotationLimits RotationLimits;

    /// <summary>
    /// True while the rotation gizmo is attached to a B, C1 or C2 joint itself. It stops B from
    /// being dragged in SelectJoint and keeps the gizmo visible when drag mode starts.
    /// </summary>
    private bool IsMovableNodeLimtsEditMode;

    // representations of saved OSD objects and their locations
    private readonly List<OSDObjectPresenter> CachedOsdPresenters = new List<OSDObjectPresenter>();
    /// <summary>
    /// World matrices of node images captured in Init, before any editing; Apply restores images to
    /// them.
    /// </summary>
    private readonly List<(Node, Matrix4x4)> NodesImagesLocations = new List<(Node, Matrix4x4)>();

    private List<STM_JointLimitsFields> STM_NodeParameters = new List<STM_JointLimitsFields>();
    /// <summary>
    /// Every joint created by InitJoint, paired with its node, including the root. GetJointByNode
    /// searches it.
    /// </summary>
    private List<(Node n, KinematicJoint k)> KinematicJointsList = new List<(Node n, KinematicJoint k)>();
    /// <summary>
    /// Only joints for B, C1 and C2 nodes are listed here, and only these respond to hover, click
    /// and drag.
    /// </summary>
    private List<(KinematicJoint k, Node n)> MovableKinematicJoints = new List<(KinematicJoint k, Node n)>();

    /// <summary>
    /// The cast is unchecked, so every node-type lookup assumes a SwissType2FBMachine, and any
    /// other mechanism throws InvalidCastException on first use.
    /// </summary>
    private SwissType2FBMachine SwissType2FBMachine => (SwissType2FBMachine) Mechanism.Mechanism;

    /// <summary>
    /// Undoes Init: restores the default visual mode, destroys the rows, joints and gizmos, hides
    /// snap markers, empties every list and removes both event handlers.
    /// </summary>
    public void Clear()
    {
        UIContext.VisualModePanel.AdvancedModeTransparentDefault(false);
        UIContext.VisualModePanel.ChangeVisMode(OSDMaterialHelper.OSDMaterials.OSDDefault);
        foreach (var ndPanel in STM_NodeParameters) Destroy(ndPanel.gameObject);
        foreach (var (_, k) in KinematicJointsList) Destroy(k.gameObject);
        foreach (var (k, _) in MovableKinematicJoints) Destroy(k.gameObject);
        foreach (var osd in CachedOsdPresenters) osd?.HideAllSnapObjects();
        CachedOsdPresenters.Clear();
        if (BaseJoint) Destroy(BaseJoint);
        if (LinearLimits) Destroy(LinearLimits.gameObject);
        if (RotationLimits) Destroy(RotationLimits.gameObject);
        BaseJoint = null;
        Mechanism = null;
        LinearLimits = null;
        RotationLimits = null;
        IsMovableNodeLimtsEditMode = false;
        MovableKinematicJoints.Clear();
        NodesImagesLocations.Clear();
        KinematicJointsList.Clear();
        STM_NodeParameters.Clear();
        UIContext.VisualModePanel.Clear(true);
        // Removing a handler that was never added has no effect, so Clear can run without a prior
        // Init.
        UIContext.VisualModePanel.OnModeChanged -= VisualModePanel_OnModeChanged;
        UIContext.STM_ParametersPanel.EditTransformPanel.OnTransformEdited -= SetJointTransform_FromGameObjectToModel;
        STMEndEffectorsContext.Instance.RemoveSTMEndEffectors();
    }

    /// <summary>
    /// Presenters are reloaded first, then any image whose world matrix no longer matches its saved
    /// matrix is moved back to it. The image's resulting local TRS is then handed to the mechanism,
    /// so the visual model keeps the placement it had when Init ran.
    /// </summary>
    public void Apply()
    {
        if (!Mechanism) return;
        Mechanism.ReloadNodesLocation();
        foreach (var cur in Mechanism.NodePresenters)
        {
            if (cur == Mechanism.Base) continue;
            // Find returns a default tuple when the node was not saved, so the null check on Item1
            // below tells a missing entry from a real one.
            var saved = NodesImagesLocations.Find(n => n.Item1 == cur.Node);
            if (saved.Item1 != null)
            {
                var savedMatrix = saved.Item2;
                if (cur.ImageGO.transform.localToWorldMatrix != savedMatrix)
                {
                    // Example: an image saved at world (0,0,10) that the reload moved to (0,0,12)
                    // is put back at (0,0,10), and its local pose relative to the new parent is
                    // what gets stored.
                    cur.ImageGO.transform.SetTransformFromWorldMatrix(savedMatrix);
                    var result = Matrix4x4.TRS(cur.ImageGO.transform.localPosition,
                        cur.ImageGO.transform.localRotation, cur.ImageGO.transform.localScale);
                    Mechanism.ReloadNodeVisualModelLocation(cur.Node, result);
                }
            }
        }
    }

    /// <summary>
    /// The order matters: gizmos exist before the joints and rows that use them, and the joint tree
    /// is complete before image matrices are recorded.
    /// </summary>
    public async Task Init(MechanismPresenter mechanism)
    {
        Mechanism = mechanism;
        LinearLimits = Instantiate(LinearLimitsPrefab);
        LinearLimits.Hide();
        RotationLimits = Instantiate(RotationLimitsPrefab);
        RotationLimits.Hide();
        UIContext.VisualModePanel.ReInit(mechanism, ConstantsContext.Instance.STM_NodesColors);
        
        UIContext.MainScene.WorldAxes.Hide();
        UIContext.STM_ParametersPanel.HideEditTransformPanel();
        LinesWidthContext.Instance.ChangeKinematicLineWidth(1.4f);

        // Awaits the whole recursive build, so every joint and the movable list are filled before
        // the UI rows are made.
        BaseJoint = await InitJoint(Mechanism.Mechanism, Mechanism.Mechanism.BaseNode, true);
        
        if (BaseJoint)
        {
            // Shrinks the base joint's first child, its image, to 60% so the base marker is less
            // prominent.
            BaseJoint.transform.GetChild(0).localScale = new Vector3(0.6f, 0.6f, 0.6f);
        }
        
        if (Mechanism.Mechanism is Machine) OutlineRenderer = BaseJoint.AddComponent<OutlineRenderer>();
        PrepareUI(mechanism);
        foreach (var npres in Mechanism.NodePresenters)
        {
            NodesImagesLocations.Add((npres.Node, npres.ImageGO.transform.localToWorldMatrix));
            var osdPres = npres.ImageGO.transform.GetComponent<OSDObjectPresenter>();
            if (osdPres) CachedOsdPresenters.Add(osdPres);
        }

        // The handler is added after this call, so switching to transparent mode here does not
        // reach VisualModePanel_OnModeChanged.
        UIContext.VisualModePanel.ChangeVisMode(OSDMaterialHelper.OSDMaterials.TransparentDefault);
        UIContext.VisualModePanel.OnModeChanged += VisualModePanel_OnModeChanged;
        UIContext.STM_ParametersPanel.EditTransformPanel.OnTransformEdited += SetJointTransform_FromGameObjectToModel;
    }

    /// <summary>
    /// Measures how far a node image extends from its bounds centre along one world axis chosen by
    /// the connection direction: LeftAxisX uses z, LeftAxisY uses x and LeftAxisZ uses y. Each
    /// endpoint differs from the centre only on that axis, so both outputs equal the half-extent.
    /// Example: bounds 40 deep in z with LeftAxisX gives deltaMin = deltaMax = 20. Both stay 0 when
    /// the node has no OSD presenter.
    /// </summary>
    public void CalculateNodeImageBoundsMinMax(Node node, MovableConnection conn, out float deltaMin, out float deltaMax)
    {
        deltaMax = 0;
        deltaMin = 0;
        var osdPres = GetOSDObjectPresenterByNode(node);
        if (!osdPres) return;
        var bounds = osdPres.MeshCollider.bounds;
        var cmax = Vector3.zero;
        var cmin = Vector3.zero;
        if (conn.Direction == MathUtils.LeftAxisX)
        {
            cmax = new Vector3(bounds.center.x, bounds.center.y, bounds.max.z);
            cmin = new Vector3(bounds.center.x, bounds.center.y, bounds.min.z);
        } else if (conn.Direction == MathUtils.LeftAxisY)
        {
            cmax = new Vector3(bounds.max.x, bounds.center.y, bounds.center.z);
            cmin = new Vector3(bounds.min.x, bounds.center.y, bounds.center.z);
        } else if (conn.Direction == MathUtils.LeftAxisZ)
        {
            cmax = new Vector3(bounds.center.x, bounds.max.y, bounds.center.z);
            cmin = new Vector3(bounds.center.x, bounds.min.y, bounds.center.z);
        }

        deltaMax = Vector3.Distance(cmax, bounds.center);
        deltaMin = Vector3.Distance(cmin, bounds.center);
    }

    #region UI cast&Drag

    /// <summary>
    /// The joint currently under the cursor with its tooltip shown; it is compared each frame so
    /// the tooltip is shown only on entry.
    /// </summary>
    private GameObject LastIntersectedJoint;

    /// <summary>
    /// Handles hover and click for a joint root. Any object without a KinematicJoint, or without a
    /// movable node, returns null and changes nothing. A click on a new joint deselects the old
    /// one, selects this one, records its node and opens the transform panel.
    /// </summary>
    private KinematicJoint SelectJoint(GameObject gameObj, bool isButtonDown, Vector3? mousePos = null,
        bool showToolTip = true)
    {
        var kinJoint = gameObj.GetComponent<KinematicJoint>();
        if (kinJoint == null) return null;
        if (!GetNodeByMovableKinematicJoint(kinJoint)) return null;
        if (gameObj != LastIntersectedJoint)
        {
            ClearLastIntersectedJoint();
            if (!IsDraggingNow && showToolTip) kinJoint.ShowToolTip(mousePos);
            LastIntersectedJoint = gameObj;
        }

        if (gameObj != LastSelectedJoint && isButtonDown)
        {
            UnSelectJoint();
            if (gameObj != BaseJoint)
            {
                kinJoint.Select();
                LastSelectedJoint = gameObj;
                kinJoint.ShowAxes();
                CurrentEditableToolsNode = GetNodeByMovableKinematicJoint(kinJoint);
                var sw = CurrentEditableToolsNode
                    ? SwissType2FBMachine.GetNodeTypeByNode(CurrentEditableToolsNode)
                    : SwissTypeMachine.STM_NodeType.B;
                // C1 and C2 joints can never be dragged in the transform panel, and B cannot be
                // dragged while its rotation limits are being edited.
                var draggable = sw != SwissTypeMachine.STM_NodeType.C1 &&
                                sw != SwissTypeMachine.STM_NodeType.C2;
                if (IsMovableNodeLimtsEditMode && CurrentEditableToolsNode == SwissType2FBMachine.B)
                    draggable = false;
                UIContext.STM_ParametersPanel.ShowEditTransformPanel();
                UIContext.STM_ParametersPanel.EditTransformPanel.Select(gameObj.transform, null, null, false,
                    draggable);
                // The three callbacks show the rotate arrow for X, Y or Z in the panel; the fourth
                // hides them all again.
                UIContext.STM_ParametersPanel.EditTransformPanel.SetRotationPositionClickEventHandlers(
                    () => kinJoint.ShowRotateArrow(SnapAxis.X),
                    () => kinJoint.ShowRotateArrow(SnapAxis.Y),
                    () => kinJoint.ShowRotateArrow(SnapAxis.Z),
                    kinJoint.HideAllRotateArrows);
            }
        }

        return kinJoint;
    }

    /// <summary>
    /// Hides the hovered joint's tooltip. When nothing is hovered it only resets the field.
    /// </summary>
    private void ClearLastIntersectedJoint()
    {
        if (LastIntersectedJoint != null)
        {
            var k = LastIntersectedJoint.GetComponent<KinematicJoint>();
            k.HideToolTip();
        }

        LastIntersectedJoint = null;
    }

    private GameObject LastSelectedJoint;

    /// <summary>
    /// Also turns off the transparent highlight and hides the transform panel, even when no joint
    /// was selected.
    /// </summary>
    private void UnSelectJoint()
    {
        UIContext.VisualModePanel.AdvancedModeTransparentDefault(false);
        if (LastSelectedJoint)
        {
            var k = LastSelectedJoint.GetComponent<KinematicJoint>();
            k.HideToolTip();
            k.HideAllRotateArrows();
            k.HideAxes();
            k.UnSelect();
        }

        LastSelectedJoint = null;
        UIContext.STM_ParametersPanel.HideEditTransformPanel();
    }

    private GameObject GetJointByNode(Node node)
    {
        if (!node) return null;
        // Find yields a default tuple with a null joint when the node has none, which leads to the
        // null return.
        var gmo = KinematicJointsList.Find(n => n.n == node).k;
        if (gmo) return gmo.gameObject;
        return null;
    }

    private Node GetNodeByMovableKinematicJoint(KinematicJoint kinJoint)
    {
        if (!kinJoint) return null;
        var foundJoint = MovableKinematicJoints.Find(n => n.k == kinJoint);
        if (foundJoint.n) return foundJoint.n;
        return null;
    }
    #endregion

    #region Limits updating

    /// <summary>
    /// Builds joints depth first, parenting each child under its parent's joint, and returns the
    /// joint made for the given node. nodeOrder is pre-incremented for each child, so only the
    /// outermost call sees 0. Example: base (0) with children A and B calls A with 1 and B with 2,
    /// and A's children continue from 2.
    /// </summary>
    private async Task<GameObject> InitJoint(Mechanism mech,Node node, bool checkChilds, int nodeOrder = 0, GameObject parentJoint = null)
    {
        GameObject addedJointGO = null;
        var connType = node.GetIncomingConnectionType();
        if (nodeOrder == 0)
        {
            addedJointGO = Instantiate(KinematicConnectionPlacePrefab).gameObject;
        }
        else
        {
            switch (connType)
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

            // Only non-root joints take the node's name; the root keeps its prefab name.
            addedJointGO.name = node.Name;
        }

        var kj = addedJointGO.GetComponent<KinematicJoint>();
        if (addedJointGO.transform.childCount > 0)
        {
            // The image child starts hidden; ChangeCurrentLimitsJoint reactivates it for rotary
            // limits.
            addedJointGO.transform.GetChild(0).gameObject.SetActive(false);
        }

        KinematicJointsList.Add((node, kj));
        if (parentJoint)
        {
            // Parenting to the parent joint means the node's local Location reproduces its frame
            // relative to its parent node.
            addedJointGO.transform.parent = parentJoint.transform;
            var nodePres = Mechanism.GetNodePresenter(node);
            if (nodePres)
            {
                var osdPres = nodePres.ImageGO.GetComponent<OSDObjectPresenter>();
                if (osdPres)
                {
                    var stmType = SwissType2FBMachine.GetNodeTypeByNode(nodePres.Node);
                    if (stmType != SwissTypeMachine.STM_NodeType.C1 && stmType != SwissTypeMachine.STM_NodeType.C2||
                        stmType != SwissTypeMachine.STM_NodeType.B)
                    {
                        // Copies the node's local pose onto the joint.
                        addedJointGO.transform.localRotation = nodePres.Node.Location.Rotation;
                        addedJointGO.transform.localPosition = nodePres.Node.Location.Position;
                    }

                    // B, C1 and C2 joints become draggable and show the node name as a tooltip.
                    // Other joints move their image child to the centre of the part's mesh bounds,
                    // so the marker sits on the part.
                    if (stmType == SwissTypeMachine.STM_NodeType.B || 
                        stmType == SwissTypeMachine.STM_NodeType.C1 ||
                        stmType == SwissTypeMachine.STM_NodeType.C2)
                    {
                        kj.SetToolTipText(nodePres.Node.Name);
                        MovableKinematicJoints.Add((kj, nodePres.Node));
                    }
                    else
                    {
                        addedJointGO.transform.GetChild(0).position = osdPres.MeshCollider.bounds.center;
                    }
                }
            }
        }

        // Sockets and tool blocks drop their images, rebuild the collider, and take their local
        // transform straight from the node Location matrix, replacing the pose set above.
        if (node is ToolWorkpieceSocket || node is ToolsBlockNode)
        {
            kj.ClearImages();
            kj.RecalcCollider();
            addedJointGO.transform.SetTransformFromLocalMatrix((Matrix4x4) node.Location);
        }

        // Children are awaited one at a time, so the joint lists fill in depth-first order.
        if (checkChilds)
            foreach (var chNode in node.GetChilds())
                await InitJoint(mech, chNode, true, ++nodeOrder, addedJointGO);
        return addedJointGO;
    }

    /// <summary>
    /// Retargets one of the two gizmos to a node's connection. The previous gizmo is hidden before
    /// SelectedTransform is cleared, because ChangeLimitsVisibility only acts on a gizmo that still
    /// has a target. The axis is the connection's local direction rotated into world space by the
    /// joint's rotation.
    /// </summary>
    private void ChangeCurrentLimitsJoint(Node nd, MovableConnection conn)
    {
        IsMovableNodeLimtsEditMode = false;
        ChangeLimitsVisibility(false);
        LinearLimits.SelectedTransform = null;
        RotationLimits.SelectedTransform = null;
        var go = GetJointByNode(nd);
        var axis = go.transform.rotation * conn.Direction;
        if (conn is LinearConnection)
        {
            // The displayed range is widened by the image half-extents so the whole part stays
            // inside the gizmo. Example: Min -100, Max 200 and half-extent 20 draw from -120 to
            // 220 while the limits stay at -100 and 200.
            CalculateNodeImageBoundsMinMax(nd, conn, out var deltaMin, out var deltaMax);
            LinearLimits.Select(GetJointByNode(nd).transform.GetChild(0), conn.Min - deltaMin, conn.Max + deltaMax,
                conn.Min, conn.Max, conn.Home, conn.DesignTimeValue, nd.AxisParameters.Scale, conn.IsInverted, axis,
                true);
            LinearLimits.Redraw();
            return;
        }

        if (conn is RotaryConnection)
        {
            if (go && go.transform.childCount > 0)
                go.transform.GetChild(0).gameObject.SetActive(true);
            Transform gotr = GetJointByNode(nd).transform.GetChild(0);
            var nGroup = SwissType2FBMachine.GetNodeTypeByNode(nd);
            if (nGroup == SwissTypeMachine.STM_NodeType.B || 
                nGroup == SwissTypeMachine.STM_NodeType.C1 ||
                nGroup == SwissTypeMachine.STM_NodeType.C2)
            {
                // For B, C1 and C2 the gizmo attaches to the joint root instead of its image
                // child, and the flag records that mode.
                gotr = GetJointByNode(nd).transform;
                IsMovableNodeLimtsEditMode = true;
            }
            RotationLimits.Select(gotr, conn.Min, conn.Max, conn.Min, conn.Max, conn.Home, conn.DesignTimeValue,
                nd.AxisParameters.Scale, conn.IsInverted, axis, true);
            RotationLimits.Redraw();
        }
    }

    /// <summary>
    /// Redraws only gizmos that currently have a target.
    /// </summary>
    private void UpdateLimitsValues()
    {
        if (RotationLimits && RotationLimits.SelectedTransform) RotationLimits.Redraw();
        if (LinearLimits && LinearLimits.SelectedTransform) LinearLimits.Redraw();
    }

    /// <summary>
    /// Showing only toggles the gizmo. Hiding also deactivates what the gizmo points at, so the
    /// limit marker disappears with it.
    /// </summary>
    private void ChangeLimitsVisibility(bool vis)
    {
        if (RotationLimits && RotationLimits.SelectedTransform)
        {
            if (vis) RotationLimits.Show();
            else
            {
                if (RotationLimits.SelectedTransform)
                {
                    // A target found among the movable joints is a joint root, so only its image
                    // child is hidden and the joint stays pickable. A tuple equal to (null, null)
                    // is Find's result when there is no match.
                    if (RotationLimits.SelectedTransform && MovableKinematicJoints.Find(k =>
                            k.k.transform == RotationLimits.SelectedTransform) != (null, null))
                    {
                        RotationLimits.SelectedTransform.GetChild(0).gameObject.SetActive(false);
                    }
                    else if(RotationLimits.SelectedTransform.childCount > 0)
                    {
                        RotationLimits.SelectedTransform.gameObject.SetActive(false);
                    }
                }

                RotationLimits.Hide();
            }
        }

        if (LinearLimits && LinearLimits.SelectedTransform)
        {
            if (vis) LinearLimits.Show();
            else
            {
                if (LinearLimits.SelectedTransform &&
                    LinearLimits.SelectedTransform.childCount > 0) LinearLimits.SelectedTransform.gameObject.SetActive(false);
                LinearLimits.Hide();
            }
        }
    }

    /// <summary>
    /// Returns null when the node is null, has no presenter, or its image has no
    /// OSDObjectPresenter.
    /// </summary>
    private OSDObjectPresenter GetOSDObjectPresenterByNode(Node nd)
    {
        if (!nd) return null;
        var np = Mechanism.GetNodePresenter(nd);
        if (np)
        {
            return np.ImageGO.GetComponent<OSDObjectPresenter>();
        }

        return null;
    }
    #endregion

    #region Kinematic data changing

    /// <summary>
    /// Adapts the transform panel's event signature; the rotation mode is not used.
    /// </summary>
    private void SetJointTransform_FromGameObjectToModel(Transform target, EditTransformPanel.TransformPanelRotationMode mode)
    {
        SetJointTransform_FromGameObjectToModel(target.gameObject);
    }

    /// <summary>
    /// Writes a movable joint's local pose back into its node. The node type comes from
    /// CurrentEditableToolsNode, which SelectJoint set from this joint when it was clicked. C1 and
    /// C2 take only the position and keep their visual model still. B also keeps its grandchildren
    /// in place, and other types take the position and rotation.
    /// </summary>
    private void SetJointTransform_FromGameObjectToModel(GameObject targetGO)
    {
        if (!targetGO) return;
        var n = GetNodeByMovableKinematicJoint(targetGO.GetComponent<KinematicJoint>());
        if (n)
        {
            var nodeType = SwissType2FBMachine.GetNodeTypeByNode(CurrentEditableToolsNode);
            if (nodeType == SwissTypeMachine.STM_NodeType.C1 ||
                nodeType == SwissTypeMachine.STM_NodeType.C2)
            {
                var nOriginal = n.Location.Matrix;
                n.Location.Position = targetGO.transform.localPosition.GetRoundedVector3();
                // Re-expresses the visual model so its world placement is kept after the node
                // moves: the new node matrix is undone (inverse) and the old one applied, so only
                // the node's own frame shifts, not the drawn part.
                n.VisualModel.Location.Matrix = n.Location.Matrix.inverse * nOriginal * n.VisualModel.Location.Matrix;
                return;
            }
            var allChildsMatrices = new List<(Node, Node, Matrix4x4)>();
            // Grandchildren world matrices are captured before the B node changes, so they can be
            // re-parented relative to their parent's new world matrix below and stay where they
            // were in the scene.
            if (nodeType == SwissTypeMachine.STM_NodeType.B)
            {
                foreach (var ch in n.GetChilds())
                    foreach (var chch in ch.GetChilds())
                        allChildsMatrices.Add((ch, chch, chch.World));
            }

            // Position is rounded by GetRoundedVector3, while rotation is stored as is.
            n.Location.Position = targetGO.transform.localPosition.GetRoundedVector3();
            n.Location.Rotation = targetGO.transform.localRotation;

            if (nodeType == SwissTypeMachine.STM_NodeType.B)
            {
                foreach (var osd in allChildsMatrices)
                    osd.Item2.Location.Matrix = osd.Item1.World.inverse * osd.Item3;
                allChildsMatrices.Clear();
            }
        }
    }

    #endregion

    #region Limits edit mode

    /// <summary>
    /// Creates one row per non-base node, coloured by its node type. Both starting an edit and
    /// changing a value highlight the node's image, then attach the gizmo to its base movable
    /// connection or hide the gizmos when there is none, then redraw.
    /// </summary>
    private void PrepareUI(MechanismPresenter mechPresenter)
    {
        foreach (var cur in mechPresenter.Mechanism.Nodes)
        {
            if (cur.IsBaseNode()) continue;
            cur.GetIncomingConnectionPlace();
            var ndType = SwissType2FBMachine.GetNodeTypeByNode(cur);
            var ndPanel = Instantiate(STM_JointLimitsFieldsPrefab, Content);
            ndPanel.Init(cur, ConstantsContext.Instance.GetSTM_NodeParametersByType(ndType).Color);
            // The closure captures this iteration's cur, so each row edits its own node.
            UnityAction onNodeEdit = () =>
            {
                UIContext.VisualModePanel.AdvancedModeTransparentDefault(true,
                    GetOSDObjectPresenterByNode(cur)?.gameObject);
                if (MovableConnection.TryGetNodeBaseMovableConnection(cur, out var conn))
                    ChangeCurrentLimitsJoint(cur, conn);
                else
                    ChangeLimitsVisibility(false);
                UpdateLimitsValues();
            };
            ndPanel.OnValueChanged += onNodeEdit;
            ndPanel.OnActiveStateChanged += state => { };
            ndPanel.OnStartEdit += onNodeEdit;
            STM_NodeParameters.Add(ndPanel);
        }
    }

    #endregion

    #endregion

    /// <summary>
    /// Limits are visible in the transparent and Ghost modes and hidden in OSDDefault. Ghost also
    /// re-highlights the node being edited, and other modes change nothing.
    /// </summary>
    private void VisualModePanel_OnModeChanged(OSDMaterialHelper.OSDMaterials mode)
    {
        switch (mode)
        {
            case OSDMaterialHelper.OSDMaterials.TransparentDefault:
                ChangeLimitsVisibility(true);
                break;
            case OSDMaterialHelper.OSDMaterials.Ghost:
                ChangeLimitsVisibility(true);
                if (CurrentEditableToolsNode)
                    UIContext.VisualModePanel.AdvancedModeTransparentDefault(true,
                        GetOSDObjectPresenterByNode(CurrentEditableToolsNode)?.gameObject);
                break;
            case OSDMaterialHelper.OSDMaterials.OSDDefault:
                ChangeLimitsVisibility(false);
                break;
        }
    }

    /// <summary>
    /// True while Left Control is held with an editable node; it suppresses hover tooltips in
    /// SelectJoint.
    /// </summary>
    private bool IsDraggingNow;

    /// <summary>
    /// Hides the hover tooltip, and the gizmos too unless the joint's own rotation limits are being
    /// edited.
    /// </summary>
    private void EnterDragMode()
    {
        IsDraggingNow = true;
        ClearLastIntersectedJoint();
        if (!IsMovableNodeLimtsEditMode) ChangeLimitsVisibility(false);
    }

    /// <summary>
    /// Hides snap markers on every cached image once Control is released.
    /// </summary>
    private void ExitDragMode()
    {
        foreach (var osd in CachedOsdPresenters)
        {
            osd?.HideAllSnapObjects();
        }
        LastSelectedOSD = null;
        LastSelectedOSD?.HideAllSnapObjects();
        IsDraggingNow = false;
    }

    private OSDObjectPresenter LastSelectedOSD;

    void Start()
    {
    }

    /// <summary>
    /// Each frame handles hover and selection first, then dragging. Any pointer over UI skips the
    /// whole frame, so clicks on panels do not deselect joints.
    /// </summary>
    void Update()
    {
        if (EventSystem.current.IsPointerOverGameObject()) return;
        var mousePos = Input.mousePosition;
        var hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(mousePos));
        List<GameObject> resultHits = new List<GameObject>();
        foreach (var h in hits.SortHits(PublicConstants.kinematicJointImageTag))
        {
            // The grandparent of each hit is taken as the joint candidate; SelectJoint ignores any
            // candidate without a KinematicJoint.
            if (h.transform.parent && h.transform.parent.parent)
                resultHits.Add(h.transform.parent.parent.gameObject);
        }

        if (resultHits.Count > 0)
        {
            // Only the last entry of the sorted hits is offered for hover and selection.
            var got = resultHits.Last();
            SelectJoint(got, Input.GetMouseButtonDown(0), mousePos);
        }
        else
        {
            // With nothing under the cursor the hover ends, and a click on empty space hides the
            // gizmos and deselects.
            ClearLastIntersectedJoint();
            if (Input.GetMouseButtonDown(0))
            {
                ChangeLimitsVisibility(false);
                UnSelectJoint();
            }
        }

        // Dragging needs Left Control and a previously selected node, and moves the joint only
        // while the left button is held.
        if (Input.GetKey(KeyCode.LeftControl) && CurrentEditableToolsNode)
        {
            if (!IsDraggingNow) EnterDragMode();
            if (Input.GetMouseButton(0) && LastSelectedJoint)
            {
                // ScreenToWorldPoint at the joint's own screen depth keeps it at its distance from
                // the camera; snapping below replaces it when a snap point is in range.
                var hit = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y,
                    Camera.main.WorldToScreenPoint(LastSelectedJoint.transform.position).z));
                // The joint first follows the cursor and the model is updated, so the move takes
                // effect even when no snap point is found.
                LastSelectedJoint.transform.position = hit;
                SetJointTransform_FromGameObjectToModel(LastSelectedJoint);
                UIContext.STM_ParametersPanel.EditTransformPanel.ResetObjectRotationAndPosition();
                // C1 and C2 can snap to any cached image; other types snap only to their own
                // node's image.
                var osd = new List<OSDObjectPresenter>();
                if (CurrentEditableToolsNode)
                {
                    var nType = SwissType2FBMachine.GetNodeTypeByNode(CurrentEditableToolsNode);
                    if (nType == SwissTypeMachine.STM_NodeType.C1 ||
                        nType == SwissTypeMachine.STM_NodeType.C2)
                    {
                        osd.AddRange(CachedOsdPresenters);
                    }
                    else
                    {
                        osd.Add(GetOSDObjectPresenterByNode(CurrentEditableToolsNode));
                    }
                }
                else osd.AddRange(CachedOsdPresenters);
                foreach (var osdObj in osd)
                {
                    if (osdObj != null &&
                        osdObj.ShowNearSnapPoints(
                            mousePos, 10f, 20f,
                            out var closestSnapPoint, out var normalAtImpactPoint, out float deltaDist))
                    {
                        // Only a non-negative deltaDist counts as a snap, and the first presenter
                        // that gives one wins.
                        if (deltaDist >= 0)
                        {
                            LastSelectedJoint.transform.position = closestSnapPoint;
                            var nType = SwissType2FBMachine.GetNodeTypeByNode(CurrentEditableToolsNode);
                            if (normalAtImpactPoint != default &&
                                nType != SwissTypeMachine.STM_NodeType.C1 &&
                                nType != SwissTypeMachine.STM_NodeType.C2 &&
                                nType != SwissTypeMachine.STM_NodeType.B)
                            {
                                LastSelectedJoint.transform.rotation =
                                    osdObj.SnapPointsPivot.transform.rotation *
                                    Quaternion.LookRotation(normalAtImpactPoint) *
                                    Quaternion.Euler(-90f, 0f, 0f);
                            }

                            // The model is written again with the snapped position, and the return
                            // ends the frame so later presenters cannot override the snap.
                            SetJointTransform_FromGameObjectToModel(LastSelectedJoint);
                            UIContext.STM_ParametersPanel.EditTransformPanel.ResetObjectRotationAndPosition();
                            return;
                        }
                    }
                }
            }
        }
        else
        {
            // Releasing Control, or having no editable node, ends drag mode once.
            if (IsDraggingNow)
            {
                ExitDragMode();
            }
        }
    }
}
