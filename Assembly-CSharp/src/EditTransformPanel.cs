/*
 * Drives a Unity UI panel that shows a selected Transform's rotation and position as editable text
 * fields and writes edits back onto that Transform. Select fills the fields from the object,
 * either in world terms or relative to a base and a target picked in two dropdowns. InitUI wires
 * each field's change event to OnPositionChanged or OnRotationChanged. Those handlers parse the
 * fields, convert them through MathUtils' right-/left-handed helpers, move the object and raise
 * OnTransformEdited. With a robot type and CalibrationData supplied, a mode dropdown switches the
 * rotation fields to robot-specific values and edits are mirrored into CalibrationData.
 * Programmatic field writes are wrapped in IsResetingPanelValues so the listeners ignore them.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Linq;
using Assets.Scripts.Helper.Transformations;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Component.UI.DropDown.Extensions;
using Assets.Scripts.Controller.Context.Localization;
using Microsoft.CSharp.RuntimeBinder;
using TMPro;
using UnityEngine.EventSystems;


#pragma warning disable 0618
/// <summary>
/// A hidden CustomPivot child is reused to move the object rigidly about the relative target.
/// </summary>
public class EditTransformPanel : MonoBehaviour
{
    /// <summary>
    /// When true, UpdateHeight resizes the rotation group and rebuilds the layout each time the
    /// mode dropdown or the W field is shown or hidden; when false, UpdateHeight does nothing.
    /// </summary>
    public bool IsDynamicHeight = false;
    public TMP_Dropdown RotationModeDropdown;
    public TMP_Text TextRotX;
    public TMP_Text TextRotY;
    public TMP_Text TextRotZ;
    public TMP_Text TextRotW;
    /// <summary>
    /// rotateW may be left unassigned, and most code checks it before use. The other six fields are
    /// dereferenced without checks.
    /// </summary>
    public TMP_InputField rotateW, rotateX, rotateY, rotateZ, moveX, moveY, moveZ;

    public TMP_Dropdown DropDownRelativeBase;
    public TMP_Dropdown DropDownRelativeTarget;

    //event
    public UnityAction<Transform, TransformPanelRotationMode> OnTransformEdited;
    /// <summary>
    /// Raised by the MouseClick_* methods; SetRotationPositionClickEventHandlers replaces them and
    /// ClearSelection nulls them.
    /// </summary>
    public UnityAction OnMouseClick_RotX, OnMouseClick_RotY, OnMouseClick_RotZ, OnMouseClick_Pos;

    /// <summary>
    /// IsFixedAxes switches default-Euler editing from absolute angles to incremental rotations
    /// about single axes.
    /// </summary>
    public TransformPanelParameters Parameters = new TransformPanelParameters();

    /// <summary>
    /// Chooses how the rotation fields are read and written and how many decimals are used. Select
    /// resets it to DefaultEuler through PrepareInputLabels.
    /// </summary>
    private TransformPanelRotationMode Mode = TransformPanelRotationMode.DefaultEuler;

    /// <summary>
    /// Raised while the panel writes field text or dropdown values itself, so the value-changed
    /// listeners return early instead of pushing those values back onto the Transform.
    /// </summary>
    private bool IsResetingPanelValues;

    /// <summary>
    /// Last rotation values applied or displayed, unrounded. The fixed-axes path subtracts them
    /// from newly typed values to get the angle step.
    /// </summary>
    private float cachedRotateXValue;
    private float cachedRotateYValue;
    private float cachedRotateZValue;
    private float cachedRotateWValue;

    /// <summary>
    /// Created once in InitUI as a child of the panel. Its pose is overwritten before each use, so
    /// nothing depends on where it was left.
    /// </summary>
    private Transform CustomPivot;
    private RectTransform RectTransform;

    /// <summary>
    /// DefaultEuler uses the panel's own Euler conversion. The three calibration modes go through
    /// EditTCPTransformPanel and need CalibrationRobotType to be set.
    /// </summary>
    public enum TransformPanelRotationMode 
    { 
        DefaultEuler,
        CalibrationEuler,
        CalibrationRads,
        CalibrationQuaternion
    }

    public bool IsInitialized
    {
        get;
        private set;
    }

    public Transform SelectedTarget
    {
        get;
        private set;
    }

    public Transform SelectedRelativeBase
    {
        get;
        private set;
    }

    public Transform SelectedRelativeTarget
    {
        get;
        private set;
    }

    public UnityAction<Transform> OnRelativeBaseChanged;
    public UnityAction<Transform> OnRelativeTargetChanged;
    public UnityAction<TransformPanelRotationMode> OnRotationModeChanged;
    /// <summary>
    /// Queried with SelectedRelativeTarget; only when it returns true are the fields filled from
    /// CalibrationData rather than from the scene.
    /// </summary>
    public Func<Transform, bool> IsRelativeTargetCalibrated;
    /// <summary>
    /// Receives the panel's sizeDelta after a forced layout rebuild in UpdateHeight.
    /// </summary>
    public UnityAction<Vector2> OnSizeChanged;

    //for calibration
    public CalibrationData CalibrationData
    {
        get;
        private set;
    }

    public RobotType? CalibrationRobotType
    {
        get;
        private set;
    }

    /// <summary>
    /// DefaultEuler gives 3; every calibration mode gives 5. This count is passed to every
    /// MathUtils.RoundFloat and ParseRoundStr call in the panel.
    /// </summary>
    private int RoundToDecimals
    {
        get => Mode == TransformPanelRotationMode.DefaultEuler ? 3 : 5; //компенсирует смену значений при смене режима кватернион-эйлер при округлении
    }

    /// <summary>
    /// Maps each offered Transform to the exact OptionData added to the dropdown. Lookups back from
    /// a chosen option compare instances, not text.
    /// </summary>
    private readonly Dictionary<Transform, TMP_Dropdown.OptionData> RelativeBaseOptions = 
                                            new Dictionary<Transform, TMP_Dropdown.OptionData>();
    private readonly Dictionary<Transform, TMP_Dropdown.OptionData> RelativeTargetOptions =
                                            new Dictionary<Transform, TMP_Dropdown.OptionData>();

    /// <summary>
    /// Toggles on activeSelf, so a panel hidden only because a parent is inactive still counts as
    /// shown and gets hidden.
    /// </summary>
    public void ToggleVisibility()
    {
        if (gameObject.activeSelf)
        {
            Hide();
        }
        else
        {
            Show();
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A null or destroyed target is ignored and leaves the previous selection in place.
    /// </summary>
    public void Select(Transform target, RobotType? robotType = null, CalibrationData calibrationData = null, bool hideRotationModeDrowpDown = false, bool rotationValuesChanging = true)
    {
        
        if (!target)
        {
            return;
        }

        SelectedTarget = target;
        CalibrationRobotType = robotType;
        CalibrationData = calibrationData;

        Show();
        // PrepareInputLabels forces Mode to DefaultEuler first, so the following reset always
        // reads the scene, never CalibrationData. It also reveals the mode dropdown when robotType
        // is non-null, which the next step may hide again.
        PrepareInputLabels(rotationValuesChanging);
        ResetObjectRotationAndPosition();

        if (hideRotationModeDrowpDown)
        {
            ChangeRotationModeDropDownVisibility(false);
        }

        // RefreshShownValue makes each dropdown's caption match its current value after options
        // were added or changed.
        ResetRelativeDropdownsVisual();

        UpdateHeight();

    }

    /// <summary>
    /// Leaves SelectedRelativeBase and SelectedRelativeTarget untouched; ClearSelection is what
    /// resets those.
    /// </summary>
    public void ClearRelativeObjects()
    {
        DropDownRelativeBase.options.Clear();
        DropDownRelativeTarget.options.Clear();

        RelativeBaseOptions.Clear();
        RelativeTargetOptions.Clear();
    }

    /// <summary>
    /// Mode is not reset here; the next Select resets it.
    /// </summary>
    public void ClearSelection()
    {
        CalibrationRobotType = null;
        CalibrationData = null;
        SelectedTarget = null;
        SelectedRelativeBase = null;
        SelectedRelativeTarget = null;

        gameObject.SetActive(false);

        OnMouseClick_RotX = null;
        OnMouseClick_RotY = null;
        OnMouseClick_RotZ = null;
        OnMouseClick_Pos = null;

        IsResetingPanelValues = false;

        // Re-enabling the move fields undoes any earlier DisableMoveInputFields call for the next
        // selection.
        ChangeRotationModeDropDownVisibility(false);

        EnableMoveInputFields();
    }

    /// <summary>
    /// Sets the default X/Y/Z/W captions first, so leaving a calibration mode restores them.
    /// </summary>
    private void PrepareRotationFieldsName()
    {
        if (TextRotW)
        {
            TextRotW.text = "W";
        }

        if (TextRotX)
        {
            TextRotX.text = "X";
        }

        if (TextRotY)
        {
            TextRotY.text = "Y";
        }

        if (TextRotZ)
        {
            TextRotZ.text = "Z";
        }

        // A robot type is what makes the mode dropdown visible at all.
        if (CalibrationRobotType != null)
        {
            ChangeRotationModeDropDownVisibility(true);

            if (Mode != TransformPanelRotationMode.DefaultEuler)
            {
                // Item1 to Item4 become the X, Y, Z and W captions, in that order.
                var rotationFieldsNames = EditTCPTransformPanel.GetRotationFieldsNameByRobotType(CalibrationRobotType.Value);

                if (TextRotX)
                {
                    TextRotX.text = rotationFieldsNames.Item1; ;
                }

                if (TextRotY)
                {
                    TextRotY.text = rotationFieldsNames.Item2;
                }

                if (TextRotZ)
                {
                    TextRotZ.text = rotationFieldsNames.Item3;
                }

                if (TextRotW)
                {
                    TextRotW.text = rotationFieldsNames.Item4;
                }
            }
        }
    }

    /// <summary>
    /// Mode and the dropdown index are reset under the flag so the dropdown listener does not
    /// re-run. An exception is logged, and the flag is still cleared afterwards.
    /// </summary>
    private void PrepareInputLabels(bool rotationValuesChanging = true)
    {
        IsResetingPanelValues = true;

        try
        {
            Mode = TransformPanelRotationMode.DefaultEuler;

            if (RotationModeDropdown)
            {
                RotationModeDropdown.value = 0;
            }

            if (rotateW)
            {
                ChangeRotationW_Visibility(false);
                // rotationValuesChanging only sets interactable; the position fields are
                // controlled separately through Enable/DisableMoveInputFields.
                rotateW.interactable = rotationValuesChanging;
            }

            rotateX.interactable
                = rotateY.interactable
                = rotateZ.interactable = rotationValuesChanging;

            ChangeRotationModeDropDownVisibility(false);

            PrepareRotationFieldsName();
        }
        catch (Exception ex)
        {
            MLogger.Error(ex);
        }

        IsResetingPanelValues = false;
    }

    /// <summary>
    /// Clearing before += makes this a replacement, not an addition. A null argument leaves that
    /// handler null.
    /// </summary>
    public void SetRotationPositionClickEventHandlers(UnityAction rotX, UnityAction rotY, UnityAction rotZ, UnityAction pos)
    {
        OnMouseClick_RotX = null;
        OnMouseClick_RotY = null;
        OnMouseClick_RotZ = null;
        OnMouseClick_Pos = null;

        OnMouseClick_RotX += rotX;
        OnMouseClick_RotY += rotY;
        OnMouseClick_RotZ += rotZ;
        OnMouseClick_Pos += pos;
    }

    /// <summary>
    /// Lets callers tell whether keyboard input is going into one of the panel's fields. The W
    /// field counts only when it is assigned.
    /// </summary>
    public bool IsFieldsFocused
    {
        get
        {
            GameObject currentFocus = EventSystem.current.currentSelectedGameObject;
            
            if(currentFocus)
            {
                if (currentFocus == rotateX.gameObject
                || currentFocus == rotateY.gameObject
                || currentFocus == rotateZ.gameObject
                || currentFocus == moveX.gameObject
                || currentFocus == moveY.gameObject
                || currentFocus == moveZ.gameObject
                || (rotateW && currentFocus == rotateW.gameObject))
            {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Disables the input components rather than toggling interactable. The text is greyed with a
    /// lighter colour than the one EnableMoveInputFields restores.
    /// </summary>
    public void DisableMoveInputFields()
    {
        moveX.enabled = false;
        moveY.enabled = false;
        moveZ.enabled = false;

        moveX.textComponent.color = new Color(150f / 255f, 150f / 255f, 150f / 255f, 1f);
        moveY.textComponent.color = new Color(150f / 255f, 150f / 255f, 150f / 255f, 1f);
        moveZ.textComponent.color = new Color(150f / 255f, 150f / 255f, 150f / 255f, 1f);
    }

    public void EnableMoveInputFields()
    {
        moveX.enabled = true;
        moveY.enabled = true;
        moveZ.enabled = true;

        moveX.textComponent.color = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f);
        moveY.textComponent.color = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f);
        moveZ.textComponent.color = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f);
    }

    /// <summary>
    /// These three checks are used only by the fixed-axes path, so that only the axis whose field
    /// has focus is rotated.
    /// </summary>
    private bool IsFocusedRotX_Field()
    {
        return EventSystem.current.currentSelectedGameObject == rotateX.gameObject;
    }
    private bool IsFocusedRotY_Field()
    {
        return EventSystem.current.currentSelectedGameObject == rotateY.gameObject;
    }
    private bool IsFocusedRotZ_Field()
    {
        return EventSystem.current.currentSelectedGameObject == rotateZ.gameObject;
    }

    /// <summary>
    /// Сбросить значения полей ввода в панели
    /// </summary>
    public void ResetInputs()
    {
        // The flag is not raised here, so each changed text goes through the field listeners and
        // is applied to the selected target. W is not reset.
        moveX.text = "0";
        moveY.text = "0";
        moveZ.text = "0";

        rotateX.text = "0";
        rotateY.text = "0";
        rotateZ.text = "0";
    }

    private void ResetRelativeDropdownsVisual()
    {
        DropDownRelativeBase.RefreshShownValue();
        DropDownRelativeTarget.RefreshShownValue();
    }

    /// <summary>
    /// Called from Awake and guarded by IsInitialized, so listeners are attached and CustomPivot is
    /// created only once however often this runs.
    /// </summary>
    public void InitUI()
    {
        if (IsInitialized)
        {
            return;
        }

        IsInitialized = true;
        GameObject customPivotObj = new GameObject("CustomPivot");
        CustomPivot = customPivotObj.transform;
        CustomPivot.parent = this.transform;

        // All three position fields share one handler. It re-reads all three texts, so the changed
        // string itself is ignored.
        moveX.onValueChanged.AddListener(OnPositionChanged);
        moveY.onValueChanged.AddListener(OnPositionChanged);
        moveZ.onValueChanged.AddListener(OnPositionChanged);
        rotateW?.onValueChanged.AddListener(value => OnRotationChanged());
        rotateX.onValueChanged.AddListener(value => OnRotationChanged());
        rotateY.onValueChanged.AddListener(value => OnRotationChanged());
        rotateZ.onValueChanged.AddListener(value => OnRotationChanged());

        //Dropdown events
        RotationModeDropdown?.onValueChanged.AddListener(delegate (int index)
        {
            // Early return when ChangeRotationMode or PrepareInputLabels set the index themselves.
            if (IsResetingPanelValues)
            {
                return;
            }

            // Index 0 always means DefaultEuler. Any other index picks the robot's calibration
            // format.
            if (index == 0)
            {
                Mode = TransformPanelRotationMode.DefaultEuler;
                ChangeRotationW_Visibility(false);
            }
            else if (index == 1)
            {
                // Worked case: with RobotType.Abb, index 1 gives CalibrationQuaternion; Universal
                // gives CalibrationRads; Fanuc, Kuka, Staubli, any other type, or no robot type
                // stay on CalibrationEuler.
                var newMode = TransformPanelRotationMode.CalibrationEuler;
                if (CalibrationRobotType != null)
                {
                    switch (CalibrationRobotType.Value)
                    {
                        case RobotType.Abb:
                            newMode = TransformPanelRotationMode.CalibrationQuaternion;
                            break;
                        case RobotType.Universal:
                            newMode = TransformPanelRotationMode.CalibrationRads;
                            break;
                        case RobotType.Fanuc:
                        case RobotType.Kuka:
                        case RobotType.Staubli:
                        default:
                            break;
                    }
                }
                Mode = newMode;
            }

            // This path changes Mode and captions but does not refill the fields or show W;
            // ChangeRotationModeInternal does both.
            OnRotationModeChanged?.Invoke(Mode);

            PrepareRotationFieldsName();
        });

        DropDownRelativeBase.onValueChanged.AddListener(delegate (int index)
        {
            if (IsResetingPanelValues)
            {
                return;
            }

            // Title entries from AddRelativeBaseOptionTitle have no dictionary entry, so choosing
            // one finds no Transform and leaves the selection as it was.
            var option = DropDownRelativeBase.options[index];

            if (GetTransformByOption(RelativeBaseOptions, option, out Transform transform))
            {
                InternalSelectRelativeBase(transform);
            }
        });

        DropDownRelativeTarget.onValueChanged.AddListener(delegate (int index)
        {
            if (IsResetingPanelValues)
            {
                return;
            }

            var option = DropDownRelativeTarget.options[index];

            if (GetTransformByOption(RelativeTargetOptions, option, out Transform transform))
            {
                InternalSelectRelativeTarget(transform);
            }
        });
    }

    /// <summary>
    /// forceSetFrom3DModel - when true, gets rotation and translation from the 3D model, not from CalibrationData
    /// </summary>
    public void ResetObjectRotationAndPosition(bool forceSetFrom3DModel = false)
    {
        // With forceSetFrom3DModel false, the fields come from CalibrationData only if all the
        // checks below pass; otherwise they come from the scene. With it true, the scene values
        // are read and then copied into CalibrationData.
        if (SelectedTarget == null)
        {
            return;
        }

        IsResetingPanelValues = true;

        try
        {
            // Every condition must hold: data present and non-empty, a calibration mode, and the
            // relative target reported as calibrated by IsRelativeTargetCalibrated.
            if(!forceSetFrom3DModel && CalibrationData &&
            !CalibrationData.IsEmpty() &&
            Mode != TransformPanelRotationMode.DefaultEuler &&
            IsRelativeTargetCalibrated != null &&
            IsRelativeTargetCalibrated(SelectedRelativeTarget))
            {
                // Stored values are written as-is, with no rounding and no axis conversion. Three
                // entries fill X/Y/Z and a fourth fills W, so a shorter array leaves the old text
                // in place.
                var curRotationData = CalibrationData.Rotation;
                if (curRotationData.Length > 2)
                {
                    rotateX.text = curRotationData[0].ToString();
                    rotateY.text = curRotationData[1].ToString();
                    rotateZ.text = curRotationData[2].ToString();
                }

                if (curRotationData.Length > 3)
                {
                    rotateW.text = curRotationData[3].ToString();
                }

                var curPosData = CalibrationData.Position;
                moveX.text = curPosData.x.ToString();
                moveY.text = curPosData.y.ToString();
                moveZ.text = curPosData.z.ToString();
            }
            else
            {
                Quaternion rotation;
                Vector3 translation;
                // With a base, the relative target's pose is expressed in the base's frame.
                // Without one, the world pose of SelectedTarget itself is shown.
                if (SelectedRelativeBase)
                {
                    rotation = Quaternion.Inverse(SelectedRelativeBase.rotation) * SelectedRelativeTarget.rotation;
                    // InverseTransformVector also undoes the base's scale. Example: base at
                    // (1,0,0) with identity rotation and unit scale, target at (1,2,0) gives
                    // (0,2,0) before the overload converts it.
                    translation = SelectedRelativeBase.InverseTransformVector(SelectedRelativeTarget.position - SelectedRelativeBase.position);
                }
                else
                {
                    rotation = SelectedTarget.rotation;
                    translation = SelectedTarget.position;
                }

                ResetObjectRotationAndPosition(rotation, translation);
            }

            // Runs after the fields were refilled, so CalibrationData receives the scene-derived
            // values just displayed.
            if (forceSetFrom3DModel && CalibrationData)
            {
                SetInputValuesToCalibrationData();
            }
        }
        catch (Exception ex)
        {
            MLogger.Error(ex);
        }

        IsResetingPanelValues = false;
    }

    /// <summary>
    /// Fills the fields from an explicit pose without moving anything. Calibration modes read
    /// CalibrationRobotType.Value; if it is null, .Value throws InvalidOperationException, which
    /// the catch logs.
    /// </summary>
    public void ResetObjectRotationAndPosition(Quaternion rotation, Vector3 translation)
    {
        if (SelectedTarget == null) 
        {
            return;
        }

        IsResetingPanelValues = true;

        try
        {
            #region Get Core's rotation
            
            Vector3 startEulAnglesCore = MathUtils.QuaternionToEuler(rotation, false);

            // This converted triple is used only in DefaultEuler mode; the calibration modes
            // derive their values from the Location built below.
            Vector3 stEulAngles2LCS = MathUtils.ConvertAnglesLeftCS2RightCS(startEulAnglesCore);

            // Caches the unrounded values and shows rounded ones. Caching lets the fixed-axes path
            // compute angle steps from exact numbers rather than from the displayed text.
            void SerRotationValues(float[] values)
            {
                if (values == null)
                {
                    return;
                }

                if (values.Length > 2)
                {
                    cachedRotateXValue = values[0];
                    cachedRotateYValue = values[1];
                    cachedRotateZValue = values[2];
                    //set text
                    rotateX.text = MathUtils.RoundFloat(values[0], RoundToDecimals).ToString();
                    rotateY.text = MathUtils.RoundFloat(values[1], RoundToDecimals).ToString();
                    rotateZ.text = MathUtils.RoundFloat(values[2], RoundToDecimals).ToString();
                }

                if (values.Length > 3)
                {
                    cachedRotateWValue = values[3];
                    rotateW.text = MathUtils.RoundFloat(values[3], RoundToDecimals).ToString();
                }
            }

            
            // Location carries both translation and rotation because GetRotationFieldsValues
            // receives the whole pose, not just the quaternion.
            Location location = new Location(translation, rotation);

            if (Mode == TransformPanelRotationMode.CalibrationQuaternion)
            {
                SerRotationValues(
                EditTCPTransformPanel.GetRotationFieldsValues(location, EditTCPTransformPanel.TCPPanelRotationMode.Quaternion, CalibrationRobotType.Value));
            }
            else if (Mode == TransformPanelRotationMode.CalibrationEuler)
            {
                
                SerRotationValues(
                EditTCPTransformPanel.GetRotationFieldsValues(location, EditTCPTransformPanel.TCPPanelRotationMode.EulerAngles, CalibrationRobotType.Value));
            }
            else if (Mode == TransformPanelRotationMode.CalibrationRads)
            {
                SerRotationValues(
                EditTCPTransformPanel.GetRotationFieldsValues(location, EditTCPTransformPanel.TCPPanelRotationMode.AxisAngleInRadians, CalibrationRobotType.Value));
            }
            else if (Mode == TransformPanelRotationMode.DefaultEuler)
            {
                // Only three values are passed here, so W keeps whatever it showed before.
                SerRotationValues(new float[] { stEulAngles2LCS.x, stEulAngles2LCS.y, stEulAngles2LCS.z });
            }

            #endregion

            #region Get Core's position
                Vector3 startTrCore = translation; //world position
                // Position is always shown through this conversion and rounding, whatever the
                // rotation mode.
                var stPosion2RHCS = MathUtils.ConvertPositionLH2RH(startTrCore);
                moveX.text = MathUtils.RoundFloat(stPosion2RHCS.x, RoundToDecimals).ToString();
                moveY.text = MathUtils.RoundFloat(stPosion2RHCS.y, RoundToDecimals).ToString();
                moveZ.text = MathUtils.RoundFloat(stPosion2RHCS.z, RoundToDecimals).ToString();
            #endregion

        }
        catch (Exception ex)
        {
            MLogger.Error(ex);
        }

       

        IsResetingPanelValues = false;
    }

    /// <summary>
    /// W is shown only for quaternion mode, and the fields are refilled in the new representation.
    /// </summary>
    private void ChangeRotationModeInternal(TransformPanelRotationMode mode)
    {
        Mode = mode;
        ChangeRotationW_Visibility(mode == TransformPanelRotationMode.CalibrationQuaternion);
        ResetObjectRotationAndPosition();
    }


    /// <summary>
    /// Setting the dropdown value under the flag keeps its listener from running a second mode
    /// switch. The listener's relabelling is therefore skipped here.
    /// </summary>
    public void ChangeRotationMode(TransformPanelRotationMode mode)
    {
        IsResetingPanelValues = true;

        if (mode == TransformPanelRotationMode.DefaultEuler)
        {
            RotationModeDropdown.value = 0;
        }
        else
        {
            RotationModeDropdown.value = 1;
        }

        ChangeRotationModeInternal(mode);

        IsResetingPanelValues = false;
    }

    /// <summary>
    /// Toggles the dropdown's parent object so its caption hides with it. UpdateHeight runs only
    /// when visibility actually changes.
    /// </summary>
    public void ChangeRotationModeDropDownVisibility(bool vis)
    {
        if (RotationModeDropdown)
        {
            if (RotationModeDropdown.transform.parent)
            {
                if (RotationModeDropdown.transform.parent.gameObject.activeSelf != vis)
                {
                    RotationModeDropdown.transform.parent.gameObject.SetActive(vis);

                    UpdateHeight();
                }
            }
        }
    }

    public void ChangeRotationW_Visibility(bool vis)
    {

        if (rotateW)
        {
            rotateW.gameObject.SetActive(vis);

            UpdateHeight();
        }
    }

    /// <summary>
    /// The W field's grandparent is taken as the rotation group. It is given a height of 104 while
    /// W is active and 77 otherwise. With IsDynamicHeight set, this depends on rotateW being
    /// assigned.
    /// </summary>
    private void UpdateHeight()
    {
        if(IsDynamicHeight)
        {
            var parentGroup = rotateW.transform.parent.parent.GetComponent<RectTransform>();
            if (parentGroup)
            {
                parentGroup.sizeDelta = new Vector2(parentGroup.sizeDelta.x, rotateW.gameObject.activeSelf? 104 : 77);
            }

            if(!RectTransform)
            {
                RectTransform = GetComponent<RectTransform>();
            }

            // The immediate rebuild updates sizeDelta before it is reported through OnSizeChanged.
            LayoutRebuilder.ForceRebuildLayoutImmediate(RectTransform);
            OnSizeChanged?.Invoke(RectTransform.sizeDelta);
        }
    }

    /// <summary>
    /// Copies the typed field values into CalibrationData as displayed. No axis conversion is
    /// applied, so the data stays in the panel's numbers.
    /// </summary>
    public void SetInputValuesToCalibrationData()
    {
        if (!CalibrationData || CalibrationRobotType == null)
        {
            return;
        }

        // Four values are stored only in quaternion mode when all four parse. Otherwise, including
        // quaternion mode with an unparsable W, three parsed values are stored.
        if (Mode == TransformPanelRotationMode.CalibrationQuaternion &&
        MathUtils.ParseRoundStr(rotateX.text, out float cOrientX, RoundToDecimals) &&
        MathUtils.ParseRoundStr(rotateY.text, out float cOrientY, RoundToDecimals) &&
        MathUtils.ParseRoundStr(rotateZ.text, out float cOrientZ, RoundToDecimals) &&
        MathUtils.ParseRoundStr(rotateW.text, out float cOrientW, RoundToDecimals))
        {
            CalibrationData?.SetRotation(CalibrationRobotType.Value, new float[] { cOrientX, cOrientY, cOrientZ, cOrientW });
        }
        else if (MathUtils.ParseRoundStr(rotateX.text, out float cOrientXE, RoundToDecimals) &&
            MathUtils.ParseRoundStr(rotateY.text, out float cOrientYE, RoundToDecimals) &&
            MathUtils.ParseRoundStr(rotateZ.text, out float cOrientZE, RoundToDecimals))
        {
            CalibrationData?.SetRotation(CalibrationRobotType.Value, new float[] { cOrientXE, cOrientYE, cOrientZE });
        }

        // Position is stored only if all three fields parse; one bad field skips the whole
        // position update.
        if (
            MathUtils.ParseRoundStr(moveX.text, out float cPositionX, RoundToDecimals) &&
            MathUtils.ParseRoundStr(moveY.text, out float cPositionY, RoundToDecimals) &&
            MathUtils.ParseRoundStr(moveZ.text, out float cPositionZ, RoundToDecimals))
        {
            CalibrationData?.SetPosition(new float[] { cPositionX, cPositionY, cPositionZ });
        }
    }

    /// <summary>
    /// W is cached only in quaternion mode, so Euler and radian triples never overwrite it.
    /// </summary>
    private void CacheRotationValues(params float[] values)
    {
        if (values == null)
        {
            return;
        }

        if (values.Length > 2)
        {
            cachedRotateXValue = values[0];
            cachedRotateYValue = values[1];
            cachedRotateZValue = values[2];
        }

        if (Mode == TransformPanelRotationMode.CalibrationQuaternion && values.Length > 3)
        {
            cachedRotateWValue = values[3];
        }
    }

    /// <summary>
    /// Nothing moves unless all three fields parse. For example, a half-typed "-" in moveY skips
    /// the whole update until it becomes a number.
    /// </summary>
    private void OnPositionChanged(string text = "")
    {
        if (!IsResetingPanelValues &&
            MathUtils.ParseRoundStr(moveX.text, out float newX, RoundToDecimals) &&
            MathUtils.ParseRoundStr(moveY.text, out float newY, RoundToDecimals) &&
            MathUtils.ParseRoundStr(moveZ.text, out float newZ, RoundToDecimals))
        {
            SetInputValuesToCalibrationData();
            var newPosVectorLeftCS = MathUtils.ConvertPositionRightCS2LeftCS(newX, newY, newZ);

            // The rigid move needs both a base and a target. With only a base, the entered
            // position is applied as a world position.
            if (SelectedRelativeBase && SelectedRelativeTarget)
            {
                Transform targetParent = SelectedTarget.transform.parent;
                // The pivot starts at the relative target's pose and SetParent with true keeps
                // SelectedTarget's world pose. Moving the pivot then drags SelectedTarget by the
                // same displacement.
                CustomPivot.position = SelectedRelativeTarget.position;
                CustomPivot.rotation = SelectedRelativeTarget.rotation;
                SelectedTarget.SetParent(CustomPivot, true);
                // Example with an identity base at the origin: SelectedTarget at (0,0,0), relative
                // target at (1,0,0), converted input (2,0,0). The pivot goes from (1,0,0) to
                // (2,0,0), so SelectedTarget ends at (1,0,0).
                CustomPivot.position = SelectedRelativeBase.TransformVector(newPosVectorLeftCS) + SelectedRelativeBase.position;
                // The parent setter keeps the world pose, so SelectedTarget returns to its
                // original parent at the new position.
                SelectedTarget.parent = targetParent;
            }
            else
            {
                SelectedTarget.position = newPosVectorLeftCS;
            }

            OnTransformEdited?.Invoke(SelectedTarget, Mode);
        }
    }

    private void OnRotationChanged(string text = "")
    {
        // With a base, the pivot takes the relative target's pose and is rotated with the base
        // rotation as the starting frame. SelectedTarget then turns rigidly about that point.
        // Without a base, SelectedTarget is rotated directly from identity, meaning in world
        // terms.
        void SetRotation(UnityAction<Transform, Quaternion> doRotate)
        {
            if (SelectedRelativeBase)
            {
                Transform targetParent = SelectedTarget.transform.parent;
                CustomPivot.position = SelectedRelativeTarget.position;
                CustomPivot.rotation = SelectedRelativeTarget.rotation;
                SelectedTarget.SetParent(CustomPivot, true);
                doRotate(CustomPivot, SelectedRelativeBase.rotation);
                SelectedTarget.parent = targetParent;
            }
            else
            {
                doRotate?.Invoke(SelectedTarget, Quaternion.identity);
            }

            OnTransformEdited?.Invoke(SelectedTarget, Mode);
        }

        if (IsResetingPanelValues)
        {
            return;
        }

        

        // Each branch requires its mode and all of its fields to parse; otherwise no branch runs
        // and nothing changes.
        if (Mode == TransformPanelRotationMode.CalibrationQuaternion && MathUtils.ParseRoundStr(rotateX.text, out float newXValue, RoundToDecimals) &&
                    MathUtils.ParseRoundStr(rotateY.text, out float newYValue, RoundToDecimals) &&
                    MathUtils.ParseRoundStr(rotateZ.text, out float newZValue, RoundToDecimals) &&
                    MathUtils.ParseRoundStr(rotateW.text, out float newWValue, RoundToDecimals))
        {
            SetInputValuesToCalibrationData();
            // The field order maps X, Y, Z, W straight into the Quaternion constructor.
            Quaternion originQuatRH = new Quaternion(newXValue, newYValue, newZValue, newWValue);

            
            Quaternion newQuatRH = originQuatRH;
            // The typed quaternion goes through a matrix, is converted to left-handed form, and is
            // turned back into the quaternion that is applied.
            Quaternion newQuatLH = MathUtils.Matrix4x4ToQuaternion(MathUtils.Convert_Matrix_RightToLeft(MathUtils.QuaternionToMatrix4x4(newQuatRH, true) * MathUtils.Convert_Matrix_LeftToRight(Matrix4x4.identity)), false);

                SetRotation(delegate (Transform target, Quaternion startRotation)
                {
                    target.rotation = startRotation * newQuatLH;
                });

                // The cache is updated after the rotation is applied, so the cached values always
                // match the last applied input.
                CacheRotationValues(new float[] { newXValue, newYValue, newZValue, newWValue });
        }
        else if (Mode == TransformPanelRotationMode.CalibrationEuler && MathUtils.ParseRoundStr(rotateX.text, out float newAValue, RoundToDecimals) &&
                    MathUtils.ParseRoundStr(rotateY.text, out float newBValue, RoundToDecimals) &&
                    MathUtils.ParseRoundStr(rotateZ.text, out float newCValue, RoundToDecimals))
        {
            SetInputValuesToCalibrationData();
            SetRotation(delegate (Transform target, Quaternion startRot)
            {
                TCPTransformHelper.SetRotationWithOrderRightCS(target, CalibrationRobotType.Value, new Vector3(newAValue, newBValue, newCValue), startRot);
            });

            CacheRotationValues(new float[] { newAValue, newBValue, newCValue });
        }
        else if (Mode == TransformPanelRotationMode.CalibrationRads && MathUtils.ParseRoundStr(rotateX.text, out float newRadRxValue, RoundToDecimals) &&
                    MathUtils.ParseRoundStr(rotateY.text, out float newRadRyValue, RoundToDecimals) &&
                    MathUtils.ParseRoundStr(rotateZ.text, out float newRadRzValue, RoundToDecimals))
        {
            SetInputValuesToCalibrationData();
            SetRotation(delegate (Transform target, Quaternion startRot)
            {
                TCPTransformHelper.SetRotationFromAxisRadsRightCS(target,
                    CalibrationRobotType.Value,
                    new Vector3(newRadRxValue, newRadRyValue, newRadRzValue), startRot);
            });

            CacheRotationValues(new float[] { newRadRxValue, newRadRyValue, newRadRzValue });
        }
        else if (Mode == TransformPanelRotationMode.DefaultEuler && MathUtils.ParseRoundStr(rotateX.text, out float newXValue2, RoundToDecimals) &&
                    MathUtils.ParseRoundStr(rotateY.text, out float newYValue2, RoundToDecimals) &&
                    MathUtils.ParseRoundStr(rotateZ.text, out float newZValue2, RoundToDecimals))
        {
            SetRotation(delegate (Transform target, Quaternion startRot)
            {
                // Fixed-axes mode ignores startRot and applies only the change from the cached
                // value. Example: cached X is 30, typing 45 calls Rotate about LeftAxisX by 15
                // degrees. Only the focused field's axis turns.
                if (Parameters.IsFixedAxes)
                {
                    if (IsFocusedRotX_Field())
                    {
                        target.Rotate(MathUtils.LeftAxisX, newXValue2 - cachedRotateXValue);
                    }

                    if (IsFocusedRotY_Field())
                    {
                        target.Rotate(MathUtils.LeftAxisY, newYValue2 - cachedRotateYValue);
                    }

                    if (IsFocusedRotZ_Field())
                    {
                        target.Rotate(MathUtils.LeftAxisZ, newZValue2 - cachedRotateZValue);
                    }
                }
                else
                {
                    // Absolute mode rebuilds the whole rotation from all three angles, composed
                    // onto startRot.
                    var quatLeftCS = MathUtils.EulerToQuaternion(MathUtils.ConvertAnglesRightCS2LeftCS(newXValue2, newYValue2, newZValue2), false);
                    target.rotation = startRot * quatLeftCS;
                }
            });

            CacheRotationValues(new float[] { newXValue2, newYValue2, newZValue2 });
        }
    }

    /// <summary>
    /// These forwarders do nothing while no handler is set.
    /// </summary>
    public void MouseClick_RotX()
    {
      OnMouseClick_RotX?.Invoke();
    }

    public void MouseClick_RotY()
    {
      OnMouseClick_RotY?.Invoke();
    }

    public void MouseClick_RotZ()
    {
       OnMouseClick_RotZ?.Invoke();
    }

    public void MouseClick_Pos()
    {
       OnMouseClick_Pos?.Invoke();
    }

    /// <summary>
    /// Re-localizes the mode dropdown each time the panel becomes active.
    /// </summary>
    private void OnEnable()
    {
        if (RotationModeDropdown is TMP_Dropdown dplist)
        {
            dplist.LocalizeDropDown(this, null);
        }
    }

    void Awake()
    {
        InitUI();
    }

    // Update is called once per frame
    void Update()
    {
        // Enter, keypad Enter or Tab moves focus X, Y, Z, then W in quaternion mode, then moveX,
        // moveY, moveZ and back to rotateX.
        if (Input.GetKeyDown(KeyCode.KeypadEnter)
                || Input.GetKeyDown(KeyCode.Return)
                || Input.GetKeyDown(KeyCode.Tab))
        {
            // The selection is read once. Each Select() call below therefore cannot trigger a
            // later check in the same frame, and focus advances by exactly one field.
            GameObject currentDropdownNode = EventSystem.current.currentSelectedGameObject;

            if (currentDropdownNode == rotateX.gameObject)
            {
                rotateY.Select();
            }

            if (currentDropdownNode == rotateY.gameObject)
            {
                rotateZ.Select();
            }

            if (currentDropdownNode == rotateZ.gameObject)
            {
                if (Mode != TransformPanelRotationMode.CalibrationQuaternion)
                {
                    moveX.Select();
                }
                else if (rotateW)
                {
                    rotateW.Select();
                }
            }

            if (rotateW && currentDropdownNode == rotateW.gameObject)
            {
                moveX.Select();
            }

            if (currentDropdownNode == moveX.gameObject)
            {
                moveY.Select();
            }

            if (currentDropdownNode == moveY.gameObject)
            {
                moveZ.Select();
            }

            if (currentDropdownNode == moveZ.gameObject)
            {
                rotateX.Select();
            }
        }
    }

    /// <summary>
    /// Selects by setting the dropdown value, so the change goes through the dropdown listener and
    /// InternalSelectRelativeBase. Transforms that were never added are ignored.
    /// </summary>
    public void SelectRelativeBase(Transform baseTransform)
    {
        if (!baseTransform || !RelativeBaseOptions.ContainsKey(baseTransform))
        {
            return;
        }

        if (RelativeBaseOptions.TryGetValue(baseTransform, out TMP_Dropdown.OptionData option))
        {
            int index;

            // The option is found by reference, so two entries with identical text cannot be
            // confused.
            index = DropDownRelativeBase.options.FindIndex(new Predicate<TMP_Dropdown.OptionData>(o => ReferenceEquals(o, option)));

            if (index >= 0)
            {
                DropDownRelativeBase.value = index;
            }
        }
    }

    public void SelectRelativeTarget(Transform targetTransform)
    {
        if (!targetTransform || !RelativeTargetOptions.ContainsKey(targetTransform))
        {
            return;
        }

        if (RelativeTargetOptions.TryGetValue(targetTransform, out TMP_Dropdown.OptionData option))
        {
            int index;

            index = DropDownRelativeTarget.options.FindIndex(new Predicate<TMP_Dropdown.OptionData>(o => ReferenceEquals(o, option)));

            if (index >= 0)
            {
                DropDownRelativeTarget.value = index;
            }
        }
    }

    /// <summary>
    /// Stores the base, raises OnRelativeBaseChanged and refills the fields relative to the new
    /// base.
    /// </summary>
    private void InternalSelectRelativeBase(Transform baseTransform)
    {
        if (!baseTransform || !RelativeBaseOptions.ContainsKey(baseTransform))
        {
            return;
        }

        SelectedRelativeBase = baseTransform;
        OnRelativeBaseChanged?.Invoke(baseTransform);

        ResetObjectRotationAndPosition();
    }

    private void InternalSelectRelativeTarget(Transform targetTransform)
    {
        if(!targetTransform || !RelativeTargetOptions.ContainsKey(targetTransform))
        {
            return;
        }

        SelectedRelativeTarget = targetTransform;
        OnRelativeTargetChanged?.Invoke(targetTransform);

        ResetObjectRotationAndPosition();
    }


    /// <summary>
    /// A caption-only entry with no Transform behind it. It is appended after the localized text is
    /// awaited, so it may not be in the list yet when this call returns.
    /// </summary>
    public async void AddRelativeBaseOptionTitle(string name)
    {
       
        DropDownRelativeBase.options.Add(new TMP_Dropdown.OptionData(await Localization.GetLocalizedStringByValue(name)));
    }

    /// <summary>
    /// The first base ever added becomes SelectedRelativeBase right away, before the await, even if
    /// it is not selected in the dropdown. A Transform already present is not added twice.
    /// </summary>
    public async void AddRelativeBase(string name, Transform baseTransform, bool selectAddedWorld = false)
    {
        if (!baseTransform)
        {
            return;
        }

        if (SelectedRelativeBase == null)
        {
            SelectedRelativeBase = baseTransform;
        }

        if (!RelativeBaseOptions.TryGetValue(baseTransform, out TMP_Dropdown.OptionData op))
        {
            // The option is created only after the localized name arrives, so it may not be in the
            // dropdown yet when this call returns.
            var option = new TMP_Dropdown.OptionData(PublicConstants.DropDownNodePrefix + await Localization.GetLocalizedStringByValue(name));
            DropDownRelativeBase.options.Add(option);
            RelativeBaseOptions.Add(baseTransform, option);

            // With selectAddedWorld, the new entry is stored as the selection, shown in the
            // dropdown and announced through OnRelativeBaseChanged.
            if (selectAddedWorld)
            {
                SelectedRelativeBase = baseTransform;
                int index = DropDownRelativeBase.options.IndexOf(option);
                if (index >= 0)
                {
                    DropDownRelativeBase.value = index;
                }
                OnRelativeBaseChanged?.Invoke(baseTransform);
            }
        }
    }

    /// <summary>
    /// Same rules as AddRelativeBase, applied to the relative-target dropdown and
    /// SelectedRelativeTarget.
    /// </summary>
    public async void AddRelativeTarget(string name, Transform targetTransform, bool selectAddedWorld = false)
    {
        if (!targetTransform)
        {
            return;
        }

        if (!SelectedRelativeTarget)
        {
            SelectedRelativeTarget = targetTransform;
        }

        if (!RelativeTargetOptions.TryGetValue(targetTransform, out TMP_Dropdown.OptionData op))
        {
            var option = new TMP_Dropdown.OptionData(PublicConstants.DropDownNodePrefix + await Localization.GetLocalizedStringByValue(name));
            DropDownRelativeTarget.options.Add(option);
            RelativeTargetOptions.Add(targetTransform, option);

            if (selectAddedWorld)
            {
                SelectedRelativeTarget = targetTransform;
                int index = DropDownRelativeTarget.options.IndexOf(option);
                if (index >= 0)
                {
                    DropDownRelativeTarget.value = index;
                }
                OnRelativeTargetChanged?.Invoke(targetTransform);
            }
        }
    }

    /// <summary>
    /// Each Transform's GameObject name is used as its localization key and label.
    /// </summary>
    public void AddRelativeBases(List<Transform> relativeTransforms)
    {
        foreach (var tr in relativeTransforms)
        {
            AddRelativeBase(tr.name, tr);
        }
    }

    public void AddRelativeTargets(List<Transform> relativeTransforms)
    {
        foreach (var tr in relativeTransforms)
        {
            AddRelativeTarget(tr.name, tr);
        }
    }

    /// <summary>
    /// Reverse lookup through the map by scanning its keys, linear in its size. On no match it
    /// returns false and sets finded to null.
    /// </summary>
    private bool GetTransformByOption(Dictionary<Transform, TMP_Dropdown.OptionData> options, TMP_Dropdown.OptionData optionData, out Transform finded)
    {
        finded = null;
        foreach(var key in options.Keys)
        {
            if(options[key] == optionData)
            {
                finded = key;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Holds options set from outside; IsFixedAxes is read on every default-Euler rotation edit.
    /// </summary>
    public class TransformPanelParameters
    {
        public bool IsFixedAxes
        {
            get;   
            set;
        }
    }
}
