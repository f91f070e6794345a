/*
 * Resizes the RectTransform of the TMP_Text on the same object so that it fits its text. Awake
 * caches the component and sizes it once. Update resizes it again only when the text string
 * differs from the last one seen. When DynamicWidth is set, it takes precedence and DynamicHeight
 * is ignored.
 */
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Helper.Data;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Tables;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Assets.Scripts.Helper;
using UnityEngine.Localization.Components;

public class TMPTextDynamicSize: MonoBehaviour 
{
    public bool DynamicWidth = true;
    public bool DynamicHeight;
    public float MinHeight;
    public float MinWidth;

    private string LastText = "";

    private TMP_Text TextComponent;

    /// <summary>
    /// Only one dimension changes and the other keeps its value. Width comes from the preferred
    /// size of the current text and height from preferredHeight, and each is raised to its minimum.
    /// For example, a preferred width of 40 with MinWidth 60 gives 60.
    /// </summary>
    public void CheckSize()
    {
        if (DynamicWidth)
        {
            float width = TextComponent.GetPreferredValues(TextComponent.text).x;

            if (width < MinWidth)
            {
                width = MinWidth;
            }

            TextComponent.rectTransform.sizeDelta = new Vector2(width, TextComponent.rectTransform.sizeDelta.y);
        }
        else if (DynamicHeight)
        {
            float height = TextComponent.preferredHeight;

            if (height < MinHeight)
            {
                height = MinHeight;
            }

            TextComponent.rectTransform.sizeDelta = new Vector2(TextComponent.rectTransform.sizeDelta.x, height);
        }
    }

    void Awake()
    {
        TextComponent = GetComponent<TMP_Text>();

        LastText = TextComponent.text;

        CheckSize();
    }

    void Update()
    {
        // Only a change in the string triggers a resize; changing the font or font size alone does
        // not.
        if (LastText != TextComponent.text)
        {
            LastText = TextComponent.text;

            CheckSize();
        }
    }
}
