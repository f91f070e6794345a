/*
 * Binds one row of axis-parameter controls to a node's AxisParameters. Init snapshots the current
 * values into the Cached fields, fills the controls, and sizes the row by how many optional rows
 * are visible. Awake attaches listeners that write each edit straight back into the model.
 * IsResetMode is raised whenever the code itself sets control values, so those listeners skip the
 * change. ResetFromCache restores the snapshot, and Apply copies the node's parameters to its
 * cloned nodes. Axis id edits may ask the user to move a conflicting node to a fresh id, with
 * SwapAxisId regenerating addresses tied to an old id.
 */
using System.Collections.Generic;
using Assets.Scripts.Common;
using Assets.Scripts.Extensions;
using Assets.Scripts.Helper.Axis;
using Assets.Scripts.Helper.Data;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;


public class AxisParametersFields : MonoBehaviour {

    public RectTransform SelfRect;
    public RectTransform Delimiter;
    /// <summary>
    /// Height of one visible row. Init combines it with the layout group's spacing to size
    /// SelfRect.
    /// </summary>
    public float ItemHeight = 21;

    public TMP_Text AddressText;
    public TMP_Text ExternalAxisText;
    public TMP_InputField AddressField;
    public TMP_InputField AxisIdField;
    public TMP_InputField ClampIdField;
    public TMP_Dropdown ControlDropDown;
    public Toggle CBHasBrake;
    public Toggle CBShortestPath;
    public UITooltip AxisIdFieldTooltip;

    public TMP_Dropdown ChannelDropDown;
    public TMP_InputField ScaleStepsInputField;

    /// <summary>
    /// Filled by Init. Channel dropdown option i (for i ≥ 1) maps to AssemblyRobots[i - 1], while
    /// option 0 is the shared entry.
    /// </summary>
    private List<Robot> AssemblyRobots = new List<Robot>();

    /// <summary>
    /// Snapshot of the node's parameters taken in Init and read only by ResetFromCache to undo
    /// edits made through this row.
    /// </summary>
    private string CachedAddress;
    private int CachedAxisId;
    private int CachedClampId;
    private int CachedControl;
    private bool CachedHasBrakeFlag;
    private bool CachedShortestPathSupportFlag;
    private int CachedChannel;
    private float CachedScale;

    public Node Node { get; private set; }
    private AxesParametersPanel AxesParametersPanel;
    private bool IsExternalAxisMode;

    /// <summary>
    /// While true, the control listeners return early, so text set by code is not echoed back into
    /// the model.
    /// </summary>
    bool IsResetMode;

    public void OnEnable()
    {
        // Refreshes the localized option labels of the control dropdown every time the row is
        // enabled.
        LocalizeUpdateDropDown(ControlDropDown);
    }

