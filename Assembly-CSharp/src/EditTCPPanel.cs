/*
 * Edits the tool center point of an end effector by placing a marker object under a base that sits
 * on the parent robot's flange connection when there is one. Init builds that scene, Clear undoes
 * it and Apply writes the result back. Each edit, whether made in the transform panel or by an Alt
 * plus left-button drag with snap points in Update, is written into the TCP connection place
 * location and the calibration data. With the CBFix3DModel checkbox on, those edits also move the
 * model's visual nodes. A calibration link can open a connection, show its id as a QR code and
 * poll on a timer, turning the active calibration project's two probe points into a TCP position
 * and rotation. Start wires the handlers once, and they then act on whatever session Init last set
 * up.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Controller.ServerConnectors.Executor;
using Assets.Scripts.Extensions;
using Assets.Scripts.Helper.Material;
using Assets.Scripts.Helper.Transformations;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Calibration;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Timers;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZXing;
using static Assets.Scripts.Controller.Context.Localization.Localization;
using static Assets.Scripts.Model.Assembly.Assembly;

public class EditTCPPanel : MonoBehaviour
{
    public KinematicJoint KinematicConnectionPlacePrefab;
    public EditTCPTransformPanel EditTCPTransformPanel;
    public Toggle ToggleVisualizeTool;
    public Toggle CBFix3DModel;
    public Button BtnReset;
    public Button BtnGenerateQRCode;
    public Button BtnSync;
    public RawImage QRCodeImage;
    public GameObject InfoPanel;
    public GameObject ToolLength;
    public Button BtnOpenAppStore;
    public Button BtnOpenGooglePlay;
    public Button BtnHideInfoPanel;
    public Animation Loading;

    /// <summary>
    /// Gates reconnection in Init, the QR and sync controls in InitUI, and the sync restart in the
    /// reset handler.
    /// </summary>
    private bool IsTCPCalibrationEnabled = true;
    /// <summary>
    /// Holds one entry per end effector node whose image object carries an OSDObjectPresenter. Init
    /// fills it, Clear empties it, and Update, HideAllSnapPoints and SetCalibrationValuesToModel
    /// all read it.
    /// </summary>
    private List<EndEffectorNodeData> EndEffectorNodesData = new List<EndEffectorNodeData>();
    private class EndEffectorNodeData
    {
        public Node Node;
        public OSDObjectPresenter OSDObjectPresenter;
        /// <summary>
        /// Baseline visual matrix that CBFix3DModel moves nodes from. It is replaced by the node's
        /// current matrix whenever SetCalibrationValuesToModel runs with the checkbox off.
        /// </summary>
        public Matrix4x4 VisualModelLocation;
        public EndEffectorNodeData
        (Node node,
         OSDObjectPresenter oSDObjectPresenter,
         Matrix4x4 visLocation)
        {
            Node = node;
            OSDObjectPresenter = oSDObjectPresenter;
            VisualModelLocation = visLocation;
        }
    }

    /// <summary>
    /// Stays Kuka unless Init finds a Robot parent whose last node has more than one connection
    /// place. Tool orientation, position templates and calibration rotation all branch on it.
    /// </summary>
    private RobotType RobotType;
    /// <summary>
    /// World pose of the parent's base, taken before Init moves the parent to the origin, so that
    /// Clear and Apply can put it back.
    /// </summary>
    private Matrix4x4 ParentMechWorldLocation;
    private MechanismPresenter ParentMechPresenter;
    private MechanismPresenter EndEffectorPresenter;
    private EndEffector EndEffector;
    private KinematicJoint TCPConnectionPlaceGO;
    private GameObject Tool;
    private GameObject TCPBase;
    /// <summary>
    /// Ticks every 2500 ms once started. Its Elapsed handler runs off the Unity main thread, which
    /// is why ManualSync hands scene work to ThreadDispatcher.
    /// </summary>
    private System.Timers.Timer SyncCalibrationDataTimer = new System.Timers.Timer(2500);
    /// <summary>
    /// DefaultPosition, DefaultRotation, DefaultToolLength and DefaultTCPGOLocation are the values
    /// the reset button restores. Clear empties DefaultRotation, and an empty array tells the reset
    /// handler to leave the calibration data alone.
    /// </summary>
    private Vector3 DefaultPosition;
    private float[] DefaultRotation;
    private Matrix4x4 DefaultTCPGOLocation;
    private float DefaultToolLength;
    private bool IsDraggingNow;
    /// <summary>
    /// Mouse position from the last Update. It lets Update skip frames where the cursor moved less
    /// than the tolerance.
    /// </summary>
    private Vector3 LastMousePos;
    private void RedrawFloor()
    {
        // Draws the floor relative to the parent's base node when a parent exists, otherwise
        // relative to the end effector's base.
        UIContext.MainScene?.Floor.DrawFloor(ParentMechPresenter ? ParentMechPresenter.Base.NodeGO : EndEffectorPresenter.Base.NodeGO);
    }
    public void Clear()
    {
        // Stops the timer first so that no sync tick reaches the objects torn down below.
        StopCalibrationSyncing();
        if (TCPConnectionPlaceGO)
        {
            // Deactivates the marker before Destroy, because Unity defers destruction to the end
            // of the frame and the marker should vanish at once.
            TCPConnectionPlaceGO.gameObject.SetActive(false);
            Destroy(TCPConnectionPlaceGO);
        }
        if (ParentMechPresenter)
        {
            // Undoes Init's transparent view of the parent and moves its base back to the saved
            // world pose before hiding it.
            ParentMechPresenter.ChangeVisMode(OSDMaterialHelper.OSDMaterials.OSDDefault, false, false, 0.3f);
            MathUtils.SetTransformFromWorldMatrix(ParentMechPresenter.Base.NodeGO.transform, ParentMechWorldLocation);
            ParentMechPresenter.HideVisual();
            ParentMechPresenter = null;
        }
        UIContext.MainScene.WorldAxes.gameObject.SetActive(true);
        Destroy(Tool);
        // Destroying TCPBase also removes its children: the marker object, the flange axes and the
        // tool.
        Destroy(TCPBase);
        EditTCPTransformPanel.ClearSelection();
        EditTCPTransformPanel.ChangeFieldsValidationState(false);
        // Runs before EndEffectorNodesData.Clear, since it walks that list to hide each node's
        // snap markers.
        HideAllSnapPoints();
        CBFix3DModel.isOn = false;
        TCPBase = null;
        EndEffector = null;
        ParentMechPresenter = null;
        EndEffectorPresenter = null;
        EndEffectorNodesData.Clear();
        DefaultPosition = Vector3.zero;
        // An empty array, not null, so the reset handler's Length check stays valid after Clear.
        DefaultRotation = new float[0];
        DefaultToolLength = 0;
        DefaultTCPGOLocation = Matrix4x4.identity;
    }
    /// <summary>
    /// Runs as async void, so callers continue at the first await while the rest finishes later.
    /// The order is: mount on the parent robot, record node baselines, seed and snapshot the
    /// calibration, build and select the marker, optionally reconnect the calibration link, then
    /// commit to the model and set up the UI.
    /// </summary>
    public async void Init(MechanismPresenter endEffPresenter)
    {
        TCPBase = new GameObject("TCPBase");
        RobotType = RobotType.Kuka;
        // The CBFix3DModel checkbox is offered only in milling machine building mode and only for
        // end effectors that are not CompositeEndEffector.
        CBFix3DModel.gameObject.SetActive(AssemblyContext.Assembly.Mode == AssemblyMode.MillingMachineBuilding
                                          && !(endEffPresenter.Mechanism is CompositeEndEffector));
        // The cast requires a TempMechanismPresenter, and any other presenter type throws
        // InvalidCastException here.
        ParentMechPresenter = ((TempMechanismPresenter)endEffPresenter).Parent;
        if (ParentMechPresenter)
        {
            ParentMechWorldLocation = ParentMechPresenter.Base.NodeGO.transform.localToWorldMatrix;
            // The flange is taken from connection place index 1 of the parent's last node, so at
            // least two connection places are required.
            if (ParentMechPresenter.Mechanism is Robot robot && ParentMechPresenter.LastNode.ConnectionPlacePresenters.Count > 1)
            {
                RobotType = robot.RobotType;
                ParentMechPresenter.ChangeVisMode(OSDMaterialHelper.OSDMaterials.TransparentDefault, true, true, 0.15f);
                ConnectionPlacePresenter robotConnection = ParentMechPresenter.LastNode.ConnectionPlacePresenters[1];
                TCPBase.transform.parent = robotConnection.GameObject.transform;
                TCPBase.transform.localPosition = Vector3.zero;
                // Rotates TCPBase by the robot's additional tool transform, so TCP values are
                // expressed relative to that rotated flange frame.
                TCPBase.transform.localRotation = MathUtils.EulerToQuaternion(robot.AditionalToolTransform);
                var flangeCS = Instantiate(PrefabsContext.Instance.RightAxesPrefab, TCPBase.transform);
                flangeCS.CSCaptionEnabled = true;
                flangeCS.name = await Localization.GetLocalizedString(StringsKeys.Text.TextFlange);
                flangeCS.UpdateCaption(flangeCS.name);
                ParentMechPresenter.ShowVisual();
                // The parent's base goes to the world origin and the end effector's base is set to
                // inverse(parent world) times its own world matrix, which keeps their relative
                // pose. With pure translations, a parent at (1,0,0) and an end effector at (1,2,0)
                // end up at (0,0,0) and (0,2,0).
                ParentMechWorldLocation = ParentMechPresenter.Base.NodeGO.transform.localToWorldMatrix;
                MathUtils.SetTransformFromWorldMatrix(ParentMechPresenter.Base.NodeGO.transform, Matrix4x4.identity);
                MathUtils.SetTransformFromWorldMatrix
                    (endEffPresenter.Base.NodeGO.transform, ParentMechWorldLocation.inverse * ((TempMechanismPresenter)endEffPresenter).WorldBaseNodeMatrix);
            }
        }
        EndEffectorPresenter = endEffPresenter;
        EndEffector = (EndEffector)endEffPresenter.Mechanism;
        foreach (var nodePresenter in EndEffectorPresenter.NodePresenters)
        {
            var presenter = nodePresenter.ImageGO.GetComponent<OSDObjectPresenter>();
            if (presenter)
            {
                // Each node's visual model matrix is recorded as the baseline for CBFix3DModel
                // moves.
                EndEffectorNodesData.Add(new EndEffectorNodeData(nodePresenter.Node, presenter, nodePresenter.Node.VisualModel.Location.Matrix));
            }
        }
        DefaultToolLength = EndEffector.ToolLength;
        // With invalid calibration data, the data is seeded from the TCP connection place:
        // position via ConvertPositionLH2RH, rotation via the panel's field conversion for the
        // robot type.
        if (!EndEffector.IsCalibrationDataValid)
        {
            EndEffector.CalibrationData.Position = MathUtils.ConvertPositionLH2RH(EndEffector.TCPConnectionPlace.Location.Position);
            EndEffector.CalibrationData.SetRotation(RobotType, EditTCPTransformPanel.GetRotationFieldsValues(EndEffector.TCPConnectionPlace.Location, RobotType));
        }
        // Snapshots the calibration values that the reset button restores.
        DefaultRotation = EndEffector.CalibrationData.Rotation;
        DefaultPosition = EndEffector.CalibrationData.Position;
        TCPConnectionPlaceGO = Instantiate(KinematicConnectionPlacePrefab);
        TCPConnectionPlaceGO.name = EndEffector.TCPConnectionPlace.Caption;
        TCPConnectionPlaceGO.LocalCS.CSCaptionEnabled = true;
        var tcpCS = TCPConnectionPlaceGO.LocalCS;
        tcpCS.UpdateCaption(await Localization.GetLocalizedStringByValue(EndEffector.TCPConnectionPlace.Caption), 22);
        TCPConnectionPlaceGO.transform.parent = TCPBase.transform;
        // Places the marker under TCPBase from the end effector's data for the current robot type.
        TCPTransformHelper.SetTCPGameObjectTransform(TCPConnectionPlaceGO.transform, EndEffector, RobotType);
        TCPConnectionPlaceGO.Select();
        // The marker's local pose at unit scale becomes the pivot reference for CBFix3DModel
        // moves.
        DefaultTCPGOLocation = Matrix4x4.TRS(TCPConnectionPlaceGO.transform.localPosition,
                                             TCPConnectionPlaceGO.transform.localRotation,
                                             Vector3.one);
        // The panel gets the parent robot's own type whenever the parent is a Robot, and Kuka
        // otherwise.
        EditTCPTransformPanel.SelectTCP(
            TCPConnectionPlaceGO.transform,
            EndEffector.TCPConnectionPlace.Location,
            EndEffector.ToolLength,
            ParentMechPresenter && ParentMechPresenter.Mechanism is Robot ? ((Robot)ParentMechPresenter.Mechanism).RobotType : RobotType.Kuka,
            EndEffector.CalibrationData
            );
        // Reopens a calibration connection only if none is open, the server reports online and a
        // non-empty connection id is saved in settings. Errors are logged so the UI is always
        // unblocked afterwards.
        if (IsTCPCalibrationEnabled
            && !TCPCalibrationContext.Instance.IsConnectionOpened)
        {
            UIContext.MainScene.BlockUI("");
            try
            {
                if (await DornezoServerAPIConnector.IsOnline() 
                    && SettingsContext.Instance.Settings.CalibrationConnectionId != null
                    && SettingsContext.Instance.Settings.CalibrationConnectionId.Length > 0)
                {
                    await TCPCalibrationContext.Instance.FirstInit();
                }
            } catch (Exception e)
            {
                MLogger.Error(e);
            }
            UIContext.MainScene.UnBlockUI();
        }
        // Copies the marker pose into the connection place. With the checkbox off, as Clear leaves
        // it, this also takes the current pose as the new baseline.
        SetCalibrationValuesToModel();
        InitUI();
        SwitchEndEffectorToolVis();
        // Hides the world axes while editing; Clear turns them back on.
        UIContext.MainScene.WorldAxes.gameObject.SetActive(false);
        RedrawFloor();
    }
    /// <summary>
    /// Commits the marker's local pose to the TCP connection place, then does one of two things.
    /// With CBFix3DModel on, at least one node and IsDraggingNow false, it moves each node's visual
    /// model. Otherwise it refreshes the baselines, so that motion is later measured from the pose
    /// at the moment the box is ticked.
    /// </summary>
    private void SetCalibrationValuesToModel()
    {
        EndEffector.TCPConnectionPlace.Location.Position = TCPConnectionPlaceGO.transform.localPosition;
        EndEffector.TCPConnectionPlace.Location.Rotation = TCPConnectionPlaceGO.transform.localRotation;
        if (CBFix3DModel.isOn && EndEffectorNodesData.Count > 0 && !IsDraggingNow)
        {
            // Without a Robot parent no extra rotation is applied to the pivot. With one, the
            // pivot picks up the same additional tool transform rotation that Init applied to
            // TCPBase.
            Matrix4x4 rotationMatrix = Matrix4x4.identity;
            if (ParentMechPresenter)
            {
                if (ParentMechPresenter.Mechanism is Robot robot)
                    rotationMatrix = Matrix4x4.Rotate(MathUtils.EulerToQuaternion(robot.AditionalToolTransform));
            }
            foreach (var data in EndEffectorNodesData)
            {
                // Cloned and clonable nodes are left where they are.
                if (data.Node.IsClonedNode || data.Node.IsClonable) continue;
                // Each node passes its baseline, the pivot rotationMatrix*DefaultTCPGOLocation and
                // the TCP change since the baseline to TransformAroundPivot. If the TCP has not
                // moved, DefaultTCPGOLocation.inverse*current is the identity.
                data.Node.VisualModel.Location.Matrix =
                    MathUtils.TransformAroundPivot(
                        data.VisualModelLocation, rotationMatrix * DefaultTCPGOLocation,
                        DefaultTCPGOLocation.inverse * EndEffector.TCPConnectionPlace.Location.Matrix
                    );
                MathUtils.SetTransformFromLocalMatrix(data.OSDObjectPresenter.transform, data.Node.VisualModel.Location.Matrix);
            }
            // Stores the base node's new visual matrix in the imported file data, passed through
            // the left/right-handed matrix conversions.
            EndEffector.ImportedFilesDataObject.SavedMatrix = MathUtils.Convert_Matrix_RightToLeft
                (MathUtils.Convert_Matrix_LeftToRight(EndEffector.BaseNode.VisualModel.Location.Matrix) * MathUtils.Convert_Matrix_LeftToRight(Matrix4x4.identity));
        }
        else
        {
            foreach (var data in EndEffectorNodesData)
            {
                data.VisualModelLocation = data.Node.VisualModel.Location.Matrix;
            }
            DefaultTCPGOLocation = EndEffector.TCPConnectionPlace.Location;
        }
    }

    /// <summary>
    /// Sets the panel to one of three states. Calibration shown and connected gives QR plus sync
    /// and starts the timer. Calibration shown but not connected offers the generate button.
    /// Calibration hidden also hides tool length in Swiss-type mode.
    /// </summary>
    private void InitUI()
    {
        Loading.gameObject.SetActive(false);
        bool isConnected = false;
        if (IsTCPCalibrationEnabled && (AssemblyContext.Assembly.Mode != AssemblyMode.SwissTypeMachineBuilding))
        {
            InfoPanel.gameObject.SetActive(true);
            ToolLength.gameObject.SetActive(true);
            // The QR image and the sync button are toggled through their parent containers, so the
            // whole group shows or hides together.
            QRCodeImage.transform.parent.gameObject.SetActive(true);
            BtnSync.transform.parent.gameObject.SetActive(true);
            if (TCPCalibrationContext.Instance.IsConnectionOpened)
            {
                QRCodeImage.texture = GenerateQR(TCPCalibrationContext.Instance.ConnectionId);
                QRCodeImage.gameObject.SetActive(true);
                BtnSync.gameObject.SetActive(true);
                BtnSync.interactable = true;
                BtnGenerateQRCode.gameObject.SetActive(false);
                isConnected = true;
            } else
            {
                QRCodeImage.texture = null;
                QRCodeImage.gameObject.SetActive(false);
                BtnSync.gameObject.SetActive(false);
                BtnSync.interactable = true;
                BtnGenerateQRCode.gameObject.SetActive(true);
                BtnGenerateQRCode.interactable = true;
                InfoPanel.gameObject.SetActive(true);
            }
        } else
        {
            if (AssemblyContext.Assembly.Mode == AssemblyMode.SwissTypeMachineBuilding)
            {
                ToolLength.gameObject.SetActive(false);
            }
            InfoPanel.gameObject.SetActive(false);
            QRCodeImage.transform.parent.gameObject.SetActive(false);
            BtnSync.transform.parent.gameObject.SetActive(false);
        }
        // Listeners are cleared before isOn is set to true, so that assignment cannot fire an old
        // handler and toggle the tool. Repeated Init calls do not stack handlers either.
        ToggleVisualizeTool.onValueChanged.RemoveAllListeners();
        ToggleVisualizeTool.isOn = true;
        ToggleVisualizeTool.onValueChanged.AddListener((bool val) => {
            SwitchEndEffectorToolVis();
        });
        // Polling starts here only when the connection was already open at Init; otherwise it
        // starts after a successful QR generation.
        if (isConnected)
        {
            StartCalibrationSyncing();
        }
    }
    /// <summary>
    /// Puts the parent back at its saved world pose and hides it, returns the end effector base to
    /// the world origin, and stores the panel's tool length. The TCP pose is already in the model
    /// from the earlier commits.
    /// </summary>
    public void Apply()
    {
        if (ParentMechPresenter)
        {
            MathUtils.SetTransformFromWorldMatrix(ParentMechPresenter.Base.NodeGO.transform, ParentMechWorldLocation);
            ParentMechPresenter.HideVisual();
            MathUtils.SetTransformFromWorldMatrix(EndEffectorPresenter.Base.NodeGO.transform, Matrix4x4.identity);
        }
        if (EndEffector)
        {
            EndEffector.ToolLength = EditTCPTransformPanel.ToolLength;
        }
    }
    /// <summary>
    /// The first call creates the tool under the marker, and later calls flip its active state.
    /// Update re-applies the toggle's value on frames where the mouse moves without an Alt drag.
    /// </summary>
    private void SwitchEndEffectorToolVis()
    {
        if (Tool == null)
        {
            Tool = Instantiate(PrefabsContext.Instance.MillToolPrefab, TCPConnectionPlaceGO.gameObject.transform);
            // Tool orientation depends on the case: a Panasonic robot gets -90 degrees about X,
            // Swiss-type mode gets 180 degrees about Z, and everything else gets none.
            if (RobotType == RobotType.Panasonic)
            {
                Tool.transform.localEulerAngles = new Vector3(-90, 0, 0);
            } else if (AssemblyContext.Assembly.Mode == AssemblyMode.SwissTypeMachineBuilding)
            {
                Tool.transform.localEulerAngles = new Vector3(0, 0, 180);
            } else
            {
                Tool.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
            // Scales the tool in proportion to the end effector's base object, with scaleParam 3.
            MathUtils.SetProportionalScale(EndEffectorPresenter.Base.NodeGO, Tool, scaleParam: 3);
        } else Tool.SetActive(!Tool.activeSelf);
    }
    /// <summary>
    /// The marker's position includes the tool length offset. This strips that offset, reads the
    /// translation in the robot's template frame, writes it to the connection place and to the
    /// calibration data in right-handed form, then puts the offset back.
    /// </summary>
    private void SetTCPConnectionPlaceLocationFromTransform(bool resetRotation = false)
    {
        // For Epson the rotation is cleared while the offset is removed and the translation read,
        // so both happen in the unrotated frame; the rotation is restored afterwards.
        if (RobotType == RobotType.Epson)
        {
            var quat = TCPConnectionPlaceGO.transform.localRotation;
            TCPConnectionPlaceGO.transform.localRotation = Quaternion.identity;
            TCPTransformHelper.SetToolLengthTranslation(TCPConnectionPlaceGO.transform, RobotType, -EditTCPTransformPanel.ToolLength, false);
            Vector3 translation = TCPTransformHelper.GetRobotTemplatedTranslation_LCS(RobotType, TCPConnectionPlaceGO.transform.localPosition);
            TCPTransformHelper.SetToolLengthTranslation(TCPConnectionPlaceGO.transform, RobotType, EditTCPTransformPanel.ToolLength, false);
            TCPConnectionPlaceGO.transform.localRotation = quat;
            EndEffector.TCPConnectionPlace.Location.Position = translation;
            EndEffector.CalibrationData.Position = MathUtils.ConvertPositionLH2RH(translation);
        } else
        {
            TCPTransformHelper.SetToolLengthTranslation(TCPConnectionPlaceGO.transform, RobotType, -EditTCPTransformPanel.ToolLength, false);
            EndEffector.TCPConnectionPlace.Location.Position = TCPTransformHelper.GetRobotTemplatedTranslation_LCS(RobotType, TCPConnectionPlaceGO.transform.localPosition);
            EndEffector.CalibrationData.Position = MathUtils.ConvertPositionLH2RH(EndEffector.TCPConnectionPlace.Location.Position);
            TCPTransformHelper.SetToolLengthTranslation(TCPConnectionPlaceGO.transform, RobotType, EditTCPTransformPanel.ToolLength, false);
        }
        // Panel position fields come from the calibration data when it is valid, and from the
        // connection place otherwise.
        EditTCPTransformPanel.ResetObjectPosition(EndEffector.IsCalibrationDataValid ? MathUtils.ConvertPositionRH2LH(EndEffector.CalibrationData.Position) : EndEffector.TCPConnectionPlace.Location.Position, true);
        // Only set after a drag that changed orientation. The marker's rotation is then pushed
        // into the end effector, the panel fields and the calibration data.
        if (resetRotation)
        {
            TCPTransformHelper.SetTCPRotationWithRotationOrderLCS(EndEffector, RobotType, TCPConnectionPlaceGO.transform.localRotation);
            EditTCPTransformPanel.ResetObjectRotationAndPosition(EndEffector.TCPConnectionPlace.Location);
            EditTCPTransformPanel.SetValuesFromFieldsToCalibrationData();
        }
    }
    /// <summary>
    /// Handlers are attached once per component and act on whatever session fields Init last set.
    /// </summary>
    void Start()
    {
        // Runs on a timer thread. Only when the connection reports updated data does ManualSync
        // run, and it marshals scene work to the main thread.
        SyncCalibrationDataTimer.Elapsed += async (System.Object sender, ElapsedEventArgs e) =>
        {
            if (await TCPCalibrationContext.Instance.IsConnectionDataUpdated())
            {
                await ManualSync();
            }
        };
        // The reset handler restarts polling and restores the snapshot: tool length, location, and
        // calibration if a rotation was saved. It then repositions the marker, refills the panel,
        // commits to the model and clears field validation.
        BtnReset.onClick.AddListener(() =>
        {
            if (IsTCPCalibrationEnabled)
            {
                ResetCalibrationSyncing();
            }
            TCPConnectionPlaceGO.HideAllRotateArrows();
            EndEffector.ToolLength = DefaultToolLength;
            EndEffector.TCPConnectionPlace.Location.Matrix = DefaultTCPGOLocation;
            if (DefaultRotation.Length != 0)
            {
                EndEffector.CalibrationData.Position = DefaultPosition;
                EndEffector.CalibrationData.SetRotation(RobotType, DefaultRotation);
            }
            TCPTransformHelper.SetTCPGameObjectTransform(TCPConnectionPlaceGO.transform, EndEffector, RobotType);
            EditTCPTransformPanel.ToolLength = DefaultToolLength;
            if (EndEffector.IsCalibrationDataValid)
            {
                EditTCPTransformPanel.ResetObjectRotationAndPosition(EndEffector.CalibrationData);
            } else
            {
                EditTCPTransformPanel.ResetObjectRotationAndPosition(EndEffector.TCPConnectionPlace.Location);
            }
            SetCalibrationValuesToModel();
            EditTCPTransformPanel.ChangeFieldsValidationState(false);
            // If the toggle was off, this fires its listener, which flips the hidden tool back on.
            ToggleVisualizeTool.isOn = true;
        });
        BtnHideInfoPanel.onClick.AddListener(() =>
        {
            InfoPanel.SetActive(false);
        });
        BtnOpenAppStore.onClick.AddListener(() =>
        {
            // Opens the URL held in the constant through Process.Start.
            Process.Start(PublicConstants.APP_STORE_TOOL_CALIBRATION_APP_URL);
        });
        BtnOpenGooglePlay.onClick.AddListener(() =>
        {
            Process.Start(PublicConstants.GOOGLE_PLAY_TOOL_CALIBRATION_APP_URL);
        });
        // The QR handler shows a loading state in place of the button, and when the server is
        // offline it warns and restores the button. It reuses a saved connection id through
        // FirstInit and opens a new connection when none is open. It needs a non-empty
        // ConnectionId before it shows the QR and starts polling.
        BtnGenerateQRCode.onClick.AddListener(async () =>
        {
            bool isLoaded = false;
            BtnGenerateQRCode.gameObject.SetActive(false);
            QRCodeImage.gameObject.SetActive(true);
            Loading.gameObject.SetActive(true);
            try
            {
                if (!await DornezoServerAPIConnector.IsOnline())
                {
                    UIContext.MessageBox.ShowWithoutAwait(
                    await Localization.GetLocalizedString(StringsKeys.Message.MBCheckConnection),
                    await Localization.GetLocalizedString(StringsKeys.Message.MBConnectionRefused),
                    null,
                    await Localization.GetLocalizedString(StringsKeys.Message.MBOk));
                    BtnGenerateQRCode.gameObject.SetActive(true);
                    QRCodeImage.gameObject.SetActive(false);
                    Loading.gameObject.SetActive(false);
                    return;
                }
                if (SettingsContext.Instance.Settings.CalibrationConnectionId != null
                    && SettingsContext.Instance.Settings.CalibrationConnectionId.Length > 0)
                {
                    await TCPCalibrationContext.Instance.FirstInit();
                }
                await Task.Yield();
                // needToOpenConnection ends true when a connection was already open or
                // OpenConnection returned true.
                var needToOpenConnection = TCPCalibrationContext.Instance.IsConnectionOpened;
                if (!needToOpenConnection)
                {
                    needToOpenConnection = await TCPCalibrationContext.Instance.OpenConnection();
                }
                if (needToOpenConnection && TCPCalibrationContext.Instance.ConnectionId.Length > 0)
                {
                    BtnSync.gameObject.SetActive(true);
                    Loading.gameObject.SetActive(false);
                    QRCodeImage.texture = GenerateQR(TCPCalibrationContext.Instance.ConnectionId);
                    isLoaded = true;
                } else
                {
                    UIContext.MessageBox.ShowWithoutAwait(
                    await Localization.GetLocalizedString(StringsKeys.Message.MBGeneratingQRError),
                    await Localization.GetLocalizedString(StringsKeys.Message.MBError),
                    null,
                    await Localization.GetLocalizedString(StringsKeys.Message.MBOk));
                }
            } catch (Exception e)
            {
                MLogger.Error(e);
            }
            Loading.gameObject.SetActive(false);
            // Any failure, including a logged exception, brings the generate button back and hides
            // the image.
            if (!isLoaded)
            {
                QRCodeImage.gameObject.SetActive(false);
                BtnGenerateQRCode.gameObject.SetActive(true);
            }
            if (isLoaded)
            {
                StartCalibrationSyncing();
            }
        });
        // Disables the button and lowers its caption's alpha while syncing; the button is made
        // interactable again on every exit path.
        BtnSync.onClick.AddListener(async () =>
        {
            var text = BtnSync.GetComponentInChildren<TMP_Text>();
            text.color = new Color(text.color.r, text.color.g, text.color.b, 0.29803923f);
            BtnSync.interactable = false;
            try
            {
                if (!await DornezoServerAPIConnector.IsOnline())
                {
                    UIContext.MessageBox.ShowWithoutAwait(
                    await Localization.GetLocalizedString(StringsKeys.Message.MBCheckConnection),
                    await Localization.GetLocalizedString(StringsKeys.Message.MBConnectionRefused),
                    null,
                    await Localization.GetLocalizedString(StringsKeys.Message.MBOk));
                    BtnSync.interactable = true;
                    return;
                }
                await ManualSync();
            } catch (Exception e)
            {
                MLogger.Error(e);
            }
            BtnSync.interactable = true;
        });
        // Both panel edits and tool length changes re-commit the pose, so the model and
        // CBFix3DModel node moves follow the fields.
        EditTCPTransformPanel.OnTransformEdited += (Transform transform) =>
        {
            SetCalibrationValuesToModel();
        };
        EditTCPTransformPanel.OnToolLengthChanged += (float value) =>
        {
            SetCalibrationValuesToModel();
        };
    }
    void Update()
    {
        // Does nothing while the pointer is over UI, or when the mouse has moved less than 0.01
        // since the last frame, even with Alt held.
        if (EventSystem.current.IsPointerOverGameObject()) return;
        var mousePos = Input.mousePosition;
        if (MathUtils.V3Equal(LastMousePos, mousePos, 0.01f))
        {
            LastMousePos = mousePos;
            return;
        }
        LastMousePos = mousePos;
        if (Input.GetKey(KeyCode.LeftAlt) && Input.GetMouseButton(0))
        {
            var isNeedToRotate = false;
            RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(mousePos));
            // Hits on objects with the image tag, sorted by distance, are preferred; otherwise the
            // first raw hit is used.
            List<RaycastHit> meshHits = hits.SortHitsByDistance(PublicConstants.imageTag, true);
            if (hits.Length > 0)
            {
                Tool.SetActive(false);
                var hit = meshHits.Count > 0 ? meshHits[0] : hits[0];
                var position = hit.point;
                // The hit point is projected to screen space with z set to 0 for the 2D snap
                // search around it.
                var mousePosMesh = Camera.main.WorldToScreenPoint(position);
                mousePosMesh.z = 0;
                foreach (var nodeData in EndEffectorNodesData)
                {
                    // The first node that reports a snap point with a non-negative distance places
                    // the marker and ends the loop. Nodes checked before it set the marker to the
                    // raw hit point.
                    if (nodeData.OSDObjectPresenter
                        && nodeData.OSDObjectPresenter.ShowNearSnapPoints(
                        mousePosMesh, 10, 15, out Vector3 resultPos, out Vector3 forwardDir, out float distance, OSDObjectPresenter.SnapMode.SnapArcPoint)
                        && distance >= 0)
                    {
                        TCPConnectionPlaceGO.transform.position = resultPos;
                        if (forwardDir != default && nodeData.OSDObjectPresenter.SnapPointsPivot)
                        {
                            // Points the marker's forward along the snap direction inside the snap
                            // pivot's frame, then offsets it by -90 degrees about local X.
                            // Rotation is flagged only if the orientation actually changed.
                            var newPosition = nodeData.OSDObjectPresenter.SnapPointsPivot.transform.rotation * Quaternion.LookRotation(forwardDir) * Quaternion.Euler(-90f, 0, 0f);
                            if (newPosition != TCPConnectionPlaceGO.transform.rotation)
                            {
                                TCPConnectionPlaceGO.transform.rotation = newPosition;
                                isNeedToRotate = true;
                            }
                            break;
                        } else
                        {
                            // With no snap direction or pivot, the marker's forward is aligned
                            // with the surface normal of the hit.
                            TCPConnectionPlaceGO.transform.rotation = Quaternion.LookRotation(hit.normal);
                            isNeedToRotate = true;
                            break;
                        }
                    } else
                    {
                        TCPConnectionPlaceGO.transform.position = position;
                    }
                }
            } else
            {
                // With no hit the point follows the mouse at the place's own screen depth.
                TCPConnectionPlaceGO.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y,
                    Camera.main.WorldToScreenPoint(TCPConnectionPlaceGO.transform.position).z));
            }
            // Derives the position, and the rotation when it changed, from the moved marker, then
            // commits it to the model.
            SetTCPConnectionPlaceLocationFromTransform(isNeedToRotate);
            SetCalibrationValuesToModel();
        } else
        {
            HideAllSnapPoints();
            // Outside a drag, snap markers are hidden and tool visibility follows the toggle
            // again.
            if (Tool != null) Tool.SetActive(ToggleVisualizeTool.isOn);
        }
    }
    private void HideAllSnapPoints()
    {
        foreach (var nodeData in EndEffectorNodesData)
        {
            nodeData.OSDObjectPresenter.HideAllSnapObjects();
        }
    }
    /// <summary>
    /// Returns when no connection is open. Otherwise one IsConnectionDataUpdated call is awaited,
    /// its result discarded, before the timer starts. ConfigureAwait(false) lets that start happen
    /// off the main thread.
    /// </summary>
    private async void StartCalibrationSyncing()
    {
        if (!TCPCalibrationContext.Instance.IsConnectionOpened) return;
        await TCPCalibrationContext.Instance.IsConnectionDataUpdated().ConfigureAwait(false);
        SyncCalibrationDataTimer.Start();
    }
    private void StopCalibrationSyncing()
    {
        SyncCalibrationDataTimer.Stop();
    }
    private void ResetCalibrationSyncing()
    {
        StopCalibrationSyncing();
        StartCalibrationSyncing();
    }

    /// <summary>
    /// Fetches the active calibration project and, if one exists, applies it on the main thread,
    /// since the timer path calls this from a worker thread. Errors are logged and not rethrown.
    /// </summary>
    private async Task ManualSync()
    {
        CalibrationProject calibProject;
        try
        {
            calibProject = await TCPCalibrationContext.Instance.GetActiveProject();
            var activeProject = calibProject;
            if (activeProject)
            {
                ThreadDispatcher.Instance.InvokeInMainThread(new Action(() =>
                {
                    SelectCalibrationProject(activeProject);
                }));
            }
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }
    }

    private Color32[] Encode(string textForEncoding, int width, int height)
    {
        // Builds a ZXing writer for a QR code of the given size with a 1-module margin; Write
        // returns the pixels as Color32.
        var writer = new BarcodeWriter
        {
            Format = BarcodeFormat.QR_CODE,
            Options = new ZXing.QrCode.QrCodeEncodingOptions
            {
                Height = height,
                Width = width,
                Margin = 1,
            },
        };
        return writer.Write(textForEncoding);
    }

    private Texture2D GenerateQR(string text)
    {
        // SetPixels32 needs exactly width*height pixels, which matches the writer's output at 512
        // by 512. Apply uploads the pixels.
        var encoded = new Texture2D(512, 512);
        var color32 = Encode(text, encoded.width, encoded.height);
        encoded.SetPixels32(color32);
        encoded.Apply();
        return encoded;
    }

    /// <summary>
    /// Turns the long probe point C and short probe point A into a TCP. V = C - A is the tool axis,
    /// angle A is -atan2(Vy,Vx) in degrees, and angle B is acos(Vz/|V|). For C=(1,1,0) and
    /// A=(0,0,0) this gives A=-45 and B=90.
    /// </summary>
    private void SelectCalibrationProject(CalibrationProject project)
    {
        if (!project)
        {
            return;
        }
        var location = EndEffector.TCPConnectionPlace.Location;
        var C = new Vector3(project.LongProbeX, project.LongProbeY, project.LongProbeZ);
        var A = new Vector3(project.ShortProbeX, project.ShortProbeY, project.ShortProbeZ);
        var V = C - A;
        var magV = Vector3.Magnitude(V);
        var rotationA = Mathf.Atan2(V.y, V.x) * 180 / Mathf.PI * -1;
        // Acos divides by |V|, so equal probe points give 0/0; that NaN is
        // replaced by 0 below.
        var rotationB = Mathf.Acos(V.z / magV) * 180 / Mathf.PI;
        if (float.IsNaN(rotationA)) rotationA = 0;
        if (float.IsNaN(rotationB)) rotationB = 0;
        // The position is moved back from A along the axis by ShortToolLength and rounded to 3
        // decimals. For V=(0,0,10), A at the origin and ShortToolLength 5, the result is (0,0,-5).
        var position = (A - V.normalized * project.ShortToolLength).RoundVector3(3);
        // The marker and location get converted coordinates and angles, while the calibration data
        // keeps the unconverted values computed here.
        var positionRH = MathUtils.ConvertPositionRH2LH(position);
        var rotation = (new Vector3(rotationA, rotationB, 0)).RoundVector3(3);
        var rotationLH = MathUtils.ConvertAnglesRightCS2LeftCS(rotation);
        location.Rotation = MathUtils.EulerToQuaternion(rotationLH);
        location.Position = positionRH;
        MLogger.Log("XYZ:" + position);
        MLogger.Log($"A:{rotationA} B:{rotationB} C:0");
        TCPConnectionPlaceGO.transform.localPosition = positionRH;
        TCPConnectionPlaceGO.transform.localEulerAngles = rotationLH;
        // Tool length is zeroed because the computed position already includes the offset along
        // the axis.
        EndEffector.ToolLength = 0;
        EditTCPTransformPanel.ToolLength = 0;
        EndEffector.CalibrationData.Position = position;
        EndEffector.CalibrationData.SetRotation(RobotType, new float[] { rotation.x, rotation.y, rotation.z });
        // Panel fields are filled from the new calibration data unless it is empty, and are then
        // marked valid, unlike after Clear or reset.
        if (EndEffector.CalibrationData && !EndEffector.CalibrationData.IsEmpty())
        {
            EditTCPTransformPanel.ResetObjectRotationAndPosition(EndEffector.CalibrationData);
        } else
        {
            EditTCPTransformPanel.ResetObjectRotationAndPosition(location);
        }
        EditTCPTransformPanel.ChangeFieldsValidationState(true);
    }
}
