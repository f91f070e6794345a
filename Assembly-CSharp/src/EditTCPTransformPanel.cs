/*
 * Edits a robot tool-centre-point pose through a panel of position, rotation and tool-length input
 * fields, and keeps the fields, a Location model, optional CalibrationData and a scene Transform
 * in step. SelectTCP binds a target, picks a rotation mode from the robot type, builds the labels
 * and fills the fields; user edits then flow from OnPositionChanged or OnRotationChanged into the
 * model, then to the Transform through SetTCPGameObjectTransformFromModel, and finally out through
 * OnTransformEdited. The Reset methods go the other way, writing model values into the fields.
 * They raise IsResetingPanelValues for the duration so that the field-change listeners registered
 * in Start do not feed those values straight back into the model.
 */
using System;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Helper.Transformations;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Mechanisms;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
///     Implements interactions with TCPTransformPanel
/// </summary>
public class EditTCPTransformPanel : MonoBehaviour
{
    /// <summary>
    ///     Current calibration target
    /// </summary>
    public (Transform, Location) SelectedTarget { get; private set; }
    

    public TMP_Text Text_Pos_X;
    public TMP_Text Text_Pos_Y;
    public TMP_Text Text_Pos_Z;
    public TMP_Text Text_Rot_X;
    public TMP_Text Text_Rot_Y;
    public TMP_Text Text_Rot_Z;
    public TMP_Text Text_Rot_W;
    public TMP_InputField Pos_X;
    public TMP_InputField Pos_Y;
    public TMP_InputField Pos_Z;
    public TMP_InputField Rot_X;
    public TMP_InputField Rot_Y;
    public TMP_InputField Rot_Z;
    public TMP_InputField Rot_W;
    public InputFieldValidationVis PosX_Validator;
    public InputFieldValidationVis PosY_Validator;
    public InputFieldValidationVis PosZ_Validator;
    public InputFieldValidationVis RotX_Validator;
    public InputFieldValidationVis RotY_Validator;
    public InputFieldValidationVis RotZ_Validator;
    public InputFieldValidationVis RotW_Validator;
    public TMP_InputField ToolLengthField;
    public TMP_Dropdown DropDownRotationMode;

    /// <summary>
    /// Maps dropdown indices to modes. Index 0 is always Euler angles, and PrepareInputLabels
    /// overwrites index 1 with the robot's alternative mode, so this array must match the dropdown
    /// options it builds.
    /// </summary>
    private TCPPanelRotationMode[] Modes = new TCPPanelRotationMode[]
        { TCPPanelRotationMode.EulerAngles, TCPPanelRotationMode.Quaternion };


    /// <summary>
    /// Height of one panel row, used by UpdateHeight. The default of 21 means three active rows
    /// give 63 before spacing and padding are added.
    /// </summary>
    public float DefaultItemHeight = 21;

    private RectTransform RectTransform;
    /// <summary>
    /// Set while code writes into the fields. The change listeners check it and skip the model
    /// update, which stops programmatic text changes from looping back into the model.
    /// </summary>
    private bool IsResetingPanelValues = false;

    /// <summary>
    /// The current rotation input mode. SelectTCP sets it from the robot type, the dropdown changes
    /// it, and it decides how the rotation fields are parsed, labelled and navigated.
    /// </summary>
    private TCPPanelRotationMode Rotation;
    private RobotType RobotType;
    /// <summary>
    /// Optional calibration values. When present and non-empty, they take precedence over the
    /// Location for both field contents and the Transform.
    /// </summary>
    private CalibrationData CalibrationData;
    /// <summary>
    /// Backing value for ToolLength. Writing it directly, as SelectTCP and the tool-length listener
    /// do, leaves the input field text unchanged.
    /// </summary>
    private float m_ToolLength { get; set; }

    public float ToolLength
    {
        get => m_ToolLength;
        // Setting the field text fires the ToolLengthField change listener. When a target is
        // selected and no reset is in progress, that listener reapplies the Transform and raises
        // OnToolLengthChanged.
        set
        {
            m_ToolLength = value;
            ToolLengthField.text = m_ToolLength.ToString();
        }
    }

    public event UnityAction<Transform> OnTransformEdited;
    public event UnityAction<float> OnToolLengthChanged;
    public event UnityAction OnMouseClick_RotX;
    public event UnityAction OnMouseClick_RotY;
    public event UnityAction OnMouseClick_RotZ;
    public event UnityAction OnMouseClick_Pos;