    /// <summary>
    /// Stays async void because channel option labels are awaited. IsResetMode is held true across
    /// those awaits until every control has been filled.
    /// </summary>
    public async void Init(Node node, AxesParametersPanel axesParametersPanel, List<Robot> assemblyRobots)
    {
        Node = node;
        AxesParametersPanel = axesParametersPanel;
        AssemblyRobots.AddRange(assemblyRobots);
        // For a node without axis parameters, only the node, panel and robot list are stored, and
        // the controls and cache stay untouched.
        if (!node.AxisParameters)
            return;

        IsResetMode = true;

        IsExternalAxisMode = node.AxisParameters.IsExternalAxis;
        CachedAddress = node.AxisParameters.Address;
        CachedAxisId = node.AxisParameters.Id;
        CachedClampId = node.AxisParameters.ClampId;
        CachedControl = (int)node.AxisParameters.Control;
        CachedHasBrakeFlag = node.AxisParameters.HasBrake;
        CachedShortestPathSupportFlag = node.AxisParameters.SupportShortestPathRotation;
        CachedChannel = node.AxisParameters.Channel;
        CachedScale = node.AxisParameters.Scale;

        AddressText.gameObject.SetActive(!IsExternalAxisMode);
        AddressField.gameObject.SetActive(IsExternalAxisMode);
        ExternalAxisText.gameObject.SetActive(IsExternalAxisMode);

        // The shortest-path toggle is hidden when the incoming connection is Linear.
        CBShortestPath.gameObject.SetActive(node.GetIncomingConnectionType() != Node.ConnectionType.Linear);

        // The clamp id row is shown only for a CompositeEndEffector owner whose holder type
        // matches the gripper tool connector id.
        ClampIdField.transform.parent.gameObject.SetActive(
            node.Owner is CompositeEndEffector c && c.HolderType.IsEqualsId(HolderConnectorApplicationSet.GripperToolConnector.Id));

        if (IsExternalAxisMode)
        {
            ChannelDropDown.transform.parent.gameObject.SetActive(true);
            ChannelDropDown.options.Add(new TMP_Dropdown.OptionData(await Localization.GetLocalizedString(
                Localization.StringsKeys.Text.TextShared)));
            foreach (var cur in assemblyRobots)
                ChannelDropDown.options.Add(new TMP_Dropdown.OptionData(await Localization.GetLocalizedString(
                    Localization.StringsKeys.Text.TextChannel) + " " + cur.GetChannel()));

            // Channel 0 selects the shared option. Otherwise the matching robot's index plus one
            // is used: with robot channels 2 and 5 and node channel 5, the value is 1 + 1 = 2. If
            // no robot matches, FindIndex gives -1, so the value becomes 0.
            ChannelDropDown.value = node.AxisParameters.Channel == 0
                ? 0
                : assemblyRobots.FindIndex(r => r.GetChannel() == node.AxisParameters.Channel) + 1;
        }
        else
        {
            ChannelDropDown.transform.parent.gameObject.SetActive(false);
        }

        // Four rows are always present, plus one for each optional row that is visible. With 8
        // rows, ItemHeight 21 and spacing 4, the height is 8*21 + 7*4 = 196.
        var needRows = 4
                       + (ExternalAxisText.gameObject.activeSelf ? 1 : 0)
                       + (CBShortestPath.gameObject.activeSelf ? 1 : 0)
                       + (ClampIdField.transform.parent.gameObject.activeSelf ? 1 : 0)
                       + (ChannelDropDown.transform.parent.gameObject.activeSelf ? 1 : 0);
        SelfRect.sizeDelta = new Vector2(SelfRect.sizeDelta.x,
                needRows * ItemHeight
                + (needRows - 1) * SelfRect.GetComponentInChildren<VerticalLayoutGroup>().spacing);
        // The delimiter's x size follows the row's new height plus 12.
        Delimiter.sizeDelta = new Vector2(SelfRect.sizeDelta.y + 12, Delimiter.sizeDelta.y);

        AddressText.text = node.AxisParameters.Address;
        AddressField.text = node.AxisParameters.Address;
        AxisIdField.text = node.AxisParameters.Id.ToString();
        AxisIdFieldTooltip.Text = GetMachineStateParamName(Node.AxisParameters.Id);
        ControlDropDown.value = (int)node.AxisParameters.Control;
        CBHasBrake.isOn = node.AxisParameters.HasBrake;
        CBShortestPath.isOn = node.AxisParameters.SupportShortestPathRotation;
        ClampIdField.text = node.AxisParameters.ClampId.ToString();
        ScaleStepsInputField.text = node.AxisParameters.Scale.ToString();

        IsResetMode = false;
    }

    /// <summary>
    /// Writes the Init snapshot back into the model without refreshing the controls, and does
    /// nothing when no node or parameters are set.
    /// </summary>
    public void ResetFromCache()
    {
        if (!Node || !Node.AxisParameters)
            return;
        Node.AxisParameters.Address = CachedAddress;
        Node.AxisParameters.Id = CachedAxisId;
        Node.AxisParameters.ClampId = CachedClampId;
        Node.AxisParameters.Control = (AxisParameters.AxisControl)CachedControl;
        Node.AxisParameters.HasBrake = CachedHasBrakeFlag;
        Node.AxisParameters.SupportShortestPathRotation = CachedShortestPathSupportFlag;
        Node.AxisParameters.Channel = CachedChannel;
        Node.AxisParameters.Scale = CachedScale;
    }

    /// <summary>
    /// Pushes the node's current parameters to its clones. The cache is left as it was.
    /// </summary>
    public void Apply()
    {
        SetAxisParametersToClonedNodes(Node);
    }

    /// <summary>
    /// Reset mode keeps AddressField.onValueChanged from writing the same address back.
    /// </summary>
    public void UpdateAddressText()
    {
        if (!Node.AxisParameters) return;
        IsResetMode = true;
        AddressText.text = Node.AxisParameters.Address;
        AddressField.text = Node.AxisParameters.Address;
        IsResetMode = false;
    }

