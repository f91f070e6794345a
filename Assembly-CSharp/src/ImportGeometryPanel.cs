/*
 * Shows a modal dialog that lets the user pick a mechanism type to import, and returns the chosen
 * Type, or null if the user cancels or closes it. SelectImportMechanismType fills the dropdown
 * with (localization key, Type) pairs chosen by the current assembly mode. It then shows the
 * panel, which sets time scale to zero and disables the orbit camera. It polls until one of the
 * button listeners registered in Start writes SelectedButton. In Swiss-type building mode, picking
 * an end effector while the assembly has no robot mechanisms shows a warning and keeps the dialog
 * open. Hide restores time scale and camera state before the result is returned.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Model.Mechanisms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ImportGeometryPanel : MonoBehaviour
{
    #region UI

    public TMP_Dropdown CBMechanismType;
    public Button BtnAdd;
    public Button BtnCancel;
    public Button BtnClose;

    #endregion

    #region Private methods

    enum SelectedButtonEnum
    {
        None,
        Close,
        Cancel,
        Add
    }

    /// <summary>
    /// The only link between the button listeners and the awaiting method. None means no click has
    /// been seen yet; the listeners write the other values, and SelectImportMechanismType resets
    /// it.
    /// </summary>
    private SelectedButtonEnum SelectedButton = SelectedButtonEnum.None;

    public async Task<Type> SelectImportMechanismType()
    {
        Type result = null;

        SelectedButton = SelectedButtonEnum.None;
        DefaultPosition();

        // Item1 is a localization key shown as the option label and Item2 is the Type returned.
        // Options are added in list order, so dropdown index i maps to mechanismTypes[i].
        List<(string, Type)> mechanismTypes = new();
        if (Assets.Scripts.Controller.Context.AssemblyContext.Assembly.Mode == Assets.Scripts.Model.Assembly.Assembly.AssemblyMode.SwissTypeMachineBuilding)
        {
            mechanismTypes.AddRange(new[] { (Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.MechanismTypes.MItemSwissTypeMachine.ToString(), typeof(SwissType2FBMachine)),
                                            (Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.MechanismTypes.MItemEndEffector.ToString(), typeof(EndEffector)),
                                            (Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.MechanismTypes.MItemCompositeEndEffector.ToString(), typeof(CompositeEndEffector))});
        }
        else if (Assets.Scripts.Controller.Context.AssemblyContext.Assembly.Mode == Assets.Scripts.Model.Assembly.Assembly.AssemblyMode.MillingMachineBuilding)
        {
            mechanismTypes.AddRange(new[] { (Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.MechanismTypes.MItemMillingMachine.ToString(), typeof(MillingMachine)) });
        }
        else
        {
            // Any mode other than the two building modes offers the full list from
            // PublicConstants.MechanismTypeNames.
            mechanismTypes.AddRange(PublicConstants.MechanismTypeNames);
        }

        CBMechanismType.ClearOptions();

        int curOptionIdx = 0;
        foreach ((string, Type) mechType in mechanismTypes)
        {
            // Each label is localized with an await, so the options are filled one by one; the
            // value assignment that follows moves the selection along with them.
            CBMechanismType.options.Add(new TMP_Dropdown.OptionData(await Assets.Scripts.Controller.Context.Localization.Localization.GetLocalizedString(mechType.Item1)));
            CBMechanismType.value = curOptionIdx++;
        }
        // After filling, the selection is put back on the first option.
        CBMechanismType.value = 0;

        Show();

        // This loop repeats only when the end-effector warning rejects a choice; every other
        // outcome leaves it through a break.
        while (true)
        {
            // Cleared on each pass, so the click that led to the warning does not end the next
            // wait at once.
            SelectedButton = SelectedButtonEnum.None;
            while (SelectedButton == SelectedButtonEnum.None)
            {
                // Yields control so the UI, and with it the button listeners, can run before the
                // flag is checked again.
                await Task.Yield();
            }

            if (SelectedButton == SelectedButtonEnum.Add)
            {
                // Bounds check on the dropdown index; if it fails, result stays null, as it does
                // for Cancel and Close.
                if (CBMechanismType.value < mechanismTypes.Count)
                {
                    result = mechanismTypes[CBMechanismType.value].Item2;
                }
            }

            // Cancel and Close leave result null, so they fail this test and fall through to the
            // break below.
            if (Assets.Scripts.Controller.Context.AssemblyContext.Assembly.Mode == Assets.Scripts.Model.Assembly.Assembly.AssemblyMode.SwissTypeMachineBuilding &&
                !Assets.Scripts.Controller.Context.AssemblyContext.Assembly.ContainsRobotMechanisms() &&
                result == typeof(EndEffector))
            {
                if (SelectedButton == SelectedButtonEnum.Add)
                {
                    await Assets.Scripts.Controller.Context.UI.UIContext.MessageBox.Show(
                        await Assets.Scripts.Controller.Context.Localization.Localization.GetLocalizedString(
                            Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Message.MBAtLeastOneRobot),
                        await Assets.Scripts.Controller.Context.Localization.Localization.GetLocalizedString(
                            Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Message.MBWarning),
                        null,
                        await Assets.Scripts.Controller.Context.Localization.Localization.GetLocalizedString(
                            Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys.Message.MBOk));
                    // Discards the rejected choice, so the loop waits for another click with the
                    // panel still shown.
                    result = null;
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }

        Hide();
        // Task.FromResult wraps a value that is already known, so this await completes at once.
        return await Task.FromResult(result);
    }

    void DefaultPosition()
    {
        // Moves the first child back to the local origin, so each opening starts from the same
        // position.
        transform.GetChild(0).transform.localPosition = Vector3.zero;
    }

    void Show()
    {
        this.gameObject.SetActive(true);
        // A time scale of 0 stops time-scaled updates while the dialog is open; Hide sets it back
        // to 1.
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

    private void Start()
    {
        // Registered once in Start; each listener only records which button was pressed.
        BtnAdd.onClick.AddListener(() =>
        {
            SelectedButton = SelectedButtonEnum.Add;
        });

        BtnCancel.onClick.AddListener(() =>
        {
            SelectedButton = SelectedButtonEnum.Cancel;
        });

        BtnClose.onClick.AddListener(() =>
        {
            SelectedButton = SelectedButtonEnum.Close;
        });
    }

    #endregion
}
