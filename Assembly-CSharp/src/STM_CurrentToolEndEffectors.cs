/*
 * Builds a dropdown of the end effectors attached under one socket node and keeps their active
 * flags in step with the user's choice. Init stores the socket and tool block presenter, then
 * starts the asynchronous InitUI. InitUI fills EndEffectors from the socket's child nodes, adds a
 * leading "not selected" option and shows whichever effector is already active. The listener
 * registered in Start clears every active flag, then either activates and shows the chosen
 * effector or hides the socket's effector, and reports the socket and choice through
 * OnEndEffectorSelected.
 */
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context.Data;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Model;
using Assets.Scripts.Model.MachineNodeType;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class STM_CurrentToolEndEffectors : MonoBehaviour
{
    public TMP_Text Caption;
    public TMP_Dropdown SelectedEndEffector;
    private SocketNode SocketNode;

    public UnityEngine.Events.UnityAction<SocketNode, EndEffector> OnEndEffectorSelected;

    private NodePresenter ToolBlockNodePresenter;
    private List<EndEffector> EndEffectors = new List<EndEffector>();
    private bool IsResetMode;

    public void Init(SocketNode socketNode, NodePresenter toolBlockNodePresenter)
    {
        SocketNode = socketNode;
        ToolBlockNodePresenter = toolBlockNodePresenter;
        InitUI();
    }

    private async void InitUI()
    {
        // IsResetMode stays raised across every await here, so value changes caused by AddOptions
        // or the preset selection below are not handled as user picks.
        IsResetMode = true;
        try
        {
            Caption.text = await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextSocket) + " " + (SocketNode.GetSiblingIndex() + 1);
            List<TMP_Dropdown.OptionData> options = new List<TMP_Dropdown.OptionData>
            {
               new TMP_Dropdown.OptionData(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextNotSelected))
            };
            // Option 0 is the "not selected" entry, so an active effector always lands at index 1
            // or more; -1 means none was flagged active and the dropdown value is not set.
            int selectedIdx = -1;
            EndEffectors.AddRange(GetSocketEndEffectors());
            foreach (EndEffector endEffector in EndEffectors)
            {
                TMP_Dropdown.OptionData curOption = new TMP_Dropdown.OptionData(endEffector.Caption);
                options.Add(curOption);
                if (endEffector.IsActiveEffector)
                {
                    // Example: with three effectors where the second is active, options are [not
                    // selected, first, second, third] and selectedIdx becomes 2.
                    selectedIdx = options.IndexOf(curOption);
                    await STMEndEffectorsContext.Instance.ShowEndEffector(endEffector, ToolBlockNodePresenter, true);
                }
                else
                    STMEndEffectorsContext.Instance.HideAllOutlines();
            }
            SelectedEndEffector.AddOptions(options);
            if (selectedIdx > 0)
            {
                SelectedEndEffector.value = selectedIdx;
            }
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }
        IsResetMode = false;
    }

    /// <summary>
    /// Keeps, in list order, the owners of the socket's GetChilds(false) nodes that are
    /// EndEffectors; nodes with other owners are skipped.
    /// </summary>
    private List<EndEffector> GetSocketEndEffectors()
    {
        List<EndEffector> result = new List<EndEffector>();
        List<Node> childsSockets = SocketNode.GetChilds(false);
        foreach (Node item in childsSockets)
        {
            if (item.Owner is EndEffector endEffector)
            {
                result.Add(endEffector);
            }
        }
        return result;
    }

    void Start()
    {
        SelectedEndEffector.onValueChanged.AddListener(async (value) =>
        {
            if (IsResetMode)
                return;
            // сброс
            foreach (EndEffector endEffector in EndEffectors.FindAll(e => e.IsActiveEffector))
            {
                endEffector.IsActiveEffector = false;
            }
            // Dropdown index maps to EndEffectors[value - 1]; index 0 or any index past the list
            // gives null. Example: value 3 selects EndEffectors[2], and listeners receive null for
            // "not selected".
            EndEffector targetEndEff = value - 1 < EndEffectors.Count && value - 1 >= 0 ? EndEffectors[value - 1] : null;
            if (value > 0 && targetEndEff)
            {
                targetEndEff.IsActiveEffector = true;
                await STMEndEffectorsContext.Instance.ShowEndEffector(targetEndEff, ToolBlockNodePresenter, true);
            }
            else
                STMEndEffectorsContext.Instance.HideSocketNodeEndEffector(SocketNode);
            OnEndEffectorSelected?.Invoke(SocketNode, targetEndEff);
        });
    }

}
