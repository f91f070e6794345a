/*
 * Keeps the assembly model's connections, the scene's transform hierarchy and the mechanisms tree
 * view in step with each other, and switches the assembly panels and scene modes.
 * ProcessChildMechanisms rebuilds parenting for connections already in the model, while drops in
 * the main tree lead to ConnectMechanismToParent or DisconnectMechanismFromParent. Those two
 * methods change Connection fields, busy and visual flags, and transform parents, then refresh the
 * tree links and redraw the floor under AssemblyRootGO. They share the Mechanisms list,
 * HierarhyMechanismsTransform and MechanismsTree, so PrepareMechanismsTree must create the tree
 * root before any drop or selection handler runs.
 */
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller;
using Assets.Scripts.Controller.Builder;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Data;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Controller.KinematicSolvers;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using static Assets.Scripts.Common.PublicConstants;
using static Assets.Scripts.Common.Utils.MathUtils;
using static Assets.Scripts.Controller.Context.UI.UIContext;

public partial class MainSceneController : MonoBehaviour
{
  /// <summary>
  /// For each mechanism on the child side of a connection, moves its base node under the parent
  /// connection place in the scene and moves its tree item under the parent mechanism or the parent
  /// place item.
  /// </summary>
  private void ProcessChildMechanisms()
  {
    // The last condition skips mechanisms whose base place is itself the parent side of its
    // connection, so only the child side is reparented.
    foreach (Mechanism mech in AssemblyContext.Assembly.Mechanisms)
      if (mech.IncomingBaseConnectionPlace != null && !mech.IncomingBaseConnectionPlace.IsEmpty() && mech.IncomingBaseConnectionPlace.Connection.Parent != mech.IncomingBaseConnectionPlace)
      {
        ConnectionPlacePresenter connectionPlacePresenter = null;

        // Stops at the first presenter that finds one; if none matches, the variable keeps the
        // last call's result and the check further down skips this mechanism.
        foreach (var mechanismPresenter in Mechanisms)
        {
          connectionPlacePresenter = mechanismPresenter.GetConnectionPlacePresenter(mech.IncomingBaseConnectionPlace.Connection.Parent);
          if (connectionPlacePresenter)
            break;
        }

        NodePresenter nodePresenter = null;

        foreach (var mechanismPresenter in Mechanisms)
        {
          nodePresenter = mechanismPresenter.GetNodePresenter(mech.IncomingBaseConnectionPlace.Owner);
          if (nodePresenter)
            break;
        }

        if (connectionPlacePresenter && nodePresenter)
        {
          // Setting transform.parent keeps the world pose in Unity, so the local pose is saved
          // first and put back, which keeps the model's local offset relative to the new parent.
          var localPos = nodePresenter.NodeGO.transform.localPosition;
          var localRot = nodePresenter.NodeGO.transform.localRotation;

          nodePresenter.NodeGO.transform.parent = connectionPlacePresenter.GameObject.transform;
          nodePresenter.NodeGO.transform.localPosition = localPos;
          nodePresenter.NodeGO.transform.localRotation = localRot;

          // Owner.Owner goes from place to node to mechanism, so head is the mechanism that offers
          // the place and tail is the one being attached.
          MechanismPresenter headMechanismPresenter = Helper.FindMechanismPresenterByMechanism(connectionPlacePresenter.ConnectionPlace.Owner.Owner);
          MechanismPresenter tailMechanismPresenter = Helper.FindMechanismPresenterByMechanism(nodePresenter.Node.Owner);

          if (headMechanismPresenter && tailMechanismPresenter)
          {
            // With more than one outgoing place on the head's last node, and a tail that is not an
            // EndEffector, the tree shows head, then place, then tail. Otherwise the tail sits
            // directly under the head and the place item is removed.
            if (headMechanismPresenter.LastNode.GetOutcomingConnectionPlacePresenters().Count > 1 &&
              !(tailMechanismPresenter.Mechanism is EndEffector))
            {
              connectionPlacePresenter.HierarchyGO.transform.parent = headMechanismPresenter.HierarchyGO.transform;
              tailMechanismPresenter.HierarchyGO.transform.parent = connectionPlacePresenter.HierarchyGO.transform;
            }
            else
            {
              tailMechanismPresenter.HierarchyGO.transform.parent = headMechanismPresenter.HierarchyGO.transform;
              MechanismsTree.ExpandItem(headMechanismPresenter.HierarchyGO.transform);

              // Destroy Connection Place GO because we didn't create new connection place model
              if (connectionPlacePresenter.HierarchyGO)
                GameObject.Destroy(connectionPlacePresenter.HierarchyGO);
            }
          }

          // The visual is created lazily. The flag tells whether this place is its mechanism's
          // incoming base place, and the place is marked busy because a child now uses it.
          if (!connectionPlacePresenter.VisualObject)
          {
            connectionPlacePresenter.InitVisualObject(connectionPlacePresenter.GameObject.transform, connectionPlacePresenter.Owner.Node.Owner.IsIncomingBaseConnectionPlace(connectionPlacePresenter.ConnectionPlace));
            connectionPlacePresenter.IsConnectionBusy = true;
          }
        }
      }
  }

