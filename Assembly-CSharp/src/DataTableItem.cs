/*
 * Shows one data source's values as a single table row and tracks the row's hover and selection
 * state, reporting selection, unselection and double-click through events. Hover comes from
 * PointerEnter and PointerExit entries added to an EventTrigger in Start, while clicks are found
 * by polling the mouse in Update. Selecting takes effect at once, but a non-forced unselect may
 * wait on the async CanUnSelectItem check. Setting Data rewrites the column texts.
 */
using System;
using System.Threading.Tasks;
using Assets.Scripts.Extensions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DataTableItem : MonoBehaviour
{
    [Header("Panel params")] 
    public Image Background;
    public ColumnContent[] ColumnsContent;
    
    /// <summary>
    /// Asked before a non-forced unselect; false keeps the row selected.
    /// </summary>
    public Func<Task<bool>> CanUnSelectItem;

    /// <summary>
    /// Entry i of ColumnsContent shows element i of GetColumnValues.
    /// </summary>
    [System.Serializable]
    public class ColumnContent
    {
        public TMPro.TMP_Text ColumnText;
        public int ColumnMaxChars = 20;
    }

    [Header("Style")]
    public Color DefaultColor = new Color(193f/255f, 193f/255f,193f/255f);
    public Color MouseOveredColor = new Color(193f/255f, 193f/255f,193f/255f);
    public Color SelectedColor = new Color(102f/255f, 102f/255f, 102f/255f);
    
    private IDataTableItemSource m_Data;
    public IDataTableItemSource Data
    {
        get { return m_Data; }
        set
        {
            m_Data = value;
            // Setting null keeps the old column text, because ReloadVisual skips null data.
            ReloadVisual();
        }
    }

    public RectTransform RectTransform { get; private set; }

    /// <summary>
    /// Only Select and UnSelect change this value.
    /// </summary>
    public bool IsSelected { get; private set; }
    /// <summary>
    /// Pointer enter and exit set this; Update reads it to decide whether a click landed on this
    /// row.
    /// </summary>
    public bool IsMouseOvered { get; private set; }

    /// <summary>
    /// This uses activeSelf rather than activeInHierarchy, so a row under an inactive parent still
    /// counts as visible.
    /// </summary>
    public bool IsVisible => gameObject.activeSelf;

    public event UnityEngine.Events.UnityAction OnItemSelected;
    public event UnityEngine.Events.UnityAction OnItemUnSelected;
    public event UnityEngine.Events.UnityAction OnItemDoubleClick;
    
    /// <summary>
    /// DataTable uses IsEqualsData to reject duplicates in AddItem, and passes every column's sort
    /// state to Compare when it sorts.
    /// </summary>
    public interface IDataTableItemSource
    {
        string[] GetColumnValues();
        bool IsVisible();
        bool IsEqualsData(IDataTableItemSource other);
        int Compare(IDataTableItemSource other, params ColumnTitleButton.ColumnState[] columns);
    }

    /// <summary>
    /// This starts at 0, so a click within the first 0.2 s after startup already counts as a
    /// double-click.
    /// </summary>
    private float LastClickTime;
    /// <summary>
    /// DataTable overrides this to 0.2 s for each row it creates.
    /// </summary>
    private float DoubleClickHandleInterval = .2f;
    
    private bool IsInitialized = false;
    /// <summary>
    /// While a CanUnSelectItem check is awaited, further non-forced unselects are ignored rather
    /// than queued.
    /// </summary>
    private bool IsUnSelectPending = false;

    public void ReloadVisual()
    {
        if (Data != null) ReInitColumnValues(Data.GetColumnValues());
    }

    public void Select(bool notify = true)
    {
        // Update calls Select on every click on the row, and this return keeps a second click from
        // raising OnItemSelected again.
        if (IsSelected) return;
        IsSelected = true;
        ChangeColorToSelected();
        if(notify) OnItemSelected?.Invoke();
    }
    
    /// <summary>
    /// async void: with a CanUnSelectItem check the unselect finishes later, so callers cannot
    /// await it. force skips the check.
    /// </summary>
    public async void UnSelect(bool notify = true, bool force = false)
    {
        if (!IsSelected) return;
        if (!force && CanUnSelectItem != null)
        {
            if (IsUnSelectPending) return;
            IsUnSelectPending = true;
            bool canUnSelect;
            // The finally block clears the pending flag even if the check throws; the exception
            // then leaves this async void method.
            try { canUnSelect = await CanUnSelectItem(); }
            finally { IsUnSelectPending = false; }
            // IsSelected is checked again because a forced unselect may have run during the await.
            if(!canUnSelect || !IsSelected) 
                return;
        }
        IsSelected = false;
        ChangeColorToDefault();
        if(notify) OnItemUnSelected?.Invoke();
    }

    public void SetDoubleClickHandleInterval(float value)
    {
        DoubleClickHandleInterval = value;
    }

    public void Show()
    {
        if (!gameObject.activeSelf) gameObject.SetActive(true);
    }
    
    public void Hide()
    {
        if (gameObject.activeSelf) gameObject.SetActive(false);
    }

    private bool ReInitColumnValues(params string[] columnValues)
    {
        // Returns false when there are fewer values than columns; the columns before that point
        // are already updated.
        if (ColumnsContent == null || ColumnsContent.Length == 0 || columnValues == null || columnValues.Length == 0) return true;
        for (int i = 0; i < ColumnsContent.Length; i++)
        {
            if(i >= columnValues.Length) return false;
            // ColumnText must be assigned for every column that has a value, or this line throws.
            ColumnsContent[i].ColumnText.text = columnValues[i].CheckLength(ColumnsContent[i].ColumnMaxChars, true);
        }

        return true;
    }

    private void FirstUIInit()
    {
        if(IsInitialized) return;
        
        // RectTransform stays null until Start has run.
        RectTransform = GetComponent<RectTransform>();
        
        var eventTrigger = gameObject.GetComponent<EventTrigger>();
        if(!eventTrigger)
            eventTrigger = gameObject.AddComponent<EventTrigger>();
        
        EventTrigger.TriggerEvent trigger1 = new EventTrigger.TriggerEvent();
        EventTrigger.Entry entry1 = new EventTrigger.Entry();
        trigger1.AddListener((eventData) =>
        {
            OnMouseEnter();
        });
        entry1.eventID = EventTriggerType.PointerEnter;
        entry1.callback = trigger1;
        
        EventTrigger.TriggerEvent trigger2 = new EventTrigger.TriggerEvent();
        EventTrigger.Entry entry2 = new EventTrigger.Entry();
        trigger2.AddListener((eventData) => 
        {
            OnMouseExit();
        });
        entry2.eventID = EventTriggerType.PointerExit;
        entry2.callback = trigger2;

        // The entries are appended to the trigger's list, so any entries already on an existing
        // EventTrigger are kept.
        eventTrigger.triggers.Add(entry1);
        eventTrigger.triggers.Add(entry2);

        IsInitialized = true;
    }

    private void ChangePanelColor(Image image, Color color)
    {
        if (!image) return;
        image.color = color;
    }

    private void ChangeColorToSelected()
    {
        ChangePanelColor(Background, SelectedColor);
    }

    private void ChangeColorToDefault()
    {
        ChangePanelColor(Background, DefaultColor);
    }
    
    private void OnMouseEnter()
    {
        IsMouseOvered = true;
        // A selected row keeps SelectedColor while the pointer is over it.
        if(!IsSelected) ChangePanelColor(Background, MouseOveredColor);
    }

    private void OnMouseExit()
    {
        IsMouseOvered = false;
        // On exit, a selected row returns to SelectedColor, not DefaultColor.
        if (IsSelected)
        {
            ChangeColorToSelected();
            return;
        }
        ChangeColorToDefault();
    }
    
    void Start()
    {
        if(!IsInitialized) FirstUIInit();
    }
    
    void Update()
    {
        // Every row polls the mouse itself. A click anywhere outside a row unselects it, subject
        // to CanUnSelectItem.
        if (Input.GetMouseButtonDown(0))
        {
            if (IsMouseOvered)
            {
                Select();
                // A second click within the interval raises double-click. The first click has
                // already selected the row.
                if (Time.realtimeSinceStartup - LastClickTime <= DoubleClickHandleInterval)
                {
                    OnItemDoubleClick?.Invoke();
                }
                LastClickTime = Time.realtimeSinceStartup;
                return;
            }
            // Each row reacts to the same click, and rows that are not selected return from
            // UnSelect at once.
            UnSelect();
        }

    }
}
