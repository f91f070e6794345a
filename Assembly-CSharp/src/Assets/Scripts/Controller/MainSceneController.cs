/*
 * Saves the assembly shown in the scene to a scheme folder, with one method per kind of assembly:
 * a Swiss-type machine, a robot cell and a milling machine. Each save calls
 * SetHomeDesignTimeLocationKinematicsValues for its main mechanism and asks for a target folder,
 * returning false on cancel. It then loads a template node tree for the assembly's Id into
 * AssemblyContext.SaveSession and fills it with assembly info, maker settings and a "Schema" node
 * holding the serialized mechanisms. Finally it hands the session's result collection and folder
 * to SaveSCCollections. ClearAssembly removes a mechanism and then raises the assembly's
 * data-cleared event.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Model;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using Assets.Scripts.Serialization;
using Assets.Scripts.Serialization.MachineScheme;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using Assets.Scripts;
using System.Reflection;

    public partial class MainSceneController : MonoBehaviour
    {
        #region Public Structs

        public enum SceneMode
        {
            Main,  // Главный режим управления
            Edit3DModel,  // Окно редактирования параметров модели
            EditTCP,  // Окно создания TCP
            EditKinematic,  // Окно создания кинематических пар
            EditStyle,  // Задание раскраски компонентов сборки и загрузка графического фона сцены
            MechanismSimulation,  // Моделирование движения текущего механизма
            AssemblySimulation,  // Моделирование движения сборки
            AssemblySettings,  // Настройки сборки станка
            STM_Edit3DModel,  // Окно редактирования параметров модели станка
            STM_EditKinematic,  // Задание параметров передач, определяющих кинематические связи частей станка
            STM_AxesTools,  // Не используется
            STM_Simulation,  // Моделирование движения частей станка
            STM_EditStyle,  // Задание раскраски компонентов сборки и загрузка графического фона сцены
            STM_EditTCP,  // Ввод параметров инструментов и приспособлений, устанавливаемых на станок
        }

        public enum ConnPlacePosition
        {
            Home, // основная точка механизма
            DesignTimeValue // В курсовую точку
        }

        #endregion Public Structs

        #region methods
        #region save

        /// <summary>
        /// Returns true only when SaveSCCollections reports success, and false on a cancelled
        /// dialog or a template that fails to load. Presenter transforms are pushed into the model
        /// before anything is serialized.
        /// </summary>
        public async Task<bool> SaveSwissType2FBMachineAssembly(bool saveAsToFolder)
        {
            MechanismPresenter swiss2FbMachine = null;
            //sets current configuration values
            foreach (var item in Mechanisms)
            {
                item.Set_BaseTransform_FromPresenterToModel();
                // At least one presenter must hold a SwissType2FBMachine. If several do, the last
                // one in Mechanisms is the one saved, because each match overwrites the variable.
                if (item.Mechanism is SwissType2FBMachine)
                    swiss2FbMachine = item;
            }

            SetHomeDesignTimeLocationKinematicsValues(swiss2FbMachine.Mechanism);

            (bool, string) saveResult = await ShowSaveFromDialog(saveAsToFolder);
            // A cancelled dialog returns here, before SaveSession is touched. Item2 holds the
            // chosen folder.
            if (!saveResult.Item1)
                return false;

            AssemblyContext.SaveSession.SetAssembly(AssemblyContext.Assembly);
            AssemblyContext.SaveSession.SetSchemeMainFolder(saveResult.Item2);

            // The template is found by the assembly Id. If it fails to load, the method returns
            // false with SaveSession already holding the assembly and folder.
            SCType inheritedFromSwissType2FBMachine = MachineSchemeDeserializer.LoadInheritedFromSwissType2FBMachine(AssemblyContext.Assembly.Id);
            if (!inheritedFromSwissType2FBMachine)
            {
                MLogger.Log("[SaveSwissType2FBMachineAssembly] abstractMachine not loaded", LogLevels.Info);
                return false;
            }

            AssemblyContext.SaveSession.SetMachineCollection(inheritedFromSwissType2FBMachine);

            // Always called in the machine saves, while the robot-cell save calls it only when the
            // assembly's data changed.
            UpdateSCCollectionData();

            inheritedFromSwissType2FBMachine.SetAssemblyST2BMachineInfo(
                AssemblyContext.Assembly.Name,
                AssemblyContext.Assembly.Name,
                AssemblyContext.Assembly.PreviewPictureFileName,
                AssemblyContext.Assembly.Guid);

            inheritedFromSwissType2FBMachine.SetMachineMakerSettings();

            SaveAdditionalData(AssemblyContext.SaveSession.SchemeMainFolder);

            // The schema node is looked up by type first and then by the id "Schema". It must
            // exist one way or the other, because it is used without a further check.
            SCType schemaNode = inheritedFromSwissType2FBMachine.GetChildByType("Schema");
            if (!schemaNode)
            {
                schemaNode = inheritedFromSwissType2FBMachine.GetChildById("Schema");
            }

            // The node is built for the machine's XMLObjectType and then explicitly re-parented to
            // the machine node.
            schemaNode.MakeObjectByType(inheritedFromSwissType2FBMachine.XMLObjectType);
            schemaNode.Parent = inheritedFromSwissType2FBMachine;

            Assets.Scripts.Serialization.MachineScheme.MachineSchemeData.SwissTypeMachineData.SaveSwiss2FBMachine(schemaNode, swiss2FbMachine);

            schemaNode.RemoveAttributeValue(SCTypeAttribute.Expanded);

            inheritedFromSwissType2FBMachine.SaveCollisionsNodeList();

            inheritedFromSwissType2FBMachine.SaveAssemblySettings(AssemblyContext.Assembly.AssemblySettings);

            // SaveSCCollections runs synchronously, and Task.FromResult only wraps its bool, so
            // that bool is the method's result.
            return await Task.FromResult(SaveSCCollections(AssemblyContext.SaveSession.ResultSCCollection, AssemblyContext.SaveSession.SchemeMainFolder));
        }

        /// <summary>
        /// Saves a robot cell built around the selected main robot. With needCheckForEndEffectors
        /// set, a false result from the end-effector check aborts the save before anything else
        /// runs. Unlike the machine saves, presenter transforms are not pushed into the model here.
        /// </summary>
        public async Task<bool> SaveRobotCellAssembly(bool saveAsToFolder, bool needCheckForEndEffectors)
        {
            if (needCheckForEndEffectors && !await Helper.CheckForNotConnectedEndEffectors())
                return false;

            Robot mainRobot = AssemblyContext.Assembly.SelectedMainRobot;
            RobotType mainRobotType = mainRobot.RobotType;
            MechanismPresenter mainRobotPresenter = Helper.FindMechanismPresenterByMechanism(mainRobot);

            try
            {
                // Walks up GetParentMechanism from the main robot to its topmost ancestor. If that
                // root's presenter is in Mechanisms, it is moved to the end of the list, so the
                // later loop over Mechanisms reaches it last. Any exception here goes to Error
                // with false, and the save continues.
                var rootMechanism = mainRobotPresenter.Mechanism.GetParentMechanism();
                if (rootMechanism)
                {
                    while (rootMechanism.GetParentMechanism())
                        rootMechanism = rootMechanism.GetParentMechanism();

                    var rootMechanismPresenter = Helper.FindMechanismPresenterByMechanism(rootMechanism);
                    if (rootMechanismPresenter)
                    {
                        if (Mechanisms.Contains(rootMechanismPresenter))
                        {
                            Mechanisms.Remove(rootMechanismPresenter);
                            Mechanisms.Add(rootMechanismPresenter);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Error(ex, false);
            }

            SetHomeDesignTimeLocationKinematicsValues(mainRobotPresenter.Mechanism);

            (bool, string) saveResult = await ShowSaveFromDialog(saveAsToFolder);
            if (!saveResult.Item1)
                return false;

            AssemblyContext.SaveSession.SetAssembly(AssemblyContext.Assembly);
            AssemblyContext.SaveSession.SetSchemeMainFolder(saveResult.Item2);

            SCType inheritedFromAbstractArticulatedRobot = MachineSchemeDeserializer.LoadInheritedFromAbstractArticulatedRobot(AssemblyContext.Assembly.Id);
            if (!inheritedFromAbstractArticulatedRobot)
            {
                MLogger.Log("[SaveRobotCellAssembly] abstractMachine not loaded", LogLevels.Info);
                return false;
            }

            // The template type name is built from the robot type: a RobotType named Foo gives
            // "FooRobotTemplate". The item of type AbstractArticulatedRobot is required.
            List<SCType> templateItems = MachineSchemeDeserializer.LoadSCCollectionItemsByMachineType((mainRobotType + "RobotTemplate"), true);

            var abstractArticulatedRobotItem = templateItems.Find(s => s.IsEqualType("AbstractArticulatedRobot"));
            if (!abstractArticulatedRobotItem)
            {
                MLogger.Log("[SaveRobotCellAssembly] robot template not loaded", LogLevels.Info);
                return false;
            }

            // The id is built the same way, e.g. "TFooExternalTool". When no item matches, Find
            // yields null and that null is passed to SetMainRobot as is.
            var mainRobotTemplateExternalToolNode = templateItems.Find(s => s.IsEqualId("T" + mainRobotType + "ExternalTool"));

            AssemblyContext.SaveSession.SetTemplateSCCollection(templateItems);
            AssemblyContext.SaveSession.SetMachineCollection(inheritedFromAbstractArticulatedRobot);
            AssemblyContext.SaveSession.SetMainRobot(mainRobot, abstractArticulatedRobotItem, mainRobotTemplateExternalToolNode);
            AssemblyContext.SaveSession.SetRobotTypeExtensions(MachineSchemeDeserializer.LoadRobotTypeExtensions(mainRobotType.ToString()));

            if (!AssemblyContext.SaveSession.CalibrableNodeTemplate)
            {
                MLogger.Log("[SaveRobotCellAssembly] calibrable node template not loaded", LogLevels.Info);
                return false;
            }

            // The calibrable template is added only for calibratable equipment or more than one
            // robot. It is retyped from its own XML object type to the robot machine's type and
            // inserted first in the result collection.
            if (AssemblyContext.Assembly.ContainsCalibraibleEquipment() || AssemblyContext.Assembly.ContainsMoreThenOneRobots())
            {
                SCType calibrableNodeTemplate = AssemblyContext.SaveSession.CalibrableNodeTemplate.Clone();
                calibrableNodeTemplate.ReplaceXMLObjectTypeFromTo(calibrableNodeTemplate.XMLObjectType, inheritedFromAbstractArticulatedRobot.XMLObjectType);
                AssemblyContext.SaveSession.ResultSCCollection.Insert(0, calibrableNodeTemplate);
            }

            if (AssemblyContext.Assembly.DataChanged) //Данные были сброшены
                UpdateSCCollectionData();

            inheritedFromAbstractArticulatedRobot.SetAssemblyInfo(
                mainRobotType,
                AssemblyContext.Assembly.Name,
                AssemblyContext.Assembly.Name,
                AssemblyContext.Assembly.PreviewPictureFileName,
                AssemblyContext.Assembly.Guid);

            inheritedFromAbstractArticulatedRobot.SetMachineMakerSettings();

            SaveAdditionalData(AssemblyContext.SaveSession.SchemeMainFolder);

            // Unlike the machine saves, there is no id fallback here, so the schema node must be
            // found by type.
            SCType schemaNode = inheritedFromAbstractArticulatedRobot.GetChildByType("Schema");

            schemaNode.MakeObjectByType(inheritedFromAbstractArticulatedRobot.XMLObjectType);
            schemaNode.Parent = inheritedFromAbstractArticulatedRobot;

            // AddNewMechanismToParentNode returns (node, mechanism) pairs for what it wrote. The
            // main robot is written first, so its node is stored on the session before the
            // remaining mechanisms are added.
            var robotAddedToAssembliedMachine = new List<(SCType addedNode, Mechanism mechanism)>();
            //Add mechanisms to xml separatly, for establishing node exchange data enabled kinematic connection
            robotAddedToAssembliedMachine.AddRange(AddNewMechanismToParentNode(schemaNode, mainRobotPresenter));

            // Takes the first pair whose mechanism is a Robot. With none, Find returns the default
            // tuple with both parts null, and the save returns false.
            var mainRobotsEntity = robotAddedToAssembliedMachine.Find(m => (m.mechanism is Robot));

            if (mainRobotsEntity == default)
                return false;

            AssemblyContext.SaveSession.SetMainRobotXMLNode(mainRobotsEntity.addedNode);

            foreach (var mechPresenter in Mechanisms)
            {
                // Only top-level mechanisms without a written node are added. A mechanism with no
                // pair gets the default tuple from Find, whose null node counts as not written.
                if ((!robotAddedToAssembliedMachine.Find(p => p.mechanism == mechPresenter.Mechanism).addedNode)
                    && (!mechPresenter.Mechanism.GetParentMechanism()))
                {
                    robotAddedToAssembliedMachine.AddRange(
                        AddNewMechanismToParentNode(schemaNode, mechPresenter));
                }
            }

            if (mainRobotsEntity.addedNode)
            {
                // The robot's placement through its parents' home design locations is converted
                // into the robot's own mechanism space. It is then stored as the global coordinate
                // system of a workpiece named "Simple workpiece".
                Matrix4x4 mainRobotGlobalPoint = mainRobotsEntity.mechanism.MultiplyParentsHomeDesignLocation(false, true);
                Matrix4x4 mainRobotCSInGlobalPoint = mainRobotsEntity.mechanism.GetInMechanismSpace(mainRobotGlobalPoint);

                inheritedFromAbstractArticulatedRobot.AddGlobalCSSimpleWorkpiece("Simple workpiece", mainRobotCSInGlobalPoint);
            }

            inheritedFromAbstractArticulatedRobot.SaveAssemblySettings(AssemblyContext.Assembly.AssemblySettings);
            return await Task.FromResult(SaveSCCollections(
                AssemblyContext.SaveSession.ResultSCCollection,
                AssemblyContext.SaveSession.SchemeMainFolder));
        }

        /// <summary>
        /// Follows the same steps as the Swiss-type save. The last presenter holding a
        /// MillingMachine is serialized, and at least one must exist. The pairs returned by
        /// AddNewMechanismToParentNode are not used here.
        /// </summary>
        public async Task<bool> SaveMillMachineAssembly(bool saveAsToFolder)
        {
            MechanismPresenter derCusomType = null;

            //sets current configuration values
            foreach (var item in Mechanisms)
            {
                item.Set_BaseTransform_FromPresenterToModel();
                if (item.Mechanism is MillingMachine)
                    derCusomType = item;
            }

            SetHomeDesignTimeLocationKinematicsValues(derCusomType.Mechanism);

            (bool, string) saveResult = await ShowSaveFromDialog(saveAsToFolder);
            if (!saveResult.Item1)
                return false;

            AssemblyContext.SaveSession.SetAssembly(AssemblyContext.Assembly);
            AssemblyContext.SaveSession.SetSchemeMainFolder(saveResult.Item2);

            SCType inheritedFromAbstractMachine = MachineSchemeDeserializer.LoadInheritedFromAbstractMachine(AssemblyContext.Assembly.Id);
            if (!inheritedFromAbstractMachine)
            {
                MLogger.Log("[SaveMillMachineAssembly] abstractMachine not loaded", LogLevels.Info);
                return false;
            }

            AssemblyContext.SaveSession.SetMachineCollection(inheritedFromAbstractMachine);

            UpdateSCCollectionData();

            inheritedFromAbstractMachine.SetAssemblyMachineInfo(
                AssemblyContext.Assembly.Name,
                AssemblyContext.Assembly.Name,
                AssemblyContext.Assembly.PreviewPictureFileName,
                AssemblyContext.Assembly.Guid);

            inheritedFromAbstractMachine.SetMachineMakerSettings();

            SaveAdditionalData(AssemblyContext.SaveSession.SchemeMainFolder);

            SCType schemaNode = inheritedFromAbstractMachine.GetChildByType("Schema");
            if (!schemaNode)
            {
                schemaNode = inheritedFromAbstractMachine.GetChildById("Schema");
            }

            schemaNode.MakeObjectByType(inheritedFromAbstractMachine.XMLObjectType);
            schemaNode.Parent = inheritedFromAbstractMachine;

            AddNewMechanismToParentNode(schemaNode, derCusomType);

            schemaNode.RemoveAttributeValue(SCTypeAttribute.Expanded);

            inheritedFromAbstractMachine.SaveCollisionsNodeList();

            inheritedFromAbstractMachine.SaveAssemblySettings(AssemblyContext.Assembly.AssemblySettings);

            return await Task.FromResult(SaveSCCollections(
                AssemblyContext.SaveSession.ResultSCCollection,
                AssemblyContext.SaveSession.SchemeMainFolder));
        }
        #endregion save

        /// <summary>
        /// Очистка сцены
        /// </summary>
        public async void ClearAssembly(MechanismPresenter addedMechanismPresenter)
        {
            // Because this is async void, callers cannot await it or catch its exceptions. The
            // data-cleared event fires only after the removal has completed.
            await RemoveMechanismFromAssembly(addedMechanismPresenter, false);
            AssemblyContext.Assembly.InvokeDataCleared();
        }
        #endregion methods
    }