  /// <summary>
  /// Creates the tree root tagged as a mechanism, with its name taken from a localization key. Only
  /// mechanism and connector items are allowed, and connector items get the connector icon and
  /// cannot be interacted with.
  /// </summary>
  private void PrepareMechanismsTree()
  {
    HierarhyMechanismsTransform = (new GameObject($"{Localization.StringsKeys.MechanismsTreeView.TItemMechanisms}") { tag = hierarchyMechanism }).transform;

    MechanismsTree.SetAllowedTags(hierarchyMechanism, hierarchyConnector);
    MechanismsTree.BindIconToTransformsWithTag(hierarchyConnector, ResourcesLoader.LoadConnectorSprite());
    MechanismsTree.SetNonInteractableTag(hierarchyConnector);

    MechanismsTree.SetRoot(HierarhyMechanismsTransform, STM_EndEffectorsTreeView);

    // A null target clears the selection with true. A connector item is ignored. Clicking the root
    // unselects with false and then still falls through to the presenter lookup.
    MechanismsTree.OnSelectionChanged += (target) =>
    {
      if (!target)
      {
        UnSelectMechanism(true);
        return;
      }

      if (target.CompareTag(hierarchyConnector))
        return;

      if (target == HierarhyMechanismsTransform)
      {
        UnSelectMechanism(false);
      }

      var mechanism = Helper.FindMechanismPresenterByHierarchyGO(target.gameObject);

      if (mechanism)
      {
        SelectMechanism(mechanism);
      }
    };

    // Handles drags in the main tree. A drop with no target, no new parent, or the same parent
    // does nothing.
    MechanismsTree.OnItemDropped += (oldParent, target, newParent) =>
    {
      if (!target || !newParent || oldParent == newParent)
        return;

      MechanismPresenter movedMechPresenter = Helper.FindMechanismPresenterByHierarchyGO(target.gameObject);
      MechanismPresenter newParentMechPresenter = null;
      ConnectionPlacePresenter newParentConnectionPlacePresenter = null;

      // A drop on a connector item counts only when that place is empty. Then the mechanism that
      // owns the place is the new parent. Otherwise the item goes back, newParentMechPresenter
      // stays null, and neither branch below runs.
      if (newParent.CompareTag(hierarchyConnector))
      {
        newParentConnectionPlacePresenter = Helper.GetConnectionPlacePresenterByHierarchyGO(newParent.gameObject);

        if (newParentConnectionPlacePresenter && newParentConnectionPlacePresenter.ConnectionPlace.IsEmpty())
        {
          newParentMechPresenter = newParentConnectionPlacePresenter.Owner.Owner;
        }
        else
          target.parent = oldParent;
      }
      else
        newParentMechPresenter = Helper.FindMechanismPresenterByHierarchyGO(newParent.gameObject);


      // A drop onto the mechanism that is already the parent, without a specific place, would
      // change nothing, so the item is put back.
      if (!newParentConnectionPlacePresenter && movedMechPresenter && newParentMechPresenter
        && movedMechPresenter.Mechanism.GetParentMechanism() == newParentMechPresenter.Mechanism)
      {
        target.parent = oldParent;
        return;
      }

      // A drop on the root disconnects the mechanism. A drop on another mechanism or on an empty
      // place connects it, with that place preferred when one was given.
      if (newParent == HierarhyMechanismsTransform)
      {
        DisconnectMechanismFromParent(movedMechPresenter);
      }
      else if (movedMechPresenter && newParentMechPresenter)
      {
        ConnectMechanismToParent(movedMechPresenter, newParentMechPresenter, newParentConnectionPlacePresenter);
      }
    };

    // Items start expanded, except a mechanism whose only child is an empty connector item, which
    // starts collapsed.
    MechanismsTree.CheckItemDefaultExpandState += (target) =>
    {
      if (target.childCount == 1 && target.GetChild(0).CompareTag(hierarchyConnector) && target.GetChild(0).childCount == 0)
        return false;

      return true;
    };
  }

