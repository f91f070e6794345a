/*
 * Drives the mechanism library window: it fills a data table with local and remote mechanism
 * entries, filters them by type group, brand, source and search text, and passes the selected
 * entry to an info panel that adds it to the scene or deletes it. Show localizes type names,
 * builds the filter buttons once, fills the brand dropdown and loads both lists on a worker
 * thread, while every table write is sent back to the main thread. Filter, search, source and
 * brand state live in static fields, so the nested presenter can read them in IsVisible. Long
 * operations go through DoActionAsync, which disables the panel's controls until they finish. Hide
 * clears the localized names that the next Show adds again.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Extensions;
using Assets.Scripts.Model.Mechanisms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Assets.Scripts.Controller.Context.Localization.Localization;
using SFB;

public class MechanismsLibraryPanel : MonoBehaviour
{
    /// <summary>
    /// These references are set in the Unity inspector. BlockUI and UnBlockUI switch most of them
    /// together, while the two Active buttons are shown or hidden to mark which source is current.
    /// </summary>
    public Button MenuButton;
    public Button LoadLocalButton;
    public Button LoadLocalActiveButton;
    public Button LoadRemoteButton;
    public Button LoadRemoteActiveButton;
    public Button ClearSearchFieldButton;
    public Button SelectAllFiltersButton;
    public Button UnSelectAllFiltersButton;
    public TMP_InputField SearchInputField;
    public TMP_Dropdown MechanismBrandComboBox;
    public FilterItemsPanel FilterItemsPanel;
    public DataTable MechanismsDataTable;
    public MechanismInfoPanel MechanismInfoPanel;
    /// <summary>
    /// BlockUI shows this only when showLoadingOnDataTable is true, but UnBlockUI always hides it.
    /// </summary>
    public GameObject LoadingImage;

    // Уже был загружен список локальных механизмов и они хранятся в памяти
    private bool IsLocalMechanismsLoaded = false;
    // Уже был загружен список удаленных механизмов и они хранятся в памяти
    private bool IsRemoteMechanismsLoaded = false;

    /// <summary>
    /// Блокирует/разблокирует сохранение настроек приложения
    /// </summary>
    private bool BlockAppSettingsSaving = false;
    /// <summary>
    /// Блокирует/разблокирует обновление DataTable
    /// </summary>
    private bool BlockMechanismsDataTableRefreshing = false;

    /// <summary>
    /// Открыто ли контекстное меню
    /// </summary>
    private bool IsContextMenuOpened = false;

    /// <summary>
    /// Строка поиска
    /// </summary>
    public static string SearchString { get; private set; } = "";

    /// <summary>
    /// Показываем ли мы локальные механизмы
    /// </summary>
    public static bool IsLocalEnabled { get; private set; } = true;

    /// <summary>
    /// Показываем ли мы удаленные механизмы
    /// </summary>
    public static bool IsRemoteEnabled { get; private set; } = false;

    /// <summary>
    /// Заблокирован ли UI. Поле нужно, чтобы в 
    /// дерьмокоде, который устанавливает selected item, 
    /// отсеивать вызовы в период, пока выполняется команда установки selected item на null
    /// </summary>
    public bool IsUIBlocked { get; private set; } = false;

    /// <summary>
    /// Включает/выполняет фильтрацию отображаемых механизмов в DataTable по типам
    /// </summary>
    private static Dictionary<string, bool> MechanismTypesEnableState = new Dictionary<string, bool>();

    /// <summary>
    /// Локализованные имена типов механизмов
    /// </summary>
    private static Dictionary<string, string> LocalizedMechanismTypes = new Dictionary<string, string>();

    /// <summary>
    /// Выбранный бренд механизмов для фильтрации
    /// </summary>
    private static string SelectedMechanismsBrand = "";

    /// <summary>
    /// Maps a mechanism type name to the localized name that Show stored. When there is no entry,
    /// for example after Hide has cleared the dictionary, the raw type name is returned unchanged.
    /// A null typeName makes TryGetValue throw; the exception is logged and null is returned.
    /// </summary>
    public static string GetReadableMechanismTypeName(string typeName)
    {
        try
        {
            if (LocalizedMechanismTypes.TryGetValue(typeName, out string readableTypeName))
            {
                return readableTypeName;
            }
        }
        catch(Exception ex)
        {
            MLogger.Error(ex);
        }

        return typeName;
    }

    /// <summary>
    /// Applies a click on one type-group filter button. In single-select mode the clicked group is
    /// forced on, and every other group, together with the All button, is switched off in the
    /// settings, on the panel and in MechanismTypesEnableState, so only this group's types stay
    /// visible. In multi-select mode only the clicked group takes the new state.
    /// </summary>
    private void HandleFilterItemSelecting(string groupName, bool state, bool multiSelectMode)
    {
        if (!multiSelectMode)
        {
            state = true;
            FilterItemsPanel.ChangeItemState(groupName, true);

            DisableAllItemButtonSelection();

            foreach (var mechNames in PublicConstants.GroupedMechanismTypeNames)
            {
                if (!mechNames.Item1.Equals(groupName, StringComparison.OrdinalIgnoreCase))
                {
                    SettingsContext.Instance.Settings.ChangeMechanismTypeGroupState(mechNames.Item1, false);
                    FilterItemsPanel.ChangeItemState(mechNames.Item1, false);

                    foreach(var type in mechNames.Item2)
                    {
                        ChangeMechanismTypeEnableState(type.Name, false);
                    }
                }
            }
        }

        // Find returns the default tuple when no group matches, so an unknown group name changes
        // no type flags and only its settings state below is written.
        var mechTypeNames = PublicConstants.GroupedMechanismTypeNames.Find(g => g.Item1.Equals(groupName, StringComparison.OrdinalIgnoreCase));
        if (mechTypeNames != default)
        {
            foreach (var type in mechTypeNames.Item2)
            {
                ChangeMechanismTypeEnableState(type.Name, state);
            }
        }

        // Saving and refreshing are skipped only while a bulk operation holds the block flags, so
        // a whole bulk selection ends with a single save and redraw.
        SettingsContext.Instance.Settings.ChangeMechanismTypeGroupState(groupName, state);
        if (!BlockAppSettingsSaving)
        {
            SettingsContext.Instance.SaveAppSettings();
        }

        if (!BlockMechanismsDataTableRefreshing)
        {
            MechanismsDataTable.Refresh();
        }
    }

    /// <summary>
    /// Inserts or overwrites the visibility flag for one type name. IsVisible leaves types with no
    /// entry in this dictionary unfiltered.
    /// </summary>
    private void ChangeMechanismTypeEnableState(string typeName, bool enableState)
    {
        if (MechanismTypesEnableState.ContainsKey(typeName))
        {
            MechanismTypesEnableState[typeName] = enableState;
        }
        else
        {
            MechanismTypesEnableState.Add(typeName, enableState);
        }
    }

    /// <summary>
    /// Switches off every filter button, including All, and records the All button as off in the
    /// settings under the AllFilterData key.
    /// </summary>
    private void DisableAllItemButtonSelection()
    {
        FilterItemsPanel.ChangeAllItemsState(false);
        SettingsContext.Instance.Settings.ChangeMechanismTypeGroupState(nameof(FilterItemsPanel.AllFilterData), false);
    }

    /// <summary>
    /// Handles the All filter button. It keeps the button highlighted, clears the UI selection and
    /// asks the panel to select every other button. Saving and refreshing are suspended meanwhile,
    /// so HandleFilterItemSelecting, if it is reached during SelectAllExceptAllButton, skips its
    /// own save and refresh.
    /// </summary>
    private void HandleFilterAllItemsButtonSelecting(string groupName, bool state)
    {
        FilterItemsPanel.ChangeItemState(groupName, true);
        EventSystem.current.SetSelectedGameObject(null);

        BlockAppSettingsSaving = true;
        BlockMechanismsDataTableRefreshing = true;
        FilterItemsPanel.SelectAllExceptAllButton();
        BlockAppSettingsSaving = false;
        BlockMechanismsDataTableRefreshing = false;

        MechanismsDataTable.Refresh();

        // The All state is written to settings after the bulk selection. The block flags are
        // already cleared at this point, so the settings are saved and the table is refreshed
        // here.
        SettingsContext.Instance.Settings.ChangeMechanismTypeGroupState(nameof(FilterItemsPanel.AllFilterData), state);
        if (!BlockAppSettingsSaving)
        {
            SettingsContext.Instance.SaveAppSettings();
        }

        if (!BlockMechanismsDataTableRefreshing)
        {
            MechanismsDataTable.Refresh();
        }
    }

    /// <summary>
    /// Отображает панель библиотеки механизмов
    /// </summary>
    public async void Show()
    {
        // Each type name gets its localized label. Add throws on a key that is already present, so
        // this relies on Hide having cleared the dictionary since the previous Show.
        foreach (var type in PublicConstants.MechanismTypeNames)
        {
            LocalizedMechanismTypes.Add(type.Item2.Name, await Localization.GetLocalizedString(type.Item1));
        }

        // Filter buttons and their MechanismTypesEnableState entries are created only on the first
        // Show. Later calls only relocalize and reorder the existing buttons and keep the enable
        // flags already in memory.
        if (!FilterItemsPanel.IsInitialized)
        {
            var filters = new List<FilterItemsPanel.FilterData>();
            ShowAllItemsButton(filters);

            foreach (var mechNames in PublicConstants.GroupedMechanismTypeNames)
            {
                // Each group's saved on/off state seeds every type in that group, so a group saved
                // as off hides all of its types from the first refresh.
                bool state = SettingsContext.Instance.Settings.GetMechanismTypeGroupState(mechNames.Item1);

                foreach (var type in mechNames.Item2)
                {
                    MechanismTypesEnableState.Add(type.Name, state);
                }

                // The callback captures the foreach variable mechNames. Each iteration gets its
                // own copy, so every button reports its own group name.
                filters.Add(new FilterItemsPanel.FilterData(mechNames.Item1, state, (state, multiSelectMode) =>
                {
                    HandleFilterItemSelecting(mechNames.Item1, state, multiSelectMode);
                }));
            }

            await FilterItemsPanel.Init(filters);
        }
        else
        {
            await FilterItemsPanel.LocalizeItems();
            FilterItemsPanel.ReorderItems();
        }


        // The dropdown is rebuilt on each Show. Index 0 is the All entry, and index n above zero
        // holds MechanismsBrands[n - 1]; the brand handler in Start relies on this layout.
        MechanismBrandComboBox.options.Clear();
        MechanismBrandComboBox.options.Add(new TMP_Dropdown.OptionData("All"));
        foreach (var brand in PublicConstants.MechanismsBrands) 
        { 
            MechanismBrandComboBox.options.Add(new TMP_Dropdown.OptionData(brand));
        }


        // Loading runs on a thread-pool thread while DoActionAsync keeps the controls disabled.
        // Each list is fetched only if it is not already in memory. The final Refresh is queued to
        // the main thread because Unity UI objects may only be touched there.
        DoActionAsync(Task.Run(async () =>
        {
            if (PublicConstants.IsExtendedLog)
            {
                MLogger.Log("Start load local and remote mechanisms");
            }

            if (!IsLocalMechanismsLoaded)
            {
                await LoadLocalMechanisms();
            }

            if (!IsRemoteMechanismsLoaded)
            {
                await LoadRemoteMechanisms();
            }

            ThreadDispatcher.Instance.InvokeInMainThread(MechanismsDataTable.Refresh);
        }));

        // The panel is activated after localization and filter setup have completed, but without
        // waiting for the background load. The table therefore appears with the loading image
        // until DoActionAsync finishes.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Adds the All filter button first, so it leads the list. Its enable flag is stored under the
    /// enum key text, while its settings state uses the AllFilterData name. Its callback ignores
    /// the multi-select flag.
    /// </summary>
    private void ShowAllItemsButton(List<FilterItemsPanel.FilterData> filters)
    {
        var allItemText = StringsKeys.MechanismTypes.MAllItems.ToString();
        bool state = SettingsContext.Instance.Settings.GetMechanismTypeGroupState(nameof(FilterItemsPanel.AllFilterData));

        MechanismTypesEnableState.Add(allItemText, state);
        filters.Add(new FilterItemsPanel.AllFilterData(allItemText, state, (state, multiSelectMode) =>
        {
            HandleFilterAllItemsButtonSelecting(allItemText, state);
        }));
    }

    /// <summary>
    /// Закрывает панель библиотеки механизмов
    /// </summary>
    public void Hide()
    {
        // Unity stops calling Update once the panel is inactive, so the flag is reset here rather
        // than left at its last value.
        CameraOrbit.IsCustomUIOver = false;

        UIContext.ContextMenu.Hide();

        // Emptied so that the next Show can Add the localized names again without duplicate-key
        // errors.
        LocalizedMechanismTypes.Clear();

        MechanismsDataTable.UnSelectAll(true);
        MechanismInfoPanel.Hide();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Очищает информацию о локальных механизмах и обновляет окно библиотеки механизмов
    /// </summary>
    public void ClearLocalMechanismsInfo()
    {
        // When the panel is hidden, only the flag is reset, so the next Show reloads the local
        // entries. When it is visible, RefreshItems reloads the currently enabled source at once.
        IsLocalMechanismsLoaded = false;

        if (gameObject.activeSelf)
        {
            RefreshItems();
        }
    }

    /// <summary>
    /// Асинхронная запускает действие и блокирует пользовательский интерфейс на время выполнения
    /// </summary>
    /// <param name="action"> Действие </param>
    /// <param name="callback"> Коллбек, вызывается при успешном выполнении действия </param>
    /// <param name="showLoadingOnDataTable"> Показать/скрыть загрузку в компоненте DataTable </param>
    private async void DoActionAsync(Task action, UnityAction callback = null, bool showLoadingOnDataTable = true)
    {
        // A null task returns before anything is blocked, so the controls are never left disabled.
        if (action == null)
            return;

        // The callback runs only when the task completes without an exception. Any exception from
        // the task or from the callback is logged, and because the catch swallows it, UnBlockUI
        // runs in both cases. Being async void, this cannot be awaited, and callers continue
        // immediately.
        BlockUI(showLoadingOnDataTable);
        try
        {
            await action;
            if (callback != null)
                callback();
        }
        catch(Exception ex)
        {
            MLogger.Error(ex);
        }
        UnBlockUI();
    }

    /// <summary>
    /// Блокирует внутренний пользовательский интерфейс
    /// </summary>
    /// <param name="showLoadingOnDataTable"> Показать/скрыть загрузку в компоненте DataTable </param>
    private void BlockUI(bool showLoadingOnDataTable = true)
    {
        // IsUIBlocked is raised last. The OnItemUnSelected handler checks it to ignore unselect
        // events while the table is being cleared or reloaded.
        MechanismInfoPanel.BlockUI();

        if (showLoadingOnDataTable)
        {
            LoadingImage.SetActive(true);
        }

        // One chained assignment disables nine controls together; the clear-search and
        // select-all/unselect-all buttons are not part of it.
        MenuButton.interactable = MechanismBrandComboBox.interactable = FilterItemsPanel.interactable =
            MechanismsDataTable.interactable = SearchInputField.interactable = 
            LoadLocalButton.interactable = LoadLocalActiveButton.interactable =
            LoadRemoteButton.interactable = LoadRemoteActiveButton.interactable = false;

        IsUIBlocked = true;
    }

    /// <summary>
    /// Разблокирует внутренний пользовательский интерфейс
    /// </summary>
    private void UnBlockUI()
    {
        MechanismInfoPanel.UnBlockUI();
        // The loading image is hidden unconditionally, even when BlockUI was told not to show it.
        LoadingImage.SetActive(false);

        MenuButton.interactable = MechanismBrandComboBox.interactable = FilterItemsPanel.interactable =
            MechanismsDataTable.interactable = SearchInputField.interactable = 
            LoadLocalButton.interactable = LoadLocalActiveButton.interactable =
            LoadRemoteButton.interactable = LoadRemoteActiveButton.interactable = true;

        IsUIBlocked = false;
    }

    /// <summary>
    /// Shows or hides a button's GameObject and does nothing for a null button. The Active buttons
    /// are shown or hidden to mark the current source, not disabled.
    /// </summary>
    private static void ChangeButtonIsActive(Button button, bool active)
    {
        if (button != null && button.gameObject != null)
        {
            button.gameObject.SetActive(active);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // The context menu labels are localized on every click, so a language change takes effect
        // the next time the menu opens.
        MenuButton.onClick.AddListener(async () =>
        {
            IsContextMenuOpened = true;
            var ctxMenu = UIContext.ContextMenu;

            var pos = (Vector2)Input.mousePosition;
            var menuItems = new ContextMenu.ContextMenuItem[]
            {
                new ContextMenu.ContextMenuItem(await Localization.GetLocalizedString(StringsKeys.Menu.MItemAddMechanismToLibrary), AddMechanismToLibrary),
                new ContextMenu.ContextMenuItem(await Localization.GetLocalizedString(StringsKeys.Menu.MItemRefreshItems), RefreshItems),
            };

            ctxMenu.Show(pos, menuItems);
        });

        // The four source buttons keep IsLocalEnabled and IsRemoteEnabled mutually exclusive. Each
        // handler sets one true and the other false, then refreshes so that IsVisible filters rows
        // by the new source. Clicking an Active button switches to the other source.
        LoadLocalButton.onClick.AddListener(() =>
        {
            // Отключаем загрузку удаленных механизмов
            ChangeButtonIsActive(LoadLocalActiveButton, true);
            ChangeButtonIsActive(LoadRemoteActiveButton, false);
            IsLocalEnabled = true;
            IsRemoteEnabled = false;

            MechanismsDataTable.Refresh();
        });

        LoadLocalActiveButton.onClick.AddListener(() =>
        {
            ChangeButtonIsActive(LoadLocalActiveButton, false);
            ChangeButtonIsActive(LoadRemoteActiveButton, true);
            IsLocalEnabled = false;
            IsRemoteEnabled = true;

            MechanismsDataTable.Refresh();
        });

        LoadRemoteButton.onClick.AddListener(() =>
        {
            // Отключаем загрузку локальных механизмов
            ChangeButtonIsActive(LoadRemoteActiveButton, true);
            ChangeButtonIsActive(LoadLocalActiveButton, false);
            IsRemoteEnabled = true;
            IsLocalEnabled = false;

            MechanismsDataTable.Refresh();
        });

        LoadRemoteActiveButton.onClick.AddListener(() =>
        {
            ChangeButtonIsActive(LoadRemoteActiveButton, false);
            ChangeButtonIsActive(LoadLocalActiveButton, true);
            IsRemoteEnabled = false;
            IsLocalEnabled = true;

            MechanismsDataTable.Refresh();
        });

        // The block flags suppress the per-item save and refresh while the panel toggles every
        // button. Settings are then saved and the table refreshed once.
        SelectAllFiltersButton.onClick.AddListener(() =>
        {
            EventSystem.current.SetSelectedGameObject(null);

            BlockAppSettingsSaving = true;
            BlockMechanismsDataTableRefreshing = true;
            FilterItemsPanel.SelectAll();
            BlockAppSettingsSaving = false;
            BlockMechanismsDataTableRefreshing = false;

            MechanismsDataTable.Refresh();
            SettingsContext.Instance.SaveAppSettings();
        });

        // Follows the same pattern as select-all, but switches every filter off.
        UnSelectAllFiltersButton.onClick.AddListener(() =>
        {
            EventSystem.current.SetSelectedGameObject(null);

            BlockAppSettingsSaving = true;
            BlockMechanismsDataTableRefreshing = true;
            FilterItemsPanel.UnSelectAll();
            BlockAppSettingsSaving = false;
            BlockMechanismsDataTableRefreshing = false;

            MechanismsDataTable.Refresh();
            SettingsContext.Instance.SaveAppSettings();
        });

        // Refuses to unselect while the pointer is over the info panel, so clicking the panel's
        // buttons keeps the current row selected.
        MechanismsDataTable.CanUnselectFunc += async () =>
        {
            bool canUnselect = true;

            var uiObjectRect = MechanismInfoPanel.gameObject.GetUIObjectRect();
            if (uiObjectRect.Contains(Input.mousePosition))
            {
                canUnselect = false;
            }

            return await Task.FromResult(canUnselect);
        };

        // Only presenter rows open the info panel; other item source types are ignored.
        MechanismsDataTable.OnItemSelected += (DataTableItem.IDataTableItemSource itemData) =>
        {
            if (itemData == null)
            {
                return;
            }

            if (itemData is MechanismInfoPresenter mech)
            {
                MechanismInfoPanel.Show(mech.MechanismInfo);
            }
        };

        MechanismsDataTable.OnItemUnSelected += (DataTableItem.IDataTableItemSource itemData) =>
        {
            // Данное событие вызывается при кликах не по локальному UI и не по UI копий выбранного механизма в 3d сцене.
            // В таких случаях нужно задисейблить MechanismInfoPanel

            if (itemData == null || IsUIBlocked)
            {
                return;
            }

            // A click inside the info panel must not hide it. The panel is hidden only if the
            // table has no selection left after the event.
            var uiObjectRect = MechanismInfoPanel.gameObject.GetUIObjectRect();
            if (uiObjectRect.Contains(Input.mousePosition))
            {
                return;
            }

            if (MechanismsDataTable.GetSelectedItem() == null)
            {
                MechanismInfoPanel.Hide();
            }
        };

        // A double-click reuses the info panel's add-button behaviour for the row's mechanism.
        MechanismsDataTable.OnItemDoubleClick += (DataTableItem.IDataTableItemSource itemData) =>
        {
            if (itemData == null)
            {
                return;
            }

            MechanismInfoPanel.InvokeButtonAddClick();
        };

        // Local entries are loaded straight from their serialized file if it still exists. Remote
        // entries are first downloaded into the cache. Loading from the cache happens only in the
        // success callback, and only if the cached file is there. The table's loading image is
        // suppressed because the main scene is blocked instead.
        MechanismInfoPanel.OnAddMechanism += (AbstractMechanismInfo mechInfo) =>
        {
            if (mechInfo is LocalMechanismInfo localMechInfo)
            {
                if (localMechInfo.IsSourceExists)
                {
                    LoadLocalMechanism(localMechInfo.SerializedMechanismFn);
                }
            }
            else if (mechInfo is RemoteMechanismInfo remoteMechInfo)
            {
                // The main scene is unblocked when the download ends, whether it succeeds or fails.
                UIContext.MainScene.BlockUI("");

                DoActionAsync(DownloadMechanismAndUnblockMainScene(remoteMechInfo), () =>
                {
                    if (File.Exists(remoteMechInfo.CachedSerializedMechanismFn))
                    {
                        LoadLocalMechanism(remoteMechInfo.CachedSerializedMechanismFn);
                    }
                }, false);
            }
        };

        MechanismInfoPanel.OnRemoveMechanism += (AbstractMechanismInfo mechInfo) =>
        {
            if (!mechInfo)
            {
                return;
            }

            if (mechInfo is LocalMechanismInfo localMechInfo)
            {
                if (localMechInfo.IsSourceExists)
                {
                    // The order matters: the selection is cleared before the row is removed, the
                    // file is deleted next, then the cached entry is dropped and the panel is
                    // hidden. Only rows whose info IsEquals the removed one are taken out. Remote
                    // entries are never deleted by this handler.
                    MechanismsDataTable.UnSelectAll(false);
                    MechanismsDataTable.RemoveItemByCondition((DataTableItem.IDataTableItemSource item) =>
                    {
                        if (item != null)
                        {
                            if (item is MechanismInfoPresenter p && p.MechanismInfo)
                            {
                                if (p.MechanismInfo.IsEquals(localMechInfo))
                                {
                                    return true;
                                }
                            }
                        }
                        return false;
                    });

                    // File.Delete does not throw for a file that does not exist, and
                    // IsSourceExists was checked just above.
                    File.Delete(localMechInfo.SerializedMechanismFn);

                    MechanismsLibraryContext.Instance.ClearMechanismCache(mechInfo);

                    MechanismInfoPanel.Hide();
                }
            }
        };

        // The clear button is visible only for a non-empty string. An unchanged value returns
        // early and skips a refresh. Null is stored as an empty string, which matches every
        // non-null field in IsVisible.
        SearchInputField.onValueChanged.AddListener((string value) =>
        {
            ClearSearchFieldButton.gameObject.SetActive(value != null && value.Length > 0);

            if (value == SearchString)
                return;

            if (value == null)
                value = "";

            SearchString = value;
            MechanismsDataTable.Refresh();
        });

        ClearSearchFieldButton.onClick.AddListener(() =>
        {
            // Setting the text fires onValueChanged above, which resets SearchString and refreshes
            // the table.
            SearchInputField.text = "";
        });

        // Index 0 is All and leaves the brand filter empty. Any other index copies that option's
        // text; for example, index 2 gives the second entry of MechanismsBrands.
        MechanismBrandComboBox.onValueChanged.AddListener((int value) =>
        {
            SelectedMechanismsBrand = "";
            if (MechanismBrandComboBox.value > 0)
            {
                SelectedMechanismsBrand = MechanismBrandComboBox.options[value].text;
            }

            MechanismsDataTable.Refresh();
        });
    }

    // Update is called once per frame
    void Update()
    {
        // Recomputed every frame from the pointer position: true while the pointer is over this
        // panel or the info panel, otherwise false.
        if (gameObject.GetUIObjectRect().Contains(Input.mousePosition) || 
            MechanismInfoPanel.gameObject.GetUIObjectRect().Contains(Input.mousePosition))
        {
            CameraOrbit.IsCustomUIOver = true;
        }
        else
        {
            CameraOrbit.IsCustomUIOver = false;
        }

        if (IsContextMenuOpened)
        {
            // Either mouse button closes the context menu on the frame it is pressed.
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
            {
                UIContext.ContextMenu.Hide();
            }
        }


        // Up takes precedence when both arrow keys are pressed in the same frame.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            MechanismsDataTable.SelectPrevious();
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                MechanismsDataTable.SelectNext();
            }
        }
    }

    /// <summary>
    /// Opens a single-file picker filtered by the supported serialized extensions and adds the
    /// first chosen path to the local library. A cancelled dialog yields no paths, and nothing
    /// happens.
    /// </summary>
    public async void AddMechanismToLibrary()
    {
        var strTitle = await Localization.GetLocalizedString(StringsKeys.OpenFileDialog.OFDSelectSerializedMechanism);
        var paths = StandaloneFileBrowser.OpenFilePanel(strTitle, "", await PublicConstants.GetSerializedMechanismsSupportedExt(), false);

        if (paths != null && paths.Length > 0)
        {
            var strPath = paths[0];

            var addedNewMech = await MechanismsLibraryContext.Instance.AddMechanismToLocalLibrary(strPath);
            // The Clear predicate is false for null rows and for rows whose info IsEquals the new
            // entry, and true for all others. A presenter for the new entry is then added and the
            // table refreshed. The cast assumes every row is a MechanismInfoPresenter; any other
            // source type would throw InvalidCastException.
            if (addedNewMech)
            {
                MechanismsDataTable.Clear((DataTableItem.IDataTableItemSource item) =>
                {
                    if (item != null)
                    {
                        var mechInfo = (MechanismInfoPresenter)item;
                        if (mechInfo.MechanismInfo)
                        {
                            return !mechInfo.MechanismInfo.IsEquals(addedNewMech);
                        }
                    }

                    return false;
                });


                MechanismsDataTable.AddItem(new MechanismInfoPresenter(addedNewMech));
                MechanismsDataTable.Refresh();
            }
        }
    }

    /// <summary>
    /// Clears the selection, prunes the table by source, then reloads only the enabled source on a
    /// worker thread. The Clear predicate is true for null rows and for rows of the other source,
    /// for example remote rows while local is enabled. The cast assumes every row is a presenter.
    /// </summary>
    public void RefreshItems()
    {
        MechanismsDataTable.UnSelectAll(true);
        MechanismsDataTable.Clear((DataTableItem.IDataTableItemSource data) =>
        {
            bool shouldClearItem = true;

            if (data != null)
            {
                var item = (MechanismInfoPresenter)data;
                shouldClearItem = ((IsLocalEnabled && item.IsRemote) || (IsRemoteEnabled && item.IsLocal));
            }

            return shouldClearItem;
        });

        DoActionAsync(Task.Run(async () =>
        {
            if (IsLocalEnabled)
            {
                IsLocalMechanismsLoaded = false;
                await LoadLocalMechanisms();
            }
            else if (IsRemoteEnabled)
            {
                IsRemoteMechanismsLoaded = false;
                await LoadRemoteMechanisms();
            }

            ThreadDispatcher.Instance.InvokeInMainThread(MechanismsDataTable.Refresh);
        }));
    }

    /// <summary>
    /// Returns false without doing any work when the list is already in memory. The flag is set
    /// even for an empty library, so it is not fetched again. AddNewMechanisms defers row creation
    /// to the main thread.
    /// </summary>
    private async Task<bool> LoadLocalMechanisms()
    {
        if (IsLocalMechanismsLoaded)
        {
            return await Task.FromResult(false);
        }

        if (PublicConstants.IsExtendedLog)
        {
            MLogger.Log("[LoadLocalMechanisms] start");
        }

        var mechanisms = await MechanismsLibraryContext.Instance.GetAllLocalMechanismsInfoFromLibrary();
        if (mechanisms.Count > 0)
        {
            if (PublicConstants.IsExtendedLog)
            {
                MLogger.Log("[LoadLocalMechanisms] loaded mmechanisms count: " + mechanisms.Count);
            }

            AddNewMechanisms(mechanisms);
        }

        IsLocalMechanismsLoaded = true;

        if (PublicConstants.IsExtendedLog)
        {
            MLogger.Log("[LoadLocalMechanisms] end");
        }

        return await Task.FromResult(true);
    }

    /// <summary>
    /// Mirrors LoadLocalMechanisms for the remote list fetched through MechanismsLibraryContext,
    /// with its own loaded flag.
    /// </summary>
    private async Task<bool> LoadRemoteMechanisms()
    {
        if (IsRemoteMechanismsLoaded)
        {
            return await Task.FromResult(false);
        }

        if (PublicConstants.IsExtendedLog)
        {
            MLogger.Log("[LoadRemoteMechanisms] start");
        }

        var mechanisms = await MechanismsLibraryContext.Instance.GetAllRemoteMechanismsInfo();
        if (mechanisms.Count > 0)
        {
            if (PublicConstants.IsExtendedLog)
            {
                MLogger.Log("[LoadRemoteMechanisms] loaded mmechanisms count: " + mechanisms.Count);
            }

            AddNewMechanisms(mechanisms);
        }

        IsRemoteMechanismsLoaded = true;

        if (PublicConstants.IsExtendedLog)
        {
            MLogger.Log("[LoadRemoteMechanisms] end");
        }

        return await Task.FromResult(true);
    }

    /// <summary>
    /// A null list is ignored. Rows are created in the local function m, which is queued to the
    /// main thread by default because the loaders call this from a Task.Run worker. Pass false only
    /// when already on the main thread.
    /// </summary>
    private void AddNewMechanisms(List<AbstractMechanismInfo> mechanisms, bool invokeInMainThread = true)
    {
        if (mechanisms == null)
        {
            return;
        }

        void m()
        {
            foreach (var mech in mechanisms)
            {
                MechanismsDataTable.AddItem(new MechanismInfoPresenter(mech));
            }
        }

        if (invokeInMainThread)
        {
            ThreadDispatcher.Instance.InvokeInMainThread(m);
        }
        else
        {
            m();
        }
    }

    /// <summary>
    /// The finally block unblocks the main scene whether the download succeeds or throws. An
    /// exception still propagates to DoActionAsync, which logs it and skips the load callback.
    /// </summary>
    private async Task DownloadMechanismAndUnblockMainScene(RemoteMechanismInfo mechInfo)
    {
        try
        {
            await MechanismsLibraryContext.Instance.DownloadMechanismToCacheFolder(mechInfo);
        }
        finally
        {
            UIContext.MainScene.UnBlockUI();
        }
    }

    /// <summary>
    /// A fire-and-forget wrapper, so event handlers can start a scene load without awaiting it.
    /// </summary>
    private async void LoadLocalMechanism(string pathToFile)
    {
        await UIContext.MainScene.AddMechanismFromFile(pathToFile);
    }

    /// <summary>
    /// Adapts one mechanism info to a table row: its column text, its visibility under the panel's
    /// static filters, equality and sort order.
    /// </summary>
    public class MechanismInfoPresenter : DataTableItem.IDataTableItemSource
    {
        /// <summary>
        /// Информация о механизме
        /// </summary>
        public AbstractMechanismInfo MechanismInfo { get; private set; }

        /// <summary>
        /// Является ли механизм удаленным
        /// </summary>
        public bool IsRemote
        {
            get
            {
                // A null info makes both IsRemote and IsLocal false. IsVisible checks only
                // !IsRemote, so such a row is treated as local.
                return MechanismInfo ? MechanismInfo is RemoteMechanismInfo : false;
            }
        }

        /// <summary>
        /// Является ли механизм локальным
        /// </summary>
        public bool IsLocal
        {
            get
            {
                return MechanismInfo ? MechanismInfo is LocalMechanismInfo : false;
            }
        }

        /// <summary>
        /// Читаемое имя типа механизма
        /// </summary>
        public string ReadableTypeName
        {
            get
            {
                // Depends on the localization cache filled by Show, so after Hide this yields the
                // raw type name.
                return GetReadableMechanismTypeName(MechanismInfo.Type);
            }
        }

        public MechanismInfoPresenter(AbstractMechanismInfo mechInfo)
        {
            MechanismInfo = mechInfo;
        }

        /// <summary>
        /// Возвращает массив значений колонок таблицы для этого объекта
        /// </summary>
        public string[] GetColumnValues()
        {
            Type mechType;
            // Robot types, and type names that do not convert to a known Mechanism type, show
            // brand and model; other types show the model alone. For Brand "B" and Model "M", a
            // robot row reads "B M" and any other known type reads just "M".
            var mechanismName = !Mechanism.TryConvertToMechanismType(MechanismInfo.Type, out mechType) || mechType.IsSubclassOf(typeof(Robot)) ?
                MechanismInfo.Brand + " " + MechanismInfo.Model : MechanismInfo.Model;

            return new string[]
            {
                    ReadableTypeName, mechanismName
            };
        }

        /// <summary>
        /// Отображается ли объект в текущий момент или нет
        /// </summary>
        public bool IsVisible()
        {
            // A case-insensitive substring test. Two nulls or two equal strings match, a single
            // null never does, and an empty search string matches any non-null field.
            static bool ContainsStrInField(string fieldStr, string searchStr)
            {
                if (fieldStr == searchStr)
                {
                    return true;
                }
                else
                {
                    if (fieldStr != null && searchStr != null)
                    {
                        return fieldStr.ToLower().Contains(searchStr.ToLower());
                    }
                }

                return false;
            }

            // The row must belong to the enabled source and match the search in one of five
            // fields. A selected brand must equal the row's brand, ignoring case, otherwise false
            // is returned at once. Finally, a type whose stored flag is false hides the row. For
            // example, with search "6", a local row with AxesCount 6 passes, but it is still
            // hidden if its type's group is switched off.
            bool isVisible = false;
            if ((IsRemote && IsRemoteEnabled) || (!IsRemote && IsLocalEnabled))
            {
                if (ContainsStrInField(ReadableTypeName, SearchString) ||
                    ContainsStrInField(MechanismInfo.Type, SearchString) ||
                    ContainsStrInField(MechanismInfo.Brand, SearchString) ||
                    ContainsStrInField(MechanismInfo.Model, SearchString) ||
                    ContainsStrInField(MechanismInfo.AxesCount.ToString(), SearchString))
                {
                    isVisible = true;
                }
            }

            if ((IsRemote && !IsRemoteEnabled) || (!IsRemote && !IsLocalEnabled))
            {
                isVisible = false;
            }

            if (SelectedMechanismsBrand != null && SelectedMechanismsBrand.Length > 0)
            {
                if (!MechanismInfo.Brand.Equals(SelectedMechanismsBrand, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }

            // Types with no entry keep the result decided above, so the group filters never hide
            // unknown types.
            if (MechanismTypesEnableState.ContainsKey(MechanismInfo.Type))
            {
                isVisible &= MechanismTypesEnableState[MechanismInfo.Type];
            }

            return isVisible;
        }

        /// <summary>
        /// Сравнивает объекты с точки зрения локального пространства(место в иерархии, 
        /// то есть information expert principle)
        /// </summary>
        /// <param name="other"> Объект для сравнения </param>
        /// <returns> True - если объекты равны, false - в противном случае </returns>
        public bool IsEqualsData(DataTableItem.IDataTableItemSource other)
        {
            // Two rows are equal only when both are presenters with non-null info and IsEquals
            // agrees. Null or other source types compare unequal.
            if (other != null)
            {
                if (other is MechanismInfoPresenter p && p.MechanismInfo && MechanismInfo)
                {
                    return MechanismInfo.IsEquals(p.MechanismInfo);
                }
            }

            return false;
        }

        /// <summary>
        /// Сравнивает объекты с точки зрения текущей сортировки колонок таблицы
        /// </summary>
        /// <param name="other"> Объект для сравнения </param>
        /// <param name="columns"> Состояния сортировки по каждой колонке таблицы </param>
        /// <returns> 1 - если в порядке; -1 - если в обратном порядке; 0 - если объекты равны </returns>
        public int Compare(DataTableItem.IDataTableItemSource other, params ColumnTitleButton.ColumnState[] columns)
        {
            // Needs at least two column states; otherwise, and for a non-presenter or null info, 0
            // is returned. Column 0 sorts by localized type name. When column 0 is unsorted,
            // column 1 sorts by brand, and when both are unsorted the result is 0. For type names
            // "Arm" and "Base" with column 0 ascending, the result is negative.
            if (columns != null && columns.Length > 1)
            {
                if (other != null)
                {
                    if (other is MechanismInfoPresenter p && p.MechanismInfo && MechanismInfo)
                    {
                        int order = 0;

                        var firstColumnState = columns[0];
                        switch (firstColumnState)
                        {
                            case ColumnTitleButton.ColumnState.SortByAsc:
                                order = ReadableTypeName.CompareTo(p.ReadableTypeName);
                                break;
                            case ColumnTitleButton.ColumnState.SortByDesc:
                                order = p.ReadableTypeName.CompareTo(ReadableTypeName);
                                break;
                            default:
                                switch (columns[1])
                                {
                                    case ColumnTitleButton.ColumnState.SortByAsc:
                                        order = MechanismInfo.Brand.CompareTo(p.MechanismInfo.Brand);
                                        break;
                                    case ColumnTitleButton.ColumnState.SortByDesc:
                                        order = p.MechanismInfo.Brand.CompareTo(MechanismInfo.Brand);
                                        break;
                                }
                                break;
                        }

                        return order;
                    }
                }
            }

            return 0;
        }
    }
}
