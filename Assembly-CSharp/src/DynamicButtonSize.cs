/*
 * Sets this RectTransform's width to the preferred width of the child text plus its left and right
 * margins, optionally capped at MaxSize. With CheckIfTextChanged on, it checks the text every
 * frame and resizes when it changes.
 */
using Assets.Scripts.Extensions;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DynamicButtonSize : MonoBehaviour
{
    public bool CheckForMaxSize { get; set; } = true;

    public bool CheckIfTextChanged;
    public float MaxSize;

    /// <summary>
    /// Starts empty, so the first frame with non-empty text triggers a resize.
    /// </summary>
    private string OldText = "";

    private RectTransform Button_RectTransform { 
        get
        {
            if (!m_Button_RectTransform)
                m_Button_RectTransform = GetComponent<RectTransform>();
            return m_Button_RectTransform;
        }
    }
    private RectTransform m_Button_RectTransform;
    private TMP_Text Text
    {
        get
        {
            if (!m_Text)
                m_Text = GetComponentInChildren<TMP_Text>();
            return m_Text;
        }
    }
    private TMP_Text m_Text;

    private void Update()
    {
        if (CheckIfTextChanged)
            if (OldText != Text.text)
            {
                Resize(CheckForMaxSize);
                OldText = Text.text;
            }
    }

    public void Resize(bool checkForMaxSize = true)
    {
        // The argument overwrites the property, so later resizes triggered from Update use the
        // same cap setting.
        if (CheckForMaxSize != checkForMaxSize)
            CheckForMaxSize = checkForMaxSize;

        // margin.x and margin.z are the TMP left and right margins; for example, 10 + 200 + 10
        // gives 220.
        float buttonSize = Text.margin.x +
            Text.GetPreferedWidthSafely() +
            Text.margin.z;

        // A MaxSize of 0 or less turns the cap off; with MaxSize set to 150, the 220 above becomes
        // 150.
        if (CheckForMaxSize && MaxSize > 0 && 
            buttonSize > MaxSize)
            buttonSize = MaxSize;

        Button_RectTransform.sizeDelta = new Vector2(buttonSize, Button_RectTransform.sizeDelta.y);
    }
}