  /// <summary>
  /// Sets up the STM end-effector tree like the main tree, but mechanism items here cannot be
  /// interacted with either, and no drop handler is added, so this tree cannot change connections.
  /// </summary>
  private void PrepareSTMEndEffectorsTree()
  {
    HierarhySTMEndEffectorsTransform = (new GameObject($"{Localization.StringsKeys.MechanismsTreeView.TItemSTMEndEffectors}") { tag = hierarchyMechanism }).transform;

    STM_EndEffectorsTreeView.SetAllowedTags(hierarchyMechanism, hierarchyConnector);
    STM_EndEffectorsTreeView.BindIconToTransformsWithTag(hierarchyConnector, ResourcesLoader.LoadConnectorSprite());
    STM_EndEffectorsTreeView.SetNonInteractableTag(hierarchyConnector);
    STM_EndEffectorsTreeView.SetNonInteractableTag(hierarchyMechanism);

    STM_EndEffectorsTreeView.SetRoot(HierarhySTMEndEffectorsTransform);

    STM_EndEffectorsTreeView.OnSelectionChanged += (target) =>
    {
      if (!target)
      {
        UnSelectMechanism(true);
        return;
      }

      if (target.CompareTag(hierarchyConnector))
        return;

      if (target == HierarhySTMEndEffectorsTransform)
      {
        UnSelectMechanism(false);
      }

      var mechanism = Helper.FindMechanismPresenterByHierarchyGO(target.gameObject);

      if (mechanism)
      {
        SelectMechanism(mechanism);
      }
    };
  }


  /// <summary>
  /// With the default flag, every other presenter is deselected first. Passing null with the
  /// default flag therefore clears every highlight.
  /// </summary>
  private void HighlightMechanism(MechanismPresenter mechanism, bool unHighlightOtherMechanisms = true)
  {
    if (unHighlightOtherMechanisms)
    {
      foreach (var mech in Mechanisms)
      {
        if (mech != mechanism)
          mech.IsSelected = false;
      }
    }

    if (mechanism)
    {
      mechanism.IsSelected = true;
    }
  }

  private void UnHighlightAllMechanisms()
  {
    foreach (var mech in Mechanisms)
    {
      mech.IsSelected = false;
    }
  }

  /// <summary>
  /// Hides every presenter and then shows only the given one; a null argument leaves everything
  /// hidden.
  /// </summary>
  private void ShowOnlyOneMechanism(MechanismPresenter mech)
  {
    HideAllMechanisms();
    mech?.ShowVisual();
  }

  /// <summary>
  /// Shows and enables properties only for presenters whose IsVisible is true; the others keep
  /// whatever visual state they had.
  /// </summary>
  private void ShowVisibleMechanisms()
  {
    foreach (var mech in Mechanisms)
    {
      if (mech.IsVisible())
      {
        mech.ShowVisual();
        mech.EnableVisualProperties();
      }
    }
  }

  /// <summary>
  /// Hides every presenter except the optional exclude; with no argument, all are hidden.
  /// </summary>
  private void HideAllMechanisms(MechanismPresenter exclude = null)
  {
    foreach (var mech in Mechanisms)
    {
      if (mech != exclude)
        mech.HideVisual();
    }
  }

