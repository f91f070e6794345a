/*
 * Adds pointer enter, exit and click entries to an EventTrigger in Start, creating the trigger if
 * the object has none. On enter it can make the child "Text" bold, show the hand cursor, and tint
 * both the text and the child "SVGImage". On exit it undoes these changes. A click can keep the
 * tint through the next exit, or run the exit handling straight away. The child objects are looked
 * up by name on every event, and nothing is cached.
 */
using Assets.Scripts.Extensions;
using Assets.Scripts.Helper.Cursor;
using TMPro;
using Unity.VectorGraphics;
using UnityEngine;
using UnityEngine.EventSystems;

// Changing parameters on MouseEnter
public class HoverButton : MonoBehaviour
{
    public bool BoldCaptionOnHover;
    public bool MouseHandOnHover;
    public bool ChangeTextColorOnHover;
    public bool DontChangeTextColorBackOnClick;
    public bool ButtonIsHideOnClick;
    public bool ShowUnderline;

    public Color ChangeTextColorTo;

    /// <summary>
    /// Saved on each enter and restored on exit. It comes from the text, or from the SVG image when
    /// there is no text.
    /// </summary>
    private Color SourceTextColor;
    /// <summary>
    /// Set by a click when DontChangeTextColorBackOnClick is on, and cleared by the next exit.
    /// </summary>
    private bool Clicked = false;

    private void Start()
    {
        // The new entries are added after any existing ones, so triggers set up in the editor
        // still fire.
        var trigger = gameObject.GetComponent<EventTrigger>();
        if (!trigger)
            trigger = gameObject.AddComponent<EventTrigger>();

        var enter = new EventTrigger.TriggerEvent();
        var eventTriggerEnter = new EventTrigger.Entry();
        enter.AddListener((eventData) => OnMouseEnter());
        eventTriggerEnter.eventID = EventTriggerType.PointerEnter;
        eventTriggerEnter.callback = enter;

        var exit = new EventTrigger.TriggerEvent();
        var eventTriggerExit = new EventTrigger.Entry();
        exit.AddListener((eventData) => OnMouseExit());
        eventTriggerExit.eventID = EventTriggerType.PointerExit;
        eventTriggerExit.callback = exit;

        var click = new EventTrigger.TriggerEvent();
        var eventTriggerClick = new EventTrigger.Entry();
        click.AddListener((eventData) => OnMouseClick());
        eventTriggerClick.eventID = EventTriggerType.PointerClick;
        eventTriggerClick.callback = click;

        trigger.triggers.Add(eventTriggerEnter);
        trigger.triggers.Add(eventTriggerExit);
        trigger.triggers.Add(eventTriggerClick);
    }

    private void OnMouseClick()
    {
        if (DontChangeTextColorBackOnClick)
            Clicked = true;
        // When both flags are on, the click sets Clicked and this call restores the style and
        // cursor but keeps the tint while clearing Clicked. The real pointer exit that follows
        // then restores the colour.
        if (ButtonIsHideOnClick)
            OnMouseExit();
    }

    private void OnMouseEnter()
    {
        if (BoldCaptionOnHover)
        {
            var text = GetTextObject();
            if (text)
                text.fontStyle = FontStyles.Bold;
        }

        if (MouseHandOnHover)
            CursorHelper.EnableMouseHand();

        if (ChangeTextColorOnHover)
        {
            var text = GetTextObject();
            if (text)
            {
                SourceTextColor = text.color;
                text.color = ChangeTextColorTo;
            }

            var image = GetSVGImageObject();
            if (image)
            {
                if (!text)
                    SourceTextColor = image.color;
                image.color = ChangeTextColorTo;
            }
        }
    }

    private void OnMouseExit()
    {
        if (BoldCaptionOnHover)
        {
            var text = GetTextObject();
            if (text)
                text.fontStyle = ShowUnderline ? FontStyles.Underline : FontStyles.Normal;
        }

        if (MouseHandOnHover)
            CursorHelper.DisableMouseHand();

        if (ChangeTextColorOnHover)
        {
            // Skipping here leaves both the text and the image on the hover colour.
            if (DontChangeTextColorBackOnClick && Clicked)
            {
                Clicked = false;
                return;
            }

            var text = GetTextObject();
            if (text)
                text.color = SourceTextColor;

            // The SVG image takes the saved colour (the text's when present), so both end on the same tint.
            var image = GetSVGImageObject();
            if (image)
                image.color = SourceTextColor;
        }
    }

    private TMP_Text GetTextObject()
    {
        var obj = gameObject.FindObject("Text");
        if (obj)
            return obj.GetComponent<TMP_Text>();

        return null;
    }

    private SVGImage GetSVGImageObject()
    {
        var obj = gameObject.FindObject("SVGImage");
        if (obj)
            return obj.GetComponent<SVGImage>();

        return null;
    }

    private void Update()
    {
    }
}