    public enum TCPPanelRotationMode
    {
        EulerAngles,
        Quaternion,
        AxisAngleInRadians,
        AxisAngleInDegrees
    }

    /// <summary>
    /// Passes the same state to all seven position and rotation validators. The per-field listeners
    /// in Start mark only their own field with false.
    /// </summary>
    public void ChangeFieldsValidationState(bool state)
    {
        PosX_Validator.MarkFieldUpdated(state);
        PosY_Validator.MarkFieldUpdated(state);
        PosZ_Validator.MarkFieldUpdated(state);

        RotX_Validator.MarkFieldUpdated(state);
        RotY_Validator.MarkFieldUpdated(state);
        RotZ_Validator.MarkFieldUpdated(state);
        RotW_Validator.MarkFieldUpdated(state);
    }

    /// <summary>
    /// Returns the rotation field labels used by the given robot type
    /// </summary>
    /// <returns></returns>
    public static (string orderRX, string orderRY, string orderRZ, string orderW) GetRotationFieldsNameByRobotType(
        RobotType robotType)
    {
        // These are the defaults for robot types that no branch below matches. Only Abb replaces
        // the W label.
        string orderRX = "A";
        string orderRY = "B";
        string orderRZ = "C";
        string orderW = "W";

        if (robotType is RobotType.Abb)
        {
            orderW = "RW";
            orderRX = "RX";
            orderRY = "RY";
            orderRZ = "RZ";
        }
        else if (robotType is RobotType.Newker or RobotType.Nachi or RobotType.OTC_Daihen or RobotType.Hiwin
                 or RobotType.Aubo or RobotType.Estun or RobotType.CRP or RobotType.Kuka
                 or RobotType.SunLiFia)
        {
            orderRX = "A";
            orderRY = "B";
            orderRZ = "C";
        }
        else if (robotType is RobotType.Kawasaki)
        {
            orderRX = "O";
            orderRY = "A";
            orderRZ = "T";
        }
        else if (robotType is RobotType.Universal or RobotType.Turin or RobotType.Denso or RobotType.Epson
                 or RobotType.Hyundai or RobotType.Manutec or RobotType.Mitsubishi or RobotType.Motoman
                 or RobotType.Panasonic or RobotType.Staubli or RobotType.Toshiba)
        {
            orderRX = "Rx";
            orderRY = "Ry";
            orderRZ = "Rz";
        }
        else if (robotType is RobotType.Comau or RobotType.Ever)
        {
            orderRX = "Rz1";
            orderRY = "Ry";
            orderRZ = "Rz2";
        }
        else if (robotType is RobotType.Fanuc)
        {
            orderRX = "W";
            orderRY = "P";
            orderRZ = "R";
        }

        return (orderRX, orderRY, orderRZ, orderW);
    }

    /// <summary>
    /// Nothing happens when the transform or location is null, so the previous selection stays. The
    /// ordering is: store state, choose the mode (Abb uses Quaternion, Universal uses axis-angle
    /// radians, every other type uses Euler), build labels, fill the fields, size the panel, then
    /// show it. For example, a Fanuc robot gets Euler mode with W, P and R labels.
    /// </summary>
    public void SelectTCP(Transform connPlace, Location location, float toolLength, RobotType robotType,
        CalibrationData calibrationData)
    {
        if (connPlace == null || location == null)
        {
            return;
        }

        m_ToolLength = toolLength;

        RobotType = robotType;
        SelectedTarget = (connPlace, location);
        CalibrationData = calibrationData;
        Rotation = robotType switch
        {
            RobotType.Abb => TCPPanelRotationMode.Quaternion,
            RobotType.Universal => TCPPanelRotationMode.AxisAngleInRadians,
            _ => TCPPanelRotationMode.EulerAngles
        };

        PrepareInputLabels(RobotType, true);

        // Non-empty calibration data wins. Its stored arrays are shown as they are, instead of
        // being recomputed from the Location quaternion.
        if (CalibrationData && !CalibrationData.IsEmpty())
            ResetObjectRotationAndPosition(calibrationData);
        else
            ResetObjectRotationAndPosition(location);

        UpdateHeight();

        Show();
    }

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
    /// All four handlers are cleared first. They are then attached only in Euler mode, so in
    /// Quaternion or axis-angle mode the click methods invoke nothing.
    /// </summary>
    public void SetRotationPositionClickEventHandlers(UnityAction rotX, UnityAction rotY, UnityAction rotZ,
        UnityAction pos)
    {
        OnMouseClick_RotX = null;
        OnMouseClick_RotY = null;
        OnMouseClick_RotZ = null;
        OnMouseClick_Pos = null;

        if (Rotation != TCPPanelRotationMode.EulerAngles) return;

        OnMouseClick_RotX += rotX;
        OnMouseClick_RotY += rotY;
        OnMouseClick_RotZ += rotZ;
        OnMouseClick_Pos += pos;
    }

