/*
 * Pairs a localized string with a localized sprite for a dropdown option.
 */
using UnityEngine.Localization;

[System.Serializable]
public class LocalizedDropdownOption
{
    public LocalizedString text;
    public UnityEngine.Localization.LocalizedSprite sprite;
}