  /// <summary>
  /// Returns false without touching the UI when there are no mechanisms. The panel is put into
  /// simulation mode before Enable, and the scene mode changes only if Enable resolves to true.
  /// </summary>
  public async Task<bool> RunSimulation()
  {
    if(Mechanisms.Count == 0)
    {
      return false;
    }
    UIContext.AssemblyParametersPanel.SimulationMode(true);
    if (await UIContext.AssemblyParametersPanel.Enable(AssemblyParametersPanel.AssemblyParametersPage.Simulation))
    {
      SwitchSceneMode(SceneMode.AssemblySimulation);
      return true;
    }

    return false;
  }

  /// <summary>
  /// The callback runs inside the panel's disable completion, before the scene mode switches back
  /// to Main.
  /// </summary>
  public void StopSimulation(bool smoothEnabled, UnityEngine.Events.UnityAction callback = null)
  {
    UIContext.AssemblyParametersPanel.Disable(smoothEnabled, () =>
    {
      callback?.Invoke();
      SwitchSceneMode(SceneMode.Main);
    });
  }

  /// <summary>
  /// The panel gets the list of Robot mechanisms and leaves simulation mode before it is enabled on
  /// the Settings page; the scene mode changes only if Enable resolves to true.
  /// </summary>
  public async Task<bool> OpenAssemblySettings()
  {
    if (Mechanisms.Count == 0)
    {
      return false;
    }
    UIContext.AssemblyParametersPanel.SetAssemblyRobots(AssemblyContext.Assembly.GetMechanisms<Robot>());
    UIContext.AssemblyParametersPanel.SimulationMode(false);
    if (await UIContext.AssemblyParametersPanel.Enable(AssemblyParametersPanel.AssemblyParametersPage.Settings))
    {
      SwitchSceneMode(SceneMode.AssemblySettings);
      return true;
    }

    return false;
  }

  /// <summary>
  /// Disables the panel with false for the smoothing flag and, in the completion, runs the callback
  /// before returning to Main mode.
  /// </summary>
  public void CloseAssemblySettings(UnityEngine.Events.UnityAction callback = null)
  {
    UIContext.AssemblyParametersPanel.Disable(false, () =>
    {
      callback?.Invoke();
      SwitchSceneMode(SceneMode.Main);
    });
  }

  /// <summary>
  /// Applies the single-presenter overload to each list entry in order.
  /// </summary>
  public static void ChangeConnectionPositions(List<MechanismPresenter> mechanismPresenterList, ConnPlacePosition connPlacePosition)
  {
    foreach (var mechPresenter in mechanismPresenterList)
    {
      ChangeConnectionPositions(mechPresenter, connPlacePosition);
    }
  }

  /// <summary>
  /// For every non-base, non-cloned node whose incoming connection is movable, DesignTimeValue puts
  /// back the model's rotation for a rotary joint or the model's position for a linear joint. Home
  /// hands the node to the kinematic solver. Any other ConnPlacePosition leaves the node unchanged.
  /// </summary>
  public static void ChangeConnectionPositions(MechanismPresenter mechanismPresenter, ConnPlacePosition connPlacePosition)
  {
    if (!mechanismPresenter)
      return;

    foreach (var nPresenter in mechanismPresenter.NodePresenters)
      if (mechanismPresenter.Base != nPresenter && nPresenter.Node.GetIncomingConnectionPlace(true) && !nPresenter.Node.IsClonedNode)
      {
        ConnectionPlace connectionPlace = nPresenter.Node.GetIncomingConnectionPlace(true);;

        if (connectionPlace)
          if (connectionPlace.Connection)
            if (!(connectionPlace.Connection is FixedConnection))
            {
              var connection = (MovableConnection)connectionPlace.Connection;

              if (connection)
                if (nPresenter.NodeGO != null)
                {
                  if (connPlacePosition == ConnPlacePosition.DesignTimeValue)
                  {
                    // GetType() equality matches only those exact classes, so a subclass of
                    // RotaryConnection or LinearConnection is not reset here.
                    if (connection.GetType() == typeof(RotaryConnection))
                      nPresenter.NodeGO.transform.localRotation = nPresenter.Node.Location.Rotation;
                    else if (connection.GetType() == typeof(LinearConnection))
                      nPresenter.NodeGO.transform.localPosition = nPresenter.Node.Location.Position;
                  }
                  else if (connPlacePosition == ConnPlacePosition.Home)
                  {
                    MechanismPresenterKinematicSolver.SetNodeHomePosition(nPresenter);
                  }
                }
            }
      }
  }