    /// <summary>
    /// Drops the target, the calibration data and the click handlers, and returns the mode to
    /// Euler. The tool length and the field texts are left as they are.
    /// </summary>
    public void ClearSelection()
    {
        SelectedTarget = default;
        CalibrationData = null;

        OnMouseClick_RotX = null;
        OnMouseClick_RotY = null;
        OnMouseClick_RotZ = null;
        OnMouseClick_Pos = null;
        IsResetingPanelValues = false;

        Rotation = TCPPanelRotationMode.EulerAngles;
    }

    /// <summary>
    /// The method is async void, so callers continue once it reaches its first localization await.
    /// The rest of the work, and the final clearing of IsResetingPanelValues, happens when the
    /// awaited strings arrive.
    /// </summary>
    private async void PrepareInputLabels(RobotType robotType, bool isFirstInit = false)
    {
        IsResetingPanelValues = true;

        try
        {
            if (isFirstInit)
            {
                ToolLengthField.text = m_ToolLength.ToString();
                // The mode dropdown is shown only when the robot has a non-Euler mode. For an
                // Euler-only robot it holds a single option and stays hidden.
                DropDownRotationMode.transform.parent.gameObject.SetActive(Rotation != TCPPanelRotationMode.EulerAngles);
                // Old listeners are removed before options and value are changed, and the new
                // listener is added only after the value is set. Together with the reset flag,
                // this keeps the rebuild from triggering a mode change.
                DropDownRotationMode.onValueChanged.RemoveAllListeners();
                DropDownRotationMode.options.Clear();
                DropDownRotationMode.value = -1;
                DropDownRotationMode.options.Add(
                    new TMP_Dropdown.OptionData(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextEulerAngles)));

                // Only Quaternion or axis-angle radians can occupy index 1, so Modes[1] is kept
                // aligned with the second option added here.
                if (Rotation == TCPPanelRotationMode.Quaternion)
                {
                    Modes[1] = TCPPanelRotationMode.Quaternion;
                    DropDownRotationMode.options.Add(
                        new TMP_Dropdown.OptionData(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextQuaternion)));
                }
                else if (Rotation == TCPPanelRotationMode.AxisAngleInRadians)
                {
                    Modes[1] = TCPPanelRotationMode.AxisAngleInRadians;
                    DropDownRotationMode.options.Add(
                        new TMP_Dropdown.OptionData(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextRadians)));
                }

