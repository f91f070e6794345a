/*
 * Renders one numbered page button: Init fixes its default number and click callback, and
 * DataTable shifts Index to slide the window. The Index and IsSelected setters keep the label and
 * outline in step. A click flips the outline and reports Index, after which DataTable resets
 * IsSelected on every button.
 */
using Assets.Scripts.Extensions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DataTablePageButton : MonoBehaviour
{
    public Button Button;
    public Outline Outline;
    public TMPro.TMP_Text Text;
    public int DefaultIndex { get; private set; } = -1;
    public int m_Index = -1;
    private UnityAction<int> OnPageSelected = null;
    private bool m_IsSelected = false;
    
    public int Index
    {
        get { return m_Index; }
        set
        {
            m_Index = value;
            Text.text = value.ToString();
        }
    }

    public bool IsSelected
    {
        get { return m_IsSelected; }
        set
        {
            Outline.enabled = value;
            m_IsSelected = value;
        }
    }

    public void Init(int idx, UnityAction<int> onPageSelectedCallback)
    {
        DefaultIndex = idx;
        Index = idx;
        OnPageSelected = onPageSelectedCallback;
    }
    
    void Start()
    {
        Button.onClick.AddListener(() =>
        {
            // Clicking the current page first removes its outline, but ChangeCurrentPage accepts
            // that page and turns the outline back on.
            IsSelected = !IsSelected;
            OnPageSelected?.Invoke(Index);
        });
    }
}
