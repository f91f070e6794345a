/*
 * Edits the TCP connection places of an end-effector mechanism directly in the scene. Init creates
 * a KinematicJoint marker and a mill-tool model for each outgoing connection place of the base
 * node, or of the spot axis for a composite end effector, and wires EditConnectionsPanel so that
 * selecting, removing and adding items in the list act on those markers. Each frame, Update
 * raycasts to hover and select markers; while Left Shift and the left mouse button are held, it
 * drags the selected marker and snaps it to nearby OSD snap points. Apply writes the marker
 * transforms back into the connection-place matrices. IsResetMode silences callbacks while the
 * code changes the UI itself.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Extensions;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.MachineNodeType;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class STM_EditTCPPanel : MonoBehaviour
{
    [SerializeField]
    public KinematicJoint KinematicConnectionPlacePrefab;
    [SerializeField]
    public EditConnectionsPanel EditConnectionsPanel;
    [SerializeField]
    public Toggle ToggleVisualizeTool;

    /// <summary>
    /// OSD presenters found on the mechanism's node images; they are used for snapping and for
    /// hiding snap objects.
    /// </summary>
    private List<OSDObjectPresenter> CachedOsdPresenters = new List<OSDObjectPresenter>();
    /// <summary>
    /// Pairs each connection place with its marker; both TryGet helpers search this list linearly
    /// in either direction.
    /// </summary>
    private List<(ConnectionPlace, KinematicJoint)> AddedTCPConnectors = new List<(ConnectionPlace, KinematicJoint)>();
    /// <summary>
    /// Each tool model is a child of exactly one marker, so GetConnectedToolToKinJoint finds a tool
    /// by its parentage.
    /// </summary>
    private List<GameObject> AddedToolsGO = new List<GameObject>();

    private MechanismPresenter CurrentMechanism;
    /// <summary>
    /// Set while this class changes the UI itself, so the toggle listener and the list's
    /// OnItemSelected handler ignore those changes.
    /// </summary>
    private bool IsResetMode;
    /// <summary>
    /// Update calls EnterDragMode and ExitDragMode only when this flag changes, not on every frame.
    /// </summary>
    private bool IsDraggingNow;
    /// <summary>
    /// The hovered marker, whose tooltip is showing; SelectedJoint is the marker that was clicked.
    /// </summary>
    private GameObject LastIntersectedJoint;
    private KinematicJoint SelectedJoint;

    public void Clear()
    {
        // Reset mode stays on until the end, so setting ToggleVisualizeTool.isOn below does not
        // trigger ChangeToolsVisibility.
        IsResetMode = true;
        HideAllSnapObjects();

        foreach (var item in AddedToolsGO)
        {
            Destroy(item);
        }

        foreach (var conPlace in AddedTCPConnectors)
        {
            Destroy(conPlace.Item2.gameObject);
        }

        CachedOsdPresenters.Clear();
        AddedToolsGO.Clear();
        AddedTCPConnectors.Clear();

        EditConnectionsPanel.Clear();
        CurrentMechanism = null;

        ToggleVisualizeTool.isOn = false;

        IsResetMode = false;
    }

    /// <summary>
    /// async void: callers cannot await this method, and the list handlers are attached only after
    /// every marker for the existing places has been created.
    /// </summary>
    public async void Init(MechanismPresenter mechanismPresenter)
    {

        CurrentMechanism = mechanismPresenter;
        List<ConnectionPlace> allTCPConnectors = new List<ConnectionPlace>();
        List<ConnectionPlace> nonRemovableTCPConnectors = new List<ConnectionPlace>();

        foreach (NodePresenter nodePres in mechanismPresenter.NodePresenters)
        {
            // Only node images that carry an OSDObjectPresenter take part in snapping.
            var currOsd = nodePres.ImageGO.transform.GetComponent<OSDObjectPresenter>();
            if (currOsd)
                CachedOsdPresenters.Add(currOsd);
        }

        //Инициализация TCP
        if (mechanismPresenter.Mechanism is EndEffector endEffector) //Если режим инструмента(задания TCP), то
        {
            CompositeEndEffector compositeEndEffector = endEffector as CompositeEndEffector;
            // A composite end effector hangs its TCPs off SpotAxis; other end effectors hang them
            // off BaseNode. A mechanism that is not an EndEffector gets no markers.
            Node baseNode = compositeEndEffector is not null ? compositeEndEffector.SpotAxis : endEffector.BaseNode;
            var outPuts = baseNode.GetOutcomingConnectionPlaces(true);
            foreach (var conPlace in outPuts)
            {
                // Awaited one at a time, so AddedTCPConnectors keeps the same order as the
                // outgoing places.
                await AddNewTCPConnector(conPlace);
                allTCPConnectors.Add(conPlace);
                // The end effector's own TCP place is marked non-removable for
                // EditConnectionsPanel.
                if (conPlace == endEffector.TCPConnectionPlace)
                {
                    nonRemovableTCPConnectors.Add(conPlace);
                }
            }
        }

        EditConnectionsPanel.OnItemSelected += (Assets.Scripts.Model.Connectors.ConnectionPlace item) =>
        {
            // SelectConnector sets reset mode while it selects the list item, so a selection made
            // in the scene does not loop back here.
            if (IsResetMode) return;

            if (TryGetKinJointByConnectionPlace(item, out var addedConn))
            {
                SelectConnector(addedConn.gameObject, true, showToolTip: true);
            }
        };

        EditConnectionsPanel.OnItemRemoved += (Assets.Scripts.Model.Connectors.ConnectionPlace item) =>
        {
            if (TryGetKinJointByConnectionPlace(item, out var addedConn))
            {
                // The marker is deselected first, so the edit transform panel is not left bound to
                // a destroyed object.
                if (SelectedJoint == addedConn)
                    UnSelectConnector();

                // The tool is only dropped from the list here; it is destroyed together with its
                // parent marker.
                var connectedTool = GetConnectedToolToKinJoint(addedConn);
                if (connectedTool)
                    AddedToolsGO.Remove(connectedTool);

                Destroy(addedConn.gameObject);
                // Removes the place from its owner and unlinks it, then drops its pair from the
                // lookup list.
                item.Owner.ConnectionPlaces.Remove(item);
                item.RemoveLinks();
                AddedTCPConnectors.RemoveAll(c => c.Item1 == item);
            }
        };

        EditConnectionsPanel.Init(allTCPConnectors, nonRemovableTCPConnectors,
          async () => //Add handler
          {

              KinematicJoint outPut = null;
              CompositeEndEffector compositeEndEffector = null;
              if (mechanismPresenter.Mechanism is CompositeEndEffector)
                  compositeEndEffector = (CompositeEndEffector)mechanismPresenter.Mechanism;

              Node baseNode = compositeEndEffector ? compositeEndEffector.SpotAxis : mechanismPresenter.Mechanism.BaseNode;
              var outComing = baseNode.GetOutcomingConnectionPlaces(true);
              if (outComing.Count > 0)
              {
                  // outComing.Last() is the newest place. Find returns a default tuple when no
                  // pair matches, which leaves outPut null.
                  outPut = AddedTCPConnectors.Find(c => c.Item1 == outComing.Last()).Item2;
              }

              // The caption is the English TCP text followed by count + 1, e.g. two existing
              // places give number 3. AddNewTCPConnector later localizes the first word.
              var addedConnPlace = baseNode.AddNewEmptyConnectionPlace($"{Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextTCP)} {outComing.Count + 1}");
              if (compositeEndEffector)
              {
                  // The new place starts from the last marker's matrix, moved into spot-axis space
                  // by the inverse spot-axis matrix, or from a translation of 150 along x when
                  // there is none. With no places, T(150,0) times T(50,50) below gives a position
                  // of (200,50,0).
                  addedConnPlace.Location.Matrix = (outPut) ? compositeEndEffector.SpotAxis.Location.Matrix.inverse * outPut.transform.localToWorldMatrix : Matrix4x4.Translate(new Vector3(150f, 0f));
              }
              else
              {
                  addedConnPlace.Location.Matrix = (outPut) ? outPut.transform.localToWorldMatrix : Matrix4x4.Translate(new Vector3(150f, 0f));
              }
              addedConnPlace.Location.Matrix *= Matrix4x4.Translate(new Vector3(50f, 50f));
              await AddNewTCPConnector(addedConnPlace);
              return addedConnPlace;
          },
          (ConnectionPlace connPlace) => //Show handler
          {
              // Show handler: returns the marker for the place, or null if the place has no
              // marker.
              foreach (var item in AddedTCPConnectors)
              {
                  if (item.Item1 == connPlace)
                      return item.Item2.gameObject;
              }

              return null;
          });
    }

    private async Task AddNewTCPConnector(ConnectionPlace connectionPlace)
    {
        // The marker is parented to the mechanism base's node object, so its local transform is
        // relative to that object.
        KinematicJoint added = Instantiate(KinematicConnectionPlacePrefab, CurrentMechanism.Base.NodeGO.transform);
        var translatedTCPCaption = await GetTranslatedTCPConnectorCaption(connectionPlace.Caption);
        added.name = translatedTCPCaption;
        added.SetToolTipText(translatedTCPCaption);

        // For a composite effector, the local matrix is SpotAxis times the place matrix; Apply
        // reverses this.
        if (CurrentMechanism.Mechanism is CompositeEndEffector compositeEndEffector)
            added.transform.SetTransformFromLocalMatrix(compositeEndEffector.SpotAxis.Location.Matrix * connectionPlace.Location.Matrix, true);
        else
            added.transform.SetTransformFromLocalMatrix(connectionPlace.Location.Matrix, true);

        AddedTCPConnectors.Add((connectionPlace, added));
        // The tool model is a child of the marker, flipped 180° about x, and its visibility
        // follows the toggle.
        var millToolGO = Instantiate(PrefabsContext.Instance.MillToolPrefab, added.transform);
        millToolGO.transform.localEulerAngles = new Vector3(180f, 0f);
        millToolGO.SetActive(ToggleVisualizeTool.isOn);

        CurrentMechanism.Base.NodeGO.SetProportionalScale(millToolGO, 1f, false);

        AddedToolsGO.Add(millToolGO);
    }

    private async Task<string> GetTranslatedTCPConnectorCaption(string caption)
    {
        // A null or empty caption is returned unchanged.
        if ((caption == null) || (caption.Length == 0))
        {
            return caption;
        }

        // With more than one word, the first word is localized and only the last word is appended,
        // so middle words are dropped, e.g. "A B C" gives localized("A") + " C". A single word is
        // returned as it is.
        string[] trimmed = caption.Split(new char[] { ' ' });

        return (trimmed.Length > 1) ? await Localization.GetLocalizedStringByValue(trimmed[0]) + " " + trimmed[trimmed.Length - 1] : caption;

    }

    public void Apply()
    {
        foreach (var connector in AddedTCPConnectors)
        {
            // The matrix is rebuilt from local position and rotation with unit scale, so any scale
            // on the marker is discarded. For a composite effector it is then pre-multiplied by
            // the inverse spot-axis matrix.
            connector.Item1.Location.Matrix = Matrix4x4.TRS(connector.Item2.transform.localPosition, connector.Item2.transform.localRotation, Vector3.one);
            if (CurrentMechanism.Mechanism is CompositeEndEffector compositeEndEffector)
            {
                connector.Item1.Location.Matrix = compositeEndEffector.SpotAxis.Location.Matrix.inverse * connector.Item1.Location.Matrix;
            }
        }
    }
    void Start()
    {
        // The toggle shows or hides every tool model, except during reset mode.
        ToggleVisualizeTool.onValueChanged.AddListener((bool value) =>
        {
            if (IsResetMode) return;

            ChangeToolsVisibility(value);
        });
    }
    void Update()
    {
        // Skips the frame while the pointer is over UI, so clicks on panels neither select nor
        // drag markers.
        if (EventSystem.current.IsPointerOverGameObject())
            return;

        Vector3 mousePos = Input.mousePosition;
        bool isButtonDown = Input.GetMouseButton(0);
        var screetToWorldRay = Camera.main.ScreenPointToRay(mousePos);
        // Every hit along the ray is collected. When several markers are hit, the one used is the
        // last in the array's order.
        RaycastHit[] hitSomeObjs = Physics.RaycastAll(screetToWorldRay); //Raycasting
        List<(GameObject, RaycastHit)> intersectedJointTCP = new List<(GameObject, RaycastHit)>();
        Vector3 hitPoint = Vector3.zero;
        Vector3 hitNormal = Vector3.zero;

        foreach (var item in hitSomeObjs)
        {
            GameObject kinematicJointGO = null;
            // A hit counts as a marker only if its collider carries the joint-image tag; the
            // marker object is the collider's grandparent.
            if (item.collider.CompareTag(PublicConstants.kinematicJointImageTag) && item.transform.parent && item.transform.parent.parent)
            {
                kinematicJointGO = item.transform.parent.parent.gameObject;
            }

            if (kinematicJointGO)
            {
                intersectedJointTCP.Add((kinematicJointGO, item));
            }
        }

        // When the selected marker is among the hits, all other hits are discarded, so it keeps
        // priority over markers that overlap it.
        if (SelectedJoint != null && intersectedJointTCP.FindAll(k => k.Item1 == SelectedJoint.gameObject).Count > 0)
        {
            intersectedJointTCP.RemoveAll(g => g.Item1 != SelectedJoint.gameObject);
        }

        if (intersectedJointTCP.Count > 0)
        {
            var intersecedSlected = intersectedJointTCP.Last();
            hitPoint = intersecedSlected.Item2.point;
            hitNormal = intersecedSlected.Item2.normal;
            // Runs every frame while hovering. SelectConnector shows a tooltip only when the
            // hovered marker changes, and changes the selection only on a button press over a
            // different marker.
            SelectConnector(intersecedSlected.Item1, isButtonDown, mousePos);
        }
        else
        {
            ClearLastIntersectedJoint();
            // With no hit the point comes from the screen position at the selected marker's depth
            // (the camera's near plane without one), not a surface.
            hitPoint = Camera.main.ScreenToWorldPoint(SelectedJoint ? new Vector3(mousePos.x, mousePos.y,
                Camera.main.WorldToScreenPoint(SelectedJoint.transform.position).z) : mousePos);
        }

        // Drag mode lasts while Left Shift is held. Releasing it hides the snap objects and
        // restores tool visibility from the toggle.
        if (Input.GetKey(KeyCode.LeftShift))
        {
            if (!IsDraggingNow)
            {
                EnterDragMode();
            }

            if (isButtonDown && SelectedJoint)
            {
                // Tool models are hidden while a marker is being dragged.
                ChangeToolsVisibility(false);
                Vector3 mouse = Camera.main.WorldToScreenPoint(hitPoint);
                // Snapping compares screen positions, so depth is zeroed.
                mouse.z = 0;

                bool isSnap = false;
                foreach (OSDObjectPresenter osd in CachedOsdPresenters)
                {
                    // The first presenter that reports a snap with a non-negative distance wins,
                    // and the marker jumps to that point.
                    if (osd && osd.ShowNearSnapPoints(mouse, 10f, 15f, out Vector3 point, out Vector3 tangent, out float snapDistance, OSDObjectPresenter.SnapMode.SnapArcPoint, 2) && snapDistance >= 0f)
                    {
                        SelectedJoint.transform.position = point;
                        if (tangent != Vector3.zero && osd.SnapPointsPivot)
                        {
                            // The rotation is taken from the snap pivot when the snap gives a
                            // tangent; otherwise the marker faces the surface normal of the hit.
                            var rot = osd.SnapPointsPivot.transform.rotation * Quaternion.LookRotation(point) * Quaternion.Euler(-90f, 0f, 0f);

                            if (rot != SelectedJoint.transform.rotation)
                                SelectedJoint.transform.rotation = rot;
                        }
                        else if (hitNormal != Vector3.zero)
                        {
                            SelectedJoint.transform.rotation = Quaternion.LookRotation(hitNormal);
                        }
                        isSnap = true;
                        break;
                    }
                }

                if (!isSnap)
                {
                    // Without a snap, the marker follows the hit point.
                    SelectedJoint.transform.position = hitPoint;
                }

                UIContext.MechanismParametersPanel.EditTransformPanel.ResetObjectRotationAndPosition();

                return;
            }
        }
        else if (IsDraggingNow)
        {
            ExitDragMode();
        }
    }

    private void ClearLastIntersectedJoint()
    {
        HideLastIntersectedJointTooltip();
        LastIntersectedJoint = null;
    }

    private void HideLastIntersectedJointTooltip()
    {
        if (LastIntersectedJoint != null)
        {
            LastIntersectedJoint.GetComponent<KinematicJoint>().HideToolTip();
        }
    }

    private void EnterDragMode()
    {
        IsDraggingNow = true;

        HideLastIntersectedJointTooltip();
    }

    private void ExitDragMode()
    {
        IsDraggingNow = false;

        HideAllSnapObjects();

        ChangeToolsVisibility(ToggleVisualizeTool.isOn);
    }

    private void SelectConnector(GameObject gameObj, bool isButtonDown, Vector3? mousePos = null, bool showToolTip = true)
    {
        if (!gameObj) return;

        KinematicJoint kinJoint = gameObj.GetComponent<KinematicJoint>();
        if (!kinJoint) return;

        // The tooltip is shown once when the pointer enters a new marker; it is suppressed while
        // dragging or when showToolTip is false.
        if (gameObj != LastIntersectedJoint)
        {
            ClearLastIntersectedJoint();

            if (!IsDraggingNow & showToolTip)
            {
                kinJoint.ShowToolTip(mousePos);
            }

            LastIntersectedJoint = gameObj;
        }

        // Selection changes only on a button press over a marker that is not already selected; the
        // previous selection is fully cleared first.
        if (kinJoint != SelectedJoint & isButtonDown)
        {
            UnSelectConnector();

            kinJoint.Select();
            SelectedJoint = kinJoint;

            UIContext.MechanismParametersPanel.ShowEditTransformPanel();
            UIContext.MechanismParametersPanel.EditTransformPanel.Select(gameObj.transform, null, null);
            // The first three handlers show the marker's rotate arrow for the X, Y or Z axis; the
            // fourth hides all the arrows.
            UIContext.MechanismParametersPanel.EditTransformPanel.SetRotationPositionClickEventHandlers(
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

            if (TryGetConnectionPlaceByKinJointGO(gameObj, out ConnectionPlace connPlace))
            {
                // Reset mode wraps the list selection, so OnItemSelected does not call
                // SelectConnector back.
                IsResetMode = true;
                EditConnectionsPanel.Select(connPlace);
                IsResetMode = false;
            }
        }
    }

    private void UnSelectConnector()
    {
        HideAllSnapObjects();
        if (SelectedJoint)
        {
            SelectedJoint.HideToolTip();
            SelectedJoint.HideAllRotateArrows();
            SelectedJoint.HideAxes();
            SelectedJoint.UnSelect();

            EditConnectionsPanel?.UnSelectAll();
        }

        SelectedJoint = null;
        // The edit transform panel is hidden even when no marker was selected.
        UIContext.MechanismParametersPanel.HideEditTransformPanel();
    }
    private bool TryGetConnectionPlaceByKinJointGO(GameObject gameObj, out ConnectionPlace connPlace)
    {
        connPlace = null;
        bool isTryGetResult = false;
        var result = AddedTCPConnectors.Find(c => c.Item2.gameObject == gameObj);
        // Find returns (null, null) when nothing matches, so any non-null item means the pair was
        // found.
        if (result.Item1 != null || result.Item2 != null)
        {
            isTryGetResult = true;
            connPlace = result.Item1;
        }

        return isTryGetResult;
    }

    private bool TryGetKinJointByConnectionPlace(ConnectionPlace connPlace, out KinematicJoint kinJoint)
    {
        kinJoint = null;
        bool isTryGetResult = false;
        var result = AddedTCPConnectors.Find(c => c.Item1 == connPlace);
        if (result.Item1 != null || result.Item2 != null)
        {
            isTryGetResult = true;
            kinJoint = result.Item2;
        }

        return isTryGetResult;
    }

    private GameObject GetConnectedToolToKinJoint(KinematicJoint kinJoint)
    {
        foreach (var tool in AddedToolsGO)
        {
            // Returns the first tool that ContainsChild reports under the marker, or null if there
            // is none.
            if (kinJoint.gameObject.ContainsChild(tool))
            {
                return tool;
            }
        }
        return null;
    }

    private void HideAllSnapObjects()
    {
        foreach (var item in CachedOsdPresenters)
        {
            item?.HideAllSnapObjects();
        }
    }

    private void ChangeToolsVisibility(bool vis)
    {
        foreach (var item in AddedToolsGO)
        {
            item.SetActive(vis);
        }
    }
}
