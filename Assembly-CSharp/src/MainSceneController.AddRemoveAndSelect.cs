/*
 * Lets the user add, remove and select mechanisms in the assembly scene. Each mechanism model is
 * wrapped in a MechanismPresenter, which is kept in the Mechanisms list and in
 * AssemblyContext.Assembly. Mechanisms enter either from a serialized file, which is deserialized,
 * checked against robots already present and possibly swapped in for one, or from a type chosen in
 * the add menu, followed by a geometry import. In Swiss-type machine building mode, end effectors
 * must be connected to a robot, and if that fails the new mechanism is dropped again. Selection
 * state is shared through SelectedMechanism, LastSelectedMechanismTime and the relative connection
 * places: a second click on the same presenter within DoubleClickInterval opens an edit panel, and
 * unselecting resets that state.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Builder;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Data;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Helper.Data;
using Assets.Scripts.Helper.Scene;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using Assets.Scripts.Serialization.MechanismData;
using SFB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Localization.Tables;

public partial class MainSceneController : MonoBehaviour
{
    /// <summary>
    /// Returns the presenters from mechPresList whose Mechanism is one of the parent's child
    /// mechanisms, in the order of mechPresList. A presenter listed twice is returned twice. A
    /// parent with no children, or children without a presenter in the list, gives an empty list.
    /// </summary>
    private List<MechanismPresenter> GetChildMechanismsPresenters(List<MechanismPresenter> mechPresList, MechanismPresenter parentMechPres)
    {
        List<MechanismPresenter> result = new List<MechanismPresenter>();
        List<Mechanism> childMechs = parentMechPres.Mechanism.GetChildMechanisms();

        if (childMechs.Count > 0)
        {
            foreach (MechanismPresenter child in mechPresList)
            {
                foreach (Mechanism childMech in childMechs)
                {
                    if (childMech == child.Mechanism)
                    {
                        result.Add(child);
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// The end-effector tree is shown only when the assembly is in Swiss-type machine building mode
    /// and at least one presenter in Mechanisms holds an EndEffector; in every other case it is
    /// hidden.
    /// </summary>
    public void ChangeSTMEndEffectorsTreeViewVisibility()
    {
        bool stmEndEffectorInMechanisms = false;

        foreach (MechanismPresenter mechPres in Mechanisms)
        {
            if (mechPres.Mechanism is EndEffector)
            {
                stmEndEffectorInMechanisms = true;
                break;
            }
        }

        if (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.SwissTypeMachineBuilding &&
            stmEndEffectorInMechanisms)
        {
            STM_EndEffectorsTreeView.Show();
        }
        else
        {
            STM_EndEffectorsTreeView.Hide();
        }
    }

    /// <summary>
    /// Moves the mechanism's base node to a position the helper finds free of intersections, then
    /// writes that transform back to the model, so the scene and the model agree. A null presenter
    /// is ignored.
    /// </summary>
    private void CheckIfMechanismIntersectMechanism(MechanismPresenter mechanismPresenter)
    {
        if (!mechanismPresenter)
        {
            return;
        }

        // Only the scene object is moved here; without the next call the model would keep the old
        // base transform.
        mechanismPresenter.Base.NodeGO.transform.position = Helper.GetNonIntersectedMechanismPosition(mechanismPresenter);
        mechanismPresenter.Set_BaseTransform_FromPresenterToModel();
    }

    /// <summary>
    /// Loads a serialized mechanism, either from the given path or from a path picked in an
    /// open-file dialog, and adds it to the scene. Every exit path releases the UI block taken at
    /// the start, and exceptions are passed to Error instead of being rethrown.
    /// </summary>
    public async Task AddMechanismFromFile(string importedMechanismFileName = null)
    {
        BlockUI();
        try
        {
            // Closes the add-mechanism panel before any dialog is shown.
            AddMechanismMenu.SelectableAddMechanism.UnSelectPanel(false);

            // choise file
            if (importedMechanismFileName == null)
            {
                string captionText = await Localization.GetLocalizedString(Localization.StringsKeys.OpenFileDialog.OFDSelectSerializedMechanism);
                var extFilter = await PublicConstants.GetSerializedMechanismsSupportedExt();
                // Single selection, so only the first returned path is used. Cancelling leaves the
                // name null, and the method then does nothing beyond unblocking the UI.
                var fileNames = StandaloneFileBrowser.OpenFilePanel(captionText, "", extFilter, false);
                if (fileNames.Length > 0)
                {
                    importedMechanismFileName = fileNames[0];
                }
            }

            // A null, empty or missing path skips the whole import silently.
            if (importedMechanismFileName != null && importedMechanismFileName.Length > 0 && File.Exists(importedMechanismFileName))
            {
                bool replaceRobotMech = false;
                // The robots are captured before the new mechanism is added, so this list never
                // contains the incoming robot.
                List<MechanismPresenter> findedAlreadyAddedRobotMechs = Mechanisms.FindAll(m => m.Mechanism is Robot);

                Mechanism deserializedMechanism = await MechanismDataDeserializer.DeserializeMechanism(importedMechanismFileName);
                // A failed parse shows an error box and returns without touching the assembly.
                if (!deserializedMechanism)
                {
                    string messageBoxText = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBParseMechanismSourceError);
                    string messageBoxCaption = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBError);
                    string messageBoxOKButtonText = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBOk);
                    await UIContext.MessageBox.Show(messageBoxText, messageBoxCaption, null, messageBoxOKButtonText);
                    UnBlockUI();
                    return;
                }

                Robot addedRobot = deserializedMechanism as Robot;
                if (addedRobot != null)
                {
                    // Only the first existing robot's type is compared. Adding a robot of the same
                    // type, or adding one when no robot exists, skips every prompt.
                    if (findedAlreadyAddedRobotMechs.Count > 0 && ((Robot)findedAlreadyAddedRobotMechs[0].Mechanism).RobotType != addedRobot.RobotType)
                    {
                        // With exactly one existing robot of another type, the user may replace
                        // it; the right button (Yes) hides the old robot and marks it for
                        // replacement further down, and the left button cancels the import.
                        if (findedAlreadyAddedRobotMechs.Count == 1)
                        {
                            string messageBoxText1 = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBOnlySameBrands);
                            string messageBoxText2 = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBReplaceExistingRobot);
                            string messageBoxText = messageBoxText1 + "\n" + messageBoxText2;
                            string messageBoxCaption = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBWarning);
                            string messageBoxNoButtonText = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBNo);
                            string messageBoxYesButtonText = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBYes);
                            if (await UIContext.MessageBox.Show(messageBoxText, messageBoxCaption, messageBoxNoButtonText, messageBoxYesButtonText) == MessageBoxPanel.MessageBoxResult.RightButtonClick)
                            {
                                findedAlreadyAddedRobotMechs[0].Hide();
                                replaceRobotMech = true;
                            }
                            else
                            {
                                UnBlockUI();
                                return;
                            }
                        }
                        else
                        {
                            // With several existing robots of another type there is no replacement
                            // choice, only a warning, and the import stops.
                            string messageBoxText = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBOnlySameBrands);
                            string messageBoxCaption = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBWarning);
                            string messageBoxOKButtonText = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBOk);
                            await UIContext.MessageBox.Show(messageBoxText, messageBoxCaption, null, messageBoxOKButtonText);
                            UnBlockUI();
                            return;
                        }
                    }
                }

                // add mechanism to Assembly
                AssemblyContext.Assembly.AddMechanism(deserializedMechanism);

                // create mechanism presenter
                MechanismPresenter deserializedMechPres = new MechanismPresenter(deserializedMechanism, IsSTMEndEffector(deserializedMechanism.GetType()) ? HierarhySTMEndEffectorsTransform : HierarhyMechanismsTransform);

                // STM end effectors are parented under their own hierarchy transform and start
                // hidden.
                if (IsSTMEndEffector(deserializedMechanism.GetType()))
                {
                    deserializedMechPres.Hide();
                }

                // The presenter is registered in Mechanisms before its joints are built and before
                // the connection positions below are recalculated over that list.
                Mechanisms.Add(deserializedMechPres);

                // init mechanism objects:
                await MechanismPresenterBuilder.InitJoints(deserializedMechPres, deserializedMechPres.Mechanism.BaseNode);
                // Parents the base node under the assembly root after joint creation, so the base
                // node object already exists.
                deserializedMechPres.Base.NodeGO.transform.parent = AssemblyRootGO.transform; 
                deserializedMechPres.EnableVisualProperties();

                ChangeConnectionPositions(Mechanisms, ConnPlacePosition.Home);

                Helper.InitRobotAdditionalConnectors(deserializedMechPres);

                // Auto-alignment runs only when the loaded mechanism asks for an initial position
                // and the AutoAlign setting is on. The flag is then cleared so the mechanism is
                // not repositioned again.
                if (deserializedMechPres && deserializedMechPres.Mechanism.NeedCalculateInitPosition && SettingsContext.Instance.Settings.AutoAlign)
                {
                    CheckIfMechanismIntersectMechanism(deserializedMechPres);
                    deserializedMechPres.Mechanism.NeedCalculateInitPosition = false;
                }

                // The UI is unblocked before the end-effector step because that step may open the
                // target-robot selection dialog.
                UnBlockUI();

                EndEffector deserializedEndEffectorMech = deserializedMechanism as EndEffector;
                if (deserializedEndEffectorMech != null)
                {
                    // If the end effector cannot be attached to a robot, it is removed again
                    // without a confirmation prompt.
                    if (!await TryConnectEndEffectorToTargetRobot(deserializedMechPres))
                    {
                        await RemoveMechanismFromAssembly(deserializedMechPres, false);
                        return;
                    }

                    Robot targetRobot = deserializedEndEffectorMech.GetParentMechanism() as Robot;
                    // When the end effector was calibrated for another robot type than the one it
                    // now hangs on, its base model and TCP are re-expressed for the target robot's
                    // flange orientation.
                    if (targetRobot != null && deserializedEndEffectorMech.CalibrationData.RobotType != targetRobot.RobotType)
                    {
                        RobotType calibrationRobotType = deserializedEndEffectorMech.CalibrationData.RobotType;
                        // A calibration with an Unknown robot type is treated as Kuka for building
                        // the reference robot.
                        if (calibrationRobotType == RobotType.Unknown)
                        {
                            calibrationRobotType = RobotType.Kuka;
                        }

                        // The temporary robot exists only to read the flange orientation of the
                        // calibration robot type; it is never added to the assembly.
                        Robot temporaryRobot = Robot.IsCobot(calibrationRobotType) ? new Cobot6Axes() : new Robot6Axes();
                        temporaryRobot.ChangeRobotTypeAndKinematics(calibrationRobotType, true);

                        // Only the rotation of each robot's last node is kept, so positions of the
                        // flanges play no part in the compensation.
                        Matrix4x4 temporaryRobotMatrix = Matrix4x4.Rotate(temporaryRobot.GetNodeLocationFromBase(temporaryRobot.LastNode).rotation);
                        Matrix4x4 targetRobotMatrix = Matrix4x4.Rotate(targetRobot.GetNodeLocationFromBase(targetRobot.LastNode).rotation);
                        Matrix4x4 temporaryRobotToolMatrix = Matrix4x4.Rotate(MathUtils.EulerToQuaternion(temporaryRobot.AditionalToolTransform));
                        Matrix4x4 targetRobotToolMatrix = Matrix4x4.Rotate(MathUtils.EulerToQuaternion(targetRobot.AditionalToolTransform));
                        Matrix4x4 oldBaseNodeModelMatrix = deserializedEndEffectorMech.BaseNode.VisualModel.Location.Matrix;
                        // Moves the base model from the calibration robot's flange orientation to
                        // the target's. Trace: if both flanges have the same rotation,
                        // temporaryRobotMatrix.inverse * targetRobotMatrix is the identity and the
                        // new matrix equals the old one.
                        Matrix4x4 newBaseNodeModelMatrix = temporaryRobotMatrix.inverse * targetRobotMatrix * oldBaseNodeModelMatrix;
                        // Adds the difference between the two robots' additional tool rotations on
                        // top of the flange correction. This matrix is used only for the TCP, not
                        // for the base model.
                        Matrix4x4 compensateMatrix = temporaryRobotMatrix.inverse * targetRobotMatrix * temporaryRobotToolMatrix.inverse * targetRobotToolMatrix * oldBaseNodeModelMatrix;

                        // Reload new base node model
                        deserializedMechPres.ReloadNodeVisualModelLocation(deserializedEndEffectorMech.BaseNode, newBaseNodeModelMatrix);

                        // Cloned nodes of a composite end effector are moved by the same change
                        // from the old to the new base matrix.
                        if (deserializedEndEffectorMech is CompositeEndEffector)
                        {
                            deserializedMechPres.CompensateClonedNodes(oldBaseNodeModelMatrix, newBaseNodeModelMatrix);
                        }

                        // Compensate calibration TCP
                        if (!deserializedEndEffectorMech.IsCalibrationDataValid)
                        {
                            // Invalid calibration data is first filled from the TCP connection
                            // place, using the calibration robot type, so the compensation below
                            // has values to work on.
                            deserializedEndEffectorMech.SetValuesFromTCPConnectionPlaceToCalibrationData(calibrationRobotType);
                        }

                        deserializedEndEffectorMech.CompensateTCPLocationByNewBaseLocation(compensateMatrix, newBaseNodeModelMatrix, targetRobot);


                        // Refreshes the target robot's TCP marker after its end effector's TCP has
                        // changed.
                        Helper.UpdateRobotTCPVisualObject(targetRobot);
                    }
                }

                // Replacement runs only after the new robot exists in the scene, so its presenter
                // can take over the old robot's place and children.
                if (deserializedMechanism is Robot && replaceRobotMech && findedAlreadyAddedRobotMechs.Count > 0)
                {
                    MechanismPresenter mechToReplace = findedAlreadyAddedRobotMechs[0];
                    Mechanism parentMechanism = mechToReplace.Mechanism.GetParentMechanism();
                    // With a parent, the old robot's local base matrix is read before
                    // disconnecting, and the new robot is connected to the same parent and given
                    // that local matrix. Without a parent, the old robot's world matrix is copied.
                    if (parentMechanism)
                    {
                        Matrix4x4 existParentMatrix = mechToReplace.Base.Node.Location.Matrix;
                        DisconnectMechanismFromParent(mechToReplace);
                        ConnectMechanismToParent(deserializedMechPres.Mechanism, parentMechanism);
                        MathUtils.SetTransformFromLocalMatrix(deserializedMechPres.Base.NodeGO.transform, existParentMatrix);
                    }
                    else
                    {
                        MathUtils.SetTransformFromWorldMatrix(deserializedMechPres.Base.NodeGO.transform, mechToReplace.Base.NodeGO.transform.localToWorldMatrix);
                    }

                    // The children are moved to the new robot one by one, each keeping its local
                    // base matrix relative to its parent.
                    List<Mechanism> existChildren = mechToReplace.Mechanism.GetChildMechanisms();
                    // The comparison looks only at x: a child that is not an active end effector
                    // sorts before the other element, and an active end effector after it, so
                    // active end effectors tend to be reconnected last.
                    existChildren.Sort((x, y) =>
                    {
                        EndEffector xEE = x as EndEffector;
                        if (xEE is null || !xEE.IsActiveEffector)
                        {
                            return -1;
                        }
                        else
                        {
                            return 1;
                        }
                    });
                    foreach (Mechanism child in existChildren)
                    {
                        Matrix4x4 existChildMatrix = child.BaseNode.Location.Matrix;
                        MechanismPresenter childPres = Helper.FindMechanismPresenterByMechanism(child);
                        // Children without a presenter are skipped and stay connected to the old
                        // robot.
                        if (childPres)
                        {
                            DisconnectMechanismFromParent(childPres);
                            ConnectMechanismToParent(childPres, deserializedMechPres);
                            MathUtils.SetTransformFromLocalMatrix(childPres.Base.NodeGO.transform, existChildMatrix);

                            // Change parent Hierarchy
                            if (childPres.HierarchyGO)
                            {
                                // Moves the child's tree-view entry under the new robot so the
                                // hierarchy view matches the new connection.
                                childPres.HierarchyGO.transform.parent = deserializedMechPres.HierarchyGO.transform;
                            }
                        }
                    }

                    // The old robot is removed without confirmation, after its children have been
                    // disconnected from it and reconnected to the new robot.
                    await RemoveMechanismFromAssembly(mechToReplace, false);
                }

                // Listeners are told about the loaded mechanism before the assembly's data-changed
                // event is raised.
                OnMechanismLoaded?.Invoke(deserializedMechPres);

                // data changed event
                AssemblyContext.Assembly.InvokeDataChanged();
            }
        }
        catch (Exception e)
        {
            // Any exception in the import is reported through Error, and the method still reaches
            // the unblock below.
            Error(e, false);
        }

        UnBlockUI();
    }

    /// <summary>
    /// Creates an empty mechanism of the given type, adds it to the scene and opens the geometry
    /// import for it, either from a command file or from a multi-select file dialog. If the
    /// end-effector connection fails or no file is chosen, StopAddMechanism is called.
    /// </summary>
    public async Task AddMechanism(Type mechType, string importGeometriesCommandFn = null)
    {
        // STM end effectors use their own tree view and hierarchy transform; every other type uses
        // the main mechanisms tree.
        TreeView actualTreeView = IsSTMEndEffector(mechType) ? STM_EndEffectorsTreeView : MechanismsTree;
        Transform actualHierarhyMechanismsTransform = IsSTMEndEffector(mechType) ? HierarhySTMEndEffectorsTransform : HierarhyMechanismsTransform;
        AddMechanismMenu.SelectableAddMechanism.UnSelectPanel(false);
        // A type that fails the allowed-for-add check stops here, before anything is created.
        if (!IsMechanismAllowedForAddCheck(mechType))
        {
            return;
        }

        Mechanism addedMechanism = Mechanism.CreateMechanism(mechType);
        // The caption is the localized readable name of the created type.
        addedMechanism.Caption = await Localization.GetLocalizedString(PublicConstants.GetMechanismReadableNameByType(addedMechanism.GetType()));

        MechanismPresenter addedMechanismPresenter = new MechanismPresenter(addedMechanism, actualHierarhyMechanismsTransform);
        
        if (IsSTMEndEffector(addedMechanism.GetType()))
        {
            addedMechanismPresenter.Hide();
        }
        
        if (addedMechanism is Robot)
        {
            // A new robot takes the type of the assembly's selected main robot, if there is one,
            // so new robots keep the same type as that robot.
            if (AssemblyContext.Assembly.SelectedMainRobot)
            {
                ((Robot)addedMechanism).SetRobotType(AssemblyContext.Assembly.SelectedMainRobot.RobotType, true);
            }
        }

        Mechanisms.Add(addedMechanismPresenter);

        // init mechanism nodes:
        await MechanismPresenterBuilder.InitJoints(addedMechanismPresenter, addedMechanism.BaseNode);

        addedMechanismPresenter.Base.NodeGO.transform.parent = AssemblyRootGO.transform;

        // Unlike the file import, the model is added to the assembly only after its presenter is
        // listed and its joints are built.
        AssemblyContext.Assembly.AddMechanism(addedMechanism);

        if (addedMechanism is CompositeEndEffector)
        {
            CompositeEndEffector addedCEE = addedMechanism as CompositeEndEffector;
            // A composite end effector's base node is registered as ignoring collisions with
            // itself.
            AssemblyContext.Assembly.AddIgnoreCollision(addedCEE.BaseNode, addedCEE.BaseNode, true, true);
        }

        // Outside STM building mode, or for non-end-effectors, this always succeeds. Otherwise a
        // failure, such as no robot in the assembly, aborts the add.
        if (!await TryConnectEndEffectorToTargetRobot(addedMechanismPresenter))
        {
            StopAddMechanism();
            return;
        }

        // Open import file dialog
        if (importGeometriesCommandFn != null && File.Exists(importGeometriesCommandFn))
        {
            UnSelectMechanism();
            // clampers and effectors will not auto align, they will align after geometries imports
            if (!(addedMechanism is EndEffector))
            {
                addedMechanism.NeedCalculateInitPosition = true;
            }
            actualTreeView.Refresh(false);
            // Only the command-file branch re-sorts the tree drawers to the origin hierarchy
            // order.
            actualTreeView.SortDrawersByOriginHierarchy();
            OnMechanismLoaded?.Invoke(addedMechanismPresenter);

            BlockUI();
            // Swiss-type machines are edited through the STM parameters panel and the STM 3D-model
            // mode; every other type uses the general mechanism panel.
            if (addedMechanism is SwissTypeMachine)
            {
                await STM_ParametersPanel.Edit(addedMechanismPresenter, true);
                SwitchSceneMode(SceneMode.STM_Edit3DModel);
                await STM_ParametersPanel.Edit3DModelPanel.AddFromCommandFile(importGeometriesCommandFn);
            }
            else
            {
                await MechanismParametersPanel.Edit(addedMechanismPresenter, true);
                SwitchSceneMode(SceneMode.Edit3DModel);
                await MechanismParametersPanel.EditMechanism3DModelPanel.AddFromCommandFile(importGeometriesCommandFn);
            }
            UnBlockUI();
        }
        else
        {
            string captionText = await Localization.GetLocalizedString(Localization.StringsKeys.OpenFileDialog.OFDTextSelectFile);
            var extFilter = await PublicConstants.GetAllSupportedFilesExt();
            // Multi-select is enabled, so all chosen files are passed to the 3D-model panel
            // together.
            string[] files = StandaloneFileBrowser.OpenFilePanel(captionText, "", extFilter, true);
            if (files.Length > 0)
            {
                UnSelectMechanism();
                // clampers and effectors will not auto align, they will align after geometries imports
                if (!(addedMechanism is EndEffector))
                {
                    addedMechanism.NeedCalculateInitPosition = true;
                }
                actualTreeView.Refresh(false);
                OnMechanismLoaded?.Invoke(addedMechanismPresenter);

                BlockUI();
                if (addedMechanism is SwissTypeMachine)
                {
                    await STM_ParametersPanel.Edit(addedMechanismPresenter, true);
                    SwitchSceneMode(SceneMode.STM_Edit3DModel);
                    await STM_ParametersPanel.Edit3DModelPanel.AddFile(files);
                }
                else
                {
                    await MechanismParametersPanel.Edit(addedMechanismPresenter, true);
                    SwitchSceneMode(SceneMode.Edit3DModel);
                    await MechanismParametersPanel.EditMechanism3DModelPanel.AddFile(files);
                }
                UnBlockUI();
            }
            else
            {
                // Cancelling the dialog calls StopAddMechanism instead of leaving an empty
                // mechanism in place.
                StopAddMechanism();
            }
        }
    }

    /// <summary>
    /// Returns true without acting when the presenter is null, when the assembly is not in
    /// Swiss-type machine building mode, or when the mechanism is not an end effector. Otherwise it
    /// returns true only after connecting the end effector to a robot.
    /// </summary>
    private async Task<bool> TryConnectEndEffectorToTargetRobot(MechanismPresenter endEffectorMech)
    {
        if (!endEffectorMech || AssemblyContext.Assembly.Mode != Assembly.AssemblyMode.SwissTypeMachineBuilding)
        {
            return true;
        }

        // automatically connect EndEffectors to main robot type
        if (endEffectorMech.Mechanism is EndEffector)
        {
            // get assembled main robots
            List<Robot> mainRobots = AssemblyContext.Assembly.GetMechanisms<Robot>();
            // With no robot in the assembly, an end effector has nothing to attach to, so the
            // caller's add fails.
            if (mainRobots.Count == 0)
            {
                return false;
            }

            // if we have more then one main robot - show dialog window for select target robot
            Robot mainRobot;
            if (mainRobots.Count > 1)
            {
                // With more than one robot the user chooses the target. A null result falls
                // through to the false return below.
                mainRobot = await UIContext.SelectEndEffectorTarget.SelectTargetRobot(mainRobots);
            }
            else
            {
                mainRobot = mainRobots[0];
            }

            if (mainRobot)
            {
                MechanismPresenter mainRobotPresenter = Helper.FindMechanismPresenterByMechanism(mainRobot);

                // The robot must also have a presenter; otherwise the connection is not made and
                // false is returned.
                if (mainRobotPresenter)
                {
                    // set visual hierarchy transformation
                    if (endEffectorMech.HierarchyGO && mainRobotPresenter.HierarchyGO)
                    {
                        // The tree-view entry is moved only when both sides have a hierarchy
                        // object; the model connection below is made either way.
                        endEffectorMech.HierarchyGO.transform.parent = mainRobotPresenter.HierarchyGO.transform;
                    }

                    ConnectMechanismToParent(endEffectorMech.Mechanism, mainRobot);
                    // Clearing the flag stops auto-alignment from moving an end effector that has
                    // just been attached to a robot.
                    endEffectorMech.Mechanism.NeedCalculateInitPosition = false;
                    return true;
                }
            }

            return false;
        }

        return true;
    }

    // Remove mechanism from scene
    public async Task<bool> RemoveSelectedMechanism()
    {
        // Uses the default, so the user is always asked before the selected mechanism is removed.
        return await RemoveMechanismFromAssembly(SelectedMechanism);
    }

    // Remove mechanism from scene with or without confirmation
    public async Task<bool> RemoveMechanismFromAssembly(MechanismPresenter mechanism, bool showConfirmationDialog = true)
    {
        // A null presenter or a presenter without a model returns false and changes nothing.
        if (!mechanism || !mechanism.Mechanism)
        {
            return false;
        }

        // An STM end effector in use in at least one socket always gets its own prompt, even when
        // showConfirmationDialog is false. Confirming also removes those usages.
        if (IsSTMEndEffector(mechanism.Mechanism.GetType()) && STMEndEffectorsContext.Instance.FindEndEffectorUsageCount(mechanism.Mechanism.GUID) > 0)
        {
            string messageBoxText = await PhraseResolver.ResolvePhrase(Localization.StringsKeys.Message.MBSTMEESelectedInSocketRemoveConfirm, mechanism.Mechanism.Caption);
            string messageBoxCaption = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBWarning);
            string messageBoxNoText = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBCancel);
            string messageBoxYesText = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBOk);

            if (await UIContext.MessageBox.Show(messageBoxText, messageBoxCaption, messageBoxNoText, messageBoxYesText) == MessageBoxPanel.MessageBoxResult.RightButtonClick)
            {
                STMEndEffectorsContext.Instance.RemoveEndEffectorUsages(mechanism.Mechanism.GUID);
            }
            else
            {
                return false;
            }
        }
        else if (showConfirmationDialog)
        {
            string messageBoxText = await PhraseResolver.ResolvePhrase(Localization.StringsKeys.Message.MBWillRemovedFromAssembly, mechanism.Mechanism.Caption);
            string messageBoxCaption = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBWarning);
            string messageBoxNoText = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBCancel);
            string messageBoxYesText = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBOk);

            // Any answer other than the right button (OK) cancels the removal.
            if (await UIContext.MessageBox.Show(messageBoxText, messageBoxCaption, messageBoxNoText, messageBoxYesText) != MessageBoxPanel.MessageBoxResult.RightButtonClick)
            {
                return false;
            }
        }

        // Unselecting first clears panels, highlights and relative connection places, and returns
        // the scene to Main mode before the mechanism is taken apart.
        UnSelectMechanism();

        // unselect mechanism
        if (SelectedMechanism && SelectedMechanism == mechanism)
        {
            SelectedMechanism = null;
        }

        // unselect relative connection places
        if (RelativeBaseConnectionPlace && RelativeBaseConnectionPlace.Owner.Owner == mechanism)
        {
            RelativeBaseConnectionPlace = null;
        }

        if (RelativeTargetConnectionPlace && RelativeTargetConnectionPlace.Owner.Owner == mechanism)
        {
            RelativeTargetConnectionPlace = null;
        }

        if (mechanism.Mechanism is EndEffector)
        {
            EndEffector endEffector = mechanism.Mechanism as EndEffector;
            Robot mainRobot = endEffector.GetParentMechanism() as Robot;
            // The count still includes this end effector because it is not yet disconnected; a
            // count of one means it is the robot's last end effector, so the robot's TCP marker is
            // hidden.
            if (mainRobot != null && mainRobot.GetChildMechanismsByType<EndEffector>().Count == 1)
            {
                Helper.HideRobotMechanismTCP(mainRobot);
            }
        }

        // remove all mechanism connections
        RemoveMechanismConnections(mechanism);

        // remove from Assembly
        AssemblyContext.Assembly.RemoveMechanism(mechanism.Mechanism);

        // remove from model
        Mechanisms.Remove(mechanism);

        SelectedMechanismPanel.ClearSelection();
        mechanism.RemoveLinks();

        OnMechanismRemoved?.Invoke();
        OnMechanismUnSelected?.Invoke();
        // Events fire only after the mechanism is gone, so listeners see the updated lists.
        AssemblyContext.Assembly?.InvokeDataChanged();
        return true;
    }

    /// <summary>
    /// Resolves the model's presenter and selects it; if none is found the other overload ignores
    /// the null.
    /// </summary>
    private void SelectMechanism(Mechanism mechanism)
    {
        SelectMechanism(Helper.FindMechanismPresenterByMechanism(mechanism));
    }

    /// <summary>
    /// async void, so callers cannot await it; edit panels opened here finish on their own.
    /// </summary>
    private async void SelectMechanism(MechanismPresenter mechanism)
    {
        if (!mechanism)
        {
            return;
        }

        // if double click - show edit menu
        if (SelectedMechanism == mechanism && (Time.time - LastSelectedMechanismTime) < DoubleClickInterval)
        {
            SelectedMechanism.IsSelected = false;
            BlockUI();
            // Only SwissType2FBMachine uses the STM panel here, while the scene-mode choice below
            // tests for SwissTypeMachine.
            if (mechanism.Mechanism is SwissType2FBMachine)
            {
                await STM_ParametersPanel.Edit(SelectedMechanism, false);
            }
            else
            {
                await MechanismParametersPanel.Edit(SelectedMechanism, false);
            }
            UnBlockUI();

            // change scene mode
            if (SelectedMechanism.Mechanism is EndEffector)
            {
                // End effectors get the TCP edit mode, in its STM variant in Swiss-type machine
                // building mode.
                SwitchSceneMode(AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.SwissTypeMachineBuilding ?
                                SceneMode.STM_EditTCP :
                                SceneMode.EditTCP);
            }
            else if (SelectedMechanism.Mechanism is FixedObject)
            {
                SwitchSceneMode(SceneMode.Edit3DModel);
            }
            else if (mechanism.Mechanism is SwissTypeMachine)
            {
                // Entering STM kinematic editing first removes the STM end effectors through their
                // context.
                STMEndEffectorsContext.Instance.RemoveSTMEndEffectors();
                SwitchSceneMode(SceneMode.STM_EditKinematic);
            }
            else
            {
                SwitchSceneMode(SceneMode.EditKinematic);
            }
        }
        else
        {
            // set 3d view mode to 'Select'
            SwitchSceneMode(SceneMode.Main);

            // update last clicked time
            LastSelectedMechanismTime = Time.time;

            if (SelectedMechanism == mechanism)
            {
                return;
            }
                
            if (SelectedMechanism)
            {
                // Turns off additional-connector visuals on the previous selection before
                // switching.
                Helper.CheckMechanismAdditionalConnectorsVisualization(SelectedMechanism, false);
            }
            SelectedMechanism = mechanism;

            // An STM end effector becomes SelectedMechanism but gets no highlight, no panel data
            // and no selected event.
            if (!IsSTMEndEffector(SelectedMechanism.Mechanism.GetType()))
            {
                // set color swatches
                HighlightMechanism(SelectedMechanism);

                // populate data to panel
                SelectedMechanismPanel.SetRelative(SelectedMechanism);
                SelectedMechanismPanel.Select(mechanism);

                Helper.CheckMechanismAdditionalConnectorsVisualization(SelectedMechanism, true);

                OnMechanismSelected?.Invoke(mechanism);
            }
        }
    }

    /// <summary>
    /// Clears the selection and everything tied to it. Pass false to keep the tree views' current
    /// selection, for example when the tree itself started the change.
    /// </summary>
    private void UnSelectMechanism(bool resetMechanismsTree = true)
    {
        if (resetMechanismsTree)
        {
            MechanismsTree.Select(null);
            STM_EndEffectorsTreeView.Select(null);
        }

        CameraOrbit.IsDisabled = false;
        // Runs before SelectedMechanism is cleared, so the connector visuals of the outgoing
        // selection are the ones turned off.
        Helper.CheckMechanismAdditionalConnectorsVisualization(SelectedMechanism, false);

        SelectedMechanismPanel.ClearSelection();

        OnMechanismUnSelected?.Invoke();

        UnHighlightAllMechanisms();

        SelectedMechanism = null;

        ChangeRelativeConnectorsVisibility(false);
        RelativeBaseConnectionPlace = null;
        RelativeTargetConnectionPlace = null;

        WorldAxes.Show();

        SwitchSceneMode(SceneMode.Main);
    }

    /// <summary>
    /// The presenter is held in a local because UnSelectMechanism sets SelectedMechanism to null.
    /// With the selection empty, the following SelectMechanism call takes the single-click path and
    /// fully selects the presenter again, not the double-click edit path.
    /// </summary>
    public void ReselectMechanism()
    {
        if (SelectedMechanism)
        {
            MechanismPresenter tempPresenter = SelectedMechanism;
            UnSelectMechanism();
            SelectMechanism(tempPresenter);
        }
    }
}
