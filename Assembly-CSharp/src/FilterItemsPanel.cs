/*
 * Builds rows of FilterItem chips from a list of FilterData and offers bulk selection over them.
 * Init destroys any existing chips and instantiates one per entry under the panel. It awaits each
 * chip's Init so its width reflects the final label, then moves the chip into the first row in
 * Rows that still fits under MaxRowWidth. Chips that fit in no row stay under the panel itself.
 * The Items list is the state every other method works over. ReorderItems repeats the placement
 * after widths change, such as after LocalizeItems. AllFilterData marks the "all" chips that
 * ChangeAllItemsState targets and SelectAllExceptAllButton skips.
 */
using Assets.Scripts.Controller.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

public class FilterItemsPanel : MonoBehaviour
{
    public bool interactable
    {
        get
        {
            return m_interactable;
        }
        set
        {
            // Reaches only the items that exist when it is set. Init does not read m_interactable
            // for new items.
            foreach (FilterItem Item in Items)
            {
                Item.interactable = value;
            }

            m_interactable = value;
        }
    }

    /// <summary>Ширина свободного места, в которое будет добавить фильтр</summary>
    public float ItemsSpace = 6;

    /// <summary>Максимальная ширина строки с фильтрами</summary>
    public float MaxRowWidth = 205;

    public Transform[] Rows;

    public FilterItem FilterItemTemplate;

    /// <summary>Флаг, показывающий, что параметры фильтра уже выставлены</summary>
    public bool IsInitialized { get; private set; }

    /// <summary>
    /// Kept in creation order, which is also the order ReorderItems places chips in.
    /// </summary>
    private List<FilterItem> Items = new List<FilterItem>();

    public UnityAction<int, bool> OnSelectedItemIndexChanged;

    private bool m_interactable = true;

    /// <summary>
    /// Appends row of <see cref="FilterItem"/> objects
    /// </summary>
    /// <param name="filters"><see cref="List{T}"/> of <see cref="FilterData"/> objects</param>
    public async Task Init(List<FilterData> filters)
    {
        // DestroyImmediate removes the old chips within this frame, so they no longer count as row
        // children when the new chips are placed. A deferred Destroy would leave them counted.
        if (Items.Count > 0)
        {
            foreach (FilterItem item in Items)
            {
                DestroyImmediate(item.gameObject);
            }
            Items.Clear();
        }

        foreach (FilterData filter in filters)
        {
            // Instantiated under the panel and moved to a row only after Init completes, so the
            // width used for placement already includes the resized label.
            var item = Instantiate(FilterItemTemplate, transform);
            await item.Init(filter);
            item.transform.SetParent(GetFreeRow(item.Width), false);
            item.gameObject.SetActive(true);

            Items.Add(item);
        }

        // Set only after every entry is placed. If an item's Init throws, the flag keeps its
        // previous value.
        IsInitialized = true;
    }

    public void ChangeItemState(string filterDataText, bool state)
    {
        foreach (var item in Items)
        {
            // Matches on the stored FilterData.Text, meaning the key or literal rather than the
            // displayed translation, and ignores case under the current culture. Every match
            // changes, and no callback is raised.
            if (item.FilterData.Text.Equals(filterDataText, StringComparison.CurrentCultureIgnoreCase))
            {
                item.IsSelected = state;
            }
        }
    }

    public void ChangeAllItemsState(bool state)
    {
        foreach (var item in Items)
        {
            // An exact type check, so only items built from AllFilterData itself are affected.
            if (item.FilterData.GetType() == typeof(AllFilterData))
            {
                item.IsSelected = state;
            }
        }
    }

    public void SelectAll()
    {
        try
        {
            foreach (FilterItem item in Items)
            {
                item.IsSelected = true;
                // The callback is raised with the bulk flag set to true. An exception in any
                // callback is logged and ends the loop, leaving later items unchanged.
                item.OnItemStateChanged?.Invoke(true, true);
            }
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }
    }

    public void SelectAllExceptAllButton()
    {
        try
        {
            foreach (FilterItem item in Items)
            {
                if (item.FilterData.GetType() != typeof(AllFilterData))
                {
                    item.IsSelected = true;
                    item.OnItemStateChanged?.Invoke(true, true);
                }
            }
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }
    }

    public void UnSelectAll()
    {
        try
        {
            foreach (FilterItem item in Items)
            {
                item.IsSelected = false;
                item.OnItemStateChanged?.Invoke(false, true);
            }
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }
    }

    public void ReorderItems()
    {
        foreach (FilterItem item in Items)
        {
            // Detaches every chip first so all rows start empty. Otherwise chips still counted in
            // their old rows would skew the fit test.
            item.transform.SetParent(transform, false);
        }

        foreach (FilterItem item in Items)
        {
            // Re-placement follows list order, so widths that have grown can push later chips into
            // later rows.
            item.transform.SetParent(GetFreeRow(item.Width), false);
        }
    }

    public async Task LocalizeItems()
    {
        foreach (var item in Items)
        {
            await item.LocalizeText();
        }
    }

    private float GetRowItemsWidth(Transform row, int skipLastItemsCount = 0)
    {
        if (!row)
        {
            // A missing row reports -1 rather than 0.
            return -1;
        }

        float width = 0;
        // skipLastItemsCount leaves the last N children out of the sum. Callers here pass 0.
        for (int i = 0; i < row.childCount - skipLastItemsCount; i++)
        {
            var item = row.GetChild(i).GetComponent<FilterItem>();
            if (item)
            {
                width += item.Width;
            }
        }

        return width;
    }

    private Transform GetFreeRow(float newItemWidth)
    {
        foreach (Transform row in Rows)
        {
            // A chip fits when existing widths, plus ItemsSpace per existing child, plus its own
            // width stay at or under MaxRowWidth. With chips of 60 and 70, a 55-wide chip needs
            // 130 + 12 + 55 = 197 and fits, while a 64-wide chip needs 206 and moves on.
            if (GetRowItemsWidth(row, 0) + row.childCount * ItemsSpace + newItemWidth <= MaxRowWidth)
            {
                return row;
            }
        }

        // Fallback when no row has room.
        return transform;
    }

    public class FilterData
    {
        public string Text;

        /// <summary>
        /// The initial selection applied by FilterItem.Init. OnStateChanged is added to that chip's
        /// OnItemStateChanged.
        /// </summary>
        public bool State;

        public UnityAction<bool, bool> OnStateChanged;

        public FilterData(string text, bool state, UnityAction<bool, bool> onStateChanged)
        {
            Text = text;
            State = state;
            OnStateChanged = onStateChanged;
        }
    }

    public class AllFilterData : FilterData
    {
        public AllFilterData(string text, bool state, UnityAction<bool, bool> onStateChanged) : base(text, state, onStateChanged)
        {
        }
    }
}
