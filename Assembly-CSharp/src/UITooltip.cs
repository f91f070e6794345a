/*
 * Gives a UI element a delayed tooltip that follows the mouse. Start creates the tooltip prefab
 * under this object and hides it. It then waits for localization, routes localized string updates
 * into ChangeText, and adds PointerEnter and PointerExit entries to an EventTrigger. Pointer enter
 * starts a coroutine that waits Delay, sets the label and raises wantShow. LateUpdate then places
 * the panel and activates it one frame later. Pointer exit, loss of application focus or
 * HideToolTip clear the flags and deactivate the tooltip.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Helper.Data;
using System;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Components;
using UnityEngine.Localization.Tables;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Assets.Scripts.Helper;

public class UITooltip : MonoBehaviour
{
    [SerializeField]
    private LocalizedString m_StringReference = new LocalizedString();

    public LocalizedString StringReference
    {
        get
        {
            return m_StringReference;
        }

        set
        {
            m_StringReference = value;
        }
    }

    private readonly float Delay = 1.0f; // in seconds
    public string Text;
    public string PhraseString;
    /// <summary>
    /// Invoked on pointer enter just before ShowToolTip, so a handler can set Text before the
    /// empty-text check.
    /// </summary>
    public UnityEngine.Events.UnityAction HandleBeforeShow;
  

    private GameObject ToolTip;
    private RectTransform PanelRectTransform;
    private TMP_Text TooltipText;

    private LocalizeStringEvent LocalizeStringEvent;

    /// <summary>
    /// wantHide cancels a pending delayed show, wantShow tells LateUpdate to display the tooltip,
    /// and skippedFrame records that one LateUpdate has passed since wantShow was set.
    /// </summary>
    private bool wantHide = false;
    private bool wantShow = false;
    private bool skippedFrame = false;

    private async void Start()
    {
        var tooltip = PrefabsContext.Instance.ToolTipContentPrefab;

        var o = Instantiate(tooltip);
        o.GetComponent<RectTransform>().SetParent(transform, false);

        // The prefab's first child is the tooltip object, and that object's first child holds the
        // panel RectTransform.
        ToolTip = o.transform.GetChild(0).gameObject;
        PanelRectTransform = ToolTip.transform.GetChild(0).GetComponent<RectTransform>();
        TooltipText = ToolTip.GetComponentInChildren<TMP_Text>();

        // Hiding here also sets wantHide before any pointer event is wired.
        HideToolTip();

        // Waits one frame at a time; until this loop ends no trigger entries exist, so hovering
        // does nothing.
        while (Localization.IsInitialized == false)
        {
            await Task.Yield();
        }

        LocalizeStringEvent = o.GetComponent<LocalizeStringEvent>();
        LocalizeStringEvent.StringReference = m_StringReference;
        // The listener re-runs ChangeText whenever the localized string is refreshed.
        LocalizeStringEvent.OnUpdateString.AddListener(ChangeText);

        // The string is also fetched once directly, so Text is filled without waiting for an
        // update event.
        if (!LocalizeStringEvent.StringReference.IsEmpty)
        {
            string value = await Localization.GetLocalizedString(LocalizeStringEvent.StringReference.TableEntryReference.KeyId);
            ChangeText(value);
        }

        // An existing EventTrigger is reused, and the new entries are appended to its list.
        EventTrigger trigger = gameObject.GetComponent<EventTrigger>();
        if (!trigger)
        {
            trigger = gameObject.AddComponent<EventTrigger>();
        }

        EventTrigger.TriggerEvent triggerEvent = new EventTrigger.TriggerEvent();
        EventTrigger.Entry showTriggerEntry = new EventTrigger.Entry();
        triggerEvent.AddListener((eventData) => { HandleBeforeShow?.Invoke(); ShowToolTip(); });
        showTriggerEntry.eventID = EventTriggerType.PointerEnter;
        showTriggerEntry.callback = triggerEvent;

        EventTrigger.TriggerEvent triggerEvent2 = new EventTrigger.TriggerEvent();
        EventTrigger.Entry hideTriggerEntry = new EventTrigger.Entry();
        triggerEvent2.AddListener((eventData) => { HideToolTip(); });
        hideTriggerEntry.eventID = EventTriggerType.PointerExit;
        hideTriggerEntry.callback = triggerEvent2;

        trigger.triggers.Add(showTriggerEntry);
        trigger.triggers.Add(hideTriggerEntry);
    }

    /// <summary>
    /// Call this only after Start has assigned LocalizeStringEvent.
    /// </summary>
    public async void UpdateLocalization()
    {
        if (!LocalizeStringEvent.StringReference.IsEmpty)
        {
            string value = await Localization.GetLocalizedString(LocalizeStringEvent.StringReference.TableEntryReference.KeyId);
            ChangeText(value);
        }
    }

    /// <summary>
    /// Resolves the name first, then resolves the phrase only when PhraseString is non-empty. Text
    /// is set only after the awaits finish, so an open tooltip keeps its old label until
    /// ForceUpdateText is called.
    /// </summary>
    public async void ChangeText(string value)
    {
        var str = CAMNameResolver.ResolveCAMName(value);
        Text = PhraseString != null && PhraseString.Length > 0  ? await PhraseResolver.ResolvePhrase(str, PhraseString) : str;
    }

    public bool Visible()
    {
        if (ToolTip == false)
        {
            return false;
        }

        return ToolTip.activeSelf;
    }

    public void ForceUpdateText()
    {
        // Does nothing before Start has created the label.
        if (TooltipText == false)
        {
            return;
        }

        TooltipText.text = Text;
    }

    public void ShowToolTip(bool delayed = true)
    {
        // With empty Text, hovering shows nothing.
        if (Text == null || Text.Length == 0)
        {
            return;
        }
        // Clearing wantHide lets the new coroutine show the tooltip; a later HideToolTip sets it
        // again and the coroutine stops after its wait.
        wantHide = false;
        // The text is captured now, so later changes to Text do not affect this show.
        StartCoroutine(ShowToolTipDelayed(delayed ? Delay : 0, Text));
    }

    private System.Collections.IEnumerator ShowToolTipDelayed(float time, string text)
    {
        yield return new WaitForSeconds(time);

        if (wantHide)
        {
            yield break;
        }

        // A Dropdown whose list is open, found as a child named "Dropdown List", gets no tooltip.
        Dropdown fromDropdown = gameObject.GetComponent<Dropdown>();
        if (fromDropdown != null && gameObject.transform.Find("Dropdown List") != null)
        {
            yield break;
        }

        TooltipText.text = text;

        wantShow = true;
    }

    public void HideToolTip()
    {
        if (ToolTip != null && ToolTip.activeSelf)
        {
            ToolTip.SetActive(false);
        }

        wantShow = false;
        wantHide = true;
        skippedFrame = false;
    }

    void OnApplicationFocus(bool isFocused)
    {
        // Losing application focus hides the tooltip unless a hide is already in effect.
        if (!isFocused)
        {
            if (!wantHide)
            {
                HideToolTip();
            }
        }
    }

    void LateUpdate()
    {
        if (!wantShow)
        {
            return;
        }

        if (wantShow)
        {
            // The position is refreshed every frame while wantShow is set, so the panel follows
            // the cursor.
            ChangePosition();

            if (!ToolTip.activeSelf)
            {
                // Skip the first frame to give a chance to update the tooltip size
                if (skippedFrame)
                {
                    // The panel is parked at the origin during the activation frame, and the next
                    // LateUpdate moves it to the cursor using its updated size.
                    MakeInvisible();
                    ToolTip.SetActive(true);
                }
                else
                {
                    skippedFrame = true;
                }
            }
        }
    }

    private void ChangePosition()
    {
        // Uses the same placement as GameObjectTooltip: the panel is shifted left when it would
        // pass the right screen edge, and it sits below the cursor by half its height plus
        // CursorSize.
        PanelRectTransform.anchoredPosition = new Vector2((PanelRectTransform.sizeDelta.x / 2), PanelRectTransform.anchoredPosition.y);

        float delta = Screen.width - Input.mousePosition.x - PanelRectTransform.sizeDelta.x * PublicConstants.ScaleFactor;
        PanelRectTransform.transform.position = new Vector3(Input.mousePosition.x + PanelRectTransform.sizeDelta.x * PublicConstants.ScaleFactor / 2 + (delta < 0 ? delta : 0),
                                                            Input.mousePosition.y - PanelRectTransform.sizeDelta.y * PublicConstants.ScaleFactor / 2 - PublicConstants.CursorSize + 0, 0);
    }

    private void MakeInvisible()
    {
        PanelRectTransform.transform.position = new Vector3(0, 0, 0);
    }
}
