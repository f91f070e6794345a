/*
 * Fills a dropdown with the display names of the available locales once localization has
 * initialised. It preselects the active locale, and later switches the selected locale when the
 * choice changes.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;

public class LanguageSelector : MonoBehaviour
{
    public TMP_Dropdown dropdown;

    System.Collections.IEnumerator Start()
    {
        yield return LocalizationSettings.InitializationOperation;

        var options = new List<TMP_Dropdown.OptionData>();
        var selected = 0;
        // Options are added in locale-list order, so a dropdown index is also a locale index,
        // which LocaleSelected relies on.
        for (int i = 0; i < LocalizationSettings.AvailableLocales.Locales.Count; ++i)
        {
            var locale = LocalizationSettings.AvailableLocales.Locales[i];
            if (LocalizationSettings.SelectedLocale == locale)
                selected = i;
            options.Add(new TMP_Dropdown.OptionData(locale.Identifier.CultureInfo.DisplayName));
        }
        dropdown.options = options;
        dropdown.value = selected;
        // The listener is attached after the value is set, so the preselection doesn't trigger a
        // switch.
        dropdown.onValueChanged.AddListener(LocaleSelected);
    }

    static void LocaleSelected(int index)
    {
        LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.Locales[index];
    }
}
