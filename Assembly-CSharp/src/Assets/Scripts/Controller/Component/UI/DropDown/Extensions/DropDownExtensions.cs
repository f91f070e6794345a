/*
 * Extension methods for TMP_Dropdown that act only when the dropdown carries a LocalizeDropdown
 * component; a destroyed or null dropdown, or one without that component, is left untouched.
 */
using Assets.Scripts.Common;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Controller.Component.UI.DropDown.Extensions
{
    public static class DropDownExtensions
    {
        /// <summary>
        /// Localize the drop-down options if it contain <see cref="LocalizeDropdown"/> component
        /// </summary>
        /// <param name="dropdown"></param>
        /// <param name="localizeCompletedHandle">Unity Action fired on localization is completed</param>
        public static void LocalizeDropDown(this TMP_Dropdown dropdown, MonoBehaviour source, UnityAction localizeCompletedHandle = null)
        {
            if (!dropdown)
                return;

            var localizeComponent = dropdown.GetComponent<LocalizeDropdown>();
            if (localizeComponent)
            {
                var populateOperation = new CoroutineTask(localizeComponent.PopulateDropdown(), false);
                // The completion handler runs whatever value Finished passes, and a null handler
                // is skipped.
                populateOperation.Finished += (compl) => localizeCompletedHandle?.Invoke();
                populateOperation.Start();
            }
        }

        public static void SetLocalizableDropDownValue(this TMP_Dropdown dropdown, int value)
        {
            if (!dropdown)
                return;

            var localizeComponent = dropdown.GetComponent<LocalizeDropdown>();
            if (localizeComponent)
            {
                // The index is stored on the component before dropdown.value is assigned;
                // TMP_Dropdown raises onValueChanged when that value changes.
                localizeComponent.selectedOptionIndex = value;
                dropdown.value = value;
            }
        }
    }
}