    public void UpdateAxisIdText()
    {
        if (!Node.AxisParameters) return;

        IsResetMode = true;
        AxisIdField.text = Node.AxisParameters.Id.ToString();
        IsResetMode = false;
        UpdateToolTip(Node.AxisParameters.Id);
    }
    /// <summary>
    /// Hiding and then showing the tooltip redisplays it with the new text when it is already
    /// visible or the caller asks for it.
    /// </summary>
    private void UpdateToolTip(int target, bool tooltipIsVisible = false)
    {
        AxisIdFieldTooltip.Text = GetMachineStateParamName(target);
        if (AxisIdFieldTooltip.Visible() || tooltipIsVisible)
        {
            AxisIdFieldTooltip.HideToolTip();
            AxisIdFieldTooltip.ShowToolTip();
        }

        AxisIdFieldTooltip.ForceUpdateText();
    }
    /// <summary>
    /// External axes are named from the id. Otherwise the name comes from the node's robot
    /// machine-state parameter and does not depend on id.
    /// </summary>
    private string GetMachineStateParamName(int id)
    {
        if (!Node.AxisParameters)
            return "";
        return Node.AxisParameters.IsExternalAxis
            ? id.GetExternalAxisExtName()
            : Node.GetRobotMachineStateParameterName();
    }

