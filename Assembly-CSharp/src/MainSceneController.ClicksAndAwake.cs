/*
 * Handles what a click in the main scene leads to: offering to unlink connected mechanisms whose
 * joints were hit, or starting to drag the nearest clicked mechanism image, plus the setup done in
 * Awake. CheckForBusyConnectionPlaces turns raycast hits into the distinct connection places that
 * hold a connection, deselects the mechanism, then asks through a message box for one place or a
 * context menu for several. CheckIfMaySelectImage selects the hit mechanism in the tree, sets
 * SelectedGameObject only for mechanisms without a parent, and stores startIntersect on a plane
 * through the world origin. Awake creates the Helper that both handlers use to map GameObjects to
 * presenters.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Extensions;
using Assets.Scripts.Helper;
using Assets.Scripts.Helper.Data;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Presenters;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class MainSceneController : MonoBehaviour
{
    /// <summary>
    /// Nothing happens when no hit place is busy; awaiting the prompt means the unlink runs only
    /// after the user answers.
    /// </summary>
    private async Task CheckForBusyConnectionPlaces(RaycastHit[] raycastHits)
    {
        List<GameObject> hittedConnectionPlaces = new List<GameObject>();
        foreach (RaycastHit hit in raycastHits)
        {
            // Hits on a joint and on its image both count, because either collider may be the one
            // the ray reaches.
            if (hit.collider.CompareTag(PublicConstants.kinematicJointTag) || hit.collider.CompareTag(PublicConstants.kinematicJointImageTag))
            {
                hittedConnectionPlaces.Add(hit.collider.gameObject);
            }
        }

        List<ConnectionPlacePresenter> busyConnectionPlaces = new List<ConnectionPlacePresenter>();

        foreach(GameObject connectionPlaceGO in hittedConnectionPlaces)
        {
            ConnectionPlacePresenter connectionPlace = Helper.FindConnectionPlacePresenterByGameObject(connectionPlaceGO);
            // The Contains check keeps a place from being listed twice when several of its
            // colliders resolve to the same presenter, so one ray through a joint and its image
            // still gives the single-place prompt.
            if (connectionPlace && !busyConnectionPlaces.Contains(connectionPlace) && connectionPlace.IsConnectionBusy && !connectionPlace.ConnectionPlace.IsEmpty())
            {
                busyConnectionPlaces.Add(connectionPlace);
            }
        }

        if (busyConnectionPlaces.Count > 0)
        {
            // The selection is dropped before any prompt, so a busy joint under the cursor always
            // wins over the selected mechanism.
            UnSelectMechanism(true);
        }

        if (busyConnectionPlaces.Count == 1)
        {
            ConnectionPlacePresenter clickedCP = busyConnectionPlaces[0];
            Connection connection = clickedCP.ConnectionPlace.Connection;

            MessageBoxPanel messageBox = UIContext.MessageBox;
            // The question names the child's owner's owner caption and then the parent's.
            string message = await PhraseResolver.ResolvePhrase(Localization.StringsKeys.Message.MBUnlinkFrom, connection.Child.Owner.Owner.Caption) + " " + connection.Parent.Owner.Owner.Caption + " ?";
            string yesButton = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBUnlinkMechanisms);
            string cancelButton = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBCancel);
            string rightButton = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBYes);

            MessageBoxPanel.MessageBoxResult result = await messageBox.Show(message, yesButton, cancelButton, rightButton);

            // Only the right button, labelled with the Yes string, unlinks; the cancel and
            // unlink-labelled buttons leave the connection intact.
            if (result == MessageBoxPanel.MessageBoxResult.RightButtonClick)
            {
                UnlinkChildFromParent(clickedCP);
            }
        }
        else if (busyConnectionPlaces.Count > 1)
        {
            List<(ConnectionPlacePresenter, string)> connectionPlacesNames = new List<(ConnectionPlacePresenter, string)>();
            foreach (ConnectionPlacePresenter clickedCP in busyConnectionPlaces)
            {
                Connection connection = clickedCP.ConnectionPlace.Connection;
                // Each menu entry names only the child caption, so two places with equally named
                // children look alike.
                connectionPlacesNames.Add((clickedCP, await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBUnlink) + " " + connection.Child.Owner.Owner.Caption));
            }

            List<ContextMenu.ContextMenuItem> contextMenuItems = new List<ContextMenu.ContextMenuItem>();
            foreach ((ConnectionPlacePresenter connectionPlace, string connectionName) in connectionPlacesNames)
            {
                // The lambda captures the deconstructed loop variable, so each entry unlinks its
                // own place and then closes the menu.
                contextMenuItems.Add(new ContextMenu.ContextMenuItem(connectionName, () =>
                {
                    UnlinkChildFromParent(connectionPlace);
                    UIContext.ContextMenu.Hide();
                }));
            }

            // Hiding first replaces any menu that is already open instead of stacking items.
            UIContext.ContextMenu.Hide();
            UIContext.ContextMenu.Show(Input.mousePosition, contextMenuItems.ToArray());
        }
    }

    private void CheckIfMaySelectImage(RaycastHit[] raycastHits, bool isLeftCtrlHolded)
    {
        if (raycastHits == null)
            return;

        GameObject hittedMechanismImage = null;

        // Only image-tagged hits are kept, nearest first, so the closest image wins when images
        // overlap.
        List<RaycastHit> orderedByDistanceHittedMechanismImages = StructuresExtensions.SortHitsByDistance(raycastHits, PublicConstants.imageTag);
        if (orderedByDistanceHittedMechanismImages.Count > 0)
        {
            hittedMechanismImage = orderedByDistanceHittedMechanismImages[0].collider.gameObject;
        }

        if (hittedMechanismImage)
        {
            MechanismPresenter mechanism = Helper.FindMechanismByAttachedImage(hittedMechanismImage);
            if (mechanism)
            {
                MechanismsTree.Select(mechanism.HierarchyGO.transform);
                // Returning here leaves startIntersect unchanged and no drag begins for child
                // mechanisms.
                if (mechanism.Mechanism.GetParentMechanism()) //nemůže manipulovat s potomky
                {
                    SelectedGameObject = null;
                    return;
                }
                SelectedGameObject = mechanism.Base.ImageGO.transform.parent.gameObject;
                if (SelectedGameObject)
                {
                    // Connection places are shown only on the first press of a hold, and only with
                    // left Ctrl held.
                    if (!IsSelectedMechanismMouseLeftHolded)
                    {
                        IsSelectedMechanismMouseLeftHolded = true;

                        if (isLeftCtrlHolded)
                        {
                            Helper.ChangeConnectionPlacesVisibility(true, SelectedMechanism, IsSelectedMechanismMouseLeftHolded, GetRelativeGameObjects());
                        }
                        
                    }
                    Plane plane = new Plane();
                    Ray ray = MainCamera.ScreenPointToRay(Input.mousePosition);
                    Vector3 desiredNormal = Floor.transform.up;
                    // The int cast truncates, so this matches only when the camera looks exactly
                    // along the floor's forward axis; a dot of 0.9999 truncates to 0 and keeps the
                    // up normal.
                    if ((int)Math.Abs(Vector3.Dot(Floor.transform.forward, MainCamera.transform.forward)) == 1)
                    {
                        desiredNormal = Floor.transform.forward;
                    }
                    else if ((int)Math.Abs(Vector3.Dot(Floor.transform.right, MainCamera.transform.forward)) == 1)
                    {
                        desiredNormal = Floor.transform.right;
                    }
                    // The drag plane passes through the world origin, not through the floor's
                    // position.
                    plane = new Plane(desiredNormal, Vector3.zero);

                    float distance;
                    // When the ray is parallel to the plane or points away from it, startIntersect
                    // keeps its previous value.
                    if (plane.Raycast(ray, out distance))
                    {
                        startIntersect = ray.GetPoint(distance);
                    }
                }
            }
        }
    }

    private List<GameObject> GetRelativeGameObjects()
    {
        List<GameObject> gameObjects = new List<GameObject>();
        // Only assigned relative places are added, so the list can be empty.
        if (RelativeBaseConnectionPlace) { gameObjects.Add(RelativeBaseConnectionPlace.GameObject); }
        if (RelativeTargetConnectionPlace) { gameObjects.Add(RelativeTargetConnectionPlace.GameObject); }
        return gameObjects;
    }


    #region Events Listeners

    public void OnVersionTextClick(BaseEventData data)
    {
        PointerEventData pointerEventData = data as PointerEventData;
        if (pointerEventData != null && pointerEventData.button == PointerEventData.InputButton.Right)
        {
            // A right click opens the log file through the operating system, or the persistent
            // data folder when left Alt is held.
            Process.Start(Input.GetKey(KeyCode.LeftAlt) ? Application.persistentDataPath : MLogger.LogFileName);
        }
    }
    #endregion

    private void Awake()
    {
        // The assembly asks this controller whether the scene is ready before it changes mode.
        AssemblyContext.Assembly.CheckScenePreparedForChangingMode = CheckScenePreparedForChangingMode;
        // The starting screen size is stored for later comparison.
        LastScreenSize = new Vector2(Screen.width, Screen.height);


        Helper = new Assets.Scripts.Helper.Scene.MainSceneHelper(this);

        if (VersionText)
        {
            VersionText.text = "v " + PublicConstants.MachineMakerVersion;
        }
    }
}
