/*
 * Edits the limits of a node's base movable connection through min and max fields, an invert
 * button and an unlimited toggle. Connection is looked up again on every access, so each listener
 * acts on whatever connection the current Node has and does nothing without one. Programmatic
 * writes run under IsResetMode, so the field listeners neither write back nor set IsValuesEdited.
 * User edits go straight to the connection and raise OnValueChanged.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Connectors;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JointLimitsFields : MonoBehaviour
{
    public TMP_Text NodeName;
    public Image JointImage;
    public TMP_InputField MinField;
    public TMP_InputField MaxField;
    public InputFieldValidationVis MinValidator;
    public InputFieldValidationVis MaxValidator;
    public ToggleButton InvertToggleButton;
    public Toggle UnlimitEnabledToggle;
    public Button BtnEditAxisParams;

    private bool IsResetMode = false;

    public bool IsValuesEdited { get; private set; }
    public Node Node;

    public bool IsRobotLimits { get; private set; } = false;
    private MovableConnection Connection
    {
        get
        {
            if (MovableConnection.TryGetNodeBaseMovableConnection(Node, out var conn))
            {
                return conn;
            }
            else 
            {
                return null;
            }
        }
    }

    public void Init(Node node, bool isRobotLimits)
    {
        if (!node) { return; }

        IsRobotLimits = isRobotLimits;

        Node = node;
        // The joint color is picked by the node's index in its owner's Nodes list.
        JointImage.color = ConstantsContext.Instance.GetNodeColor(node.Owner.Nodes.IndexOf(node));
        NodeName.text = node.GetShortName();

        SetValuesFromNodeToPanel(true);
    }

    public void SetValuesFromNodeToPanel(bool isInit)
    {
        var connection = Connection;
        if (!connection) { return; }

        // Linear connections cannot switch to unlimited, so the toggle is locked here, but only
        // when isInit is true.
        if (isInit)
        {
            if (connection is LinearConnection)
            {
                UnlimitEnabledToggle.interactable = false;
            }
        }

        SetValuesFromConnectionToInputs(connection);
        IsValuesEdited = false;

        // With limits off, the fields show minus and plus PublicConstants.Infinity and are locked;
        // the toggle is set only when it can be changed.
        if (!connection.IsLimitsEnabled)
        {
            IsResetMode = true;

            MinField.text = (-PublicConstants.Infinity).ToString();
            MaxField.text = (PublicConstants.Infinity).ToString();

            MinField.interactable = false;
            MaxField.interactable = false;

            if (UnlimitEnabledToggle.interactable)
                UnlimitEnabledToggle.isOn = true;

            IsResetMode = false;
        }
        else
        {
            // Changing isOn fires the toggle listener, which unlocks the fields and refills them.
            UnlimitEnabledToggle.isOn = false;
            MinField.interactable = true;
            MaxField.interactable = true;
        }
    }

    /// <summary>
    /// Re-reads the connection into the controls. The toggle listener does not check IsResetMode,
    /// so setting isOn still writes IsLimitsEnabled, with the same value, and refreshes the fields.
    /// </summary>
    public void ReassignValues(bool invokeValuesChanged = true)
    {
        var connection = Connection;
        if (!connection) { return; }

        IsResetMode = true;
        SetValuesFromConnectionToInputs(connection);
        UnlimitEnabledToggle.isOn = !connection.IsLimitsEnabled;
        UnlimitEnabledToggle.interactable = !(connection is LinearConnection);
        IsResetMode = false;

        if (invokeValuesChanged)
        {
            OnValueChanged?.Invoke();
        }
    }

    private void Start()
    {
        IsValuesEdited = false;

        // The invert button starts from the connection's current flag, or off when there is no
        // connection yet; a click writes the new state and counts as an edit.
        SetInverseToggle(delegate (bool state) 
        {
            var connection = Connection;
            if (!connection) { return; }

            if (!IsResetMode)
            {
                connection.IsInverted = state;
                IsValuesEdited = true;
                OnValueChanged?.Invoke();
            }
        }, Connection?.IsInverted);

        MinField.onValueChanged.AddListener(delegate (string val)
        {
            var connection = Connection;
            if (!connection) { return; }

            // Text that ParseRoundStr rejects is ignored, so the connection keeps its last min
            // while the user is still typing.
            if (!IsResetMode && MathUtils.ParseRoundStr(val, out float value))
            {
                connection.Min = value;
                IsValuesEdited = true;
                OnValueChanged?.Invoke();
            }
        });
        MaxField.onValueChanged.AddListener(delegate (string val)
        {
            var connection = Connection;
            if (!connection) { return; }

            if (!IsResetMode && MathUtils.ParseRoundStr(val, out float value))
            {
                connection.Max = value;
                IsValuesEdited = true;
                OnValueChanged?.Invoke();
            }
        });
        // Turning unlimited on disables the limits, shows the infinity values and raises
        // OnLimitFieldDisabled. Turning it off re-enables the fields and refills them from the
        // stored min and max. This listener does not set IsValuesEdited.
        UnlimitEnabledToggle.onValueChanged.AddListener(delegate (bool val)
        {
            var connection = Connection;
            if (!connection) { return; }

            connection.IsLimitsEnabled = !val;
            MinField.interactable = !val;
            MaxField.interactable = !val;

            if (!val)
            {
                SetValuesFromConnectionToInputs(connection);
            }
            else
            {
                SetInfinityLimitsToFields();
                OnLimitFieldDisabled?.Invoke();
            }
        });
        BtnEditAxisParams.onClick.AddListener(delegate ()
        {
            // Passes the row's world y plus a fixed offset to the handler that opens the axis
            // editor.
            OnStartEditAxisParameters?.Invoke(transform.position.y + 19 + 9.5f);
        });
    }

    public bool IsFieldsFocused()
    {
        var go = EventSystem.current.currentSelectedGameObject;
        return go == MinField.gameObject || go == MaxField.gameObject;
    }

    /// <summary>
    /// Moves focus from min to max and returns true. It returns false when max already has focus,
    /// and true without moving when neither field has it.
    /// </summary>
    public bool SelectNextField()
    {
        var go = EventSystem.current.currentSelectedGameObject;
        if (go == MinField.gameObject)
        {
            MaxField.Select();
        }
        else if (go == MaxField.gameObject)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// A null state starts the button off; the callback receives the button's state as read at
    /// click time.
    /// </summary>
    public void SetInverseToggle(UnityAction<bool> callback, bool? state = false)
    {
        InvertToggleButton.SetOnClickCallback(state.GetValueOrDefault(), delegate ()
        {
            callback?.Invoke(InvertToggleButton.State);
        });
    }

    private void SetInfinityLimitsToFields()
    {
        IsResetMode = true;
        MinField.text = (-PublicConstants.Infinity).ToString();
        MaxField.text = PublicConstants.Infinity.ToString();
        IsResetMode = false;
    }

    /// <summary>
    /// Writes under reset mode, so the field listeners do not feed the values back into the
    /// connection or mark them as edited.
    /// </summary>
    private void SetValuesFromConnectionToInputs(MovableConnection conn, bool isResetMode = true)
    {
        if (!conn) { return; }

        IsResetMode = true;
        InvertToggleButton.ChangeState(conn.IsInverted);
        MinField.text = (conn.Min).ToString();
        MaxField.text = (conn.Max).ToString();
        IsResetMode = false;
    }

    public event UnityAction<float> OnStartEditAxisParameters;
    public event UnityAction OnValueChanged;
    public event UnityAction OnLimitFieldStartEdit;
    public event UnityAction OnLimitFieldDisabled;

    /// <summary>
    /// All three pointer hooks raise the same OnLimitFieldStartEdit event.
    /// </summary>
    public void OnMinValueInputPointerClick() => OnLimitFieldStartEdit?.Invoke();
    public void OnMaxValueInputPointerClick() => OnLimitFieldStartEdit?.Invoke();
    public void OnInvertedTogglePointerClick() => OnLimitFieldStartEdit?.Invoke(); 
}