    void Awake()
    {
        var scaleFieldValidVis = ScaleStepsInputField.GetComponent<InputFieldValidationVis>();

        AddressField.onEndEdit.AddListener(value =>
        {
            // Empty input restores both address controls from the model.
            if (string.IsNullOrEmpty(value))
            {
                UpdateAddressText();
                return;
            }

            // The helper returns the entered value or a substitute. Only a substitute updates the
            // model and both controls, under reset mode.
            var address = AxesParametersHelper.CheckIfAddressNotUnique(value, Node);
            if (address != value)
            {
                Node.AxisParameters.Address = address;

                IsResetMode = true;
                AddressText.text = Node.AxisParameters.Address;
                AddressField.text = Node.AxisParameters.Address;
                IsResetMode = false;
            }
        });

        // Every non-empty keystroke is written to the model. Uniqueness is checked only when
        // editing ends.
        AddressField.onValueChanged.AddListener(value =>
        {
            if (IsResetMode || string.IsNullOrEmpty(value))
                return;

            Node.AxisParameters.Address = value;
        });

        AxisIdField.onEndEdit.AddListener(value =>
        {
            // Empty text, or a parsed id below 1, reverts the field to the model's id.
            if (string.IsNullOrEmpty(value) || (int.TryParse(value, out var id) && id < 1))
            {
                IsResetMode = true;
                AxisIdField.text = Node.AxisParameters.Id.ToString();
                IsResetMode = false;
            }
        });
        AxisIdField.onValueChanged.AddListener(async value =>
        {
            // Ids that are unparseable or below 1 are ignored here.
            if (!IsResetMode && int.TryParse(value, out var id) && id >= 1)
            {
                var tooltipWasVisible = AxisIdFieldTooltip.Visible();
                // When another node already holds this id, the user is asked. Confirming (the
                // right button) moves that node to newId, and cancelling restores this field and
                // stops.
                var replaceAxis = AxesParametersHelper.IsAxisIdAlreadyExists(id, Node, out var conflictingNode);
                if (replaceAxis && conflictingNode)
                {
                    var conflictingNodeOwnerName = conflictingNode.Owner.Caption.CheckLength(24, false);
                    var newId = AxesParametersHelper.GetUniqueExternalAxisParameterId();

                    var result = await UIContext.MessageBox.Show(
                        await Localization.GetLocalizedString(
                            Localization.StringsKeys.Message.MBAlreadyExistsAxisId) + "\n" +
                        await PhraseResolver.ResolvePhrase(
                            Localization.StringsKeys.Text.TextAxisIdPropIn,
                            $"{conflictingNodeOwnerName} -> {conflictingNode.Name}") + " " +
                        await PhraseResolver.ResolvePhrase(
                            Localization.StringsKeys.Message.MBWilReplacedFromTo, id.ToString()) +
                        " " + newId,
                        await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBWarning),
                        await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBCancel),
                        await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBYes));
                    if (result == MessageBoxPanel.MessageBoxResult.RightButtonClick)
                    {
                        // SwapAxisId must run before Id changes, because it compares the current
                        // Id with the id derived from the address.
                        var tempNode = conflictingNode;
                        SwapAxisId(tempNode, newId);
                        tempNode.AxisParameters.Id = newId;
                        AxesParametersPanel.UpdateNodeFields(tempNode);
                    }
                    else
                    {
                        UpdateAxisIdText();
                        return;
                    }
                }

                // The tooltip is refreshed only when the id really changes. It is re-shown only if
                // it was visible and the mouse is still over the field.
                if (Node.AxisParameters.Id != id)
                {
                    var tooltipIsVisible = tooltipWasVisible &&
                                           AxisIdField.gameObject.GetUIObjectRect().Contains(Input.mousePosition);

                    UpdateToolTip(id, tooltipIsVisible);
                }

                // Same order as above: the address swap reads the old Id first.
                SwapAxisId(Node, id);
                Node.AxisParameters.Id = id;
            }
        });
        ClampIdField.onValueChanged.AddListener(value =>
        {
            if (IsResetMode)
                return;

            // Text that does not parse leaves the model's clamp id unchanged.
            if (int.TryParse(value, out var r))
            {
                Node.AxisParameters.ClampId = r;
            }
        });
        ControlDropDown.onValueChanged.AddListener(value =>
        {
            if (IsResetMode)
                return;
            Node.AxisParameters.Control = (AxisParameters.AxisControl)value;
        });
        CBHasBrake.onValueChanged.AddListener(value =>
        {
            if (IsResetMode)
                return;
            Node.AxisParameters.HasBrake = value;
        });
        CBShortestPath.onValueChanged.AddListener(value =>
        {
            if (IsResetMode)
                return;
            Node.AxisParameters.SupportShortestPathRotation = value;
        });
        ChannelDropDown.onValueChanged.AddListener(value =>
        {
            if (IsResetMode)
                return;
            // Option 0 stores channel 0. Option 2, for example, stores
            // AssemblyRobots[1].GetChannel().
            Node.AxisParameters.Channel = value == 0 ? value : AssemblyRobots[value - 1].GetChannel();
        });
        ScaleStepsInputField.onValueChanged.AddListener(value =>
        {
            // Programmatic changes only mark the field valid.
            if (IsResetMode)
            {
                scaleFieldValidVis.ChangeVisual(true);
                return;
            }

            // Zero, negative or unparseable values show the invalid visual and leave the model's
            // scale unchanged.
            if (!MathUtils.ParseStrToFloat(value, out var scale) || scale <= 0)
            {
                scaleFieldValidVis.ChangeVisual(false);
                return;
            }

            scaleFieldValidVis.ChangeVisual(true);
            if (Node.AxisParameters)
                Node.AxisParameters.Scale = scale;
        });
    }

    /// <summary>
    /// Acts only when the address maps to an id above 0 that equals the current Id and differs from
    /// the new one. Example: an address mapping to 3 with Id 3 and new id 7 gets an address
    /// generated for 7. The row that shows the node is then refreshed.
    /// </summary>
    private void SwapAxisId(Node node, int newAxisId)
    {
        var oldAxisId = AxesParametersHelper.GetAxisIdByAddress(node.AxisParameters); 
        if (oldAxisId > 0 && oldAxisId != newAxisId && node.AxisParameters.Id == oldAxisId)
        {
            node.AxisParameters.Address = AxesParametersHelper.GetUniqueExternalAxisAddressByOrder(newAxisId);
            if (node == Node)
            {
                UpdateAddressText();
            }
            else
            {
                AxesParametersPanel.UpdateNodeFields(node);
            }
        }
    }
    
    /// <summary>
    /// Non-clonable nodes are skipped. Clones without axis parameters are passed over by the
    /// null-conditional call.
    /// </summary>
    private void SetAxisParametersToClonedNodes(Node nd)
    {
        if (!nd.IsClonable)
            return;
        List<Node> clonedNodes = nd.Owner.GetClonedNodesByNode(nd);
        foreach (var c in clonedNodes)
            c.AxisParameters?.InitFromDonor(nd.AxisParameters);
    }

    /// <summary>
    /// Does nothing when the dropdown or its LocalizeDropdown component is absent.
    /// </summary>
    void LocalizeUpdateDropDown(TMP_Dropdown dropdown)
    {
        if (!dropdown)
            return;

        LocalizeDropdown localize = dropdown.GetComponent<LocalizeDropdown>();
        if (localize)
        {
            localize.UpdateDropdownOptions(LocalizationSettings.SelectedLocale);
        }
    }
}
