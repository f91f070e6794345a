/*
 * A selectable filter chip for a filter panel. Init stores the filter data and sets the label,
 * using a localized lookup when the text is a table key and the literal text otherwise. It then
 * applies the initial colour, resizes the button to fit the label and subscribes the data's
 * callback. A click flips the selection and raises OnItemStateChanged with false as its second
 * argument. The owning panel reads Width after awaiting Init to place the chip in a row.
 */
using Assets.Scripts.Controller.Context.Localization;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Localization.Tables;
using UnityEngine.UI;

public class FilterItem : MonoBehaviour
{
    public Color DefaultColor;

    public Color SelectedColor;

    public Button BtnFilter;

    public TMP_Text TextComponent;

    public Outline ImageOutline;

    /// <summary>
    /// Raised with the new selected state and a flag that is false for a click. Init adds the
    /// data's callback with +=, so calling Init twice on one item adds it twice.
    /// </summary>
    public UnityAction<bool, bool> OnItemStateChanged;
    
    /// <summary>
    /// Writing this field directly skips the recolouring done by IsSelected.
    /// </summary>
    public bool m_IsSelected = false;

    /// <summary>
    /// Kept so LocalizeText can resolve the label again later.
    /// </summary>
    private string LocalizableText = "";

    public bool interactable
    {
        get
        {
            return BtnFilter.interactable;
        }
        set
        {
            BtnFilter.interactable = value;
        }
    }

    public bool IsSelected
    {
        get
        {
            return m_IsSelected;
        }
        set
        {
            m_IsSelected = value;

            // The outline and the text share one colour, SelectedColor or DefaultColor.
            ImageOutline.effectColor = TextComponent.color = value ? SelectedColor : DefaultColor;
        }
    }

    public float Width
    {
        get
        {
            float width = 0;
            try
            {
                // Width is the rect width plus the outline offset on both sides. For example, 80
                // plus 2 × 1 gives 82.
                width = GetComponent<RectTransform>().sizeDelta.x + ImageOutline.effectDistance.x * 2;
            }
            catch (System.Exception)
            {
                //Silent
            }

            // Stays 0 if reading the RectTransform or the outline threw.
            return width;
        }
    }

    public FilterItemsPanel.FilterData FilterData { get; private set; }

    /// <summary>
    /// The caller awaits it, so the width it reads afterwards includes the localized text and the
    /// final resize.
    /// </summary>
    public async Task Init(FilterItemsPanel.FilterData filterData)
    {
        FilterData = filterData;
        
        LocalizableText = filterData.Text;
        await LocalizeText();

        // Recolours without raising OnItemStateChanged, and the callback is only added afterwards,
        // so the initial state is not reported back.
        IsSelected = filterData.State;

        GetComponent<DynamicButtonSize>().Resize(true);

        OnItemStateChanged += filterData.OnStateChanged;
    }

    public async Task LocalizeText()
    {
        if (Localization.IsLocalizableTableKey(LocalizableText))
        {
            TextComponent.SetText(await Localization.GetLocalizedString(LocalizableText));
        }
        else
        {
            TextComponent.SetText(LocalizableText);
        }

        // Resizes after every text change so the button fits the new label's length.
        GetComponent<DynamicButtonSize>().Resize(true);
    }

    private void Start()
    {
        BtnFilter.onClick.AddListener(delegate ()
        {
            // Clears the UI selection before toggling.
            EventSystem.current.SetSelectedGameObject(null);

            IsSelected = !IsSelected;
            OnItemStateChanged?.Invoke(IsSelected, false);
        });
    }

    private void Update()
    {

    }
}
