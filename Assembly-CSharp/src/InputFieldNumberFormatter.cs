/*
 * Normalises a TMP_InputField's number when editing ends and re-centres its text and caret
 * horizontally. Child "Text", "Placeholder" and "Caret" objects are looked up lazily by name
 * through the cached property getters. On the first access the cache fills, and later calls reuse
 * it.
 */
using Assets.Scripts.Extensions;
using System;
using System.Globalization;
using TMPro;
using UnityEngine;

public class InputFieldNumberFormatter : MonoBehaviour
{
    private TMP_InputField m_InputField;
    private TMP_Text m_Text;
    private TMP_Text m_PlaceHolder;
    private TMP_SelectionCaret m_SelectionCaret;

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

    private TMP_SelectionCaret SelectionCaret
    {
        get
        {
            if (!m_SelectionCaret)
            {
                GameObject caret = InputField.gameObject.FindObject("Caret");
                m_SelectionCaret = caret.GetComponent<TMP_SelectionCaret>();
            }

            return m_SelectionCaret;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnEndEdit()
    {
        // Commas are treated as decimal points, so "1,5" and "1.5" both parse to 1.5 under the
        // invariant culture.
        var inputString = InputField.text;

        var number = 0.0;
        try
        {
            number = Double.Parse(inputString.Replace(',', '.').Trim(), CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            // If parsing fails, number stays 0, so the field is rewritten as "0".
            Assets.Scripts.Controller.Common.MLogger.Log(
                "Invalid value " + inputString,
                Assets.Scripts.Controller.Common.LogLevels.Info,
                true);
        }
        // The decimal ToString uses the current culture, so a comma separator can come back. The
        // Replace turns it into a point again.
        var resString = Convert.ToDecimal(number).ToString();

        InputField.text = resString.Replace(',', '.');

        if (Text)
        {
            // force shift Text to center
            Text.rectTransform.offsetMin = new Vector2(0, Text.rectTransform.offsetMin.y);
            Text.rectTransform.offsetMax = new Vector2(0, Text.rectTransform.offsetMax.y);
        }

        if (SelectionCaret)
        {
            // force shift Caret to center
            SelectionCaret.rectTransform.offsetMin = new Vector2(0, SelectionCaret.rectTransform.offsetMin.y);
            SelectionCaret.rectTransform.offsetMax = new Vector2(0, SelectionCaret.rectTransform.offsetMax.y);
        }
    }
}
