/*
 * Imports a machine scheme XML into the scene and saves the current assembly back to a scheme.
 * ImportFromXML runs a load session: it deserializes the scheme, picks the assembly mode from what
 * the scheme contains and loads mechanisms into presenters the way that mode needs. It then wires
 * joints, child mechanisms, connectors and the floor. It leaves through one of three labels
 * (cancelImport, error, success), and each of them unblocks the UI and clears
 * AssemblyContext.LoadSession. SaveAssembly validates the assembly inside a save session and hands
 * off to a per-mode save method, while AddNewMechanismToParentNode writes a mechanism and,
 * recursively, its connected children under a parent scheme node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Builder;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Data;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using Assets.Scripts.Serialization.MachineScheme;
using static Assets.Scripts.Model.Assembly.Assembly;
using Localization = Assets.Scripts.Controller.Context.Localization.Localization;
using MachineSchemeData = Assets.Scripts.Serialization.MachineScheme.MachineSchemeData;

public partial class MainSceneController : MonoBehaviour
{
    /// <summary>
    /// Failures after the UI is blocked do not escape as exceptions: each one jumps to the error
    /// label, which logs it and, unless silent is set, shows a message box. Silent mode also
    /// refuses milling schemes that have no MachineMakerVersion node.
    /// </summary>
    public async Task ImportFromXML(string pathToXml, bool silent = false)
    {
        // A true result abandons the import before the scene is reset or the UI is blocked, so
        // nothing has to be undone.
        if (await CheckIfNeedSaveScheme())
            return;

        // Simulation is stopped and the old model and scene are cleared before BlockUI. Every
        // later exit path calls UnBlockUI to pair with it.
        Assets.Scripts.Controller.Context.UI.UIContext.ToolBarPanel.StopSimulation(false, this);
        ResetModel();
        ResetScene();
        BlockUI();

        // The generic error message and title are fetched before the try block, so the error label
        // always has text. More specific branches overwrite errorMsg before they jump.
        string errorMsg = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBLoadSchemeError);
        string errorTitle = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBError);

        try
        {
            MLogger.Log($"Start import {pathToXml}");

            // The session must be started and filled by SetSCCollectionItems before any use of
            // Schema, MachineCollectionItem or XMLSchemeFolder below.
            AssemblyContext.LoadSession.Start();
            List<SCType> scCollectionItems = MachineSchemeDeserializer.LoadSCCollectionItemsFromPath(pathToXml, false);
            if (scCollectionItems.Count == 0)
            {
                errorMsg = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBLoadMainSchemeDaraError);
                goto error;
            }
            AssemblyContext.LoadSession.SetSCCollectionItems(scCollectionItems, pathToXml);

            // The GUID node is read now but only applied to the assembly after mechanisms have
            // loaded successfully.
            SCType guidNodes = AssemblyContext.LoadSession.MachineCollectionItem.GetChildByType("GUID");

            //Ищем в схеме картинку
            var imageNode = AssemblyContext.LoadSession.MachineCollectionItem.GetChildByType("Image");
            if (imageNode != null && imageNode.DefaultValue != null && imageNode.DefaultValue.Length > 0)
            {
                // The image name is resolved against the scheme's folder with a backslash
                // separator. For example, a scheme in folder D and image "p.png" gives "D\p.png".
                // The preview path is set only if that file exists.
                string path = Path.GetDirectoryName(pathToXml) + "\\" + imageNode.DefaultValue;
                if(File.Exists(path))
                {
                    AssemblyContext.Assembly.PreviewPictureFileName = path;
                }
            }

            //Здесь будем хранить добавляемые презентеры
            List<MechanismPresenter> addedMechanismsPresenters = new List<MechanismPresenter>();

            // These two flags decide the assembly mode below. A robot mechanism takes priority
            // over a Swiss-type machine.
            bool isSchemeContainsRobotMechanism = MachineSchemeDataConverter.IsSchemeContainsRobotMechanism(AssemblyContext.LoadSession.Schema);
            bool isSchemeContainsSwissTypeMachine = MachineSchemeData.SwissTypeMachineData.IsSchemeContainsSwissType2FBMachine(AssemblyContext.LoadSession.Schema);
            var machineMakerVersionNode = AssemblyContext.LoadSession.MachineCollectionItem.GetChildById("MachineMakerVersion");
            
            if (machineMakerVersionNode != null)
            {
                MLogger.Log("Finded machine maker verison param: " + machineMakerVersionNode.DefaultValue);
            }

            //Проверяем на совместимость если схема для робота
            if (isSchemeContainsRobotMechanism)
            {
                // A robot scheme without a MachineMakerVersion node is rejected outright.
                if (machineMakerVersionNode == null)
                {
                    errorMsg = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBUnsupportedRobotScheme);
                    goto error;
                }
            }

            //Проверяем ведущий ли робот, если да то переводим только в режим робота
            var machineMakerSettings = AssemblyContext.LoadSession.MachineCollectionItem.GetChildById("MachineMakerSettings");
            // The SCType's conversion to bool serves as the presence test here, as it does
            // elsewhere in this file.
            if (machineMakerSettings)
            {
                var leadsEditedManuallyNodes = machineMakerSettings.FindNodesById("LeadsEditedManually");
                // The setting changes only when exactly one LeadsEditedManually node exists and
                // its value parses as a bool. Otherwise the current value is kept.
                if (leadsEditedManuallyNodes.Count == 1 && bool.TryParse(leadsEditedManuallyNodes[0].DefaultValue, out bool needLeadsEditedManually))
                {
                    AssemblyContext.Assembly.LeadsEditedManually = needLeadsEditedManually;
                }
            }

            // The mode is switched only when it differs from the current one. A scheme with
            // neither a robot nor a Swiss-type machine falls through to milling mode.
            if (isSchemeContainsRobotMechanism && AssemblyContext.Assembly.Mode != AssemblyMode.RobotCellBuilding)
            {
                UIContext.ToolBarPanel.AssemblyModeController.ChangeAssemblyMode(AssemblyMode.RobotCellBuilding, true);
            }
            else if (!isSchemeContainsRobotMechanism && isSchemeContainsSwissTypeMachine
                && AssemblyContext.Assembly.Mode != AssemblyMode.SwissTypeMachineBuilding)
            {
                UIContext.ToolBarPanel.AssemblyModeController.ChangeAssemblyMode(AssemblyMode.SwissTypeMachineBuilding, true);
            }
            else if (!isSchemeContainsRobotMechanism && !isSchemeContainsSwissTypeMachine
                && AssemblyContext.Assembly.Mode != AssemblyMode.MillingMachineBuilding)
            {
                UIContext.ToolBarPanel.AssemblyModeController.ChangeAssemblyMode(AssemblyMode.MillingMachineBuilding, true);
            }

            // A milling scheme without a maker version counts as manually created. A silent import
            // fails here. Otherwise the user sees a warning, and the import continues after it is
            // dismissed.
            if (AssemblyContext.Assembly.Mode == AssemblyMode.MillingMachineBuilding && machineMakerVersionNode == null)
            {
                // required user confirmation
                MLogger.Log("Finded manually created machine schema", LogLevels.Warning);

                if (silent)
                {
                    errorMsg = "[Silent] Manually created scheme importing is blocked";
                    goto error;
                }

                await UIContext.MessageBox.Show(
                    await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBManuallyCreatedMachine),
                    await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBWarning),
                    null, await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBOk));
            }

            // In robot mode, each top-level child of the schema is loaded separately against the
            // scheme folder.
            if (AssemblyContext.Assembly.Mode == AssemblyMode.RobotCellBuilding)
            {
                //Загружаем мехи для схемы как для робота
                foreach (SCType child in AssemblyContext.LoadSession.Schema.Childs)
                {
                    List<Mechanism> mechanisms = await MachineSchemeDataConverter.LoadMechanismFromXML(child, AssemblyContext.LoadSession.XMLSchemeFolder);

                    //Если есть основной робот то загоняем его в начало списка
                    var tempMainRobot = mechanisms.Find(m => m is Robot robot && robot.IsMainRobotInAssembly);
                    // The main robot is moved to the front of its batch so it is added to the
                    // assembly before the mechanisms loaded with it.
                    if (tempMainRobot)
                    {
                        mechanisms.Remove(tempMainRobot);
                        mechanisms.Insert(0, tempMainRobot);
                    }

                    foreach (Mechanism mechanism in mechanisms)
                    {
                        AssemblyContext.Assembly.AddMechanism(mechanism);
                        addedMechanismsPresenters.Add(new MechanismPresenter(mechanism, HierarhyMechanismsTransform));
                    }
                }

                // Only presenters whose mechanism has no parent start the compensation, which then
                // recurses down through their children.
                foreach (MechanismPresenter presenter in addedMechanismsPresenters)
                {
                    if (!presenter.Mechanism.GetParentMechanism())
                        CompensateChildMechanismsPosition(presenter.Mechanism);
                }
            }

            //Загружаем станок
            else if (AssemblyContext.Assembly.Mode == AssemblyMode.MillingMachineBuilding)
            {
                // In milling mode, the whole schema is loaded in one call instead of child by
                // child.
                var loadedMechanisms = await MachineSchemeDataConverter.LoadMechanismFromXML(AssemblyContext.LoadSession.Schema, AssemblyContext.LoadSession.XMLSchemeFolder, true);
                foreach (var mechanism in loadedMechanisms)
                {
                    // A mechanism with more than four nodes needs the CNC_Milling license. This
                    // message uses the English string rather than a localized one, and mechanisms
                    // already added here are dropped by ResetModel on the error path.
                    if (mechanism.Nodes.Count > 4 && !ApplicationContext.LicenseConfiguration.CNC_Milling)
                    {
                        errorMsg = Localization.GetEnglishStringValue(Localization.StringsKeys.Message.MBMillMachinesRestriction);
                        goto error;
                    }

                    AssemblyContext.Assembly.AddMechanism(mechanism);
                    addedMechanismsPresenters.Add(new MechanismPresenter(mechanism, HierarhyMechanismsTransform));
                }
            }
            
            //Загружаем швабурку
            else if (AssemblyContext.Assembly.Mode == AssemblyMode.SwissTypeMachineBuilding)
            {
                var stmMechanisms = await MachineSchemeData.SwissTypeMachineData.LoadSwissTypeMachineFromXML(AssemblyContext.LoadSession);
                foreach (Mechanism stmMechanism in stmMechanisms)
                {
                    AssemblyContext.Assembly.AddMechanism(stmMechanism);
                    // Swiss-type end effectors are parented under their own hierarchy transform
                    // and start hidden. They are shown later by ShowSTMEndEffectors.
                    Transform hierarchyMechanismsTransform = IsSTMEndEffector(stmMechanism.GetType()) ? HierarhySTMEndEffectorsTransform : HierarhyMechanismsTransform;
                    MechanismPresenter tempMechanismPresenter = new MechanismPresenter(stmMechanism, hierarchyMechanismsTransform);
                    addedMechanismsPresenters.Add(tempMechanismPresenter);
                    if (IsSTMEndEffector(stmMechanism.GetType()))
                        tempMechanismPresenter.Hide();
                }
            }

            // Cancellation is polled at several checkpoints between stages. Each poll leads to
            // cancelImport, which resets the model instead of leaving a half-built assembly.
            if (AssemblyContext.LoadSession.IsCancelImportRequested)
                goto cancelImport;

            if (addedMechanismsPresenters.Count == 0)
            {
                errorMsg = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBMechanismsNotFound);
                goto error;
            }

            //Если все ОК то добавляем добавленные презентеры в список Mechanisms
            Mechanisms.AddRange(addedMechanismsPresenters);

            AssemblyContext.Assembly.SetXMLFileName(pathToXml);
            // A missing or empty GUID in the scheme is replaced with a new GUID wrapped in braces.
            if (guidNodes != null && guidNodes.DefaultValue != null && guidNodes.DefaultValue.Length > 0)
                AssemblyContext.Assembly.Guid = guidNodes.DefaultValue;
            else
                AssemblyContext.Assembly.Guid = "{" + Guid.NewGuid() + "}";

            AssemblyContext.Assembly.Id = AssemblyContext.LoadSession.MachineCollectionItem.Id;

            MachineSchemeDataConverter.LoadAssemblySettings(AssemblyContext.LoadSession.MachineCollectionItem);

            if (AssemblyContext.LoadSession.IsCancelImportRequested)
                goto cancelImport;

            //Инитим соединения для загруженных
            foreach (var mechanismPresenter in addedMechanismsPresenters)
            {
                // Joints are initialized before node presenters are sorted and the base is
                // reparented under AssemblyRootGO. OnMechanismLoaded fires only once a presenter
                // is fully set up.
                await MechanismPresenterBuilder.InitJoints(mechanismPresenter, mechanismPresenter.Mechanism.BaseNode);
                MechanismPresenterBuilder.SortMechaismNodePresenters(mechanismPresenter);
                mechanismPresenter.Base.NodeGO.transform.parent = AssemblyRootGO.transform;
                mechanismPresenter.EnableVisualProperties();
                OnMechanismLoaded?.Invoke(mechanismPresenter);

                if (AssemblyContext.LoadSession.IsCancelImportRequested)
                    goto cancelImport;
            }

            //Импортируем дочерние мехи в схеме
            ProcessChildMechanisms();

            foreach (MechanismPresenter presenter in Mechanisms)
            {
                if (presenter.Mechanism is Robot)
                {
                    Helper.InitRobotAdditionalConnectors(presenter);
                }
            }

            if (AssemblyContext.LoadSession.IsCancelImportRequested)
                goto cancelImport;

            if (!isSchemeContainsRobotMechanism && isSchemeContainsSwissTypeMachine)
            {
                // Swiss-type end effectors, hidden during loading, are shown here for schemes
                // without a robot.
                await STMEndEffectorsContext.Instance.ShowSTMEndEffectors(FindSTMMechanismPresenter());
            }

            // All connections are moved to their Home placement before the floor is drawn.
            ChangeConnectionPositions(Mechanisms, ConnPlacePosition.Home);

            if (AssemblyContext.LoadSession.IsCancelImportRequested)
                goto cancelImport;

            Floor.DrawFloor(AssemblyRootGO);
            
            // The scheme is recorded as recently opened, and the settings file is saved
            // immediately.
            SettingsContext.Instance.Settings.AddNewOpenedScheme(pathToXml);
            SettingsContext.Instance.Settings.Save(PublicConstants.SETTINGS_FILEPATH);
        }
        catch (Exception ex)
        {
            Error(ex);
            // Long exception messages are shortened for the message box. A 100-character message
            // becomes its first 77 characters plus "...", which is 80 in all. An empty message
            // keeps the generic text.
            if (ex.Message != null && ex.Message.Length > 0)
                errorMsg = ex.Message.Length > 77 ? ex.Message.Substring(0, 77) + "..." : ex.Message;
            goto error;
        }

        goto success;

// The cancel path shows no message. It resets the model, unblocks the UI and clears the session.
cancelImport:
        MLogger.Log($"[ImportFromXML] Scheme import canceled", LogLevels.Info, true);
        ResetModel();
        UnBlockUI();
        AssemblyContext.LoadSession.Clear();
        return;
        
error:
        while(AssemblyContext.LoadSession.IsStartedCheckForImportCancellation)
            await Task.Yield();
        if (AssemblyContext.LoadSession.IsCancelImportRequested)
            goto cancelImport;
        
        MLogger.Log($"[ImportFromXML] Scheme import error: {errorMsg}", LogLevels.Info, true);
        ResetModel();
        UnBlockUI();

        if (!silent)
            await UIContext.MessageBox.Show(errorMsg, errorTitle, null, await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBOk));

        AssemblyContext.LoadSession.Clear();
        return;
        
success:
        while(AssemblyContext.LoadSession.IsStartedCheckForImportCancellation)
             await Task.Yield();
        if (AssemblyContext.LoadSession.IsCancelImportRequested)
            goto cancelImport;

        MLogger.Log($"[ImportFromXML] Scheme import success: {pathToXml}", LogLevels.Info, true);

        UnBlockUI();

        // The camera zooms to fit the newly loaded assembly only after the UI is unblocked.
        MainCamera.GetComponent<CameraOrbit>().ZoomExtents(false, true);

        AssemblyContext.LoadSession.Clear();
    }
    

    
    /// <summary>
    /// Rewrites a flagged child's base matrix from world space into the frame of its connection
    /// parent by premultiplying with the inverse of the parent's world matrix. For example, with
    /// parent world matrix P and child world matrix W, the stored matrix becomes P⁻¹·W.
    /// </summary>
    private void CompensateChildMechanismsPosition(Mechanism parentMechanism)
    {
        //Компенсируем смещение дочерних механизмов относительно родительского механизма если был загружен схемой
        foreach (Mechanism childMechanism in parentMechanism.GetChildMechanisms())
        {
            if(childMechanism is EndEffector)
                return;

             //ЭТО КОСТЫЛЬ!
            if(childMechanism.GetBoolValueFromAdditionalData("NeedCompensateFromWorldPosition"))
            {
                ConnectionPlace childConnPlace = childMechanism.IncomingBaseConnectionPlace;
                if (!childConnPlace.IsEmpty())
                {
                    childMechanism.BaseNode.Location.Matrix = childConnPlace.Connection.Parent.World.inverse * childMechanism.BaseNode.Location.Matrix;
                    CompensateChildMechanismsPosition(childMechanism);
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when validation passes and the per-mode save reports success. In silent
    /// mode the UI is not blocked, and silent is passed to the validator. Exceptions are logged
    /// through Error and leave the result false.
    /// </summary>
    public async Task<bool> SaveAssembly(bool saveAsToFolder = false, bool needCheckForEndEffectors = true, bool silent = false)
    {
        bool saveWasSuccess = false;

        if (!silent)
            BlockUI();
        
        try
        {
            AssemblyContext.SaveSession.Start();

            if (await AssemblyValidator.CheckBeforeSaving(AssemblyContext.Assembly, silent))
            {
                // A mode without a case here leaves saveWasSuccess false.
                switch (AssemblyContext.Assembly.Mode)
                {
                    case AssemblyMode.RobotCellBuilding:
                        saveWasSuccess = await SaveRobotCellAssembly(saveAsToFolder, needCheckForEndEffectors);
                        break;
                    case AssemblyMode.MillingMachineBuilding:
                        saveWasSuccess = await SaveMillMachineAssembly(saveAsToFolder);
                        break;
                    case AssemblyMode.SwissTypeMachineBuilding:
                        saveWasSuccess = await SaveSwissType2FBMachineAssembly(saveAsToFolder);
                        break;
                }
                
            }
            AssemblyContext.SaveSession.Clear();
        }
        catch (Exception ex)
        {
            Error(ex, true);
        }

        if(!silent)
            UnBlockUI();

        return saveWasSuccess;
    }

    #region Внутрение методы

    /// <summary>
    /// Writes the mechanism under parent and returns every (node, mechanism) pair written: the
    /// converter's extra pairs, this mechanism's pair and, recursively, its connected children.
    /// Callers can use the list to find nodes for mechanisms.
    /// </summary>
    private List<(SCType Node, Mechanism Mechanism)> AddNewMechanismToParentNode(SCType parent, MechanismPresenter mechPresenter)
    {
        // Returns a 1-based robot index, or -1 for a non-robot. A robot counts as first when no
        // main robot XML node exists yet or it shares the main robot's base node. Otherwise the
        // robot list is reordered with SelectedMainRobot first. For example, [A,B,C] with B
        // selected becomes [B,A,C], so C gets index 3.
        int GetRobotIdx(Mechanism mech)
        {
            int idx = -1;
            if (!(mech is Robot robot))
                return idx;

            var robots = AssemblyContext.Assembly.GetMechanisms<Robot>();
            if (robots.Contains(mech))
            {
                if (!AssemblyContext.SaveSession.MainRobotXMLNode || AssemblyContext.SaveSession.MainRobot.BaseNode == mech.BaseNode)
                {
                    idx = 0;
                    goto end;
                }
            }

            var saveMainRobot = AssemblyContext.Assembly.SelectedMainRobot;
            robots.Remove(saveMainRobot); robots.Insert(0, saveMainRobot);
            idx = robots.IndexOf(robot);
            end:
            return idx+1;
        }

        SCType saveSCType = null; //новый SC узел 
        List<(SCType Node, Mechanism Mechanism)> added = new();

        // The six-axis robot and milling machine converters return their node together with
        // further added pairs. Both are merged into added.
        if (mechPresenter.Mechanism is Robot6Axes robot6Axes)
        {
            var res = MachineSchemeDataConverter.SaveRobot6Axes(parent, mechPresenter, GetRobotIdx(robot6Axes), SettingsContext.Instance.Settings.RestrictRobotLimits);
            saveSCType = res.Node;
            added.AddRange(res.Added);
        }
        else if (mechPresenter.Mechanism is MillingMachine millingMachine)
        {
            var res = MachineSchemeDataConverter.SaveMillingMachine(parent, mechPresenter);
            saveSCType = res.Node;
            added.AddRange(res.Added);
        }

        // Временно хардкодим
        if (mechPresenter.Mechanism.GetType() == typeof(RotaryTable1Axis))
        {
            saveSCType = MachineSchemeDataConverter.SaveRotaryTable1Axis(parent, mechPresenter);
        }
        else if (mechPresenter.Mechanism.GetType() == typeof(RotaryTable2Axes))
        {
            saveSCType = MachineSchemeDataConverter.SaveRotaryTable2Axes(parent, mechPresenter);
        }
        else if (mechPresenter.Mechanism.GetType() == typeof(FixedTable))
        {
            saveSCType = MachineSchemeDataConverter.SaveFixedTable(parent, mechPresenter);
        }
        else if (mechPresenter.Mechanism.GetType() == typeof(Rail1LinearAxis))
        {
            saveSCType = MachineSchemeDataConverter.SaveRail1LinearAxis(parent, mechPresenter);
        }
        else if (mechPresenter.Mechanism.GetType() == typeof(Rail2LinearAxes))
        {
            saveSCType = MachineSchemeDataConverter.SaveRail2LinearAxes(parent, mechPresenter);
        }
        else if (mechPresenter.Mechanism.GetType() == typeof(Rail3LinearAxes))
        {
            saveSCType = MachineSchemeDataConverter.SaveRail3LinearAxes(parent, mechPresenter);
        }
        else if (mechPresenter.Mechanism.GetType() == typeof(FixedObject))
        {
            saveSCType = MachineSchemeDataConverter.SaveFixedObject(parent, mechPresenter);
        }

        added.Add((saveSCType, mechPresenter.Mechanism));

        // Записываем CAD файлы
        if (saveSCType && mechPresenter.Mechanism.ImportedFilesDataObject.CADFiles.Count > 0)
        {
            MachineSchemeData.MechanismData.AddCADFilesBlock(saveSCType, mechPresenter.Mechanism.ImportedFilesDataObject.CADFiles);

            // For a robot, each end effector in added also gets its own CAD files under its
            // TMachineNode child, when that child exists.
            if (mechPresenter.Mechanism is Robot)
            {
                foreach ((SCType Node, Mechanism Mechanism) mechAndNode in added) 
                {
                    if (mechAndNode.Mechanism is EndEffector)
                    {
                        var endEffectorMachineNode = mechAndNode.Node.GetChildByType("TMachineNode"); // SCType endEffector
                        if (endEffectorMachineNode)
                            MachineSchemeData.MechanismData.AddCADFilesBlock(endEffectorMachineNode, mechAndNode.Mechanism.ImportedFilesDataObject.CADFiles); // Записываем для эндэффекторов тоже
                    }
                }
            }
        }

        // Children are not walked in Swiss-type mode.
        if (AssemblyContext.Assembly.Mode != AssemblyMode.SwissTypeMachineBuilding)
        {
            foreach (MechanismPresenter childMechPres in GetChildMechanismsPresenters(Mechanisms, mechPresenter))
            {
                try
                {
                    // Find returns a default pair with a null node when there is no match, so only
                    // children already written by a converter are skipped.
                    if (added.Find(p => p.Mechanism == childMechPres.Mechanism).Node)
                        continue;

                    if (!childMechPres.IncomingBaseConnectionPlacePres.ConnectionPlace.IsEmpty())
                    {   
                        // A child is written under the connector node that the save session
                        // resolves from this mechanism's node and the child's connection parent.
                        // It is skipped when no connector node is found.
                        SCType parentForChild = AssemblyContext.SaveSession.GetMechanismConnector(saveSCType, childMechPres.IncomingBaseConnectionPlacePres.ConnectionPlace.Connection.Parent);
                        if (!parentForChild)
                            continue;

                        // The main robot reuses the XML node already prepared in the save session
                        // instead of being written again.
                        if (childMechPres.Mechanism is Robot && AssemblyContext.SaveSession.MainRobotXMLNode && childMechPres.Mechanism == AssemblyContext.SaveSession.MainRobot)
                            parentForChild.SetChild(AssemblyContext.SaveSession.MainRobotXMLNode);
                        // по идее не существует в SwissTypeMashine, где составной механизм
                        else
                            added.AddRange(AddNewMechanismToParentNode(parentForChild, childMechPres));
                    }
                }
                catch (Exception ex)
                {
                    // A failing child is logged, and the loop continues with the remaining
                    // children.
                    Error(ex);
                }
            }
        }

        return added;
    }

    /// <summary>
    /// Updates the tree's first option, then shows or hides this presenter and recurses into every
    /// child presenter with isMainMech false.
    /// </summary>
    private void ChangeMechanismVisibilityRecursive(MechanismPresenter mechanism, bool isVisible, bool isMainMech = true, bool isRecurviced = false)
    {
        MechanismsTree.ChangeFirstOptionState(mechanism.HierarchyGO.transform, isVisible, isRecurviced);

        if (isVisible)
        {
            if (!isMainMech)
            {
                // When showing a non-root presenter, an inactive end effector mounted on a robot
                // stays hidden. Its children are still visited.
                if (mechanism.Mechanism is EndEffector effector && !effector.IsActiveEffector)
                {
                    var parentMechanism = effector.GetParentMechanism();
                    if (parentMechanism is Robot)
                    {
                        mechanism.Hide();
                        goto recursiveCall;
                    }
                }
            }
            mechanism.Show();

            mechanism.EnableVisualProperties();
        }
        else
        {
            mechanism.Hide();
        }

        recursiveCall:
        foreach (MechanismPresenter childMechanism in GetChildMechanismsPresenters(Mechanisms, mechanism))
        {
            ChangeMechanismVisibilityRecursive(childMechanism, isVisible, false, true);
        }
    }

    #endregion
}
