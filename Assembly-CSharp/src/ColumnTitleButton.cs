/*
 * A sortable column header: each click moves the state from Default to ascending, then keeps
 * switching between ascending and descending. Every change shows or turns the arrow image and
 * passes the new state to CallbackEvent. Both Init and Awake call FirstUIInit, and its flag makes
 * sure the click listener is added only once.
 */
using Assets.Scripts.Helper.Cursor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class ColumnTitleButton : MonoBehaviour
{
    // Public
    public Image ExpandTitleImage;
    public Button TitleButton;
    public TMP_Text TitleText;

    public EventTrigger EventTrigger
    {
        get
        {
            // The EventTrigger is looked up once and cached; it stays null if the object has none.
            if (!m_EventTrigger)
                m_EventTrigger = gameObject.GetComponent<EventTrigger>();
            return m_EventTrigger;
        }
    }

    public ColumnState State { get; private set; } = ColumnState.Default;

    // To process after column click
    public UnityAction<ColumnState> CallbackEvent;

    // Private
    private EventTrigger m_EventTrigger;
    private bool IsUIinitialized = false;

    // Enums
    public enum ColumnState
    {
        Default = 0,

        SortByAsc = 1,

        SortByDesc = 2
    }

    // Methods
    public void Init(string text, UnityAction<ColumnState> callback)
    {
        FirstUIInit();

        TitleText.text = text;
        CallbackEvent = callback;
    }

    /// <summary>
    /// With notify set to false, the state and arrow change without calling the callback.
    /// </summary>
    public void ChangeState(ColumnState state, bool notify = true)
    {
        State = state;
        ChangeItemsExpandState();

        if (notify)
            CallbackEvent?.Invoke(state);
    }

    // Because Init is launched before Awake
    private void FirstUIInit() 
    {
        if (IsUIinitialized)
            return;

        TitleButton.onClick.AddListener(() =>
        {
            // Clicks never return a column to Default; only a direct ChangeState(Default) does
            // that.
            switch (State)
            {
                case ColumnState.Default:
                    ChangeState(ColumnState.SortByAsc);
                    break;
                case ColumnState.SortByAsc:
                    ChangeState(ColumnState.SortByDesc);
                    break;
                case ColumnState.SortByDesc:
                    ChangeState(ColumnState.SortByAsc);
                    break;
            }
        });

        IsUIinitialized = true;
    }

    private void ChangeItemsExpandState()
    {
        if (State == ColumnState.Default)
        {
            ExpandTitleImage.gameObject.SetActive(false);
            return;
        }

        ExpandTitleImage.gameObject.SetActive(true);

        // Ascending turns the arrow 180 degrees and descending leaves it at 0; Default hides the
        // arrow entirely.
        ExpandTitleImage.transform.localEulerAngles = new Vector3(0f, 0f,
            State == ColumnState.SortByAsc ? 180f : 0);
    }

    private void Awake()
    {
        FirstUIInit();
    }
}