  /// <summary>
  /// Linear scan that returns the first presenter whose mechanism GUID equals the argument, or
  /// null.
  /// </summary>
  private MechanismPresenter FindMechanismPresenterByMechanismGUID(string mechanismGUID)
  {
    foreach(MechanismPresenter mechanismPresenter in Mechanisms)
    {
      if(mechanismPresenter.Mechanism.GUID.Equals(mechanismGUID))
      {
        return mechanismPresenter;
      }
    }
    return null;
  }

  /// <summary>
  /// Returns the first presenter whose mechanism is a SwissType2FBMachine, or null.
  /// </summary>
  private MechanismPresenter FindSTMMechanismPresenter()
  {
    foreach(MechanismPresenter mPresenter in Mechanisms)
    {
      if(mPresenter.Mechanism is SwissType2FBMachine)
      {
        return mPresenter;
      }
    }
    return null;
  }

  /// <summary>
  /// True only in SwissTypeMachineBuilding mode and only for EndEffector itself or a subclass of
  /// it.
  /// </summary>
  private bool IsSTMEndEffector(Type mechType)
  {
    return (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.SwissTypeMachineBuilding
      && (mechType == typeof(EndEffector) || mechType.IsSubclassOf(typeof(EndEffector))));
  }

  public void UnlinkSelectedMechanismFromParent()
  {
    DisconnectMechanismFromParent(SelectedMechanism);
  }

  /// <summary>
  /// Takes a parent-side place, follows Connection.Child to the child mechanism, moves that
  /// mechanism's tree item to the root and then disconnects it. Null, model-less or empty places
  /// are ignored.
  /// </summary>
  private void UnlinkChildFromParent(ConnectionPlacePresenter connectionPlace)
  {
    if (!connectionPlace || !connectionPlace.ConnectionPlace || connectionPlace.ConnectionPlace.IsEmpty())
      return;

    ConnectionPlace childConPlace = connectionPlace.ConnectionPlace.Connection.Child;

    if (childConPlace && childConPlace.Owner && childConPlace.Owner.Owner)
    {
      MechanismPresenter childMechPresenter = Helper.FindMechanismPresenterByMechanism(childConPlace.Owner.Owner);

      if (childMechPresenter)
      {
        childMechPresenter.HierarchyGO.transform.parent = HierarhyMechanismsTransform;
        DisconnectMechanismFromParent(childMechPresenter);
      }
    }
  }

  /// <summary>
  /// Resolves both presenters and connects without a preferred place, so the parent's last empty
  /// place or a new one is used.
  /// </summary>
  private void ConnectMechanismToParent(Mechanism targetMech, Mechanism newParentMech)
  {
    ConnectMechanismToParent(Helper.FindMechanismPresenterByMechanism(targetMech), Helper.FindMechanismPresenterByMechanism(newParentMech));
  }

