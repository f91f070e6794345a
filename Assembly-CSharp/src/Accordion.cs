/*
 * A collapsible header for a UI panel: clicking ExpandButton shows or hides the ExpandItems
 * objects and turns the arrow image. Init sets the label from a localized string, which can be cut
 * to MaxTextLength, and sizes the button to fit the arrow and the text. It then applies the bold
 * or normal style and works out the left and right padding widths. Collapsing passes down to any
 * nested Accordion among the items. Subclasses can add their own setup after Awake through
 * AfterAwake.
 */
using Assets.Scripts.Extensions;
using Assets.Scripts.Controller.Context.Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class Accordion : MonoBehaviour
{
    [Header("Parameters")]
    public float RightMargin;

    public float LeftPadding;

    [Header("Content")]
    public RectTransform LeftPaddingContent;

    public RectTransform RightPaddingContent;

    public Image ExpandImage;

    public Button ExpandButton;

    public IconDefiner ExpandBtnIconDefiner;

    public TMP_Text ExpandButtonText;

    public Sprite ExpandImageBoldLDPI;

    public Sprite ExpandImageBoldHDPI;

    public Sprite ExpandImageNormalLDPI;

    public Sprite ExpandImageNormalHDPI;

    public bool TextStyleBold = true;

    public bool IsExpandable = true;

    public int MaxTextLength = 24;

    public GameObject[] ExpandItems = new GameObject[0];

    public UnityAction OnPanelExpand;

    public UnityAction OnPanelCollapse;

    public UnityAction OnAwake;

    public bool IsExpanded { get; private set; } = true;

    /// <summary>
    /// True while Init is running, including across its awaits, so clicks on ExpandButton are
    /// ignored until the label and layout are done.
    /// </summary>
    protected bool IsResetMode = false;

    /// <summary>
    /// This is async void, so the caller carries on at the first await: IsExpanded and ExpandItems
    /// are already set by then, but the text, size, style and padding are applied later.
    /// </summary>
    public async void Init(string text, bool startExpandState, params GameObject[] expandItems)
    {
        IsResetMode = true;

        IsExpanded = startExpandState;
        ExpandItems = expandItems;
        // A MaxTextLength of zero or less skips CheckLength, so the full localized string is
        // shown.
        ExpandButtonText.text = MaxTextLength > 0 ?
            (await Localization.GetLocalizedStringByValue(text)).CheckLength(MaxTextLength) :
            (await Localization.GetLocalizedStringByValue(text));

        var expandButtonRect = ExpandButton.GetComponent<RectTransform>();
        // This must run after the text is set, because it reads the text's preferred width. For
        // example, a 16 px arrow and 120 px of text give a 136 px button, and SetRightPadding
        // later reads that width.
        expandButtonRect.sizeDelta = new Vector2(ExpandImage.preferredWidth + ExpandButtonText.preferredWidth, expandButtonRect.sizeDelta.y);

        ExpandImage.gameObject.SetActive(IsExpandable);
        // When the panel starts expanded, the items are left as they are; a collapsed start hides
        // them and collapses any nested accordions.
        if (!IsExpanded)
            ChangeItemsExpandState();

        CheckStyle();
        SetLeftPadding();
        SetRightPadding();

        IsResetMode = false;
    }

    public void ChangeExpandedState(bool state, bool notify = true)
    {
        IsExpanded = state;
        ChangeItemsExpandState();

        if (notify)
        {
            if (IsExpanded)
                OnPanelExpand?.Invoke();
            else
                OnPanelCollapse?.Invoke();
        }
    }

    private void ChangeItemsExpandState()
    {
        // The arrow sits at 0 degrees when expanded and at 90 degrees when collapsed.
        ExpandImage.transform.localEulerAngles = new Vector3(0, 0, IsExpanded? 0:90);

        if (ExpandItems != null)
        {
            foreach (GameObject ei in ExpandItems)
            {
                // Only collapsing passes down: a nested Accordion is collapsed with notify on, so
                // its OnPanelCollapse runs too. Expanding just reactivates the objects, and nested
                // panels keep their own collapsed state.
                if(!IsExpanded)
                {
                    var ac = ei.GetComponent<Accordion>();
                    if (ac)
                        ac.ChangeExpandedState(IsExpanded);
                }
                
                ei.gameObject.SetActive(IsExpanded);
            }
        }
    }

    private void CheckStyle()
    {
        ExpandButtonText.fontStyle = TextStyleBold ? FontStyles.Bold : FontStyles.Normal;

        // The Image gets the low-DPI sprite straight away, while the IconDefiner receives both
        // sprites of the chosen pair.
        ExpandImage.sprite = TextStyleBold ? ExpandImageBoldLDPI : ExpandImageNormalLDPI;
        ExpandBtnIconDefiner.ImageLowDPI = TextStyleBold ? ExpandImageBoldLDPI : ExpandImageNormalLDPI;
        ExpandBtnIconDefiner.ImageHighDPI = TextStyleBold ? ExpandImageBoldHDPI : ExpandImageNormalHDPI;
    }

    private void SetLeftPadding()
    {
        if (LeftPaddingContent.sizeDelta.x == LeftPadding)
            return;

        LeftPaddingContent.sizeDelta = new Vector2(LeftPadding, LeftPaddingContent.sizeDelta.y);
    }

    private void SetRightPadding()
    {
        var selfRect = GetComponent<RectTransform>();
        var expandButtonRect = ExpandButton.GetComponent<RectTransform>();

        // Right padding fills whatever width is left. For example, a 300 px panel minus 20 left
        // padding, a 136 px button and a 10 px margin leaves 134 px; a negative result is clamped
        // to 0.
        var newRightPaddingWidth = selfRect.sizeDelta.x - LeftPadding - expandButtonRect.sizeDelta.x - RightMargin;
        if (newRightPaddingWidth < 0)
            newRightPaddingWidth = 0;

        RightPaddingContent.sizeDelta = new Vector2(newRightPaddingWidth, LeftPaddingContent.sizeDelta.y);
    }

    private void Awake()
    {
        ExpandButton.onClick.AddListener(() =>
        {
            if (IsResetMode) return;
            ChangeExpandedState(!IsExpanded);
        });

        // Runs after the click listener has been added, so overrides can rely on the button
        // already being wired.
        AfterAwake();
    }

    protected virtual void AfterAwake() { }

    private void Start()
    {
        // Padding is also computed here, so it is set even when Init is never called.
        SetLeftPadding();
        SetRightPadding();
    }
}
