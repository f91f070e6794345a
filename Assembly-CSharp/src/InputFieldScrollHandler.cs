/*
 * Lets the mouse wheel step the value of the currently selected UI control. A TMP_InputField's
 * number goes up or down by wheel amount times a step size. A TMP_Dropdown moves one option per
 * wheel event. OnScroll does nothing when the wheel axis is zero or nothing is selected.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// This script changes the value of the selected object by ScrollWheel Up/Down
/// </summary>
public class InputFieldScrollHandler : MonoBehaviour
{
    public int Scale = 100;

    public void OnScroll()
    {
        float dir = Input.GetAxis("Mouse ScrollWheel");

        if (dir != 0)
        {
            int step = Scale;

            // Control is checked after Shift, so holding both gives 1000.
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                step = 10;
            }

            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
            {
                step = 1000;
            }

            var field = EventSystem.current.currentSelectedGameObject;
            if (field != null)
            {
                if (field.GetComponent<TMP_InputField>() != null)
                {
                    var tmpInputField = field.GetComponent<TMP_InputField>();

                    // For example, with text "5", dir 0.1 and step 100, the number becomes 15,
                    // rounded to two decimals. Text that does not parse is left untouched.
                    if (MathUtils.ParseRoundStr(tmpInputField.text, out float number, 2))
                    {
                        number += dir * step;
                        tmpInputField.text = MathUtils.RoundFloat(number, 2).ToString();
                    }
                }
                else if (field.GetComponent<TMP_Dropdown>() != null)
                {
                    var dropdown = field.GetComponent<TMP_Dropdown>();
                    // Scrolling down (negative) moves to the next option, and scrolling up moves
                    // to the previous one, stopping at 0.
                    if (dir < 0)
                    {
                        if (dropdown.value < dropdown.options.Count)
                        {
                            dropdown.value = dropdown.value + 1;
                        }
                    }
                    else
                    {
                        if (dropdown.value > 0)
                        {
                            dropdown.value = dropdown.value - 1;
                        }
                    }
                }
            }
        }
    }
}
