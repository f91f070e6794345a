/*
 * Builds an editing panel for the joint that links a node to its parent: the node name, the axis
 * type (fixed, linear or rotary), the address, direction, limits, design-time value, increment and
 * scale. Init stores the presenter, and PrepareUI fills every view from the incoming connection
 * and the node's axis parameters. On first use, UIFirstInit registers listeners that write user
 * edits back into the connection or axis parameters and raise the public callbacks. The
 * IsResetMode flag is shared by all of these: while it is set, listeners ignore the change events
 * caused by code writing to the views. UpdateUIComponentsState and CheckSize then recompute which
 * rows are shown or editable and how tall the panel is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Model.Connectors;
using static Assets.Scripts.Model.Node;
using Assets.Scripts.Model.Presenters;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MachineNodeParameters : MonoBehaviour
{
    public TMP_InputField NameInputField;
    public TMP_Dropdown AxisTypeDropDown;
    public TMP_InputField AddressInputField;
    public TMP_Text TextCoordinate;
    public TMP_Text TextAddress;
    public TMP_Dropdown LinearDirectionDropDown;
    public Toggle UnlimitedToggle;
    public Toggle InvertDirectionToggle;
    public RectTransform MainParamsRect;
    public RectTransform OrientationRect;
    public RectTransform LimitsRect;
    public RectTransform IncrementScaleRect;

    public TMP_InputField XInputField;
    public TMP_InputField YInputField;
    public TMP_InputField ZInputField;

    public TMP_InputField DesignTimeInputField;

    public TMP_InputField MinInputField;
    public TMP_InputField MaxInputField;
    public InputFieldValidationVis MinValidator;
    public InputFieldValidationVis MaxValidator;

    public TMP_InputField IncrementField;
    public TMP_InputField ScaleField;

    public UnityAction<NodePresenter> OnNodeNameChanged;
    public UnityAction<NodePresenter, ConnectionType> OnNodeTypeChanged;
    public UnityAction<NodePresenter> OnNodeDirectionChanged;
    public UnityAction<NodePresenter> OnValueChanged;


    /// <summary>
    ///     Flag to ignore UI Views events when we are forcibly setting state from code
    /// </summary>
    private bool IsResetMode = true;

    private RectTransform RectTransform;
    private bool IsUIHandlersInitialized;
    private NodePresenter NodePresenter;

    /// <summary>
    /// Goes false when ValidateMinMaxFields finds Max not above Min. PrepareUI resets it to true
    /// each time it fills the panel.
    /// </summary>
    public bool IsFieldsValid { get; private set; } = true;
    
    /// <summary>
    /// Yields a connection only when the presenter, the incoming connection place (looked up with
    /// true) and its connection all pass Unity's object truth test. Otherwise it yields null, so
    /// callers can test it directly.
    /// </summary>
    private Connection IncomingNodeConnection =>
        NodePresenter && NodePresenter.Node.GetIncomingConnectionPlace(true) is { } connectionPlace &&
        connectionPlace && connectionPlace.Connection ? connectionPlace.Connection : null;

    private MovableConnection IncomingNodeMovableConnection =>
        NodePresenter && IncomingNodeConnection is MovableConnection movableConnection ? movableConnection : null;

    /// <summary>
    /// The getter tests for Fixed first, then Linear, then Rotary. It gives Unset when there is no
    /// connection or when the connection is of another subclass.
    /// </summary>
    private ConnectionType NodeType
    {
        get
        {
            Connection connection = IncomingNodeConnection;
            if (connection)
            {
                if (connection is FixedConnection) return ConnectionType.Fixed;
                if (connection is LinearConnection) return ConnectionType.Linear;
                if (connection is RotaryConnection) return ConnectionType.Rotary;
            }

            return ConnectionType.Unset;
        }
        set
        {
            // Changing the type rebuilds the joint by reconnecting the child's owner to the
            // parent's owner with the new type. The node's local matrix is then reset to identity.
            // With no incoming connection the setter does nothing.
            if (NodePresenter.Node.GetIncomingConnectionPlace(true) is { } connectionPlace && connectionPlace &&
                connectionPlace.Connection)
            {
                connectionPlace.Connection.Child.Owner.ConnectToNode(connectionPlace.Connection.Parent.Owner, value);
                NodePresenter.Node.Location.Matrix = Matrix4x4.identity;
            }
        }
    }

    private Vector3 Direction
    {
        // The connection stores its direction in left-handed form, and the panel shows it in
        // right-handed form. The setter converts back before storing.
        get => IncomingNodeMovableConnection ? IncomingNodeMovableConnection.Direction.ConvertAnglesLeftCS2RightCS() : Vector3.zero;
        set
        {
            if (IncomingNodeMovableConnection) IncomingNodeMovableConnection.Direction = value.ConvertAnglesRightCS2LeftCS();
            // This callback fires even when there is no movable connection to receive the value.
            OnNodeDirectionChanged?.Invoke(NodePresenter);
        }
    }
    
    private bool IsCustomDirection
    {
        // Also true for the zero vector, which the getter returns when there is no movable
        // connection.
        get => Direction != MathUtils.AxisX && Direction != MathUtils.AxisY && Direction != MathUtils.AxisZ;
    }

    public void Show() => gameObject.SetActive(true);
    public void Hide() => gameObject.SetActive(false);

    public void Init(NodePresenter nodePresenter)
    {
        // A missing presenter or node only hides the panel; the current presenter is kept.
        if (!nodePresenter || !nodePresenter.Node)
        {
            Hide();
            return;
        }
        NodePresenter = nodePresenter;

        PrepareUI();
        UpdateUIComponentsState();
    }

    /// <summary>
    /// Drops the name, type and direction subscribers and turns the reset flag off, so later view
    /// changes reach the model again.
    /// </summary>
    public void Clear()
    {
        IsResetMode = false;
        OnNodeNameChanged = null;
        OnNodeTypeChanged = null;
        OnNodeDirectionChanged = null;
    }

    /// <summary>
    ///     Update views by connection parameters
    /// </summary>
    private async void PrepareUI()
    {
        try
        {
            // Listeners are added on the first fill only, so each view has one handler no matter
            // how many nodes are shown.
            if (!IsUIHandlersInitialized) UIFirstInit();
            IsResetMode = true;

            AxisTypeDropDown.ClearOptions();
            AxisTypeDropDown.AddOptions(new List<TMP_Dropdown.OptionData>
            {
                new TMP_Dropdown.OptionData(
                    await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextFixed)),
                new TMP_Dropdown.OptionData(
                    await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextLinear)),
                new TMP_Dropdown.OptionData(
                    await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextRotary))
            });

            // Index 3 of the direction dropdown is the custom entry. It is relabelled only when at
            // least four options exist.
            if (LinearDirectionDropDown.options.Count > 3)
                LinearDirectionDropDown.options[3].text =
                    await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextCustom);

            // Set again after the awaits, because UpdateAddressField or Clear may have turned the
            // flag off while the localized strings were pending.
            IsResetMode = true;
            UnlimitedToggle.isOn = false;

            ChangeMovableParametersVisibility(NodeType != ConnectionType.Unset);

            NameInputField.text = NodePresenter.Node.Name;
            AxisTypeDropDown.value = NodeType == ConnectionType.Rotary
                ? 2
                : NodeType == ConnectionType.Linear
                    ? 1
                    : 0;
            AddressInputField.text = NodePresenter.Node.AxisParameters
                ? NodePresenter.Node.AxisParameters.Address
                : "";

            SetDirectionDropdownValue(0);

            SetDirectionToUI(Vector3.zero);

            MinInputField.text = "0";
            MaxInputField.text = "100";

            DesignTimeInputField.text = "0";

            if (NodePresenter.Node.AxisParameters)
            {
                IncrementField.text = NodePresenter.Node.AxisParameters.Increment.ToString();
                ScaleField.text = NodePresenter.Node.AxisParameters.Scale.ToString();
            }

            IsFieldsValid = true;
            MinValidator.ChangeVisual(true);
            MaxValidator.ChangeVisual(true);

            if (IncomingNodeMovableConnection)
            {
                if (IncomingNodeMovableConnection is LinearConnection)
                {
                    // Linear axes pick the preset by matching the direction against X, Y and Z.
                    // Anything else selects custom (3), which also lets the orientation row show.
                    if (Direction == MathUtils.AxisX) SetDirectionDropdownValue(0);
                    else if (Direction == MathUtils.AxisY) SetDirectionDropdownValue(1);
                    else if (Direction == MathUtils.AxisZ) SetDirectionDropdownValue(2);
                    else SetDirectionDropdownValue(3);
                }

                // For a rotary joint SetDirectionDropdownValue only hides the dropdown; the value
                // 3 is never applied.
                if (IncomingNodeMovableConnection is RotaryConnection) SetDirectionDropdownValue(3);

                SetDirectionToUI(Direction);

                InvertDirectionToggle.isOn = IncomingNodeMovableConnection.IsInverted;

                UnlimitedToggle.isOn = !IncomingNodeMovableConnection.IsLimitsEnabled;

                DesignTimeInputField.text = IncomingNodeMovableConnection.DesignTimeValue.ToString();

                // When limits are off, the fields show plus or minus PublicConstants.Infinity
                // instead of the stored limits. The stored Min and Max stay untouched.
                MinInputField.text = UnlimitedToggle.isOn
                    ? (-PublicConstants.Infinity).ToString()
                    : IncomingNodeMovableConnection.Min.ToString();
                MaxInputField.text = UnlimitedToggle.isOn
                    ? PublicConstants.Infinity.ToString()
                    : IncomingNodeMovableConnection.Max.ToString();

                if (!UnlimitedToggle.isOn) ValidateMinMaxFields();
            }

            UpdateUIComponentsState();

            // Only from here on do user edits reach the model. An exception is logged by the catch
            // and leaves the flag as it was.
            IsResetMode = false;
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }
    }

    private void ChangeMovableParametersVisibility(bool vis)
    {
        ConnectionType nType = NodeType;

        UnlimitedToggle.gameObject.SetActive(vis);
        InvertDirectionToggle.gameObject.SetActive(vis);
        // The coordinate label and the custom orientation row apply to linear joints only. The
        // orientation row also needs a direction off the three axes.
        TextCoordinate.gameObject.SetActive(vis && nType == ConnectionType.Linear);
        TextAddress.gameObject.SetActive(vis);
        OrientationRect.gameObject.SetActive(vis && nType == ConnectionType.Linear && IsCustomDirection);
        LimitsRect.gameObject.SetActive(vis);
        IncrementScaleRect.gameObject.SetActive(vis);

        CheckSize();
    }

    private void CheckSize()
    {
        if (!RectTransform) RectTransform = GetComponent<RectTransform>();
        // The height is the sum of the rows, and the orientation row counts only while active. For
        // example, rows of 120, 80 and 60 with orientation hidden give 260.
        RectTransform.sizeDelta = new Vector2(RectTransform.sizeDelta.x, MainParamsRect.sizeDelta.y + (OrientationRect.gameObject.activeSelf ? OrientationRect.sizeDelta.y : 0) + LimitsRect.sizeDelta.y + IncrementScaleRect.sizeDelta.y);
    }

    private void UpdateAddressField()
    {
        // Type and direction changes may alter the axis parameters, so the address is re-read
        // here. The flag stops the address listener from writing the same text back. With no axis
        // parameters, the typed text stays.
        IsResetMode = true;

        AddressInputField.text = NodePresenter.Node.AxisParameters
            ? NodePresenter.Node.AxisParameters.Address
            : AddressInputField.text;

        IsResetMode = false;
    }


    /// <summary>
    ///     Add listeners to all possible UI events
    /// </summary>
    private void UIFirstInit()
    {
        if (IsUIHandlersInitialized) return;
        try
        {
            // Fetched once and captured by the scale listener below.
            InputFieldValidationVis scaleFieldValidVis = ScaleField.GetComponent<InputFieldValidationVis>();

            NameInputField.onValueChanged.AddListener(value =>
            {
                if (IsResetMode) return;

                // The rename goes through the presenter's owner before subscribers are told.
                NodePresenter.Owner.RenameNode(NodePresenter.Node, value);
                OnNodeNameChanged?.Invoke(NodePresenter);
            });

            AxisTypeDropDown.onValueChanged.AddListener(value =>
            {
                if (IsResetMode) return;

                // The joint is rebuilt first, so the direction reset on the next line lands on the
                // new connection. Because the reset flag is off here, the following view writes
                // can fire the X, Y, Z and direction listeners, which write the same X axis again.
                NodeType = (ConnectionType)value;
                Direction = MathUtils.AxisX;

                SetDirectionToUI(MathUtils.AxisX);
                SetDirectionDropdownValue(0);

                UpdateUIComponentsState();

                // Reads NodeType after the change, so subscribers receive the new type.
                OnNodeTypeChanged?.Invoke(NodePresenter, NodeType);
                
                OnValueChanged?.Invoke(NodePresenter);

                UpdateAddressField();
            });

            AddressInputField.onValueChanged.AddListener(value =>
            {
                if (IsResetMode) return;

                if (NodePresenter.Node.AxisParameters) NodePresenter.Node.AxisParameters.Address = value;
            });

            LinearDirectionDropDown.onValueChanged.AddListener(value =>
            {
                if (IsResetMode) return;

                OrientationRect.gameObject.SetActive(value == 3);
                CheckSize();
                
                // Custom (3) keeps the current direction and only reveals the orientation row for
                // manual entry.
                switch (value)
                {
                    case 0:
                        SetDirectionToUI(MathUtils.AxisX);
                        Direction = MathUtils.AxisX;
                        break;
                    case 1:
                        SetDirectionToUI(MathUtils.AxisY);
                        Direction = MathUtils.AxisY;
                        break;
                    case 2:
                        SetDirectionToUI(MathUtils.AxisZ);
                        Direction = MathUtils.AxisZ;
                        break;
                }

                OnValueChanged?.Invoke(NodePresenter);

                UpdateAddressField();
            });

            XInputField.onValueChanged.AddListener(value =>
            {
                if (IsResetMode) return;

                // Input that cannot be parsed leaves the direction unchanged but still notifies
                // subscribers. The Y and Z handlers below follow the same pattern.
                if (IncomingNodeMovableConnection && MathUtils.ParseStrToFloat(value, out float val))
                {
                    Vector3 dir = Direction;
                    Direction = new Vector3(val, dir.y, dir.z);
                }

                OnValueChanged?.Invoke(NodePresenter);

                UpdateAddressField();
            });

            YInputField.onValueChanged.AddListener(value =>
            {
                if (IsResetMode) return;

                if (IncomingNodeMovableConnection && MathUtils.ParseStrToFloat(value, out float val))
                {
                    Vector3 dir = Direction;
                    Direction = new Vector3(dir.x, val, dir.z);
                }

                OnValueChanged?.Invoke(NodePresenter);
                
                UpdateAddressField();
            });

            ZInputField.onValueChanged.AddListener(value =>
            {
                if (IsResetMode) return;

                if (IncomingNodeMovableConnection && MathUtils.ParseStrToFloat(value, out float val))
                {
                    Vector3 dir = Direction;
                    Direction = new Vector3(dir.x, dir.y, val);
                }

                OnValueChanged?.Invoke(NodePresenter);

                UpdateAddressField();
            });

            DesignTimeInputField.onValueChanged.AddListener(value =>
            {
                if (IsResetMode) return;

                // Subscribers are told only when a value was parsed and stored.
                if (MathUtils.ParseStrToFloat(value, out float val) && IncomingNodeMovableConnection)
                {
                    IncomingNodeMovableConnection.DesignTimeValue = val;
                    OnValueChanged?.Invoke(NodePresenter);
                }
            });

            MinInputField.onValueChanged.AddListener(value =>
            {
                if (IsResetMode) return;

                if (MathUtils.ParseStrToFloat(value, out float val) && IncomingNodeMovableConnection)
                {
                    // The limit is stored even when it makes the pair invalid. Validation only
                    // flags the fields. For example, Min 10 with Max 5 marks both red and sets
                    // IsFieldsValid false.
                    IncomingNodeMovableConnection.Min = val;
                    ValidateMinMaxFields();
                    OnValueChanged?.Invoke(NodePresenter);
                }
            });

            MaxInputField.onValueChanged.AddListener(value =>
            {
                if (IsResetMode) return;

                if (MathUtils.ParseStrToFloat(value, out float val) && IncomingNodeMovableConnection)
                {
                    IncomingNodeMovableConnection.Max = val;
                    ValidateMinMaxFields();
                    OnValueChanged?.Invoke(NodePresenter);
                }
            });

            UnlimitedToggle.onValueChanged.AddListener(value =>
            {
                if (IsResetMode) return;

                if (IncomingNodeMovableConnection)
                {
                    IncomingNodeMovableConnection.IsLimitsEnabled = !value;

                    // The displayed text is swapped under the reset flag, so the Min and Max
                    // listeners cannot store the infinity placeholders as real limits.
                    IsResetMode = true;
                    MinInputField.text = (value ? -PublicConstants.Infinity : IncomingNodeMovableConnection.Min)
                        .ToString();
                    MaxInputField.text = (value ? PublicConstants.Infinity : IncomingNodeMovableConnection.Max)
                        .ToString();
                    IsResetMode = false;

                    OnValueChanged?.Invoke(NodePresenter);
                }

                // Runs even without a movable connection, so the limit fields' interactability
                // follows the toggle.
                UpdateUIComponentsState();
            });

            IncrementField.onValueChanged.AddListener(value =>
            {
                if (IsResetMode) return;

                // Only the parse is checked; any number, including zero or a negative one, is
                // stored.
                if (NodePresenter.Node.AxisParameters && MathUtils.ParseStrToFloat(value, out float val))
                    NodePresenter.Node.AxisParameters.Increment = val;
            });

            ScaleField.onValueChanged.AddListener(value =>
            {
                // Text written by code always shows as valid, whatever its content.
                if (IsResetMode)
                {
                    scaleFieldValidVis.ChangeVisual(true);
                    return;
                }

                // Text that does not parse, or a value of zero or below (for example "0" or "-2"),
                // is marked invalid and not stored. The previous scale stays in effect.
                if (!MathUtils.ParseStrToFloat(value, out float val) || val <= 0)
                {
                    scaleFieldValidVis.ChangeVisual(false);
                    return;
                }

                scaleFieldValidVis.ChangeVisual(true);

                if (NodePresenter.Node.AxisParameters) NodePresenter.Node.AxisParameters.Scale = val;
            });

            InvertDirectionToggle.onValueChanged.AddListener(value =>
            {
                if (IsResetMode) return;

                // Subscribers are notified even when there is no movable connection to store the
                // flag.
                if (IncomingNodeMovableConnection) IncomingNodeMovableConnection.IsInverted = value;

                OnValueChanged?.Invoke(NodePresenter);
            });
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }

        IsUIHandlersInitialized = true;
    }

    private void ValidateMinMaxFields()
    {
        if (IncomingNodeMovableConnection)
        {
            // The comparison is strict, so equal limits such as 5 and 5 count as invalid. Without
            // a movable connection, IsFieldsValid and the visuals keep their previous state.
            IsFieldsValid = IncomingNodeMovableConnection.Max > IncomingNodeMovableConnection.Min;
            
            MinValidator.ChangeVisual(IsFieldsValid);
            MaxValidator.ChangeVisual(IsFieldsValid);
        }
    }

    private void SetDirectionDropdownValue(int val)
    {
        // A fixed joint matches none of the branches, so the dropdown keeps its current state and
        // value.
        if (NodeType == ConnectionType.Rotary)
        {
            LinearDirectionDropDown.interactable = false;
            LinearDirectionDropDown.gameObject.SetActive(false);
        }
        else if (NodeType == ConnectionType.Linear)
        {
            LinearDirectionDropDown.interactable = true;
            LinearDirectionDropDown.gameObject.SetActive(true);

            LinearDirectionDropDown.value = val;
        }
        else if (NodeType == ConnectionType.Unset)
        {
            LinearDirectionDropDown.interactable = false;
            LinearDirectionDropDown.gameObject.SetActive(false);

            LinearDirectionDropDown.value = 0;
        }
    }

    private void UpdateUIComponentsState()
    {
        ChangeMovableParametersVisibility(NodeType != ConnectionType.Unset);

        // Unity objects convert to bool here, so these views are editable only while a movable
        // connection exists.
        AddressInputField.interactable = LinearDirectionDropDown.interactable = MinInputField.interactable =
            MaxInputField.interactable = XInputField.interactable = YInputField.interactable =
                ZInputField.interactable = IncomingNodeMovableConnection;

        AxisTypeDropDown.interactable = IncomingNodeConnection;

        // Runs after the chained assignment and overrides it: the limit fields end up editable
        // exactly when the unlimited toggle is off.
        UnlimitedToggle.interactable = NodeType == ConnectionType.Rotary;
        MaxInputField.interactable = MinInputField.interactable = !UnlimitedToggle.isOn;
    }

    private void SetDirectionToUI(Vector3 dir)
    {
        // The reset flag is not touched here, so callers decide whether the X, Y and Z listeners
        // react to these writes.
        XInputField.text = dir.x.ToString();
        YInputField.text = dir.y.ToString();
        ZInputField.text = dir.z.ToString();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