  /// <summary>
  /// Moves the target's base place off its old parent, picks a place on the new parent's last node,
  /// reshapes the tree items if needed, then builds a FixedConnection and reparents the base node
  /// in the scene.
  /// </summary>
  private void ConnectMechanismToParent(MechanismPresenter targetMechPresenter, MechanismPresenter newParentMechPresenter, ConnectionPlacePresenter targetParentConnection = null)
  {
    if (!targetMechPresenter || !newParentMechPresenter)
      return;

    ConnectionPlace targetMechBaseConnPlace = targetMechPresenter.Mechanism.IncomingBaseConnectionPlace;
    List<ConnectionPlace> newPMechEmptyConnectionPlaces = newParentMechPresenter.Mechanism.LastNode ? newParentMechPresenter.Mechanism.LastNode.GetEmptyConnectionPlaces() : null;

    // Only the old parent side is cleared and freed here. The target's base place is then given a
    // new FixedConnection below.
    if (!targetMechBaseConnPlace.IsEmpty())
    {
      ConnectionPlacePresenter conPlacePresenter = Helper.FindConnectionPlacePresenterByConnPlace(targetMechBaseConnPlace.Connection.Parent);
      if (conPlacePresenter)
      {
        conPlacePresenter.ConnectionPlace.Connection = null;
        conPlacePresenter.IsConnectionBusy = false;
      }
    }

    // An EndEffector parent does not offer its own incoming base place while it has other empty
    // places.
    if (newParentMechPresenter.Mechanism is EndEffector pME && newPMechEmptyConnectionPlaces.Count > 1 && newPMechEmptyConnectionPlaces.Contains(pME.IncomingBaseConnectionPlace))
      newPMechEmptyConnectionPlaces.Remove(pME.IncomingBaseConnectionPlace);

    bool childTreeViewItemsNeedToReconstruct = false;
    ConnectionPlace parentConPlace;

    // The preferred place is used only when some empty place exists. Otherwise the last empty one
    // is taken, or a new place is added, with the second argument true unless the parent is a
    // Robot.
    if (newPMechEmptyConnectionPlaces.Count > 0)
      parentConPlace = targetParentConnection ? targetParentConnection.ConnectionPlace : newPMechEmptyConnectionPlaces[newPMechEmptyConnectionPlaces.Count - 1];
    else
      parentConPlace = newParentMechPresenter.LastNode.AddNewEmptyConnectionPlace("", !newParentMechPresenter || !(newParentMechPresenter.Mechanism is Robot)).ConnectionPlace;


    // For ordinary parents whose last node has several places, the tree needs place items. With
    // exactly one outgoing place, the target takes that item's position and the item is destroyed.
    // Otherwise every outgoing place gets an item under the parent, and any child already on it
    // moves under that item.
    if (!(targetMechPresenter.Mechanism is EndEffector) &&
      !(newParentMechPresenter.Mechanism is EndEffector) &&
      !(newParentMechPresenter.Mechanism is Robot) &&
      newParentMechPresenter.LastNode.ConnectionPlacePresenters.Count > 1)
    {
      childTreeViewItemsNeedToReconstruct = true;
      List<ConnectionPlacePresenter> freeConnectionPlaces = newParentMechPresenter.LastNode.GetOutcomingConnectionPlacePresenters();

      if (freeConnectionPlaces.Count == 1)
      {
        childTreeViewItemsNeedToReconstruct = false;

        var conPlacePresenter = freeConnectionPlaces[0];
        if (conPlacePresenter.HierarchyGO)
          targetMechPresenter.HierarchyGO.transform.parent = conPlacePresenter.HierarchyGO.transform.parent;

        GameObject.Destroy(conPlacePresenter.HierarchyGO);
      }
      else
      {
        foreach (var conPlacePresenter in newParentMechPresenter.LastNode.ConnectionPlacePresenters)
        {
          if (freeConnectionPlaces.Contains(conPlacePresenter))
          {
            if (!conPlacePresenter.HierarchyGO)
            {
              conPlacePresenter.InitHierarchyGO();
            }
            else
            {
              conPlacePresenter.HierarchyGO.transform.parent = newParentMechPresenter.HierarchyGO.transform;
            }
            if (conPlacePresenter.ConnectionPlace.Connection)
            {
              if (conPlacePresenter.ConnectionPlace.Connection.Child)
              {
                ConnectionPlacePresenter childConnectionPlace = Helper.FindConnectionPlacePresenterByConnPlace(conPlacePresenter.ConnectionPlace.Connection.Child);
                if (childConnectionPlace)
                {
                  childConnectionPlace.Owner.Owner.HierarchyGO.transform.parent = conPlacePresenter.HierarchyGO.transform;
                }
              }
            }
          }
        }
      }
    }

    // Both presenters are needed. Without them the model and scene stay unconnected, but the
    // selection, tree and floor below are still refreshed.
    if (parentConPlace)
    {
      ConnectionPlacePresenter parentConPlacePresenter = Helper.FindConnectionPlacePresenterByConnPlace(parentConPlace);
      ConnectionPlacePresenter baseConPlacePresenter = Helper.FindConnectionPlacePresenterByConnPlace(targetMechBaseConnPlace);
      if (parentConPlacePresenter && baseConPlacePresenter)
      {
        // Connect connection places
        targetMechPresenter.Base.NodeGO.transform.parent = parentConPlacePresenter.GameObject.transform;
        targetMechPresenter.Base.NodeGO.transform.localPosition = new Vector3();
        targetMechPresenter.Base.NodeGO.transform.localRotation = new Quaternion();

        // The parent-side place is passed first and the target's base place second.
        var newFixedConnection = new FixedConnection(parentConPlacePresenter.ConnectionPlace, baseConPlacePresenter.ConnectionPlace);

        if (baseConPlacePresenter)
          if (baseConPlacePresenter.VisualObject)
            baseConPlacePresenter.VisualObject.Hide();

        // The base place's object is disabled and the parent place is marked busy so that neither
        // is offered as free again.
        baseConPlacePresenter.IsEnabledConnectionPlaceObjCS = false;

        parentConPlacePresenter.IsConnectionBusy = true;

        // Special case for EE --------
        parentConPlacePresenter.ConnectionPlace.Equipment = ConnectionPlace.ConnectableEquipment.AssemblyEquipment;
        targetMechPresenter.Set_BaseTransform_FromPresenterToModel();

        // An EndEffector on a Robot moves the place's offset onto its own base. For example, a
        // place matrix that translates by 0.1 on z becomes the base node's local matrix, and the
        // place resets to identity, so the world pose stays the same.
        if (targetMechPresenter.Mechanism is EndEffector mPEEffector && newParentMechPresenter.Mechanism is Robot)
        {
          Helper.EnableEndEffector(mPEEffector);
          MechanismsTree.Select(targetMechPresenter.HierarchyGO.transform);

          MathUtils.SetTransformFromLocalMatrix(targetMechPresenter.Base.NodeGO.transform, parentConPlacePresenter.ConnectionPlace.Location.Matrix);
          parentConPlacePresenter.ConnectionPlace.Location.Matrix = Matrix4x4.identity;
          MathUtils.SetTransformFromLocalMatrix(parentConPlacePresenter.GameObject.transform, parentConPlacePresenter.ConnectionPlace.Location.Matrix);
        }
        else
        {
          // Otherwise, when place items were rebuilt above, the target's item goes under the
          // chosen place's item.
          if (childTreeViewItemsNeedToReconstruct)
            targetMechPresenter.HierarchyGO.transform.parent = parentConPlacePresenter.HierarchyGO?.transform;
        }
      }
    }

    // Refreshes the selection, the tree links and the floor after every call, whether or not a
    // connection was made.
    ReselectMechanism();
    MechanismsTree.InvalidateItemsLinks();
    Floor.DrawFloor(AssemblyRootGO);
  }

