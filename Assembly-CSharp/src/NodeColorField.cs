/*
 * A Unity UI row that edits one color through a hex text field, a swatch image, an alpha
 * percentage field, a pair of visibility buttons and a color wheel panel that opens while the hex
 * field has focus. Init wires these controls to each other and to the OnColorChanged,
 * OnColorAlphaChanged and OnVisChanged events. Several bool flags stop one control's programmatic
 * update from echoing back through another's listener. Update shows the wheel when the hex field
 * gains focus and starts a short delayed hide once focus leaves, unless the pointer is over or
 * dragging the wheel.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System;
using System.Collections;
using Assets.Scripts.Common.Utils;
using static Assets.Scripts.Extensions.StructuresExtensions;

public class NodeColorField : MonoBehaviour
{
    private Color m_Color = Color.gray;

    public Color Color
    {
        get { return m_Color; }
        set { ChangeColor(value); }
    }

    /// <summary>
    /// With the wheel panel open, the color goes to the wheel and OnColorChanged is raised. With it
    /// closed, only the hex text and swatch change, with the hex listener blocked so it doesn't
    /// push the value back into the wheel; for example, Color.red becomes "#FF0000".
    /// </summary>
    public void ChangeColor(Color color, bool notify = false)
    {
        m_Color = color;
        if (ColorSelector)
        {
            if (ColorSelector.activeSelf)
            {
                ColorWheel?.PickColor(m_Color);
                OnColorChanged(m_Color);
            }
            else
            {
                blockHexColorInputOnValueChanged = true;
                HexColorInput.text = "#" + ColorUtility.ToHtmlStringRGB(m_Color);
                ColorImage.color = m_Color;
                blockHexColorInputOnValueChanged = false;
            }
        }
    }

    public TMP_Text CaptionLabel;
    public Image ColorImage;
    public TMP_InputField ColorAlphaInput;
    public Button BtnVisDisabled, BtnVisEnabled;
    public TMP_InputField HexColorInput;
    public GameObject ColorSelector;
    /// <summary>
    /// Set while code rewrites the alpha text, so the alpha and visibility listeners ignore that
    /// change.
    /// </summary>
    bool IsResetMode = false;
    /// <summary>
    /// Set when Update opens the wheel; a pending delayed hide sees it, cancels itself and clears
    /// it.
    /// </summary>
    bool wantShowColorWheel = false;
    bool hidingColorWheel = false;
    bool blockColorWheelOnColorChanged = false;
    bool blockHexColorInputOnValueChanged = false;

    public event UnityAction<Color> OnColorChanged;
    public event UnityAction<bool> OnVisChanged;
    public event UnityAction<float> OnColorAlphaChanged;

    ColorWheelControl m_colorWheel;
    /// <summary>
    /// Fetched lazily from ColorSelector and cached; the Init listeners read m_colorWheel directly,
    /// so they rely on this getter having run first, which Init does when it subscribes to the
    /// wheel.
    /// </summary>
    ColorWheelControl ColorWheel
    {
        get
        {
            if (!m_colorWheel)
            {
                m_colorWheel = ColorSelector.GetComponent<ColorWheelControl>();
            }
            return m_colorWheel;
        }
    }

    public void Init(Color color, string caption, float colorAlpha, bool visible)
    {
        this.Color = color;
        CaptionLabel.text = caption;
        // Alpha arrives in 0..1 and is shown as a percentage, e.g. 0.25 becomes "25%".
        ColorAlphaInput.text = (colorAlpha * 100).ToString() + "%";
        BtnVisEnabled.gameObject.SetActive(visible);

        // Alpha is dropped so the swatch and field hold only RGB. Setting Color with the wheel
        // open calls PickColor, and the block flag makes any re-entry of this handler do nothing.
        // Reselecting the hex field keeps it focused so Update leaves the wheel open.
        ColorWheel.OnColorChanged += (Color32 _) =>
        {
            if (!blockColorWheelOnColorChanged)
            {
                blockHexColorInputOnValueChanged = true;
                HexColorInput.text = "#" + ColorUtility.ToHtmlStringRGB(m_colorWheel.Color);
                blockHexColorInputOnValueChanged = false;
                Color col = new Color(m_colorWheel.Color.r, m_colorWheel.Color.g, m_colorWheel.Color.b);
                ColorImage.color = col;
                blockColorWheelOnColorChanged = true;
                Color = col;
                blockColorWheelOnColorChanged = false;
                HexColorInput.Select();
            }
        };
        ColorImage.GetComponent<EventTrigger>().AddListener(EventTriggerType.PointerClick, (a) =>
        {
            HexColorInput.Select();
        });
        HexColorInput.onValueChanged.AddListener((value) =>
        {
            if (blockHexColorInputOnValueChanged)
            {
                return;
            }
            // Only the full seven-character "#RRGGBB" form moves the wheel, so partial typing does
            // nothing; picking is skipped when the wheel already holds that color.
            if (value.Length == 7 && ColorUtility.TryParseHtmlString(value, out Color col))
            {
                if (!m_colorWheel.Color.Equals(col))
                {
                    m_colorWheel.PickColor(col);
                }
            }
        });
        ColorAlphaInput.onValueChanged.AddListener((value) =>
        {
            if (IsResetMode)
            {
                return;
            }
            string str = ColorAlphaInput.text;
            // An empty field or a lone "%" is replaced with "100".
            if (str == null || str.Length == 0 || (str.Length == 1 && str.Equals("%")))
            {
                ColorAlphaInput.text = "100";
                return;
            }
            if (str.EndsWith("%"))
            {
                str = str.Substring(0, str.Length - 1);
            }
            float max = 100;
            float min = 0;
            // The number is rounded to two decimals and clamped to 0..100, e.g. "150%" becomes
            // "100%" and reports 1.0, while "42.5" becomes "42.5%" and reports 0.425.
            if (MathUtils.ParseRoundStr(str, out var alpha, 2))
            {
                if (alpha > max)
                    alpha = max;
                if (alpha < min)
                    alpha = min;

                IsResetMode = true;
                ColorAlphaInput.text = alpha.ToString() + "%";
                IsResetMode = false;
                OnColorAlphaChanged?.Invoke(1f * alpha / 100);
            }
        });
        BtnVisDisabled.onClick.AddListener(() =>
        {
            if (IsResetMode)
            {
                return;
            }
            // Clicking the hidden-state button swaps to the visible-state button and reports true;
            // the other button does the reverse.
            BtnVisDisabled.gameObject.SetActive(false);
            BtnVisEnabled.gameObject.SetActive(true);
            OnVisChanged?.Invoke(true);
        });
        BtnVisEnabled.onClick.AddListener(() =>
        {
            if (IsResetMode)
            {
                return;
            }
            BtnVisDisabled.gameObject.SetActive(true);
            BtnVisEnabled.gameObject.SetActive(false);
            OnVisChanged?.Invoke(false);
        });
    }

    /// <summary>
    /// Scroll up/down => increase/decrease alpha value
    /// </summary>
    public void ScrollColorAlpha()
    {
        float val = Input.GetAxis("Mouse ScrollWheel");
        if (val != 0)
        {
            string str = ColorAlphaInput.text;
            if (str.EndsWith("%"))
            {
                str = str.Substring(0, str.Length - 1);
            }
            // One scroll unit equals 100 percentage points, so an axis value of 0.1 moves alpha by
            // 10. The result is written without "%", which makes the alpha listener append it and
            // report the new value.
            float step = 100;
            float max = 100;
            float min = 0;
            if (MathUtils.ParseRoundStr(str, out var alpha, 2))
            {
                alpha += (val * step);
                if (alpha > max)
                    alpha = max;
                if (alpha < min)
                    alpha = min;

                ColorAlphaInput.text = (MathUtils.RoundFloat(alpha, 2)).ToString();
            }
        }
    }

    IEnumerator HideColorWheelDelayed(float time)
    {
        yield return new WaitForSeconds(time);
        hidingColorWheel = true;
        // Focus returning to the hex field, or the pointer still over or dragging the wheel,
        // cancels this hide.
        if (wantShowColorWheel || m_colorWheel.IsMouseOver || m_colorWheel.IsDragging)
        {
            wantShowColorWheel = false;
            hidingColorWheel = false;
            yield break;
        }
        if (ColorSelector.activeInHierarchy)
        {
            ColorSelector.SetActive(false);
        }
        hidingColorWheel = false;
    }

    void Update()
    {
        if (HexColorInput.isFocused)
        {
            if (!ColorSelector.activeInHierarchy)
            {
                wantShowColorWheel = true;
                ColorSelector.SetActive(true);
                // The wheel handler is blocked so loading the current color into the newly opened
                // wheel doesn't write back into this field.
                blockColorWheelOnColorChanged = true;
                ColorWheel.PickColor(this.Color);
                blockColorWheelOnColorChanged = false;
            }
        }
        else if (!hidingColorWheel)
        {
            if (ColorSelector.activeInHierarchy)
            {
                // While the pointer is on or dragging the wheel, focus is returned to the hex
                // field so the panel stays open.
                if (!m_colorWheel.IsMouseOver && !m_colorWheel.IsDragging)
                {
                    StartCoroutine(HideColorWheelDelayed(0.01f));
                }
                else
                {
                    HexColorInput.Select();
                }
            }
        }
    }
}
