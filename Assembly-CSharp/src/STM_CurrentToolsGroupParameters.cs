/*
 * Edits a tools group's starting index in a text field and raises OnToolsGroupStartIdxChanged with
 * each positive integer the user enters. Init sets the caption and text under IsResetMode, so the
 * initial value raises no event. The Start listener validates later edits and marks the field
 * through InputFieldValidationVis.
 */
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Model.MachineNodeType;
using System;
using TMPro;
using UnityEngine;

public class STM_CurrentToolsGroupParameters : MonoBehaviour
{
    public TMP_Text TextCaption;
    public TMP_InputField InputFieldStartIdx;
    private int CachedStartIdx;
    private bool IsResetMode;

    public event UnityEngine.Events.UnityAction<int> OnToolsGroupStartIdxChanged;

    public void Init(string caption, int startIdx)
    {
        IsResetMode = true;
        CachedStartIdx = startIdx;
        TextCaption.text = caption;
        InputFieldStartIdx.text = startIdx.ToString();
        IsResetMode = false;
    }

    /// <summary>
    /// IsResetMode is not raised here, so the restored text goes through the change listener like
    /// typed input.
    /// </summary>
    public void ResetToCachedValues()
    {
        InputFieldStartIdx.text = CachedStartIdx.ToString();
    }

    private void Start()
    {
        InputFieldValidationVis validator = InputFieldStartIdx.GetComponent<InputFieldValidationVis>();
        InputFieldStartIdx.onValueChanged.AddListener((value) =>
        {
            if (IsResetMode)
                return;
            // Empty text and values of zero or below are marked invalid, while text that fails to
            // parse changes neither the visual nor the event. Example: "0" is invalid, "3" is
            // valid and raises 3.
            if (value == null || value.Length == 0)
            {
                validator.ChangeVisual(false);
                return;
            }
            if (Int32.TryParse(value, out int parsedVal))
            {
                if (parsedVal <= 0)
                {
                    validator.ChangeVisual(false);
                    return;
                }
                else
                {
                    validator.ChangeVisual(true);
                    OnToolsGroupStartIdxChanged?.Invoke(parsedVal);
                }
            }
        });
    }
}
