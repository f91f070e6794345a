/*
 * Shows a modal dialog for choosing one robot from a list the caller supplies. SelectTargetRobot
 * fills the dropdown with robot captions and shows the panel, then waits until a button listener
 * records a click. It returns the robot at the selected index, or null for Cancel, Close or an
 * out-of-range index. IsResetMode is set while the options are rebuilt, and during that time the
 * Select and Close listeners ignore clicks.
 */
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Model.Mechanisms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SelectEndEffectorTargetRobotPanel : MonoBehaviour
{
    #region UI

    public TMP_Dropdown CBTargetRobot;
    public Button BtnSelect;
    public Button BtnCancel;
    public Button BtnClose;

    #endregion

    #region Private methods

    /// <summary>
    /// True only while SelectTargetRobot is rebuilding the dropdown.
    /// </summary>
    private bool IsResetMode = false;

    enum SelectedButtonEnum
    {
        None,
        Close,
        Cancel,
        Select
    }

    private SelectedButtonEnum SelectedButton = SelectedButtonEnum.None;

    public async Task<Robot> SelectTargetRobot(List<Robot> robots)
    {
        Robot result = null;

        SelectedButton = SelectedButtonEnum.None;
        DefaultPosition();

        IsResetMode = true;

        CBTargetRobot.ClearOptions();
        foreach (Robot robot in robots)
        {
            // Options follow list order, so option index i corresponds to robots[i].
            CBTargetRobot.options.Add(new TMP_Dropdown.OptionData(robot.Caption));

        }
        CBTargetRobot.value = 0;
        // Updates the dropdown's caption so it matches the rebuilt options.
        CBTargetRobot.RefreshShownValue();

        IsResetMode = false;

        Show();

        // A single wait: any recorded button ends it, and there is no check that sends the user
        // back.
        while (SelectedButton == SelectedButtonEnum.None)
        {
            await Task.Yield();
        }

        if (SelectedButton == SelectedButtonEnum.Select)
        {
            // With an empty robots list, value 0 is not less than 0, so result stays null.
            if (CBTargetRobot.value < robots.Count)
            {
                result = robots[CBTargetRobot.value];
            }
        }

        Hide();

        return await Task.FromResult(result);
    }

    void DefaultPosition()
    {
        transform.GetChild(0).transform.localPosition = Vector3.zero;
    }

    void Show()
    {
        this.gameObject.SetActive(true);
        Time.timeScale = 0f;
        CameraOrbit.IsDisabled = true;
    }

    void Hide()
    {
        this.gameObject.SetActive(false);
        Time.timeScale = 1f;
        CameraOrbit.IsDisabled = false;
        CameraOrbit.IsCustomUIOver = false;
    }

    void Start()
    {
        BtnSelect.onClick.AddListener(() =>
        {
            if (IsResetMode)
            {
                return;
            }
            SelectedButton = SelectedButtonEnum.Select;
        });

        BtnCancel.onClick.AddListener(() =>
        {
            SelectedButton = SelectedButtonEnum.Cancel;
        });

        BtnClose.onClick.AddListener(() =>
        {
            if (IsResetMode)
            {
                return;
            }
            SelectedButton = SelectedButtonEnum.Close;
        });
    }

    #endregion
}
