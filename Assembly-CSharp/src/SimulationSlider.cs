/*
 * Links a slider and a text input that show one axis value. Typed text within the slider's range
 * moves the slider. Out-of-range text turns red and records the nearest bound, which is only
 * written back when a scroll event reaches the input. Moving the slider snaps the value to a step
 * that depends on the range width, then raises OnSliderValueChanged and writes the value into the
 * text. CalculateHomeImagePosition places a home marker along the strip in proportion to a value.
 */
using System;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Extensions;
using Assets.Scripts.Model.Presenters;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class SimulationSlider : MonoBehaviour
{
    public delegate void InputEditedDelegate(float value);

    public event InputEditedDelegate OnSliderValueChanged;

    public Slider Slider;
    public TMP_InputField ValueInputField;
    public TextMeshProUGUI MinValueText;
    public TextMeshProUGUI MaxValueText;
    public TextMeshProUGUI CaptionText;
    public RectTransform HomePosition;
    public RectTransform Handle;

    public NodePresenter NodePresenter { get; set; }
    public float HomeValue { get; set; }
    public float DesignTimeValue { get; set; }
    public Quaternion DefaultRotation { get; set; }
    public Quaternion TargetRotation { get; set; }
    public Quaternion SourceRotation { get; set; }
    public float PreviousValue { get; set; }
    public float t { get; set; }

    private float cachedValue = 0.0f;
    /// <summary>
    /// False only while SetSliderValue writes the value, so that programmatic writes skip snapping.
    /// </summary>
    private bool IsSliderValidationEnabled = true;
    /// <summary>
    /// Set while ValidateSliderValue writes Slider.value, which fires onValueChanged again; that
    /// nested call returns at once.
    /// </summary>
    private bool IsSliderResetMode = false;

    void Start()
    {
        var eventTrigger = ValueInputField.GetComponent<EventTrigger>();
        var scrollHandler = ValueInputField.GetComponent<InputFieldScrollHandler>();

        // Attached to the input's EventTrigger under the Scroll event type; it runs the scroll
        // handler, then validates the text with scrolling set to true.
        EventTrigger.TriggerEvent valueInputFieldFocusLost = new EventTrigger.TriggerEvent();
        valueInputFieldFocusLost.AddListener((eventData) =>
        {
            scrollHandler.OnScroll();
            ValueInputFieldChanged(ValueInputField.text, true);
        });

        EventTrigger.Entry entryFirstNumLeft = new EventTrigger.Entry();
        entryFirstNumLeft.eventID = EventTriggerType.Scroll;
        entryFirstNumLeft.callback = valueInputFieldFocusLost;

        eventTrigger.triggers.Add(entryFirstNumLeft);

        // Typing validates with scrolling set to false, so an out-of-range value only turns the
        // text red.
        ValueInputField.onValueChanged.AddListener((val) =>
        {
            ValueInputFieldChanged(val, false);
        });
        Slider.onValueChanged.AddListener((val) =>
        {
            if (IsSliderResetMode)
            {
                return;
            }

            if (IsSliderValidationEnabled)
            {
                IsSliderResetMode = true;
                val = ValidateSliderValue(val);
                IsSliderResetMode = false;
            }

            OnSliderValueChanged?.Invoke(val);
            SetInputFieldValue(val);
        });
        // The home marker is placed once from HomeValue when the component starts.
        CalculateHomeImagePosition(HomeValue);
    }

    /// <summary>
    /// By default snapping is skipped; pass false to let the slider listener snap the value.
    /// </summary>
    public void SetSliderValue(float val, bool disableValidation = true)
    {
        if (disableValidation)
        {
            IsSliderValidationEnabled = false;
        }

        Slider.value = val;

        if (disableValidation)
        {
            IsSliderValidationEnabled = true;
        }
    }

    public void SetInputFieldValue(float val)
    {
        ValueInputField.text = val.ToString();
    }

    private void ValueInputFieldChanged(string value, bool scrolling)
    {
        float dublValue;
        // Text that cannot be parsed is ignored and keeps its color. For example, with a range of
        // 0 to 100, typing 150 stores 100 and turns the text red; on scroll, both the slider and
        // the text become 100.
        if (MathUtils.ParseRoundStr(value, out dublValue))
        {
            var textTextColored = ValueInputField.gameObject.FindObject("Text")
                .GetComponent<TMPro.TMP_Text>();
            bool isInputValueBetween = dublValue <= Slider.maxValue && dublValue >= Slider.minValue;
            if (dublValue < Slider.minValue)
            {
                cachedValue = Slider.minValue;
                textTextColored.color = new Color(180f / 255.0f, 0f, 0f);
                if (scrolling && !isInputValueBetween)
                {
                    SetSliderValue(cachedValue, true);
                    ValueInputField.text = cachedValue.ToString();
                }
            }
            else if (dublValue > Slider.maxValue)
            {
                cachedValue = Slider.maxValue;
                textTextColored.color = new Color(180f / 255.0f, 0f, 0f);
                if (scrolling && !isInputValueBetween)
                {
                    SetSliderValue(cachedValue, true);
                    ValueInputField.text = cachedValue.ToString();
                }
            }
            else
            {
                textTextColored.color = new Color(50f / 255.0f, 50f / 255.0f, 50f / 255.0f);
                cachedValue = dublValue;
                // The slider listener still raises OnSliderValueChanged and rewrites the text, but
                // it does not snap the value.
                SetSliderValue(dublValue);
            }
        }
    }

    /// <summary>
    /// Widths of 500 or more keep values within 10 of either end and otherwise round to the nearest
    /// 10; Math.Round rounds halves to even, so 345 becomes 340 and 347 becomes 350. Widths from
    /// 100 to 499 round down to a whole number, so 42.7 becomes 42. Narrower ranges keep the value
    /// as it is.
    /// </summary>
    public float ValidateSliderValue(float value)
    {
        //slider jumps 10 value units and skips (downwards) the value that was scrolled
        if (Mathf.Abs(Slider.maxValue - Slider.minValue) >= 500)
        {
            if (Mathf.Abs(Slider.maxValue - value) < 10 || Mathf.Abs(Slider.minValue - value) < 10)
            {
                return value;
            }

            Slider.value = (int)Math.Round(value / 10f) * 10;
        }
        //slider jumps 1 value unit and skips (downwards) the value that was scrolled
        else if (Mathf.Abs(Slider.maxValue - Slider.minValue) >= 100)
        {
            Slider.value = Mathf.FloorToInt(value);
        }
        else
        {
            Slider.value = value;
        }
        return Slider.value;
    }

    public void CalculateHomeImagePosition(float newHomePosition)
    {
        var stripTransform = HomePosition.transform.parent;
        var stripRectTransform = stripTransform.GetComponent<RectTransform>();
        if (stripRectTransform)
        {
            var stripWidth = stripRectTransform.rect.width;
            // The marker's x is the strip's x minus half its width, plus the home value's share of
            // the range times the width; for a strip at 0 that is 200 wide, a range of 0 to 100
            // and a home of 25, that gives -100 + 50 = -50.
            var homePositionStripX = (stripTransform.localPosition.x - stripWidth / 2f);
            var value = (newHomePosition - Slider.minValue);
            var sliderRange = (Slider.maxValue - Slider.minValue);
            var procent = value / sliderRange;
            var normalized = (procent) * (stripWidth);
            var finalPos = homePositionStripX + normalized;
            HomePosition.transform.localPosition = new Vector3(finalPos,
                HomePosition.transform.localPosition.y, HomePosition.transform.localPosition.z);
        }
    }
}
