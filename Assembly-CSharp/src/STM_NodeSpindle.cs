/*
 * Edits the name, holder type, clamp id and spindle parameter id of a ToolWorkpieceSocket through
 * four controls. Init stores the node and socket and asynchronously fills the holder dropdown with
 * localized captions, then loads the socket's values under IsResetMode. The Start listeners then
 * copy each user edit straight into the socket.
 */
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Model;
using Assets.Scripts.Model.MachineNodeType;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class STM_NodeSpindle : MonoBehaviour
{
    public TMP_InputField FieldName;
    public TMP_Dropdown CBHolderType;
    public TMP_InputField FieldClampId;
    public TMP_InputField SpindleParamId;
    private bool IsResetMode;
    private Node Node;
    private ToolWorkpieceSocket ToolWorkpieceSocket;

    public void Init(Node nd, ToolWorkpieceSocket toolWorkpieceSocket)
    {
        Node = nd;
        ToolWorkpieceSocket = toolWorkpieceSocket;
        InitFields(toolWorkpieceSocket);
    }

    private async void InitFields(ToolWorkpieceSocket toolWorkpieceSocket)
    {
        // IsResetMode stays raised across the awaits below, so dropdown and field changes made
        // while loading are ignored.
        IsResetMode = true;
        CBHolderType.ClearOptions();
        // The dropdown index is used directly as the SocketHolderType value, both when loading and
        // in the listener, so these three options must follow the enum's numeric order.
        CBHolderType.AddOptions(new List<TMP_Dropdown.OptionData>
        {
            new TMP_Dropdown.OptionData(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextUnknown)),
            new TMP_Dropdown.OptionData(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextLeftLatheSpindle)),
            new TMP_Dropdown.OptionData(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextRightLatheSpindle))
        });
        FieldName.text = toolWorkpieceSocket.Name;
        CBHolderType.value = (int)toolWorkpieceSocket.HolderType;
        FieldClampId.text = toolWorkpieceSocket.DefaultClampID;
        SpindleParamId.text = toolWorkpieceSocket.SpindleParamID;
        IsResetMode = false;
    }

    void Start()
    {
        FieldName.onValueChanged.AddListener((value) =>
        {
            if(IsResetMode) return;
            ToolWorkpieceSocket.Name = value;
        });
        CBHolderType.onValueChanged.AddListener((value) =>
        {
            if (IsResetMode)
                return;
            // Indices above 2 are clamped to RightLatheSpindle, and the dropdown is moved back to
            // it under IsResetMode so that assignment is not handled again here. Example: index 3
            // stores RightLatheSpindle.
            if (value > 2)
            {
                value = (int)ToolWorkpieceSocket.SocketHolderType.RightLatheSpindle;
                IsResetMode = true;
                CBHolderType.value = (int)ToolWorkpieceSocket.SocketHolderType.RightLatheSpindle;
                IsResetMode = false;
            }
            ToolWorkpieceSocket.HolderType = (ToolWorkpieceSocket.SocketHolderType)value;
        });
        FieldClampId.onValueChanged.AddListener((value) =>
        {
            if (IsResetMode)
                return;
            ToolWorkpieceSocket.DefaultClampID = value;
        });
        SpindleParamId.onValueChanged.AddListener((value) =>
        {
            if (IsResetMode)
                return;
            ToolWorkpieceSocket.SpindleParamID = value;
        });
    }

    void Update()
    {
    }
}
