/*
 * An Accordion with a whole-number input field: Init also fills the field and caches the value.
 * Each edit is checked, shown as valid or invalid, and valid numbers are sent to
 * OnFieldValueChanged.
 */
using TMPro;
using UnityEngine.Events;
using UnityEngine;

public class NumberInputFieldAccordion : Accordion
{
    public TMP_InputField InputFieldValue;

    public bool IsNaturalNumbers = true;

    public event UnityAction<int> OnFieldValueChanged;

    private int CachedFieldValue;

    public void Init(string text, bool startExpandState, int inputFieldVal, params GameObject[] expandItems)
    {
        // The base Init returns at its first await, so this method's own IsResetMode block is what
        // silences the field assignment below.
        base.Init(text, startExpandState, expandItems);

        IsResetMode = true;

        CachedFieldValue = inputFieldVal;
        // Setting text fires onValueChanged, and IsResetMode makes the listener skip it.
        InputFieldValue.text = inputFieldVal.ToString();

        IsResetMode = false;
    }

    public void ResetToCachedValues()
    {
        // IsResetMode is not set here, so the listener runs and can send the cached value to
        // OnFieldValueChanged.
        InputFieldValue.text = CachedFieldValue.ToString();
    }

    protected override void AfterAwake()
    {
        // The validator is fetched once from the input field's object.
        var validator = InputFieldValue.GetComponent<InputFieldValidationVis>();
        InputFieldValue.onValueChanged.AddListener((value) =>
        {
            if (IsResetMode) return;

            if (value == null || value.Length == 0)
            {
                validator.ChangeVisual(false);
                return;
            }

            int valAsInt;
            // Text that cannot be parsed, such as "abc" or a number outside the int range, leaves
            // the visual unchanged and raises nothing.
            if (int.TryParse(value, out valAsInt))
            {
                // With IsNaturalNumbers on, "0" or "-3" is marked invalid and is not passed on.
                if (IsNaturalNumbers && valAsInt <= 0)
                {
                    validator.ChangeVisual(false);
                    return;
                }

                validator.ChangeVisual(true);
                OnFieldValueChanged?.Invoke(valAsInt);
            }
        });
    }
}
