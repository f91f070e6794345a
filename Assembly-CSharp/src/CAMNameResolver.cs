/*
 * Rewrites localized text through PhraseResolver.ConvertReservedName, using
 * PublicConstants.CAMName and the CAM reserved-name list, and writes the result into a TMP text
 * whenever the localized string changes.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Helper.Data;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Components;

public class CAMNameResolver : MonoBehaviour
{
    public LocalizeStringEvent LocalizeStringEvent;
    public TMP_Text Text;

    private void Awake()
    {
        // Every later StringChanged value goes through ResolveCAMName before it is displayed.
        LocalizeStringEvent.StringReference.StringChanged += (value) =>
        {
            Text.SetText(ResolveCAMName(value));
        };
    }

    public static string ResolveCAMName(string value)
    {
        // A null localized value becomes an empty string and never reaches the converter.
        if (value == null)
        {
            return "";
        }
        return PhraseResolver.ConvertReservedName(value, PublicConstants.CAMName, PhraseResolver.CAMReservedNames);
    }
}