  /// <summary>
  /// Clears both sides of the base connection, moves the base node to the assembly root, brings
  /// back the base place's connector, frees the parent place, and handles the EndEffector and Robot
  /// follow-ups.
  /// </summary>
  private void DisconnectMechanismFromParent(MechanismPresenter targetMechanism)
  {
    if (!targetMechanism)
      return;

    Mechanism parentMech = targetMechanism.Mechanism.GetParentMechanism();
    ConnectionPlace targetMechanismBaseConnectionPlace = targetMechanism.Mechanism.IncomingBaseConnectionPlace;
    ConnectionPlacePresenter targetMechanismBaseConPresenter = Helper.FindConnectionPlacePresenterByConnPlace(targetMechanismBaseConnectionPlace);

    ConnectionPlace parentMechanismBaseConnectionPlace = null;

    if (targetMechanismBaseConnectionPlace)
    {
      if (targetMechanismBaseConnectionPlace.Connection)
      {
        // The parent place is captured first, and its side is cleared before the child side.
        // Clearing the child side can null the target's own Connection, and the later
        // null-conditional reads would then skip.
        parentMechanismBaseConnectionPlace = targetMechanismBaseConnectionPlace?.Connection?.Parent;

        if (targetMechanismBaseConnectionPlace?.Connection?.Parent)
          targetMechanismBaseConnectionPlace.Connection.Parent.Connection = null;

        if (targetMechanismBaseConnectionPlace?.Connection?.Child)
          targetMechanismBaseConnectionPlace.Connection.Child.Connection = null;
      }

      // Unity keeps the world pose on reparenting, so the mechanism stays where it was. Then it is
      // checked for intersection with other mechanisms.
      targetMechanism.Base.NodeGO.transform.parent = AssemblyRootGO.transform;
      CheckIfMechanismIntersectMechanism(targetMechanism);

      if (targetMechanismBaseConPresenter)
      {
        targetMechanismBaseConPresenter.IsEnabledConnectionPlaceObjCS = true;
        if (!targetMechanismBaseConPresenter.VisualObject)
        {
          targetMechanismBaseConPresenter.InitVisualObject(targetMechanismBaseConPresenter.GameObject.transform, true);
        }

        // The connector visual is created if it is missing, but it is shown only while
        // drag-and-drop mode is on.
        if (IsDragAndDropModeEnabled)
          targetMechanismBaseConPresenter.VisualObject.Show();
      }

      if (parentMechanismBaseConnectionPlace)
      {
        ConnectionPlacePresenter parentMechanismBaseConPresenter = Helper.FindConnectionPlacePresenterByConnPlace(parentMechanismBaseConnectionPlace);

        if (parentMechanismBaseConPresenter)
        {
          if (!parentMechanismBaseConPresenter.VisualObject)
          {
            parentMechanismBaseConPresenter.VisualObject = MechanismPresenterBuilder.CreateConnectionPlaceVisualObject(parentMechanismBaseConPresenter.GameObject.transform, true);
          }

          parentMechanismBaseConPresenter.IsConnectionBusy = false;

          // For an owner that is neither Robot nor EndEffector, a tree item comes back when its
          // node has exactly one outgoing place.
          if (!(parentMechanismBaseConPresenter.ConnectionPlace.Owner.Owner is Robot) && !(parentMechanismBaseConPresenter.ConnectionPlace.Owner.Owner is EndEffector))
          {
            if (parentMechanismBaseConPresenter.ConnectionPlace.Owner.GetOutcomingConnectionPlaces().Count == 1)
            {
              parentMechanismBaseConPresenter.InitHierarchyGO();
            }
          }
        }
      }

      ReselectMechanism();

      // A detached EndEffector has its second tree option switched off and is shown. If it was the
      // active one, the last EndEffector the former parent still reports is enabled.
      if (targetMechanism.Mechanism is EndEffector mPEEffector && parentMech)
      {
        MechanismsTree.ChangeSecondOptionState(targetMechanism.HierarchyGO.transform, false);
        MechanismsTree.ChangeSecondOptionEnabledParam(targetMechanism.HierarchyGO.transform, false);

        targetMechanism.Show();

        if (mPEEffector.IsActiveEffector)
        {
          var otherEffectors = parentMech.GetChildMechanismsByType<EndEffector>();

          if (otherEffectors.Count > 0)
            Helper.EnableEndEffector(otherEffectors.Last());
        }

        if (parentMech is Robot)
        {
          // Check is there another EndEffector
          Helper.CheckMechanismAdditionalConnectorsVisualization(Helper.FindMechanismPresenterByMechanism(parentMech), false);
        }
      }
      else if (targetMechanism.Mechanism is Robot)
      {
        // reinit robot add connectors
        Helper.InitRobotAdditionalConnectors(targetMechanism);
      }
    }

    // Runs even when the target had no base place, so the tree links and floor always match the
    // current state.
    MechanismsTree.InvalidateItemsLinks();
    Floor.DrawFloor(AssemblyRootGO);
  }

  /// <summary>
  /// Disconnects and deselects each direct child, then detaches the mechanism itself only if its
  /// parent has a presenter.
  /// </summary>
  private void RemoveMechanismConnections(MechanismPresenter targetMech)
  {
    foreach (var childMech in targetMech.Mechanism.GetChildMechanisms(false))
    {
      MechanismPresenter childMechPresenter = Helper.FindMechanismPresenterByMechanism(childMech);

      if (childMechPresenter)
      {
        DisconnectMechanismFromParent(childMechPresenter);
        childMechPresenter.IsSelected = false;
      }
    }

    if (Helper.FindMechanismPresenterByMechanism(targetMech.Mechanism.GetParentMechanism()))
      DisconnectMechanismFromParent(targetMech);
  }

  /// <summary>
  /// Sets the last-selection timestamp back to zero.
  /// </summary>
  public void ResetLastSelectedMechanismTime()
  {
    LastSelectedMechanismTime = 0.0f;
  }
}
