/*
 * Colours a TMP_InputField to show whether its contents are valid, and bolds the text to mark an
 * updated value. The child text, placeholder and Outline are found lazily on first use and cached.
 */
using Assets.Scripts.Extensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InputFieldValidationVis : MonoBehaviour
{
    public Color InvalidColor = new Color(180.0f / 255, 0.0f / 255, 0.0f / 255, 1);
    public Color ValidColor = new Color(50.0f / 255, 50.0f / 255, 50.0f / 255, 1);
    /// <summary>
    /// The Outline getter overwrites this with the outline's own colour on its first lookup, so
    /// that colour is restored when the field becomes valid again.
    /// </summary>
    private Color DefaultOutlineColor = new Color(215.0f / 255, 215.0f / 255, 215.0f / 255, 1);

    private TMP_InputField m_InputField;
    private TMP_Text m_Text;
    private TMP_Text m_PlaceHolder;
    private Outline m_Outline;

    private TMP_InputField InputField
    {
        get
        {
            if (!m_InputField)
            {
                m_InputField = GetComponent<TMP_InputField>();
            }

            return m_InputField;
        }
    }

    private TMP_Text Text
    {
        get
        {
            if (!m_Text)
            {
                // This assumes a child named "Text" exists, since ChangeVisual uses the result
                // without a check.
                GameObject text = InputField.gameObject.FindObject("Text");
                m_Text = text.GetComponent<TMP_Text>();
            }

            return m_Text;
        }
    }

    private TMP_Text PlaceHolder
    {
        get
        {
            if (!m_PlaceHolder)
            {
                GameObject text = InputField.gameObject.FindObject("Placeholder");
                m_PlaceHolder = text.GetComponent<TMP_Text>();
            }

            return m_PlaceHolder;
        }
    }

    private Outline Outline
    {
        get
        {
            if (!m_Outline)
            {
                m_Outline = InputField.GetComponent<Outline>();

                if (m_Outline)
                {
                    DefaultOutlineColor = m_Outline.effectColor;
                }
            }

            return m_Outline;
        }
    }

    public void ChangeVisual(bool isValid)
    {
        Text.color = isValid ? ValidColor : InvalidColor;

        if (PlaceHolder)
        {
            // The placeholder uses the same hue as the text but more transparent: alpha 128/255
            // when valid and 165/255 when invalid.
            PlaceHolder.color = isValid ? new Color(ValidColor.r, ValidColor.g, ValidColor.b, 128.0f / 255) : new Color(InvalidColor.r, InvalidColor.g, InvalidColor.b, 165.0f / 255);
        }

        if (Outline)
        {
            Outline.effectColor = isValid ? DefaultOutlineColor : InvalidColor;
        }
    }

    public void MarkFieldUpdated(bool isUpdated)
    {
        // This changes only the entered text's style, not the colours set by ChangeVisual.
        Text.fontStyle = isUpdated ? FontStyles.Bold : FontStyles.Normal;
    }
}
