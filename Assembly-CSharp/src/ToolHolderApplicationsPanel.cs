/*
 * Lists every MachiningApplication value as a toggle for one end effector's holder type and keeps
 * that holder type matched to a known connector set. Edit binds the effector, destroys earlier
 * toggles, builds new ones and shows the panel. Each toggle adds or removes its application.
 * HolderType is then replaced by a clone of the first available connector with equal applications,
 * or else by a clone of the custom connector carrying the checked applications. After that the
 * toggles are refreshed and OnHolderApplicationModified is raised.
 */
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Model.Mechanisms;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ToolHolderApplicationsPanel : DynamicHeightPanel
{   
    public Toggle ToolApplicationPrefab;
    private EndEffector EndEffector;

    public event UnityEngine.Events.UnityAction OnHolderApplicationModified;

    /// <summary>
    /// Pairs each created toggle with its application so Clear can destroy them and
    /// UpdateFieldsVisual can re-read their states.
    /// </summary>
    private List<(HolderConnectorApplicationSet.MachiningApplication, Toggle)> AddedFields = new List<(HolderConnectorApplicationSet.MachiningApplication, Toggle)>();

    public void Edit(EndEffector endEffector)
    {
        EndEffector = endEffector;
        Clear();
        InitUI();
        Show();
    }

    public void Clear()
    {
        foreach ((HolderConnectorApplicationSet.MachiningApplication, Toggle) tuple in AddedFields)
        {
            Destroy(tuple.Item2.gameObject);
        }
        AddedFields.Clear();
    }

    private async  void InitUI()
    {
        // With no effector bound, no toggles are built and the panel text is not updated.
        if (!EndEffector)
            return;
        foreach (HolderConnectorApplicationSet.MachiningApplication curType in
            Enum.GetValues(typeof(HolderConnectorApplicationSet.MachiningApplication)))
        {
            Toggle addedField = Instantiate(ToolApplicationPrefab, Content);
            var caption = addedField.GetComponentInChildren<TMPro.TMP_Text>();
            string localizedCaption = await Localization.GetLocalizedStringByValue(HolderConnectorApplicationSet.GetMachiningApplicationCaption(curType));
            caption.SetText(localizedCaption);
            // The initial state is set before the listener is added, so it triggers no change
            // handling.
            addedField.isOn = EndEffector.HolderType.IsSupportApplication(curType);
            // Each loop iteration captures its own curType, so every listener edits the
            // application its toggle was built for.
            addedField.onValueChanged.AddListener((value) =>
            {
                if (IsResetMode)
                    return;
                if (value)
                    EndEffector.HolderType.AddMachiningApplication(curType);
                else
                    EndEffector.HolderType.RemoveMachiningApplication(curType);
                // TrySetToKnownApplicationSet
                if (EndEffector.HolderType != null)
                {
                    foreach (HolderConnectorApplication awailableToolConnector in HolderConnectorApplicationSet.AwailableToolConnectors)
                    {
                        if (awailableToolConnector.IsEqualsApplications(EndEffector.HolderType))
                        {
                            EndEffector.HolderType = awailableToolConnector.Clone();
                            UpdateFieldsVisual(true);
                            OnHolderApplicationModified?.Invoke();
                            return;
                        }
                    }
                    // No known set matched, so the checked applications are read before HolderType
                    // is replaced and then applied to the custom connector clone.
                    HolderConnectorApplicationSet.MachiningApplication[] checkedApplications = EndEffector.HolderType.ToolTypes;
                    EndEffector.HolderType = HolderConnectorApplicationSet.CustomToolConnector.Clone();
                    EndEffector.HolderType.SetMachiningApplications(checkedApplications, true);
                    UpdateFieldsVisual(true);
                }
                OnHolderApplicationModified?.Invoke();
            });
            addedField.gameObject.SetActive(true);
            AddedFields.Add((curType, addedField));
        }
        string text = await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextSupportedApplications);
        UpdatePanel(text, AddedFields.Count);
    }

    /// <summary>
    /// When isResetMode is true, IsResetMode is raised while the toggles are rewritten, so their
    /// listeners skip and do not edit HolderType again.
    /// </summary>
    public void UpdateFieldsVisual(bool isResetMode)
    {
        if (isResetMode)
            IsResetMode = true;
        foreach ((HolderConnectorApplicationSet.MachiningApplication, Toggle) addedField in AddedFields)
        {
            addedField.Item2.isOn = EndEffector.HolderType.IsSupportApplication(addedField.Item1);
        }
        if (isResetMode)
            IsResetMode = false;
    }

    protected override void HandleClosing()
    {
        base.HandleClosing();
        Hide();
    }
}