                DropDownRotationMode.value = Rotation == TCPPanelRotationMode.EulerAngles ? 0 : 1;
                DropDownRotationMode.onValueChanged.AddListener(OnRotaionSequenceValueChanged);
            }

            Text_Pos_X.text = "X";
            Text_Pos_Y.text = "Y";
            Text_Pos_Z.text = "Z";

            // An Abb robot switched to Euler mode shows A, B and C instead of its quaternion
            // labels RX, RY and RZ. Text_Rot_W is not touched in that case, but its row is hidden
            // below.
            if (robotType == RobotType.Abb &&
                Rotation != TCPPanelRotationMode.Quaternion)
            {
                Text_Rot_X.text = "A";
                Text_Rot_Y.text = "B";
                Text_Rot_Z.text = "C";
            }
            else
            {
                (string orderRX, string orderRY, string orderRZ, string orderW) =
                    GetRotationFieldsNameByRobotType(robotType);

                Text_Rot_X.text = orderRX;
                Text_Rot_Y.text = orderRY;
                Text_Rot_Z.text = orderRZ;
                Text_Rot_W.text = orderW;
            }

            // The W row appears only for Abb in Quaternion mode. For example, an Abb robot
            // switched to Euler hides it, and UpdateHeight then counts one row fewer.
            Rot_W.transform.parent.gameObject.SetActive(robotType ==
                                                        RobotType.Abb &&
                                                        Rotation == TCPPanelRotationMode.Quaternion);
            UpdateHeight();
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }

        IsResetingPanelValues = false;
    }

    /// <summary>
    /// The RectTransform is fetched lazily on first use. The height counts only the six rows
    /// checked here, so the position rows are not part of this count.
    /// </summary>
    private void UpdateHeight()
    {
        if (!RectTransform)
        {
            RectTransform = GetComponent<RectTransform>();
        }

        int activeInputFields = (DropDownRotationMode.transform.parent.gameObject.activeSelf ? 1 : 0) +
                                (Rot_W.transform.parent.gameObject.activeSelf ? 1 : 0) +
                                (Rot_X.transform.parent.gameObject.activeSelf ? 1 : 0) +
                                (Rot_Y.transform.parent.gameObject.activeSelf ? 1 : 0) +
                                (Rot_Z.transform.parent.gameObject.activeSelf ? 1 : 0) +
                                (ToolLengthField.transform.parent.gameObject.activeSelf ? 1 : 0);

        VerticalLayoutGroup verticalLayoutGroup = RectTransform.GetComponentInChildren<VerticalLayoutGroup>();
        // Height = rows × item height + (rows − 1) × spacing + bottom padding. For example, 5 rows
        // with the default 21, spacing 4 and padding 10 give 105 + 16 + 10 = 131. The forced
        // rebuild applies the size in the same frame.
        RectTransform.sizeDelta = new Vector2(RectTransform.sizeDelta.x,
            activeInputFields * DefaultItemHeight + (activeInputFields - 1) * verticalLayoutGroup.spacing +
            verticalLayoutGroup.padding.bottom);
        LayoutRebuilder.ForceRebuildLayoutImmediate(RectTransform);
    }


    /// <summary>
    /// All three texts must parse, so one invalid field blocks the update. The text parameter is
    /// ignored and the fields are read directly.
    /// </summary>
    private void OnPositionChanged(string text = "")
    {
        if (!IsResetingPanelValues &&
            MathUtils.ParseStrToFloat(Pos_X.text, out float valX) &&
            MathUtils.ParseStrToFloat(Pos_Y.text, out float valY) &&
            MathUtils.ParseStrToFloat(Pos_Z.text, out float valZ))
        {
            // The calibration data receives the right-handed values as typed. The Location stores
            // them converted to left-handed, which is the inverse of the conversion
            // ResetObjectPositionInternal uses for display.
            CalibrationData?.SetPosition(new[] { valX, valY, valZ });
            SelectedTarget.Item2.Position = new Vector3(valX, valY, valZ).ConvertPositionRH2LH();

            SetTCPGameObjectTransformFromModel();
            OnTransformEdited?.Invoke(SelectedTarget.Item1);
        }
    }

    /// <summary>
    /// Every field is parsed, but W is required only in Quaternion mode. A mode without a branch
    /// below, such as AxisAngleInDegrees, changes nothing.
    /// </summary>
    private void OnRotationChanged(string text = "")
    {
        if (IsResetingPanelValues) return;
        try
        {
            bool isXValid = MathUtils.ParseStrToFloat(Rot_X.text, out float valX);
            bool isYValid = MathUtils.ParseStrToFloat(Rot_Y.text, out float valY);
            bool isZValid = MathUtils.ParseStrToFloat(Rot_Z.text, out float valZ);
            bool isWValid = MathUtils.ParseStrToFloat(Rot_W.text, out float valW);
            if (Rotation == TCPPanelRotationMode.EulerAngles && isXValid && isYValid && isZValid)
            {
                // The calibration data gets the unrounded values. The Transform is computed from
                // the values passed through RoundFloat with 3, so the two can differ in low
                // digits.
                CalibrationData?.SetRotation(RobotType, new[] { valX, valY, valZ });
                ApplyRotationAngles(TCPTransformHelper.SetRotationWithOrderRightCS(
                    SelectedTarget.Item1,
                    RobotType,
                    new Vector3(MathUtils.RoundFloat(valX, 3), MathUtils.RoundFloat(valY, 3), MathUtils.RoundFloat(valZ, 3))));
            }
            else if (Rotation == TCPPanelRotationMode.Quaternion && isXValid && isYValid && isZValid && isWValid)
            {
                CalibrationData?.SetRotation(RobotType, new[] { valX, valY, valZ, valW });
                ApplyRotationAngles(TCPTransformHelper.SetRotationFromQuaternionRightCS(SelectedTarget.Item1,
                    new Quaternion(valX, valY, valZ, valW)));
            }
            else if (Rotation == TCPPanelRotationMode.AxisAngleInRadians && isXValid && isYValid && isZValid)
            {
                CalibrationData?.SetRotation(RobotType, new [] {valX, valY, valZ });
                ApplyRotationAngles(TCPTransformHelper.SetRotationFromAxisRadsRightCS(SelectedTarget.Item1,
                    RobotType, new Vector3(valX, valY, valZ)));
            }
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }
    }

    /// <summary>
    /// Returns only when both parts of the target are null. Rotation fields are filled only when
    /// the stored array has at least three values, and W only when it has four. Position is written
    /// without the right/left-handed conversion that the Location overload applies.
    /// </summary>
    public void ResetObjectRotationAndPosition(CalibrationData calibrationData)
    {
        if (SelectedTarget.Item1 == null && SelectedTarget.Item2 == null)
        {
            return;
        }

        IsResetingPanelValues = true;
        try
        {
            float[] rotationArray = calibrationData.Rotation;

            if (rotationArray.Length > 2)
            {
                Rot_X.text = rotationArray[0].ToString();
                Rot_Y.text = rotationArray[1].ToString();
                Rot_Z.text = rotationArray[2].ToString();
            }

            if (rotationArray.Length > 3)
            {
                Rot_W.text = rotationArray[3].ToString();
            }

            Pos_X.text = calibrationData.Position.x.ToString();
            Pos_Y.text = calibrationData.Position.y.ToString();
            Pos_Z.text = calibrationData.Position.z.ToString();
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }

        IsResetingPanelValues = false;
    }

    /// <summary>
    /// Wraps the rotation in a Location at the origin, because only the rotation is read from it.
    /// </summary>
    public static float[] GetRotationFieldsValues(Quaternion rotation, RobotType robotType)
    {
        return GetRotationFieldsValues(new Location(Vector3.zero, rotation), robotType);
    }

    public static float[] GetRotationFieldsValues(Location location, RobotType robotType)
    {
        TCPTransformHelper.ToolFrameOutputFormat order = TCPTransformHelper.GetRotationOrderByRobotType(robotType);
        // Chooses the robot's default display mode. Abb always uses Quaternion; otherwise a
        // tool-frame format of AxisAngleRad gives radians, and everything else gives Euler.
        return GetRotationFieldsValues(location, robotType is RobotType.Abb
            ? TCPPanelRotationMode.Quaternion
            : order == TCPTransformHelper.ToolFrameOutputFormat.AxisAngleRad
                ? TCPPanelRotationMode.AxisAngleInRadians
                : TCPPanelRotationMode.EulerAngles, robotType);
    }

    public static float[] GetRotationFieldsValues(Location location, TCPPanelRotationMode rotation,
        RobotType robotType)
    {
        // The empty array is returned for a mode that no branch handles, so callers check the
        // length before indexing.
        float[] rotationArray = Array.Empty<float>();
        if (rotation == TCPPanelRotationMode.EulerAngles)
        {
            rotationArray = new float[3];

            Vector3 rot;
            // The conversion depends on the robot's convention. An EulerZYZ tool format is checked
            // first, so it takes precedence over the per-robot cases below it.
            if (TCPTransformHelper.GetRotationOrderByRobotType(robotType) ==
                TCPTransformHelper.ToolFrameOutputFormat.EulerZYZ)
            {
                rot = TCPTransformHelper.RotationQuatToRightEulerZYZWithConvention(location.Rotation);
            }
            else if (robotType == RobotType.Epson)
            {
                rot = TCPTransformHelper.RotationQuatToRightFixedZXYWithConvention(location.Rotation);
            }
            else if (robotType == RobotType.Hiwin)
            {
                rot = TCPTransformHelper.RotationQuatToRightFixedXYZWithConvention(location.Rotation);
            }
            else if (robotType == RobotType.Staubli)
            {
                rot = TCPTransformHelper.RotationQuatToRightEulerZYXWithConvention(location.Rotation);
            }
            else if (robotType == RobotType.Toshiba)
            {
                rot = TCPTransformHelper.RotationQuatToRightEulerYXZWithConvention(location.Rotation);
            }
            else
            {
                // In the fallback, a temporary GameObject applies the robot's rotation order in
                // left-handed space. The resulting matrix is then read back as right-handed Euler
                // angles, and the object is destroyed afterwards.
                GameObject v = new GameObject();
                TCPTransformHelper.SetRotationWithOrderLeftCS(v.transform, robotType,
                    location.Rotation);
                rot = v.transform.localToWorldMatrix.ExtractRotationFromMatrix()
                    .QuaternionToEuler(false)
                    .ConvertAnglesLeftCS2RightCS();
                UnityEngine.Object.Destroy(v);
            }

            // Aubo flips the signs of the first and third angles after conversion. For example,
            // (10, 20, 30) is shown as (−10, 20, −30).
            if (robotType == RobotType.Aubo)
            {
                rot.x *= -1;
                rot.z *= -1;
            }

            rotationArray[0] = MathUtils.RoundFloat(rot.x, 3);
            rotationArray[1] = MathUtils.RoundFloat(rot.y, 3);
            rotationArray[2] = MathUtils.RoundFloat(rot.z, 3);
        }
        else if (rotation is TCPPanelRotationMode.AxisAngleInRadians)
        {
            rotationArray = new float[3];
            // The Location matrix is multiplied by the converted identity and then converted back
            // to right-handed form before extraction. The quaternion branch below uses the same
            // path, so both modes read the same frame.
            Vector3 rot = MathUtils.Matrix4x4ToAxisRads(((Matrix4x4)location * Matrix4x4.identity.Convert_Matrix_RightToLeft()).Convert_Matrix_LeftToRight(), 1);
            if (robotType == RobotType.Universal)
            {
                // Universal robots negate the whole axis-angle vector. For example, (0.1, −0.2,
                // 0.3) becomes (−0.1, 0.2, −0.3).
                rot *= -1;
            }

            rotationArray[0] = rot.x;
            rotationArray[1] = rot.y;
            rotationArray[2] = rot.z;
        }
        else if (rotation == TCPPanelRotationMode.Quaternion)
        {
            rotationArray = new float[4];
            Quaternion rot = MathUtils.Matrix4x4ToQuaternion(((Matrix4x4)location * Matrix4x4.identity.Convert_Matrix_RightToLeft()).Convert_Matrix_LeftToRight(), true);

            rotationArray[0] = rot.x;
            rotationArray[1] = rot.y;
            rotationArray[2] = rot.z;
            rotationArray[3] = rot.w;
        }

        return rotationArray;
    }

    /// <summary>
    /// Only the rotation fields are rewritten, using the current mode. In Euler or axis-angle mode
    /// Rot_W keeps its previous text, because only three values exist.
    /// </summary>
    public void ResetObjectRotation(Location location)
    {
        if (SelectedTarget.Item1 == null && SelectedTarget.Item2 == null)
        {
            return;
        }

        IsResetingPanelValues = true;

        try
        {
            float[] rotationArray = GetRotationFieldsValues(location, Rotation, RobotType);

            if (Rotation == TCPPanelRotationMode.Quaternion && rotationArray.Length > 3)
            {
                Rot_X.text = rotationArray[0].ToString();
                Rot_Y.text = rotationArray[1].ToString();
                Rot_Z.text = rotationArray[2].ToString();
                Rot_W.text = rotationArray[3].ToString();
            }
            else if (rotationArray.Length > 2)
            {
                Rot_X.text = rotationArray[0].ToString();
                Rot_Y.text = rotationArray[1].ToString();
                Rot_Z.text = rotationArray[2].ToString();
            }
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }

        IsResetingPanelValues = false;
    }

    public void ResetObjectRotationAndPosition(Location location)
    {
        if (SelectedTarget.Item1 == null && SelectedTarget.Item2 == null)
        {
            return;
        }

        // ResetObjectRotation clears the reset flag on exit, so the flag is raised again here
        // around the position write.
        ResetObjectRotation(location);

        IsResetingPanelValues = true;
        ResetObjectPositionInternal(location.Position);
        IsResetingPanelValues = false;
    }

    /// <summary>
    /// Passing false leaves the flag alone. The written texts then fire OnPositionChanged, which
    /// pushes them back into the model and the Transform.
    /// </summary>
    public void ResetObjectPosition(Vector3 position, bool resetPanelVal = true)
    {
        if (resetPanelVal)
            IsResetingPanelValues = true;

        try
        {
            ResetObjectPositionInternal(position);
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }

        if (resetPanelVal)
            IsResetingPanelValues = false;
    }

    private void ResetObjectPositionInternal(Vector3 position)
    {
        // The Location stores left-handed positions, so they are converted to right-handed before
        // display.
        Vector3 pos = position.ConvertPositionLH2RH();
        Pos_X.text = MathUtils.FloatToString(pos.x);
        Pos_Y.text = MathUtils.FloatToString(pos.y);
        Pos_Z.text = MathUtils.FloatToString(pos.z);
    }

    /// <summary>
    /// Selecting the current mode again is ignored. Otherwise labels are rebuilt without touching
    /// the dropdown, the fields are refilled from the Location in the new format, and
    /// OnRotationChanged reapplies them. That last step also writes the new format into any
    /// calibration data.
    /// </summary>
    public void ChangeRotationSequenceMode(TCPPanelRotationMode rotation)
    {
        if (Rotation == rotation)
        {
            return;
        }

        Rotation = rotation;
        PrepareInputLabels(RobotType);
        ResetObjectRotationAndPosition(SelectedTarget.Item2);
        OnRotationChanged();
    }

    /// <summary>
    /// Missing calibration data is created, and non-empty data is reset to a zero position with
    /// four zero rotation values. Data that exists but is empty is left as it is. OnRotationChanged
    /// then copies the field values into it.
    /// </summary>
    public void SetRotationValuesFromFieldsToCalibrationData()
    {
        if (!CalibrationData || !CalibrationData.IsEmpty())
        {
            if (!CalibrationData) CalibrationData = new CalibrationData();

            CalibrationData.Position = Vector3.zero;
            CalibrationData.SetRotation(RobotType, new float[4]);
        }

        OnRotationChanged();
    }

    /// <summary>
    /// Uses the same reset rule as the rotation-only version, then copies both position and
    /// rotation from the fields. Position goes first, so the rotation step applies the Transform
    /// last.
    /// </summary>
    public void SetValuesFromFieldsToCalibrationData()
    {
        if (!CalibrationData || !CalibrationData.IsEmpty())
        {
            if (!CalibrationData) CalibrationData = new CalibrationData();

            CalibrationData.Position = Vector3.zero;
            CalibrationData.SetRotation(RobotType, new float[4]);
        }

        OnPositionChanged();
        OnRotationChanged();
    }

    /// <summary>
    /// The dropdown index is looked up in Modes. Index 1 resolves to whichever mode
    /// PrepareInputLabels placed there.
    /// </summary>
    private void OnRotaionSequenceValueChanged(int val)
    {
        if (IsResetingPanelValues)
        {
            return;
        }

        ChangeRotationSequenceMode(Modes[val]);
    }

    /// <summary>
    /// With non-empty calibration data, the Transform is built from it together with the tool
    /// length. Otherwise it is built from the Location in this order: the Epson tool-length
    /// translation, then rotation, then position.
    /// </summary>
    private void SetTCPGameObjectTransformFromModel()
    {
        if (CalibrationData && !CalibrationData.IsEmpty())
        {
            TCPTransformHelper.SetTCPGameObjectTransformFromCalibrationData(SelectedTarget.Item1, CalibrationData,
                RobotType, m_ToolLength);
        }
        else
        {
            if (RobotType == RobotType.Epson)
                TCPTransformHelper.SetToolLengthTranslation(SelectedTarget.Item1, RobotType, m_ToolLength,
                    true);

            TCPTransformHelper.SetRotationWithOrderLeftCS(SelectedTarget.Item1, RobotType,
                SelectedTarget.Item2.Rotation);

            TCPTransformHelper.SetTCPGameObjectPosition(SelectedTarget.Item1, RobotType,
                SelectedTarget.Item2.Position, m_ToolLength);
        }
    }

    /// <summary>
    /// Sends new rotation values to selectedObject
    /// </summary>
    /// <param name="leftQuat">Left CS rotation</param>
    private void ApplyRotationAngles(Quaternion leftQuat)
    {
        // The Location always stores the left-handed quaternion returned by the rotation helpers,
        // whichever input mode produced it.
        SelectedTarget.Item2.Rotation = leftQuat;

        TCPTransformHelper.ToolFrameOutputFormat order =
            TCPTransformHelper.GetRotationOrderByRobotType(RobotType);

        // In Euler mode, robots whose native format is Quaternion or AxisAngleRad get their
        // calibration rotation recomputed in that native format. This overwrites the Euler values
        // OnRotationChanged just stored. Mitsubishi and Toshiba are excluded from this.
        if (Rotation == TCPPanelRotationMode.EulerAngles
            && RobotType != RobotType.Mitsubishi
            && RobotType != RobotType.Toshiba
           )
        {
            if (order == TCPTransformHelper.ToolFrameOutputFormat.Quaternion ||
                order == TCPTransformHelper.ToolFrameOutputFormat.AxisAngleRad)
                CalibrationData?.SetRotation(RobotType,
                    GetRotationFieldsValues(SelectedTarget.Item2, RobotType));
        }

        SetTCPGameObjectTransformFromModel();

        OnTransformEdited?.Invoke(SelectedTarget.Item1);
    }

    /// <summary>
    /// Each position or rotation field first marks its own validator with false, then recomputes
    /// the model from all the fields in its group.
    /// </summary>
    private void Start()
    {
        Pos_X.onValueChanged.AddListener(
            delegate
            {
                PosX_Validator.MarkFieldUpdated(false);
                OnPositionChanged();
            });
        Pos_Y.onValueChanged.AddListener(delegate
        {
            PosY_Validator.MarkFieldUpdated(false);
            OnPositionChanged();
        });
        Pos_Z.onValueChanged.AddListener(delegate
        {
            PosZ_Validator.MarkFieldUpdated(false);
            OnPositionChanged();
        });

        Rot_X.onValueChanged.AddListener(delegate
        {
            RotX_Validator.MarkFieldUpdated(false);
            OnRotationChanged();
        });
        Rot_Y.onValueChanged.AddListener(delegate
        {
            RotY_Validator.MarkFieldUpdated(false);
            OnRotationChanged();
        });
        Rot_Z.onValueChanged.AddListener(delegate
        {
            RotZ_Validator.MarkFieldUpdated(false);
            OnRotationChanged();
        });
        Rot_W.onValueChanged.AddListener(delegate
        {
            RotW_Validator.MarkFieldUpdated(false);
            OnRotationChanged();
        });
        ToolLengthField.onValueChanged.AddListener(delegate(string value)
        {
            // Changes are ignored when no transform is selected or a reset is in progress.
            // Unparseable text leaves the stored length unchanged.
            if (!SelectedTarget.Item1 || IsResetingPanelValues) return;
            if (MathUtils.ParseStrToFloat(value, out float toolLength))
            {
                m_ToolLength = toolLength;
                SetTCPGameObjectTransformFromModel();
                OnToolLengthChanged?.Invoke(m_ToolLength);
            }
        });
        ToolLengthField.onEndEdit.AddListener(delegate(string value)
        {
            // When editing ends with unparseable text, the last valid length is restored. The
            // reset flag is raised so the restore does not trigger the value-change listener.
            if (!MathUtils.ParseStrToFloat(value, out float toolLength))
            {
                IsResetingPanelValues = true;
                ToolLengthField.text = m_ToolLength.ToString();
                IsResetingPanelValues = false;
            }
        });
    }

    private void Update()
    {
        // Return or Tab moves focus around a cycle: Pos X, Y, Z, then Rot X in Euler mode or Rot W
        // otherwise, then Rot Y, Rot Z and back to Pos X. The selection is captured before any
        // Select call, so each key press moves one step.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Tab))
        {
            GameObject currentSelectedGameObject = EventSystem.current.currentSelectedGameObject;
            if (currentSelectedGameObject == Pos_X.gameObject)
            {
                Pos_Y.Select();
            }

            if (currentSelectedGameObject == Pos_Y.gameObject)
            {
                Pos_Z.Select();
            }

            if (currentSelectedGameObject == Pos_Z.gameObject)
            {
                if (Rotation == TCPPanelRotationMode.EulerAngles)
                {
                    Rot_X.Select();
                }
                else
                {
                    Rot_W.Select();
                }
            }

            if (currentSelectedGameObject == Rot_W.gameObject)
            {
                Rot_X.Select();
            }

            if (currentSelectedGameObject == Rot_X.gameObject)
            {
                Rot_Y.Select();
            }

            if (currentSelectedGameObject == Rot_Y.gameObject)
            {
                Rot_Z.Select();
            }

            if (currentSelectedGameObject == Rot_Z.gameObject)
            {
                Pos_X.Select();
            }
        }
    }

    /// <summary>
    /// Only activates the panel's GameObject. SelectTCP must already have filled the fields.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
