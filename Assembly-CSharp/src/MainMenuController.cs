/*
 * Runs the main menu. A button opens a main popup, whose entries open a file submenu, the settings
 * panel, or the help page for the current assembly mode. File entries create, open, save, save as,
 * export to an external CAM program, or open a recent scheme through a third popup. That third
 * popup is filled from LoadMenuController's recent data. A left click outside the button, the
 * popups, the arrow and the settings panel closes everything.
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
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Common;
using Assets.Scripts.Model.Assembly;
using UnityEngine.EventSystems;
using Assets.Scripts.Controller.Component.UI.Tooltip;
using Assets.Scripts.Extensions;

public class MainMenuController : MonoBehaviour
{
    public Button BtnMainMenu;
    public PopupPanel MainPopup;
    public PopupPanel FilePopup;
    public PopupPanel RecentPopup;
    public SettingsPanel SettingsPanel;
    /// <summary>
    /// Maps recent popup indices to full scheme paths; it is replaced each time the recent submenu
    /// is filled.
    /// </summary>
    private Dictionary<int, string> RecentIdxPaths = new Dictionary<int, string>();

    private GameObject MainPopupArrowUp => MainPopup.gameObject.transform.parent.gameObject;
    void HideSettingsPanel()
    {
        // Hide is called only while the panel is active.
        if (SettingsPanel.gameObject.activeSelf) SettingsPanel.Hide();
    }
    private void Start()
    {
        BtnMainMenu.onClick.AddListener(() =>
        {
            EventSystem.current.SetSelectedGameObject(null);
            ShowMainPopup();
        });
        // The null entries still take up indices, so the handler cases are 0, 2 and 4 for File,
        // Settings and Help.
        MainPopup.Items = new string[]
        {
            Localization.StringsKeys.ToolBar.MItemFile.ToString(),
            null,
            Localization.StringsKeys.ToolBar.MItemSettings.ToString(),
            null,
            Localization.StringsKeys.ToolBar.MItemHelp.ToString()
        };
        // Counting the null entries, the indices are 0 New, 1 Open, 2 Open recent, 4 Save, 5 Save
        // as and 7 Export, matching the cases in the handler below.
        FilePopup.Items = new string[]
        {
            Localization.StringsKeys.ToolBar.MItemNew.ToString(),
            Localization.StringsKeys.ToolBar.MItemOpen.ToString(),
            Localization.StringsKeys.ToolBar.MItemOpenRecent.ToString(),
            null,
            Localization.StringsKeys.ToolBar.MItemSave.ToString(),
            Localization.StringsKeys.ToolBar.MItemSaveAs.ToString(),
            null,
            Localization.StringsKeys.ToolBar.MItemExport.ToString()
        };

        MainPopup.OnPopupItemSelected += (item) =>
        {

            switch (item)
            {
                case 0:
                    {
                        HideSettingsPanel();
                        FilePopup.Show();
                        break;
                    }
                case 2:
                    {
                        // Opening settings hides the file and recent submenus, so only one of them
                        // is shown at a time.
                        SettingsPanel.Show();
                        FilePopup.Hide();
                        RecentPopup.Hide();
                        break;
                    }
                case 4:
                    {
                        HideSettingsPanel();
                        // Help opens a URL chosen by the assembly mode. Any other mode opens
                        // nothing but still closes the menus.
                        switch (AssemblyContext.Assembly.Mode)
                        {
                            case Assembly.AssemblyMode.RobotCellBuilding:
                                Process.Start(PublicConstants.HELP_URL_ROBOTS);
                                break;
                            case Assembly.AssemblyMode.MillingMachineBuilding:
                                Process.Start(PublicConstants.HELP_URL_MACHINES);
                                break;
                            case Assembly.AssemblyMode.SwissTypeMachineBuilding:
                                Process.Start(PublicConstants.HELP_URL_SWISS_MACHINES);
                                break;
                        }
                        HideAllPopups();
                        break;
                    }
            }
        };
        FilePopup.OnPopupItemSelected += async (item) =>
        {
            switch (item)
            {
                case 0:
                    {
                        HideAllPopups();
                        await UIContext.MainScene?.NewProject();
                        break;
                    }
                case 1:
                    {
                        HideAllPopups();
                        await UIContext.MainScene?.AddFile();
                        break;
                    }
                case 2:
                    {
                        // Open recent leaves the other popups open. With no recent schemes it does
                        // nothing at all.
                        var (items, idxPaths) = LoadMenuController.PrepareRecentSchemasData();
                        if (items != null && items.Length > 0 && idxPaths != null)
                        {
                            RecentPopup.Items = items;
                            RecentIdxPaths = idxPaths;
                            if (RecentPopup.IsInitialized)
                            {
                                RecentPopup.ReInit();
                            }
                            RecentPopup.Show();
                        }

                        break;
                    }
                case 4:
                    {
                        // The popups are hidden only after the save has finished.
                        await UIContext.MainScene?.SaveAssembly(false);
                        HideAllPopups();
                        break;
                    }
                case 5:
                    {
                        await UIContext.MainScene?.SaveAssembly(true);
                        HideAllPopups();
                        break;
                    }
                case 7:
                    {
                        // Export first saves without the save-as choice. It then starts the CAM
                        // program with the configured executable path, the assembly's XML file
                        // name and its Guid.
                        await UIContext.MainScene?.SaveAssembly(false);
                        CAMUtils.RunCAM(SettingsContext.Instance.Settings.TelbeRaExeFilePath,
                            AssemblyContext.Assembly.XMLFileName, AssemblyContext.Assembly.Guid);
                        HideAllPopups();
                        break;
                    }
            }
        };
        RecentPopup.OnPopupItemSelected += (item) =>
        {
            // Unknown indices import nothing but still close every menu.
            if (RecentIdxPaths.TryGetValue(item, out string schemePath))
            {
                UIContext.MainScene?.ImportFromXML(schemePath, false);
            }
            HideAllPopups();
        };

        // Only the main and file popups are initialized here. The recent popup is re-initialized
        // when it is filled, and only once it reports being initialized.
        MainPopup.FirstInit();
        FilePopup.FirstInit();
    }

    public void PrepareForEditMode()
    {
        // Items are disabled by their text key, so these keys must match the strings used when
        // MainPopup was filled.
        MainPopup.DisableItem(Localization.StringsKeys.ToolBar.MItemSettings.ToString());
        MainPopup.DisableItem(Localization.StringsKeys.ToolBar.MItemFile.ToString());
    }

    public void ResetItemsEnableState()
    {
        // Re-enables every item in both popups, undoing PrepareForEditMode.
        MainPopup.EnableAllItems();
        FilePopup.EnableAllItems();
    }

    private void Update()
    {
        // Checked every frame: a left click outside all menu areas closes them.
        if (!IsPointerInsideMainMenu() && Input.GetMouseButtonDown(0))
        {
            HideAllPopups();
        }
    }

    private bool IsPointerInsideMainMenu()
    {
        Vector3 mouse = Input.mousePosition;
        // Each popup and the settings panel count only while active, whereas the button and the
        // arrow's area count whether or not they are shown.
        return BtnMainMenu.gameObject.GetUIObjectRect().Contains(mouse) ||
               (MainPopup.gameObject.activeSelf && MainPopup.gameObject.GetUIObjectRect().Contains(mouse)) ||
               MainPopupArrowUp.GetUIObjectRect().Contains(mouse) ||
               (FilePopup.gameObject.activeSelf && FilePopup.gameObject.GetUIObjectRect().Contains(mouse)) ||
               (RecentPopup.gameObject.activeSelf && RecentPopup.gameObject.GetUIObjectRect().Contains(mouse)) ||
               (SettingsPanel.gameObject.activeSelf && SettingsPanel.gameObject.GetUIObjectRect().Contains(mouse));
    }

    private void ShowMainPopup()
    {
        // The button toggles: a second click closes the main popup together with any submenus.
        if (MainPopup.IsVisible())
        {
            HideAllPopups();
        }
        else
        {
            MainPopup.Show();
            MainPopupArrowUp.SetActive(true);
        }
    }

    private void HideMainPopup()
    {
        MainPopup.Hide();
        // Hiding the main popup also hides the settings panel and the arrow.
        SettingsPanel.Hide();
        MainPopupArrowUp.SetActive(false);
    }

    private void HideAllPopups()
    {
        HideMainPopup();
        FilePopup.Hide();
        RecentPopup.Hide();
    }
}
