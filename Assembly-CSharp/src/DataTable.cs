/*
 * Shows a list of IDataTableItemSource entries as a paged, sortable table built from a pool of
 * DataTableItem rows. Setting DataItems or calling Refresh recomputes the page count and page
 * buttons. FillVisData then filters the entries by IsVisible, sorts them by the column title
 * states and binds the current page's slice to the rows. Column title clicks, page and
 * previous/next buttons, and screen size changes all lead back to FillVisData. AddItem, RemoveItem
 * and Clear change the list and single rows without repaging. Selection is kept on the rows, so
 * only entries bound to a row on the current page can be selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context.UI;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Extensions;
using UnityEngine.Events;
using Vector2 = UnityEngine.Vector2;
using System.Threading.Tasks;

public class DataTable : MonoBehaviour
{
    [Header("Binding")]
    public RectTransform Content;
    public RectTransform PageNavButtonsContent;
    public ColumnTitleButton[] ColumnTitleButtons;
    public Button BtnPrevPage;
    public Button BtnNextPage;
    public RectTransform LeftButtonsSpace;
    public RectTransform RightButtonsSpace;
    public DataTablePageButton BtnPagePrefab;
    public DataTableItem DataTableItemPrefab;

    public UnityAction<DataTableItem.IDataTableItemSource> OnItemSelected;
    public UnityAction<DataTableItem.IDataTableItemSource> OnItemUnSelected;
    public UnityAction<DataTableItem.IDataTableItemSource> OnItemDoubleClick;
    public System.Func<Task<bool>> CanUnselectFunc;

    /// <summary>
    /// Number of pages for the visible entries, rounding up a partial last page. With 10 rows per
    /// page, 25 visible entries give 25/10 = 2, plus 1 for the remainder, so 3. Fewer than 10
    /// entries give 0, because the extra page is only added when pages is already nonzero.
    /// InvalidatePageNavButtons then resets CurrentPage to 1 and every numbered button is hidden.
    /// </summary>
    private int PagesCountByData
    {
        get
        {
            var dataCount = GetVisibleDataItemsCount();
            var pages = dataCount/MaxItemsOnPage;
            if (dataCount % MaxItemsOnPage != 0 && pages != 0) pages += 1;
            return pages;
        }
    }

    [Header("Parameters")]
    public int MaxPageNavButtonsCount = 5;
    /// <summary>
    /// Rows per page and the upper bound on the row pool. It starts at 10 and is recomputed from
    /// the content parent's height in Start and on each screen size change.
    /// </summary>
    private int MaxItemsOnPage = 10;
    /// <summary>
    /// One-based page index; FillVisData takes entries starting at (CurrentPage - 1) *
    /// MaxItemsOnPage.
    /// </summary>
    private int CurrentPage = 1;

    /// <summary>
    /// Page number buttons, created by InvalidatePageNavButtons and renumbered in place as the page
    /// window moves.
    /// </summary>
    private List<DataTablePageButton> PageNavButtons = new List<DataTablePageButton>();
    /// <summary>
    /// Row pool under Content. Rows are reused by rebinding Data and are never destroyed here, so
    /// the pool can hold more than MaxItemsOnPage rows after the page size shrinks.
    /// </summary>
    private List<DataTableItem> VisDataItems = new List<DataTableItem>();

    private List<DataTableItem.IDataTableItemSource> m_DataItems = new List<DataTableItem.IDataTableItemSource>();
    public List<DataTableItem.IDataTableItemSource> DataItems
    {
        get { return m_DataItems; }
        set
        {
            // Keeps the caller's list instance, so later AddItem, RemoveItem and Clear calls
            // modify that same list.
            m_DataItems = value;
            Refresh();
        }
    }

    private bool m_interactable = true;
    /// <summary>
    /// Toggles the column title buttons, their event triggers and the raycast target of each pooled
    /// row's background, so rows stop receiving pointer events while false.
    /// </summary>
    public bool interactable
    {
        get { return m_interactable; }
        set
        {
            if (ColumnTitleButtons != null)
            {
                foreach (var button in ColumnTitleButtons)
                {
                    if (button == null) continue;
                    button.TitleButton.interactable = value;
                    if (button.EventTrigger != null)
                    {
                        button.EventTrigger.enabled = value;
                    }
                }
            }

            foreach (var item in VisDataItems)
            {
                item.Background.raycastTarget = value;
                
            }
            m_interactable = value;
        }
    }

    /// <summary>
    /// Snapshot of each column title button's state in array order, handed to
    /// IDataTableItemSource.Compare when sorting; with no buttons assigned the array is empty.
    /// </summary>
    private ColumnTitleButton.ColumnState[] ColumnStates
    {
        get
        {
            if (ColumnTitleButtons != null)
            {
                var states = new ColumnTitleButton.ColumnState[ColumnTitleButtons.Length];
                for (int i = 0; i < ColumnTitleButtons.Length; i++)
                {
                    states[i] = ColumnTitleButtons[i].State;
                }

                return states;
            }

            return new ColumnTitleButton.ColumnState[0];
        }
    }

    /// <summary>
    /// Hides and unbinds the row of every entry that escapeItem does not keep (all entries when it
    /// is null), then removes those entries from DataItems. Pages are not recomputed, so freed rows
    /// stay empty until the next Refresh.
    /// </summary>
    public void Clear(System.Func<DataTableItem.IDataTableItemSource, bool> escapeItem = null)
    {
        var tempList = new List<DataTableItem.IDataTableItemSource>();
        
        foreach (var data in DataItems)
        {
            if (escapeItem == null || !escapeItem(data))
            {
                if (data != null) tempList.Add(data);
                var visItem = GetVisDataItemByData(data);
                if (visItem)
                {
                    visItem.Hide();
                    visItem.Data = null;
                }
            }
        }

        // Removal runs in a second pass because removing from DataItems inside the foreach above
        // would invalidate its enumerator and throw.
        foreach (var data in tempList)
        {
            DataItems.Remove(data);
        }
    }
    
    public void Refresh()
    {
        InvalidatePageNavButtons();
        FillVisData();
    }

    /// <summary>
    /// Adds an entry unless a row already holds data equal to it by IsEqualsData; only entries
    /// bound to rows are compared. Returns true when the entry was appended, even if no row could
    /// take it, and false on null, a duplicate or an exception.
    /// </summary>
    public bool AddItem(DataTableItem.IDataTableItemSource itemData)
    {
        bool res = false;
        if (itemData == null) return res;
        try
        {
            var existItem = GetEqualVisDataItemByData(itemData);
            if (!existItem) 
            {
                DataItems.Add(itemData);
                DataTableItem itemFree = null;
                
                // The entry goes into the first row with no data. If none is free, a new row is
                // requested, but CreateNewItems makes none once the pool holds MaxItemsOnPage
                // rows; the entry then appears only after the next Refresh.
                var visItemsFree = GetFreeVisDataItems();
                if (visItemsFree.Count > 0)
                    itemFree = visItemsFree[0];
                else
                {
                    var newItems = CreateNewItems(1);
                    if (newItems.Count > 0)
                        itemFree = newItems[0];
                }

                if (itemFree)
                {
                    itemFree.Data = itemData;
                    // The row is shown wherever it sits in the pool, without re-sorting or
                    // checking the current page; a later FillVisData restores sorted, paged order.
                    if(itemFree.Data.IsVisible()) itemFree.Show();
                    else itemFree.Hide();
                }
                
                res = true;
            }
        }
        catch (Exception e)
        {
            MLogger.Error(e);
            res = false;
        }


        return res;
    }
    
    /// <summary>
    /// Data is removed whether or not a row is bound to it, and true is returned unless an
    /// exception is thrown.
    /// </summary>
    public bool RemoveItem(DataTableItem.IDataTableItemSource itemData)
    {
        bool res = false;
        
        if (itemData == null) return res;

        try
        {
            // The row is looked up by reference; pages are not recomputed after the removal.
            var visItem = GetVisDataItemByData(itemData);
            DataItems.Remove(itemData);
            if (visItem)
            {
                visItem.Data = null;
                visItem.Hide(); 
            }

            res = true;
        }
        catch (Exception e)
        {
            MLogger.Error(e);
            res = false;
        }

        return res;
    }

    /// <summary>
    /// Removes only the first entry in DataItems that checkFunc accepts; returns false when nothing
    /// matches or checkFunc is null.
    /// </summary>
    public bool RemoveItemByCondition(System.Func<DataTableItem.IDataTableItemSource, bool> checkFunc)
    {
        DataTableItem.IDataTableItemSource dataItem = GetDataItemByCondition(checkFunc);

        return dataItem != null && RemoveItem(dataItem);
    }
    
    /// <summary>
    /// Data of the first selected row in pool order, or null when no row is selected; entries not
    /// bound to a row are never reported.
    /// </summary>
    public DataTableItem.IDataTableItemSource GetSelectedItem()
    {
        foreach (var item in VisDataItems)
        {
            if (item.IsSelected) return item.Data;
        }

        return null;
    }

    /// <summary>
    /// Does nothing unless the entry is bound to a row. The currently selected row is unselected
    /// before the new one is selected.
    /// </summary>
    public void Select(DataTableItem.IDataTableItemSource item, bool notify = true)
    {
        if (item == null) return;
        DataTableItem visItem = GetVisDataItemByData(item);
        if (visItem)
        {
            GetVisDataItemByData(GetSelectedItem())?.UnSelect(notify);
            visItem.Select(notify);
        }
    }

    public void UnSelect(DataTableItem.IDataTableItemSource item, bool notify = true)
    {
        if (item == null) return;
        DataTableItem visItem = GetVisDataItemByData(item);
        if (visItem)
        {
            visItem.UnSelect(notify, true);
        }
    }

    public void UnSelectAll(bool notify = true)
    {
        foreach (var item in VisDataItems)
        {
            if(item.IsSelected) item.UnSelect(notify, true);
        }
    }

    /// <summary>
    /// Moves the selection to the next visible row, wrapping from the last to the first, and does
    /// nothing when no visible row is selected. With three visible rows and the third selected, idx
    /// is 2 and idx + 1 equals Count, so row 0 is selected.
    /// </summary>
    public void SelectNext(bool notify = true)
    {
        var visItems = GetVisibleVisDataItems();
        var idx = visItems.FindIndex(d => d.Data == GetSelectedItem());
        if (idx < 0) return;
        visItems[idx].UnSelect(notify, true);
        visItems[idx+1 < visItems.Count ? idx + 1 : 0].Select(notify);
    }
    
    /// <summary>
    /// Mirror of SelectNext: from idx 0 it wraps to visItems.Count - 1.
    /// </summary>
    public void SelectPrevious(bool notify = true)
    {
        var visItems = GetVisibleVisDataItems();
        var idx = visItems.FindIndex(d => d.Data == GetSelectedItem());
        if (idx < 0) return;
        visItems[idx].UnSelect(notify, true);
        visItems[idx-1 >= 0 ? idx-1 : visItems.Count-1].Select(notify);
    }

    /// <summary>
    /// Only entries whose IsVisible returns true take room on a page.
    /// </summary>
    private int GetVisibleDataItemsCount()
    {
        return DataItems.FindAll(d => d.IsVisible()).Count;
    }
    
    private void SelectPreviousPage()
    {
        ChangeCurrentPage(CurrentPage - 1);
    }
    
    private void SelectNextPage()
    {
        ChangeCurrentPage(CurrentPage + 1);
    }

    /// <summary>
    /// Ignores pages outside 1..PagesCountByData, which rejects every page when that count is 0.
    /// Only button states and rows are updated; no page buttons are created.
    /// </summary>
    private void ChangeCurrentPage(int targetPage)
    {
        if (targetPage > PagesCountByData || targetPage < 1) return;
        CurrentPage = targetPage;
        UpdatePageNavDirectButtons();
        FillVisData();
    }

    private void UpdatePageNavDirectButtons()
    {
        var curPagesCount = PagesCountByData;
        // Previous and next stay hidden for a single page and are disabled on the first and last
        // page respectively.
        BtnPrevPage.gameObject.SetActive(curPagesCount > 1);
        BtnNextPage.gameObject.SetActive(curPagesCount > 1);
        BtnPrevPage.interactable = CurrentPage > 1;
        BtnNextPage.interactable = CurrentPage < curPagesCount;
        
        // The numbered buttons form a sliding window that keeps the current page on the last
        // button once it passes the window size. With 5 buttons and CurrentPage 7, indexOffset is
        // 2 and the buttons read 3 to 7; for pages 1 to 5 they read 1 to 5.
        var indexOffset = CurrentPage - MaxPageNavButtonsCount > 0 ? CurrentPage - MaxPageNavButtonsCount : 0;
        var cntActive = 0;
        foreach (var button in PageNavButtons)
        {
            button.Index = button.DefaultIndex + indexOffset;
            button.IsSelected = button.Index == CurrentPage;
            // Buttons numbered past the page count are hidden, so with 3 pages buttons 4 and 5 are
            // inactive.
            button.gameObject.SetActive(button.Index <= curPagesCount);
            if (button.gameObject.activeSelf) cntActive++;
        }
        
        // Both side spacers shrink by 10 per active page button: 5 active buttons give width 30,
        // none gives 80.
        LeftButtonsSpace.sizeDelta = new Vector2(80 - cntActive * 10, LeftButtonsSpace.sizeDelta.y);
        RightButtonsSpace.sizeDelta = new Vector2(80 - cntActive * 10, RightButtonsSpace.sizeDelta.y);
    }
    
    /// <summary>
    /// Clamps CurrentPage, creates page buttons until there are MaxPageNavButtonsCount of them, and
    /// updates their numbers and visibility. Refresh runs it before FillVisData, so the row slice
    /// uses the clamped page.
    /// </summary>
    public void InvalidatePageNavButtons()
    {
        var curPagesCount = PagesCountByData;
        
        // With pages left, a page past the end moves to the last page (page 5 of 3 becomes 3);
        // with 0 pages CurrentPage falls back to 1.
        if (curPagesCount > 0 && CurrentPage > curPagesCount) CurrentPage = curPagesCount;
        else if (curPagesCount < CurrentPage) CurrentPage = 1;
        
        if (PageNavButtons.Count != MaxPageNavButtonsCount)
        {
            int deltaCnt = MaxPageNavButtonsCount - PageNavButtons.Count;
            // Buttons are only added here, never removed.
            if (deltaCnt > 0)
            {
                for (int i = 0; i < deltaCnt; i++)
                {
                    var btnPage = Instantiate(BtnPagePrefab, PageNavButtonsContent);
                    // A new button starts as the last child of PageNavButtonsContent; moving it
                    // back by two keeps the two children that were last at the end.
                    btnPage.transform.SetSiblingIndex(btnPage.transform.GetSiblingIndex() - 2);
                    // Default numbers follow this loop's counter starting at 1, and clicks are
                    // routed to ChangeCurrentPage.
                    btnPage.Init(i+1, ChangeCurrentPage);
                    PageNavButtons.Add(btnPage);
                }
            }
        }
        UpdatePageNavDirectButtons();
    }

    /// <summary>
    /// Matches the row whose Data is this exact instance, since == on the interface compares
    /// references; passing null matches the first row with no data bound.
    /// </summary>
    private DataTableItem GetVisDataItemByData(DataTableItem.IDataTableItemSource data)
    {
        try
        {
            return VisDataItems.Find(d => d.Data == data);
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }
        return null;
    }

    /// <summary>
    /// Do deep equality check
    /// </summary>
    private DataTableItem GetEqualVisDataItemByData(DataTableItem.IDataTableItemSource data)
    {
        // Rows without data are skipped, and the comparison is left to IsEqualsData of each row's
        // data.
        if (data == null) return null;
        foreach (var dataTableItem in VisDataItems)
        {
            if (dataTableItem.Data != null && dataTableItem.Data.IsEqualsData(data)) return dataTableItem;
        }

        return null;
    }
    
    /// <summary>
    /// Rows whose IsVisible is true, in pool order, which is also the order FillVisData binds them
    /// in.
    /// </summary>
    private List<DataTableItem> GetVisibleVisDataItems()
    {
        var items = new List<DataTableItem>();
        foreach (var item in VisDataItems)
        {
            if(item.IsVisible) items.Add(item);
        }

        return items;
    }

    /// <summary>
    /// First entry in DataItems order that checkFunc accepts, or null when none does.
    /// </summary>
    private DataTableItem.IDataTableItemSource GetDataItemByCondition(System.Func<DataTableItem.IDataTableItemSource, bool> checkFunc)
    {
        if (checkFunc == null) return null;
        foreach (var data in DataItems)
        {
            if (checkFunc(data)) return data;
        }

        return null;
    }
    
    private void FillVisData()
    {
        // Every row is first hidden and unbound, so rows not reached by the page slice below stay
        // empty.
        foreach (var visItem in VisDataItems)
        {
            visItem.Hide();
            visItem.Data = null;
        }

        var resultData = new List<DataTableItem.IDataTableItemSource>();
        resultData.AddRange(DataItems.FindAll(d => d.IsVisible()));
        
        // Sorting runs on every refill with the current column states. List.Sort is not stable, so
        // entries that compare equal may swap between refills, and a pair involving null compares
        // as equal.
        resultData.Sort((item1, item2) =>
        {
            return item1 != null && item2 != null ? item1.Compare(item2, ColumnStates) : 0;
        });
        
        // For page 3 of 25 visible entries with 10 rows per page, offset is 20 and entries 20 to
        // 24 fill five rows. The loop stops once MaxItemsOnPage entries are collected.
        var offset = (CurrentPage - 1) * MaxItemsOnPage;
        var dataPartitionOnPage = new List<DataTableItem.IDataTableItemSource>();
        for (int i = 0; i < resultData.Count; i++)
        {
            if (dataPartitionOnPage.Count == MaxItemsOnPage) break;
            var item = offset + i < resultData.Count ? resultData[offset+i] : null;
            if(item!= null)
                dataPartitionOnPage.Add(item);
        }

        // Tops the pool up to MaxItemsOnPage rows before binding; if the pool is already that
        // large, nothing is created.
        CreateNewItems(MaxItemsOnPage);
        
        // Row i shows slice entry i, and rows past the slice stay hidden from the first loop.
        // ReloadVisual is called before Show for each bound row.
        for (int i = 0; i < VisDataItems.Count; i++)
        {
            if (i < VisDataItems.Count && i < dataPartitionOnPage.Count)
            {
                var visItem = VisDataItems[i];
                if (visItem != null)
                {
                    visItem.Data = dataPartitionOnPage[i];
                    if (visItem.Data != null)
                    {
                        visItem.ReloadVisual();
                        visItem.Show();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates up to count rows without growing the pool past MaxItemsOnPage, and returns only the
    /// rows created by this call.
    /// </summary>
    private List<DataTableItem> CreateNewItems(int count)
    {
        var items = new List<DataTableItem>();

        // With 10 rows per page, 7 pooled and count 10, 10 - 7 - 10 is negative, so count becomes
        // 3. Once the pool is full or larger, count is 0 or below and the loop makes nothing.
        count = MaxItemsOnPage - VisDataItems.Count - count >= 0 ? count : MaxItemsOnPage - VisDataItems.Count;
        for (int i = 0; i < count; i++)
        {
            var item = Instantiate(DataTableItemPrefab, Content);
            item.SetDoubleClickHandleInterval(0.2f);
            // The handlers read item.Data when the event fires, so they report whatever entry the
            // row holds at that moment, which is null for an unbound row.
            item.OnItemUnSelected += () =>
            {
                OnItemUnSelected?.Invoke(item.Data);
            };
            item.OnItemSelected += () =>
            {
                OnItemSelected?.Invoke(item.Data);
            };
            item.OnItemDoubleClick += () =>
            {
                OnItemDoubleClick?.Invoke(item.Data);
            };
            // The delegate in CanUnselectFunc at creation time is copied to the row; assigning
            // CanUnselectFunc later does not reach rows that already exist.
            item.CanUnSelectItem = CanUnselectFunc;
            items.Add(item);
            VisDataItems.Add(item);
        }

        return items;
    }

    /// <summary>
    /// Rows with no data bound, in pool order; AddItem takes the first one.
    /// </summary>
    private List<DataTableItem> GetFreeVisDataItems()
    {
        var items = new List<DataTableItem>();
        foreach (var visItem in VisDataItems)
        {
            if(visItem.Data == null) items.Add(visItem);
        }

        return items;
    }
    
    void Awake()
    {
        
    }

    void Start()
    {
        if (ColumnTitleButtons != null)
        {
            // Clicking one column title resets every other title to Default and refreshes, so only
            // the clicked column keeps a non-default state.
            foreach (var cur in ColumnTitleButtons)
            {
                cur.CallbackEvent += val =>
                {
                    foreach (var button in ColumnTitleButtons)
                    {
                        if (button != cur)
                            button.ChangeState(ColumnTitleButton.ColumnState.Default, false);
                    }
                    
                    Refresh();
                };
            }
        }

        // On a screen size change the page size is recomputed, and the table refreshes only while
        // its own GameObject is active.
        UIContext.MainScene.OnScreenSizeChanged += screenSize =>
        {
            CalcMaxItemsOnPage();
            if (gameObject.activeSelf)
            {
                Refresh();
            }
        };
        // The page size is first computed here, so the initial 10 applies only if DataItems is set
        // before Start runs.
        CalcMaxItemsOnPage();

        BtnPrevPage.onClick.AddListener(SelectPreviousPage);
        BtnNextPage.onClick.AddListener(SelectNextPage);
    }

    private void CalcMaxItemsOnPage()
    {
        var parentRect = Content.transform.parent.GetComponent<RectTransform>();
        // Page size is the content parent's height divided by a 19-unit row. The int cast applies
        // to the height before dividing, so a height of 400.7 gives 400 / 19 = 21.
        MaxItemsOnPage = Math.Abs((int) parentRect.rect.height / 19);
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
