/*
 * Drives the Add Mechanism toolbar item. When the item is selected, the popup is filled with the
 * mechanism choices for the current assembly mode, and single choices are enabled or disabled by
 * type. When a popup index is chosen, it is turned back into a mechanism type to add.
 * PreparePopupItems must run before EnableOption and DisableOption, because it rebuilds the
 * index-to-type list those methods search. In milling machine mode no popup is built and a milling
 * machine is added directly. Update keeps the selectable panel as wide as its preferred width plus
 * padding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Extensions;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Component.UI.Tooltip;

public class AddMechanismMenuController : MonoBehaviour
{
    public SelectablePanel SelectableAddMechanism;
    public PopupPanel Popup;

    // Helper variable to store and check currently maximum size of panel.
    private float MaxPanelWidth;

    // This list is used for right control and disabling/enabling of the AddMechanism popup items.
    // Structure: < item index in Popup, type of mechanism >
    private List<(int, Type)> AddedMechanismTypes = new List<(int, Type)>();
    /// <summary>
    /// Extra width added both to the panel's own width and to the popup's x offset. With a
    /// preferred width of 120 the panel becomes 130 wide.
    /// </summary>
    private float PanelRightPadding = 10;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void Start()
    {
        // The mode handler only changes the hover-time check in milling and robot cell modes. In
        // Swiss-type mode the flag keeps whatever value it last had.
        AssemblyContext.Assembly.OnAssemblyModeChanged += mode =>
        {
            if (mode == Assembly.AssemblyMode.MillingMachineBuilding)
            {
                // prevent disappearing of Add mechanism panel while creating new milling machine
                SelectableAddMechanism.CheckMouseOveredTime = false;
            }
            else if (mode == Assembly.AssemblyMode.RobotCellBuilding)
            {
                SelectableAddMechanism.CheckMouseOveredTime = true;
            }
        };

        SelectableAddMechanism.Init(Localization.StringsKeys.ToolBar.MItemAddMechanism.ToString());
        SelectableAddMechanism.OnItemSelected += async () =>
        {
            // Items are rebuilt first so that the enable and disable calls below find the indices
            // that belong to the current mode.
            PreparePopupItems();
            switch (AssemblyContext.Assembly.Mode)
            {
                case Assembly.AssemblyMode.RobotCellBuilding:
                    // With at least one robot present, end effectors become available, and a
                    // universal main robot also disables both six-axis robot types. Without
                    // robots, end effectors are disabled and both six-axis types are enabled.
                    if (AssemblyContext.Assembly.GetMechanisms<Robot>().Count > 0)
                    {
                        EnableOption(typeof(EndEffector));
                        EnableOption(typeof(CompositeEndEffector));
                        Robot mainRobot = AssemblyContext.Assembly.SelectedMainRobot;
                        if (mainRobot != null && mainRobot.RobotType == RobotType.Universal)
                        {
                            DisableOption(typeof(Robot6Axes));
                            DisableOption(typeof(Robot6AxesHeavyDuty));
                        }
                    }
                    else
                    {
                        DisableOption(typeof(EndEffector));
                        DisableOption(typeof(CompositeEndEffector));
                        EnableOption(typeof(Robot6Axes));
                        EnableOption(typeof(Robot6AxesHeavyDuty));
                    }
                    Popup.gameObject.SetActive(true);
                    SetPopupPanelWidth(SelectableAddMechanism.PreferedWidth + PanelRightPadding);
                    break;
                case Assembly.AssemblyMode.MillingMachineBuilding:
                    await UIContext.MainScene?.AddMechanism(typeof(MillingMachine));
                    break;
                case Assembly.AssemblyMode.SwissTypeMachineBuilding:
                    // Only one Swiss-type machine is offered: its option is disabled once one
                    // exists.
                    if (AssemblyContext.Assembly.GetMechanisms<SwissTypeMachine>().Count > 0)
                    {
                        DisableOption(typeof(SwissType2FBMachine));
                    }
                    else
                    {
                        EnableOption(typeof(SwissType2FBMachine));
                    }
                    Popup.gameObject.SetActive(true);
                    SetPopupPanelWidth(SelectableAddMechanism.PreferedWidth + PanelRightPadding);
                    break;
            }
        };
        SelectableAddMechanism.OnItemUnSelected += () =>
        {
            Popup.Hide();
        };

        // Popup indices are mapped back to types separately for each mode, so they must follow the
        // order PreparePopupItems uses. Outside Swiss-type mode the entry after the last type name
        // is the load-from-file item. With four type names, indices 0 to 3 add those types and
        // index 4 loads from file.
        Popup.OnPopupItemSelected += async (item) =>
        {
            if (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.SwissTypeMachineBuilding)
            {
                if (item == 0)
                {
                    await UIContext.MainScene.AddMechanism(typeof(SwissType2FBMachine));
                }
                else if (item == 1)
                {
                    await UIContext.MainScene.AddMechanism(typeof(EndEffector));
                }
                else if (item == 2)
                {
                    await UIContext.MainScene.AddMechanism(typeof(CompositeEndEffector));
                }
            }
            else
            {
                if (item < PublicConstants.MechanismTypeNames.Count)
                {
                    await UIContext.MainScene.AddMechanism(PublicConstants.MechanismTypeNames[item].Item2);
                }
                else if (item == PublicConstants.MechanismTypeNames.Count)
                {
                    await UIContext.MainScene.AddMechanismFromFile();
                }
            }
        };
        Popup.FirstInit();
    }

    private void PreparePopupItems()
    {
        // Cleared on every call so that indices from a previous mode can never be matched.
        AddedMechanismTypes.Clear();
        if (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.RobotCellBuilding)
        {
            // Holds one slot more than the type names, for the load-from-file entry at the end.
            // That entry gets no type in the list, so it cannot be enabled or disabled by type.
            Popup.Items = new string[PublicConstants.MechanismTypeNames.Count + 1];
            for (int i = 0; i < PublicConstants.MechanismTypeNames.Count; i++)
            {
                Popup.Items[i] = PublicConstants.MechanismTypeNames[i].Item1;
                AddedMechanismTypes.Add((i, PublicConstants.MechanismTypeNames[i].Item2));
            }
            Popup.Items[PublicConstants.MechanismTypeNames.Count] = Localization.StringsKeys.Text.TextFromFile.ToString();
        }
        else if (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.MillingMachineBuilding)
        {
            Popup.Items = new string[0];
        }
        else if (AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.SwissTypeMachineBuilding)
        {
            Popup.Items = new string[3];
            Popup.Items[0] = Localization.StringsKeys.MechanismTypes.MItemSwissTypeMachine.ToString();
            Popup.Items[1] = Localization.StringsKeys.MechanismTypes.MItemEndEffector.ToString();
            Popup.Items[2] = Localization.StringsKeys.MechanismTypes.MItemCompositeEndEffector.ToString();
            AddedMechanismTypes.Add((0, typeof(SwissType2FBMachine)));
            AddedMechanismTypes.Add((1, typeof(EndEffector)));
            AddedMechanismTypes.Add((2, typeof(CompositeEndEffector)));
        }
        Popup.ReInit();
    }

    private void Update()
    {
        // Compared against the stored width every frame; the panel is resized only when the
        // preferred width changes.
        float width = SelectableAddMechanism.PreferedWidth;
        if (width != MaxPanelWidth)
        {
            MaxPanelWidth = width;
            SelectableAddMechanism.ChangePanelWidth(MaxPanelWidth + PanelRightPadding);
        }
    }

    private void SetPopupPanelWidth(float newWidth)
    {
        // Only the start position's x and the start size's width change; both y values are kept.
        // The width becomes that of the widest item.
        Popup.StartPosition = new Vector2(newWidth, Popup.StartPosition.y);
        Popup.StartSize = new Vector2(Popup.GetMaxPreferedItemWidth(), Popup.StartSize.y);
        Popup.CheckPanelSize();
    }

    /// <summary>
    /// List.Find returns a default tuple (0, null) when nothing matches, so a null type marks a
    /// miss. In that case -1 is returned instead of the misleading index 0. For example, asking for
    /// Robot6Axes in Swiss-type mode yields -1.
    /// </summary>
    private int GetItemIdxByType(Type type)
    {
        int idx = -1;
        var data = AddedMechanismTypes.Find(p => p.Item2 == type);
        if(data.Item2 != null)
        {
            idx = data.Item1;
        }
        return idx;
    }

    public void EnableOption(Type type)
    {
        // Types that are not in the current popup are ignored, and no item is touched.
        int idx = GetItemIdxByType(type);
        if (idx >= 0)
        {
            Popup.EnableItem(idx);
        }
    }

    public void DisableOption(Type type)
    {
        int idx = GetItemIdxByType(type);
        if(idx >= 0)
        {
            Popup.DisableItem(idx);
        }
    }
}
