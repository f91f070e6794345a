/*
 * Answers scene-level questions about the mechanisms listed by the main scene controller. It finds
 * presenters by mechanism, connection place or game object, and picks the nearest free connection
 * place for auto-connecting a dragged mechanism. It shows or hides connection markers, robot base
 * and flange frames, and the robot TCP marker. It also suggests a floor position that does not
 * overlap other mechanisms. Every lookup scans MainSceneController.Mechanisms in list order and
 * returns the first match. The robot helpers treat the second connection place of a robot's last
 * node as the flange that holds the TCP object.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using JetBrains.Annotations;
using UnityEngine;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Builder;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Extensions;
using Assets.Scripts.Helper.Data;
using Assets.Scripts.Helper.Transformations;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;

namespace Assets.Scripts.Helper.Scene
{
    /// <summary>
    /// Has no state of its own beyond the controller reference, so every result reflects the
    /// controller's mechanism list at the moment of the call.
    /// </summary>
    public class MainSceneHelper
    {
        /// <summary>
        /// Source of the Mechanisms list and the MechanismsTree hierarchy panel; all queries read
        /// it and nothing here replaces it.
        /// </summary>
        private readonly MainSceneController MainSceneController;
        public MainSceneHelper(MainSceneController mainSceneController)
        {
            this.MainSceneController = mainSceneController;
        }

        /// <summary>
        /// Sets marker visibility for every connection place on the nodes of each visible
        /// mechanism, skipping places in excludeGOs, places without a visual object and places that
        /// are disabled. While dragging a selected mechanism with visible set, markers follow
        /// connection rules: on the dragged mechanism only its incoming base place is shown, on its
        /// direct children all are hidden, and elsewhere only free, non-base places off end
        /// effectors are shown. In every other case markers are toggled with SetActive(visible),
        /// except that end effector markers are only ever switched off here.
        /// </summary>
        public void ChangeConnectionPlacesVisibility(bool visible, [CanBeNull] MechanismPresenter selectedMechanism,
            bool isDragAndDropping, [CanBeNull] List<GameObject> excludeGOs = null)
        {
            // A null exclusion list is treated as empty so the Contains check below needs no null
            // test.
            if (excludeGOs == null)
            {
                excludeGOs = new List<GameObject>();
            }

            foreach (var mechPres in MainSceneController.Mechanisms)
            {
                if (!mechPres.IsVisible())
                {
                    continue;
                }

                foreach (var nodePres in mechPres.NodePresenters)
                {
                    foreach (var conPlacePres in nodePres.ConnectionPlacePresenters)
                    {
                        if (!excludeGOs.Contains(conPlacePres.GameObject) && 
                            conPlacePres.VisualObject && conPlacePres.IsEnabledConnectionPlaceObjCS)
                        {
                            // This branch shows or hides by the drag rules; the else branch
                            // toggles the marker's game object directly instead.
                            if (isDragAndDropping && selectedMechanism && visible)
                            {
                                if (mechPres == selectedMechanism)
                                {
                                    // The dragged mechanism only offers the place it would be
                                    // attached by.
                                    if (mechPres.Mechanism.IsIncomingBaseConnectionPlace(conPlacePres.ConnectionPlace))
                                    {
                                        conPlacePres.VisualObject.Show();
                                    }
                                    else
                                    {
                                        conPlacePres.VisualObject.Hide();
                                    }
                                }
                                else if (mechPres.Mechanism.GetParentMechanism() &&
                                         mechPres.Mechanism.GetParentMechanism() == selectedMechanism.Mechanism)
                                {
                                    // Children of the dragged mechanism move with it, so their
                                    // places are never offered as targets.
                                    conPlacePres.VisualObject.Hide();
                                }
                                else
                                {
                                    if (!(mechPres.Mechanism is EndEffector) && 
                                        !mechPres.Mechanism.IsIncomingBaseConnectionPlace(conPlacePres.ConnectionPlace) &&
                                        !conPlacePres.IsConnectionBusy)
                                    {
                                        conPlacePres.VisualObject.Show();
                                    }
                                    else
                                    {
                                        conPlacePres.VisualObject.Hide();
                                    }
                                }
                            }
                            else
                            {
                                // With visible true, end effector markers are left as they are;
                                // with visible false every marker is switched off.
                                if (!visible || !(mechPres.Mechanism is EndEffector))
                                {
                                    conPlacePres.VisualObject.gameObject.SetActive(visible);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects empty connection places on the last node of each visible mechanism other than
        /// excludeMech, skipping end effectors and direct children of excludeMech. With a null
        /// excludeMech the result is an empty list, not every free place in the scene.
        /// </summary>
        public List<ConnectionPlacePresenter> FindAllFreeMechanismConnectionPlaces(
            [CanBeNull] Mechanism excludeMech = null)
        {
            var freeConnPlaces = new List<ConnectionPlacePresenter>();
            if (!excludeMech)
            {
                return freeConnPlaces;
            }

            foreach (var mechPres in MainSceneController.Mechanisms)
            {
                if (!mechPres.IsVisible() || mechPres.Mechanism == excludeMech ||
                    mechPres.Mechanism is EndEffector)
                {
                    continue;
                }

                // Direct children of the excluded mechanism are skipped; deeper descendants are
                // not checked here.
                if (mechPres.Mechanism.GetParentMechanism() && mechPres.Mechanism.GetParentMechanism() == excludeMech)
                {
                    continue;
                }

                foreach (var conPlacePres in mechPres.LastNode.ConnectionPlacePresenters)
                {
                    if (conPlacePres.ConnectionPlace.IsEmpty())
                    {
                        freeConnPlaces.Add(conPlacePres);
                    }
                }
            }

            return freeConnPlaces;
        }

        /// <summary>
        /// Returns the free connection place of another mechanism whose screen position is nearest
        /// to the target's incoming base place, or null. incomingConnPlacePres is always assigned,
        /// and is null when the target's incoming base place has no presenter; then no search is
        /// made.
        /// </summary>
        public ConnectionPlacePresenter FindSuitableConnectionToOtherMechanism(MechanismPresenter targetMech,
            out ConnectionPlacePresenter incomingConnPlacePres)
        {
            ConnectionPlacePresenter neighbourConnPlace = null;
            incomingConnPlacePres = FindConnectionPlacePresenterByConnPlace(targetMech.Mechanism.IncomingBaseConnectionPlace);
            if (incomingConnPlacePres)
            {
                // The limit shrinks to each accepted distance, so the loop ends with the closest
                // candidate. With a limit of 50 and distances 40, 30, 35 the picks are 40 then 30,
                // and 35 is rejected. Because the test is <=, a later candidate at an equal
                // distance replaces an earlier one.
                float autoConnectDist = PublicConstants.AutoConnectDistance;
                var neighbourConnPlaces = FindAllFreeMechanismConnectionPlaces(targetMech.Mechanism);
                foreach (var neighConnPlace in neighbourConnPlaces)
                {
                    // Rejects places that are occupied, that belong to the same owning mechanism
                    // as the incoming place, or that are themselves an incoming base place.
                    if (!neighConnPlace.ConnectionPlace.IsEmpty() ||
                        neighConnPlace.ConnectionPlace.Owner.Owner == incomingConnPlacePres.ConnectionPlace.Owner.Owner ||
                        neighConnPlace.ConnectionPlace.Owner.Owner.IsIncomingBaseConnectionPlace(
                            neighConnPlace.ConnectionPlace))
                        continue;
                    float dist = GetDistanceBetweenConnectionPlacesInCameraSpace(neighConnPlace, incomingConnPlacePres);
                    // NaN means a position could not be measured, and such a candidate is ignored.
                    if (!float.IsNaN(dist) && dist <= autoConnectDist)
                    {
                        neighbourConnPlace = neighConnPlace;
                        autoConnectDist = dist;
                    }
                }
            }

            return neighbourConnPlace;
        }

        /// <summary>
        /// Projects both connection place objects with the main camera and returns their 2D
        /// distance in screen pixels, with the depth dropped. Returns NaN when either presenter or
        /// its game object is missing, so callers must test with float.IsNaN before comparing.
        /// </summary>
        public float GetDistanceBetweenConnectionPlacesInCameraSpace(ConnectionPlacePresenter firstConnPlace,
            ConnectionPlacePresenter secondConnPlace)
        {
            float dist = float.NaN;
            if (!firstConnPlace || !secondConnPlace)
            {
                return dist;
            }

            if (firstConnPlace.GameObject && secondConnPlace.GameObject)
            {
                var firstPos = UnityEngine.Camera.main.WorldToScreenPoint(firstConnPlace.GameObject.transform.position);
                var secondPos = UnityEngine.Camera.main.WorldToScreenPoint(secondConnPlace.GameObject.transform.position);
                dist = Vector2.Distance(new Vector2(firstPos.x, firstPos.y), new Vector2(secondPos.x, secondPos.y));
            }

            return dist;
        }

        [CanBeNull]
        public ConnectionPlacePresenter GetRobotRealBaseConnectionPlacePresenter(MechanismPresenter mechanism)
        {
            // Only Robot6Axes mechanisms have a separate real base place; anything else yields
            // null.
            if (!mechanism || !(mechanism.Mechanism is Robot6Axes robotMech))
                return null;

            ConnectionPlacePresenter baseCPP = null;
            // The real base place is recognised by its visual object's name, which is the English
            // value of the Base text key whatever the UI language is. On a match its local height
            // is reset to the Y offset of the real base, computed by converting an identity
            // matrix, before it is returned.
            foreach (var conPlacePres in mechanism.AditionalConnectionPlaces)
            {
                if (conPlacePres.VisualObject && 
                    conPlacePres.VisualObject.gameObject.name == Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextBase))
                {
                    if (conPlacePres && conPlacePres.GameObject && robotMech)
                    {
                        conPlacePres.GameObject.transform.localPosition = 
                            new Vector3(0, robotMech.ConvertToRealBaseLocation(Matrix4x4.identity).ExtractTranslationFromMatrix().y, 0);
                    }

                    return conPlacePres;
                }
            }

            // baseCPP is still null here whenever the loop found no match, so the builder creates
            // the real base place for this mechanism.
            if (!baseCPP)
            {
                baseCPP = MechanismPresenterBuilder.AddDifferentBaseLocation(mechanism);
            }

            return baseCPP;
        }

        /// <summary>
        /// Builds the list of named frames (caption, transform) that the user can choose for a
        /// mechanism, with captions localised asynchronously. The base entries come first: for a
        /// Robot6Axes with a separate real base there are two, the base connector and the real base
        /// coordinate system. Then come either the robot TCP or, for other mechanisms that are not
        /// end effectors, each outgoing connection place of the last node. End effectors get only
        /// their base entry.
        /// </summary>
        public async Task<List<(string baseCaption, Transform basePlanePos)>> GetMechanismBases(
            MechanismPresenter curMech)
        {
            var mechanismsBaseFrames = new List<(string, Transform)>();

            if (curMech.Mechanism is Robot6Axes robot)
            {
                // Two base frames exist here: the connection point on the base node and the
                // robot's real base coordinate system.
                if (robot.IsDifferentBaseLocation())
                {
                    mechanismsBaseFrames.Add(
                        (await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextBaseConnector),
                            curMech.Base.ConnectionPlacePresenters[0].GameObject.transform));
                    // This may create the real base place through the builder if it does not yet
                    // exist.
                    var realBaseCPP = GetRobotRealBaseConnectionPlacePresenter(curMech);
                    if (realBaseCPP)
                    {
                        mechanismsBaseFrames.Add(
                            (await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextBaseCS),
                                realBaseCPP.VisualObject.gameObject.transform));
                    }
                }
                else
                {
                    // Without a separate base, the visual object of the base connection place is
                    // used as the base coordinate system frame.
                    mechanismsBaseFrames.Add((await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextBaseCS),
                        curMech.Base.ConnectionPlacePresenters[0].VisualObject.transform));
                }
            }
            else
            {
                // Non-Robot6Axes mechanisms use the base connection place's game object itself.
                mechanismsBaseFrames.Add((await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextBase),
                    curMech.Base.ConnectionPlacePresenters[0].GameObject.transform));
            }
            if (curMech.Mechanism is Robot)
            {
                // Also moves the TCP object to its current pose; it comes back null when there is
                // no TCP object or no end effector to place it by, and then no TCP entry is added.
                var findedTCP = InitRobotTCPVisualObject(curMech);
                if (findedTCP)
                {
                    mechanismsBaseFrames.Add((await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextTCP), findedTCP.transform));
                }
            }
            else if(!(curMech.Mechanism is EndEffector))
            {
                foreach (var conPlacePres in curMech.LastNode
                    .GetOutcomingConnectionPlacePresenters())
                {
                    // Connection place captions are stored values, so they are localised by value
                    // rather than by key.
                    mechanismsBaseFrames.Add((await Localization.GetLocalizedStringByValue(conPlacePres.ConnectionPlace.Caption),
                        conPlacePres.GameObject.transform));
                }
            }

            return mechanismsBaseFrames;
        }

        [CanBeNull]
        public MechanismPresenter FindMechanismByAttachedImage(GameObject image)
        {
            if (!image)
            {
                return null;
            }

            foreach (var mechanism in MainSceneController.Mechanisms)
            {
                if (mechanism.IsContainsGameObject(image))
                {
                    return mechanism;
                }
            }

            return null;
        }

        [CanBeNull]
        public MechanismPresenter FindMechanismPresenterByMechanism(Mechanism mechanism)
        {
            if (!mechanism)
            {
                return null;
            }

            foreach (var mechanismPres in MainSceneController.Mechanisms)
            {
                if (mechanismPres.Mechanism == mechanism)
                {
                    return mechanismPres;
                }
            }

            return null;
        }

        [CanBeNull]
        public MechanismPresenter FindMechanismPresenterByHierarchyGO(GameObject hierarchyGO)
        {
            if (!hierarchyGO)
            {
                return null;
            }

            foreach (var mechanism in MainSceneController.Mechanisms)
            {
                if (mechanism.HierarchyGO == hierarchyGO)
                {
                    return mechanism;
                }
            }

            return null;
        }

        [CanBeNull]
        public ConnectionPlacePresenter FindConnectionPlacePresenterByGameObject([CanBeNull] GameObject wanted)
        {
            if (!(wanted))
            {
                return null;
            }

            foreach (var mechanismPresenter in MainSceneController.Mechanisms)
            {
                foreach (var nodePresenter in mechanismPresenter.NodePresenters)
                {
                    foreach (var conPlacePres in nodePresenter.ConnectionPlacePresenters)
                    {
                        var conPlaceGO = conPlacePres.GameObject;
                        if (conPlaceGO != null && wanted.transform.parent && wanted.transform.parent.parent &&
                            wanted.transform.parent.parent.parent &&
                            conPlaceGO == wanted.transform.parent.parent.parent.gameObject)
                        {
                            return conPlacePres;
                        }
                    }
                }
            }

            return null;
        }

        [CanBeNull]
        public ConnectionPlacePresenter FindConnectionPlacePresenterByConnPlaceGameObject([CanBeNull] GameObject wanted)
        {
            if (!(wanted))
            {
                return null;
            }

            foreach (var mechanismPresenter in MainSceneController.Mechanisms)
            {
                foreach (var conPlacePres in mechanismPresenter.AditionalConnectionPlaces)
                {
                    if (conPlacePres.GameObject == wanted)
                    {
                        return conPlacePres;
                    }
                }

                foreach (var nodePresenter in mechanismPresenter.NodePresenters)
                {
                    foreach (var conPlacePres in nodePresenter.ConnectionPlacePresenters)
                    {
                        if (conPlacePres.GameObject == wanted || 
                            (wanted.transform.parent && conPlacePres.GameObject == wanted.transform.parent.gameObject))
                        {
                            return conPlacePres;
                        }
                    }
                }
            }

            return null;
        }

        [CanBeNull]
        public ConnectionPlacePresenter FindConnectionPlacePresenterByConnPlace(ConnectionPlace connectionPlace)
        {
            if (!connectionPlace)
            {
                return null;
            }

            foreach (var mechanismPresenter in MainSceneController.Mechanisms)
            {
                foreach (var nodePresenter in mechanismPresenter.NodePresenters)
                {
                    foreach (var conPlacePres in nodePresenter.ConnectionPlacePresenters)
                    {
                        if (conPlacePres.ConnectionPlace == connectionPlace)
                        {
                            return conPlacePres;
                        }
                    }
                }
            }

            return null;
        }

        [CanBeNull]
        public ConnectionPlacePresenter GetConnectionPlacePresenterByHierarchyGO(GameObject hierarchyGO)
        {
            if (!hierarchyGO)
            {
                return null;
            }

            foreach (var mechanism in MainSceneController.Mechanisms)
            {
                foreach (var conPlacePres in mechanism.LastNode.ConnectionPlacePresenters)
                {
                    if (conPlacePres == mechanism.LastNode.GetIncomingConnectionPlacePresenter())
                    {
                        continue;
                    }

                    if (conPlacePres.HierarchyGO == hierarchyGO)
                    {
                        return conPlacePres;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Makes endEffector the active tool of its parent: it is flagged active, shown, and its
        /// hierarchy row has its second option enabled and switched on. Every other end effector
        /// returned for the same parent is then flagged inactive, hidden and switched off in the
        /// tree.
        /// </summary>
        public void EnableEndEffector(EndEffector endEffector)
        {
            endEffector.IsActiveEffector = true;
            MechanismPresenter mechanismPresenter = FindMechanismPresenterByMechanism(endEffector);
            if (mechanismPresenter)
            {
                MainSceneController.MechanismsTree.ChangeSecondOptionEnabledParam(mechanismPresenter.HierarchyGO.transform, true);
                MainSceneController.MechanismsTree.ChangeSecondOptionState(mechanismPresenter.HierarchyGO.transform, true);
                mechanismPresenter.Show();
            }

            // Without a parent only the effector itself is activated; nothing else is changed.
            Mechanism parentMech = endEffector.GetParentMechanism();
            if (parentMech)
            {
                // checkChilds is set so the list is taken from the parent's child mechanisms
                // rather than its direct connections alone.
                List<EndEffector> listOfConnEndEffectors = parentMech.GetChildMechanismsByType<EndEffector>(checkChilds: true);
                foreach (var buffEndEffector in listOfConnEndEffectors)
                {
                    // The effector being enabled is also in this list and must keep its state.
                    if (buffEndEffector != endEffector)
                    {
                        buffEndEffector.IsActiveEffector = false;
                        mechanismPresenter = FindMechanismPresenterByMechanism(buffEndEffector);
                        if (mechanismPresenter)
                        {
                            mechanismPresenter.Hide();
                            MainSceneController.MechanismsTree.ChangeSecondOptionState(mechanismPresenter.HierarchyGO.transform, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true straight away when every end effector in the assembly has a parent
        /// mechanism. Otherwise it lists the unattached ones in a warning box and returns true only
        /// if the user presses the right button (OK); Cancel or any other result gives false.
        /// </summary>
        public async Task<bool> CheckForNotConnectedEndEffectors()
        {
            var noAttachedEndEffectors = new List<EndEffector>();
            foreach (var item in AssemblyContext.Assembly.GetMechanisms<EndEffector>())
            {
                if (!item.GetParentMechanism())
                {
                    noAttachedEndEffectors.Add(item);
                }
            }

            if (noAttachedEndEffectors.Count == 0)
            {
                return await Task.FromResult(true);
            }

            var effectorsListsMessage = "";
            // Joins captions with a comma and space and no trailing separator, for example A and B
            // give "A, B".
            for (int i = 0; i < noAttachedEndEffectors.Count; i++)
            {
                effectorsListsMessage += noAttachedEndEffectors[i].Caption;
                if (i != noAttachedEndEffectors.Count - 1)
                {
                    effectorsListsMessage += ", ";
                }
            }

            var msgBox = UIContext.MessageBox;
            var messageText = await PhraseResolver.ResolvePhrase(Localization.StringsKeys.Message.MBNotAttachedEndEffectors, effectorsListsMessage);
            var messageCaption = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBWarning);
            var messageLeftButtonText = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBCancel);
            var messageRightButtonText = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBOk);
            return await Task.FromResult(await msgBox.Show(messageText, messageCaption,
                messageLeftButtonText, messageRightButtonText) == MessageBoxPanel.MessageBoxResult.RightButtonClick);
        }

        /// <summary>
        /// Prepares the robot's base frame, flange frame and TCP object with their captions. As an
        /// async void method it cannot be awaited, so callers continue before the captions arrive,
        /// and any exception is only logged.
        /// </summary>
        public async void InitRobotAdditionalConnectors(MechanismPresenter mechanismPresenter)
        {
            if (!mechanismPresenter ||
                !(mechanismPresenter.Mechanism is Robot robotMech))
            {
                return;
            }

            try
            {
                // A Robot6Axes with a separate base location uses its real base place; every other
                // robot uses its incoming base connection place.
                var baseConPlacePres = robotMech is Robot6Axes robot &&
                                       robot.IsDifferentBaseLocation() ?
                    GetRobotRealBaseConnectionPlacePresenter(mechanismPresenter) :
                    mechanismPresenter.IncomingBaseConnectionPlacePres;
                if (baseConPlacePres)
                {
                    if (!baseConPlacePres.VisualObject)
                    {
                        baseConPlacePres.InitVisualObject(baseConPlacePres.GameObject.transform, true);
                    }

                    // The caption is set only when it is not yet enabled, so repeated calls do not
                    // reload the localised text.
                    if (!baseConPlacePres.VisualObject.LocalCS.CSCaptionEnabled)
                    {
                        baseConPlacePres.VisualObject.LocalCS.CSCaptionEnabled = true;
                        baseConPlacePres.VisualObject.LocalCS.UpdateCaption(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextBaseCS), 18f);
                    }
                }

                // Index 1 of the last node's connection places is taken as the flange; a last node
                // with fewer than two places throws here and ends in the catch below.
                var tcpConPlacePres = mechanismPresenter.LastNode.ConnectionPlacePresenters[1];
                if (!tcpConPlacePres.VisualObject)
                {
                    tcpConPlacePres.InitVisualObject(tcpConPlacePres.GameObject.transform, false);
                }

                // The flange frame is rotated by the robot's additional tool transform, given as
                // Euler angles. Its caption is written only when that rotation actually changes.
                if (tcpConPlacePres.VisualObject.LocalCS.transform.localRotation !=
                    robotMech.AditionalToolTransform.EulerToQuaternion())
                {
                    tcpConPlacePres.VisualObject.LocalCS.transform.localRotation =
                        robotMech.AditionalToolTransform.EulerToQuaternion();
                    tcpConPlacePres.VisualObject.LocalCS.CSCaptionEnabled = true;
                    tcpConPlacePres.VisualObject.LocalCS.UpdateCaption(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextFlange), 18f);
                }

                InitRobotTCPVisualObject(mechanismPresenter);
            }
            catch (System.Exception e)
            {
                MLogger.Error(e);
            }
        }

        /// <summary>
        /// Shows or hides the base, flange and TCP frames of a robot together. For an end effector
        /// the same is applied to its parent when that parent is a robot; other mechanisms are left
        /// unchanged.
        /// </summary>
        public void CheckMechanismAdditionalConnectorsVisualization(MechanismPresenter mechanism, bool show)
        {
            if (!mechanism)
            {
                return;
            }

            if (mechanism.Mechanism is Robot)
            {
                UpdateRobotConnectionPlacesVis(mechanism, show, show, show);
            }
            else if (mechanism.Mechanism is EndEffector)
            {
                if (mechanism.Mechanism.GetParentMechanism() is Robot parentMech)
                {
                    UpdateRobotConnectionPlacesVis(FindMechanismPresenterByMechanism(parentMech), show, show, show);
                }
            }

            return;

            // All three flags receive the same value from the caller; the separate parameters let
            // each frame be switched on its own.
            void UpdateRobotConnectionPlacesVis(MechanismPresenter mechanismPresenter, bool showBaseCS, bool showFlangeCS, bool showTCP)
            {
                if (!mechanismPresenter || !(mechanismPresenter.Mechanism is Robot))
                {
                    return;
                }

                UpdateRobotBaseCSVisualization(mechanismPresenter, showBaseCS);

                // The flange is again the second connection place of the last node;
                // null-conditional calls tolerate a missing visual object.
                var tcpConPlacePres = mechanismPresenter.LastNode.ConnectionPlacePresenters[1];
                if (showFlangeCS)
                {
                    tcpConPlacePres?.VisualObject?.Show();
                }
                else
                {
                    tcpConPlacePres?.VisualObject?.Hide();
                }

                if (showTCP)
                {
                    ShowRobotMechanismTCP(mechanismPresenter);
                }
                else
                {
                    HideRobotMechanismTCP(mechanismPresenter);
                }
            }
        }

        /// <summary>
        /// Toggles the robot's base coordinate system marker. On show, the marker is also moved to
        /// the world matrix returned for the robot's base node, so it follows the current base
        /// pose.
        /// </summary>
        public void UpdateRobotBaseCSVisualization(MechanismPresenter mechanism, bool show)
        {
            if (!mechanism || !(mechanism.Mechanism is Robot robotMech))
            {
                return;
            }

            ConnectionPlacePresenter baseConPlacePres = robotMech is Robot6Axes robot6Axes && 
                                                        robot6Axes.IsDifferentBaseLocation()
                ? GetRobotRealBaseConnectionPlacePresenter(mechanism)
                : mechanism.IncomingBaseConnectionPlacePres;
            if (show)
            {
                baseConPlacePres?.VisualObject?.Show();
                // The assembly setting MoveCSWithRobotBase only changes the last flag passed to
                // Robot.GetRobotBaseMatrix.
                if (baseConPlacePres && baseConPlacePres.VisualObject)
                baseConPlacePres.VisualObject.gameObject.transform.SetTransformFromWorldMatrix(
                    AssemblyContext.Assembly.AssemblySettings.MoveCSWithRobotBase
                        ? Robot.GetRobotBaseMatrix(robotMech.BaseNode, true, true, true, true)
                        : Robot.GetRobotBaseMatrix(robotMech.BaseNode, true, true, true, false), true);
            }
            else
            {
                baseConPlacePres?.VisualObject?.Hide();
            }
        }

        /// <summary>
        /// For an end effector attached to a robot, combines the TCP place's stored location matrix
        /// with the robot's additional tool transform for that robot type and writes the result
        /// into the TCP object's local transform. Any other mechanism, or an end effector whose
        /// parent is not a robot, is left as it is.
        /// </summary>
        public void AddAditionalTransformToTCP(MechanismPresenter mechanism)
        {
            if (mechanism.Mechanism is EndEffector endEffector && endEffector.GetParentMechanism())
            {
                if (endEffector.GetParentMechanism() is Robot robot)
                {
                    var tcpCPPresenter = FindConnectionPlacePresenterByConnPlace(endEffector.TCPConnectionPlace);
                    var curMatrix = AditionalTransformHelper.AddAditionalTransform(tcpCPPresenter.ConnectionPlace.Location.Matrix, 
                        robot.AditionalToolTransform, robot.RobotType);
                    tcpCPPresenter.GameObject.transform.SetTransformFromLocalMatrix(curMatrix, true);
                }
            }
        }

        [CanBeNull]
        private Transform InitRobotTCPVisualObject(MechanismPresenter mechanism, [CanBeNull] EndEffector endEffector = null)
        {
            if (mechanism)
            {
                // More than one place on the last node is required, because the TCP object lives
                // under the second one.
                if (mechanism.Mechanism is Robot robotMech && mechanism.LastNode.ConnectionPlacePresenters.Count > 1)
                {
                    GameObject tcpGO = FindRobotTCP_GameObject(mechanism);
                    if (tcpGO)
                    {
                        tcpGO.transform.parent.localRotation = robotMech.AditionalToolTransform.EulerToQuaternion();
                        tcpGO.transform.SetTransformFromLocalMatrix(Matrix4x4.identity, true);
                        EndEffector effector = endEffector ?? robotMech.GetActiveEndEffector();
                        if (effector)
                        {
                            TCPTransformHelper.SetTCPGameObjectTransform(tcpGO.transform, effector, robotMech.RobotType);
                            return tcpGO.transform;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Re-poses the TCP for a robot given as a model mechanism, using its active end effector.
        /// </summary>
        public void UpdateRobotTCPVisualObject(Mechanism robotMech)
        {
            InitRobotTCPVisualObject(FindMechanismPresenterByMechanism(robotMech));
        }

        [CanBeNull]
        public Transform ShowRobotMechanismTCP(MechanismPresenter mechanism, EndEffector endEffector = null)
        {
            Transform tcpTransform = InitRobotTCPVisualObject(mechanism, endEffector);
            if (tcpTransform)
            {
                tcpTransform.gameObject.SetActive(true);
            }

            return tcpTransform;
        }

        [CanBeNull]
        public GameObject FindRobotTCP_GameObject(MechanismPresenter mechanism)
        {
            if (mechanism && mechanism.Mechanism is Robot)
            {
                var jointGOs = mechanism.LastNode.ConnectionPlacePresenters[1].GameObject
                    .FindObjectsByTag(PublicConstants.kinematicJointTag);
                if (jointGOs.Count > 0)
                {
                    var tcpGO = jointGOs.Find(c => c.name.Equals(PublicConstants.TCPBase));
                    if (tcpGO)
                    {
                        return tcpGO;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Convenience overload that resolves the presenter first; an unknown mechanism results in
        /// no action.
        /// </summary>
        public void HideRobotMechanismTCP(Mechanism mechanism)
        {
            HideRobotMechanismTCP(FindMechanismPresenterByMechanism(mechanism));
        }

        /// <summary>
        /// Deactivates the TCP object found the same way as in FindRobotTCP_GameObject; it does
        /// nothing when the mechanism is not a robot or has no TCP object.
        /// </summary>
        public void HideRobotMechanismTCP(MechanismPresenter mechanism)
        {
            if (mechanism && mechanism.Mechanism is Robot && mechanism.LastNode.ConnectionPlacePresenters.Count > 1)
            {
                var jointGOs = mechanism.LastNode.ConnectionPlacePresenters[1].GameObject
                    .FindObjectsByTag(PublicConstants.kinematicJointTag);
                if (jointGOs.Count > 0)
                {
                    var tcpGO = jointGOs.Find(c => c.name.Equals(PublicConstants.TCPBase));
                    if (!tcpGO)
                    {
                        return;
                    }

                    tcpGO.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Tests newBounds against the maximum bounds of each mechanism's base node object. The
        /// loop stops one short of the list's end, so the last mechanism in the list is not
        /// compared. With fewer than two mechanisms the answer is always false.
        /// </summary>
        public bool IsIntersectAnyMechanismBounds(Bounds newBounds)
        {
            if (MainSceneController.Mechanisms.Count < 2)
                return false;

            for (int i = 0; i < MainSceneController.Mechanisms.Count - 1; i++)
            {
                var objBounds = MainSceneController.Mechanisms[i].Base.NodeGO.GetMaxBounds(true);
                if (objBounds.Intersects(newBounds))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Suggests a base position on the X/Z plane for the given mechanism. Around each other
        /// mechanism it tries four spots, to the left, right, back and front with a one unit gap,
        /// and keeps the non-overlapping one nearest to the origin. X and Z are rounded up to whole
        /// units and Y is kept from the mechanism's base node. When no spot is free, or there is
        /// only one mechanism, X and Z are zero.
        /// </summary>
        public Vector3 GetNonIntersectedMechanismPosition(MechanismPresenter mechanismPresenter)
        {
            if (MainSceneController.Mechanisms.Count < 2)
                return new Vector3(0, 0, 0);

            // The same Bounds value is moved to each candidate; only its center changes, so the
            // extents used for the gap stay those of the mechanism being placed.
            var curMechBounds = mechanismPresenter.Base.NodeGO.GetMaxBounds(true);
            Vector2 closestPosition = new Vector2(0f, 0f);

            foreach (var mech in MainSceneController.Mechanisms)
            {
                if (mech == mechanismPresenter)
                    continue;

                var mechBounds = mech.Base.NodeGO.GetMaxBounds(true);

                // Left
                curMechBounds.center = new Vector3(mechBounds.center.x - curMechBounds.extents.x - mechBounds.extents.x - 1,
                    curMechBounds.center.y, mechBounds.center.z);
                // A zero closestPosition means nothing has been accepted yet. A later spot
                // replaces it only when strictly closer to the origin, so an equally near spot
                // tried earlier wins. Example: another base at the origin with X extent 2 and this
                // one with X extent 1 gives left X = 0 - 1 - 2 - 1 = -4 and right X = 4; both are
                // 4 away, so left is kept.
                if (!IsIntersectAnyMechanismBounds(curMechBounds))
                {
                    if (new Vector2(curMechBounds.center.x, curMechBounds.center.z).magnitude < closestPosition.magnitude ||
                        closestPosition.magnitude == 0)
                    {
                        closestPosition = new Vector2(curMechBounds.center.x, curMechBounds.center.z);
                    }
                }

                // Right
                curMechBounds.center = new Vector3(mechBounds.center.x + curMechBounds.extents.x + mechBounds.extents.x + 1,
                    curMechBounds.center.y, mechBounds.center.z);
                // Same acceptance rule as for the left spot, mirrored to the positive X side.
                if (!IsIntersectAnyMechanismBounds(curMechBounds))
                {
                    if (new Vector2(curMechBounds.center.x, curMechBounds.center.z).magnitude < closestPosition.magnitude ||
                        closestPosition.magnitude == 0)
                    {
                        closestPosition = new Vector2(curMechBounds.center.x, curMechBounds.center.z);
                    }
                }

                // Back
                curMechBounds.center = new Vector3(mechBounds.center.x,
                    curMechBounds.center.y, mechBounds.center.z - curMechBounds.extents.z - mechBounds.extents.z - 1);
                // Back and front shift along Z instead, keeping the other mechanism's X.
                if (!IsIntersectAnyMechanismBounds(curMechBounds))
                {
                    if (new Vector2(curMechBounds.center.x, curMechBounds.center.z).magnitude < closestPosition.magnitude ||
                        closestPosition.magnitude == 0)
                    {
                        closestPosition = new Vector2(curMechBounds.center.x, curMechBounds.center.z);
                    }
                }

                // Front
                curMechBounds.center = new Vector3(mechBounds.center.x,
                    curMechBounds.center.y, mechBounds.center.z + curMechBounds.extents.z + mechBounds.extents.z + 1);
                if (!IsIntersectAnyMechanismBounds(curMechBounds))
                {
                    if (new Vector2(curMechBounds.center.x, curMechBounds.center.z).magnitude < closestPosition.magnitude ||
                        closestPosition.magnitude == 0)
                    {
                        closestPosition = new Vector2(curMechBounds.center.x, curMechBounds.center.z);
                    }
                }
            }

            // Ceiling rounds toward positive infinity, so a spot at -4.3 becomes -4 and one at 4.3
            // becomes 5.
            return new Vector3(System.Convert.ToSingle(System.Math.Ceiling(closestPosition.x)),
                mechanismPresenter.Mechanism.BaseNode.Location.Position.y,
                System.Convert.ToSingle(System.Math.Ceiling(closestPosition.y)));
        }
    }
}
