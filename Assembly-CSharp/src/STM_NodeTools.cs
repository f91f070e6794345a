/*
 * Shows a tool block's caption and tool count, lets the user change the count within
 * MinCount..MaxCount and opens tool editing through a button. Init stores the count, node and both
 * callbacks, and hides the edit button unless the block is a sockets parent. The count listener
 * clamps input, then asks OnCountChanged to apply the change. It either keeps the new count or
 * restores the field to the last accepted Count.
 */
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Model;
using Assets.Scripts.Model.MachineNodeType;
using System;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class STM_NodeTools : MonoBehaviour
{
    public Image ColoredImage;
    public TMP_Text Caption;
    public TMP_InputField FieldCount;
    public Button BtnEditTools;
    public int MinCount;
    public int MaxCount = 9;


    public UnityEngine.Events.UnityAction<ToolsBlockNode> OnEditTools;
    public Func<int, int, ToolsBlockNode, Task<bool>> OnCountChanged;

    private ToolsBlockNode ToolsBlockNode;
    /// <summary>
    /// Last count accepted by OnCountChanged; passed as the old value on the next change and used
    /// to restore the field when a change is declined.
    /// </summary>
    private int Count;
    private bool IsResetMode;

    public void Init(string caption, int count, ToolsBlockNode toolsBlockNode, bool isSocketsParent, Func<int, int, ToolsBlockNode, Task<bool>> countChangedCallback, UnityEngine.Events.UnityAction<ToolsBlockNode> editToolsCallback)
    {
        Count = count;
        ToolsBlockNode = toolsBlockNode;
        Caption.text = caption;
        OnCountChanged = countChangedCallback;
        OnEditTools = editToolsCallback;
        BtnEditTools.gameObject.SetActive(isSocketsParent);
        IsResetMode = true;
        FieldCount.text = count.ToString();
        IsResetMode = false;
    }
    public void ChangeTitleStyle(bool isTextBold, bool isColorImageVisible)
    {
        Caption.fontStyle = isTextBold? FontStyles.Bold : FontStyles.Normal;
        ColoredImage?.gameObject.SetActive(isColorImageVisible);
    }

    public void ChangeColoredImageColor(Color color)
    {
        ColoredImage.color = color;
    }

    /// <summary>
    /// IsResetMode is not raised here, so the new text runs through the count listener and its
    /// callback like typed input.
    /// </summary>
    public void SetToolsCount(int count)
    {
        FieldCount.text = count.ToString();
    }

    void Start()
    {
        FieldCount.onValueChanged.AddListener(async (value) =>
        {
            if (IsResetMode)
                return;
            if (MathUtils.ParseRoundStr(value, out float parsedVal, 0))
            {
                // Out-of-range values are clamped and the field is rewritten under IsResetMode.
                // Example: with MaxCount 9, typing 12 shows 9 and calls OnCountChanged(Count, 9,
                // node).
                if (parsedVal < MinCount)
                {
                    parsedVal = MinCount;
                    IsResetMode = true;
                    FieldCount.text = MinCount.ToString();
                    IsResetMode = false;
                }
                if (parsedVal > MaxCount)
                {
                    parsedVal = MaxCount;
                    IsResetMode = true;
                    FieldCount.text = MaxCount.ToString();
                    IsResetMode = false;
                }
                // A false result puts the previous Count back into the field and leaves Count
                // unchanged.
                if (!await OnCountChanged?.Invoke(Count, (int)parsedVal, ToolsBlockNode))
                {
                    IsResetMode = true;
                    FieldCount.text = Count.ToString();
                    IsResetMode = false;
                    return;
                }
                Count = (int)parsedVal;
            }
        });
        BtnEditTools.onClick.AddListener(() =>
        {
            OnEditTools?.Invoke(ToolsBlockNode);
        });
    }
}
