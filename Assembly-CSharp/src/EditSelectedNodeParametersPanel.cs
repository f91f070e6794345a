/*
 * Edits the axis settings of one selected node: the home (design-time) value of its movable
 * connection, control mode, brake, shortest-path rotation and scale. Select stores the node, moves
 * the panel vertically, fills the controls through InitUI and shows the panel. UnSelect drops the
 * node and every subscriber to the panel's three events. OnAwake wires each control once, and its
 * handlers write straight to the node, skipping any change made while IsResetMode is set during
 * InitUI's programmatic fill. The count of visible rows passed to UpdatePanel sizes the panel.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Helper.Data;
using Assets.Scripts.Model;
using static Assets.Scripts.Model.AxisParameters;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EditSelectedNodeParametersPanel : DynamicHeightPanel
{
    public Node Node { get; private set; }

    public TMP_InputField DesignValueInputField = null;
    public TMP_Dropdown ControlDropdown = null;
    public Toggle HasBrakeToggle = null;
    public Toggle ShortestPathRotation = null;
    public TMP_InputField ScaleStepsInputField = null;

    public event UnityAction OnStartHomePosEdit;
    public event UnityAction OnHomePosValueChanged;
    public event UnityAction OnScaleValueChanged;

    /// <summary>
    /// Select the given node to show UI for the given node
    /// </summary>
    public void Select(Node node, float positionOnY)
    {
        // set references
        Node = node;

        // calc on screen position
        transform.position = new Vector3(transform.position.x, positionOnY);

        // initialize ui
        InitUI();

        // show
        Show();
    }

    /// <summary>
    /// Re-reads all values from the node; with no node selected it does nothing.
    /// </summary>
    public void UpdateUI()
    {
        if (!Node)
        {
            return;
        }

        InitUI();
    }

    public void UnSelect()
    {
        // reset references
        Node = null;
        // Clearing the events drops all subscribers, so the next Select starts without the
        // previous owner's handlers.
        OnStartHomePosEdit = null;
        OnHomePosValueChanged = null;
        OnScaleValueChanged = null;

        // hide panel
        Hide();
    }

    /// <summary>
    /// Awaits localization, so the node can change or be cleared before the method finishes.
    /// </summary>
    private async void InitUI()
    {
        // define number of visible items
        int visibleItems = 0;

        // if valid node
        if (Node && MovableConnection.TryGetNodeBaseMovableConnection(Node, out var movableConnection))
        {
            // set flag to reset mode
            IsResetMode = true;

            // reset home pos and all lists
            ShortestPathRotation.gameObject.SetActive(Node.GetIncomingConnectionType() != Node.ConnectionType.Linear);
            // The option index is cast straight to AxisControl, so this order must match that
            // enum's values.
            ControlDropdown.ClearOptions();
            ControlDropdown.AddOptions(new List<TMP_Dropdown.OptionData>()
            {
                new(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextContinues)),
                new(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextIndexed)),
                new(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextManual))
            });

            // stop if the panel was unselected while the strings were loading
            if (!Node)
            {
                // The flag is cleared before returning so later user edits are not ignored.
                IsResetMode = false;
                return;
            }

            // update input field home pos
            DesignValueInputField.text = movableConnection.DesignTimeValue.ToString();

            // update UI by values from node
            ControlDropdown.value = (int)Node.AxisParameters.Control;
            // These writes happen while IsResetMode is true, so the handlers do not write them
            // back to the node.
            HasBrakeToggle.isOn = Node.AxisParameters.HasBrake;
            ShortestPathRotation.isOn = Node.AxisParameters.SupportShortestPathRotation;
            ScaleStepsInputField.text = Node.AxisParameters.Scale.ToString();

            // set flag to not reset mode
            IsResetMode = false;

            // calc items count
            visibleItems = DesignValueInputField.transform.parent.gameObject.activeSelf ? 1 : 0;
            // Counts each control whose parent row is active; a node without a movable connection
            // leaves the count at 0.
            visibleItems += ControlDropdown.transform.parent.gameObject.activeSelf ? 1 : 0;
            visibleItems += HasBrakeToggle.transform.parent.gameObject.activeSelf ? 1 : 0;
            visibleItems += ShortestPathRotation.transform.parent.gameObject.activeSelf ? 1 : 0;
            visibleItems += ScaleStepsInputField.transform.parent.gameObject.activeSelf ? 1 : 0;
        }

        // update ui
        UpdatePanel(await PhraseResolver.ResolvePhrase(Localization.StringsKeys.Text.TextItemOptions, Node.GetShortName()), visibleItems);
    }

    protected override void HandleClosing()
    {
        // The base handling runs first, then the node and all event subscribers are released.
        base.HandleClosing();

        // close panel
        UnSelect();
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        // The validation visual is looked up once and captured by the scale handler.
        var scaleFieldValidVis = ScaleStepsInputField.GetComponent<InputFieldValidationVis>();

        // init inputs event
        DesignValueInputField.onValueChanged.AddListener(delegate (string value)
        {
            if (IsResetMode)
            {
                return;
            }

            // Text that fails to parse, or a node with no movable connection, leaves the stored
            // value unchanged and raises no event.
            if (MovableConnection.TryGetNodeBaseMovableConnection(Node, out var movableConnection) && MathUtils.ParseStrToFloat(value, out var outNumber))
            {
                movableConnection.DesignTimeValue = outNumber;
                OnHomePosValueChanged?.Invoke();
            }
        });

        ControlDropdown.onValueChanged.AddListener(delegate (int value)
        {
            if (IsResetMode)
            {
                return;
            }

            // The option index becomes the enum value directly.
            Node.AxisParameters.Control = (AxisControl)value;
        });

        HasBrakeToggle.onValueChanged.AddListener(delegate (bool value)
        {
            if (IsResetMode)
            {
                return;
            }

            Node.AxisParameters.HasBrake = value;
        });

        ShortestPathRotation.onValueChanged.AddListener(delegate (bool value)
        {
            if (IsResetMode)
            {
                return;
            }

            Node.AxisParameters.SupportShortestPathRotation = value;
        });

        ScaleStepsInputField.onValueChanged.AddListener(delegate (string value)
        {
            if (IsResetMode)
            {
                // A programmatic fill always shows the field as valid.
                scaleFieldValidVis.ChangeVisual(true);
                return;
            }

            
            // Scale must parse and be above zero: "0", "-1" or "abc" mark the field invalid and
            // keep the old scale, while "2.5" stores 2.5.
            if (!MathUtils.ParseStrToFloat(value, out var outNumber) || outNumber <= 0)
            {
                scaleFieldValidVis.ChangeVisual(false);
            }
            else
            {
                scaleFieldValidVis.ChangeVisual(true);
                if (Node.AxisParameters)
                {
                    Node.AxisParameters.Scale = outNumber;
                }
                // Raised even when the node has no AxisParameters to store the value in.
                OnScaleValueChanged?.Invoke();
            }
        });
    }

    /// <summary>
    /// Called when the user clicks the design value field, to tell listeners that a home-position
    /// edit has started.
    /// </summary>
    public void OnDesignValueInputPointerClick()
    {
        OnStartHomePosEdit?.Invoke();
    }
}
