/*
 * Dims or restores Unity UI controls to show whether they are interactable. The plural helpers
 * walk a params array and return at once on null or empty input, while each single helper ignores
 * a null control. The checkbox path reuses the general control path and then sets its first label
 * again.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Scripts.Helper.UI
{
    public class UICustomStyle
    {
        public Color NormalOutlineColor = new(0.41960785f,0.41960785f,0.41960785f);
        public Color NonInteractableOutlineColor = new(0.41960785f,0.41960785f,0.41960785f);
        
        public void SetUIComponentsInteractable(bool val, params Selectable[] components)
        {
            if (components == null || components.Length == 0)
            {
                return;
            }
            foreach (var c in components)
            {
                SetUIComponentInteractable(c, val);
            }
        }

        public void SetCheckBoxsInteractableVal(bool val, params Toggle[] components)
        {
            if (components == null || components.Length == 0)
            {
                return;
            }
            foreach (var c in components)
            {
                SetCheckBoxInteractableVal(c, val);
            }
        }

        public void ChangeTextsColorAlphaByBoolValue(bool val, params TMP_Text[] components)
        {
            if (components == null || components.Length == 0)
            {
                return;
            }
            foreach (var c in components)
            {
                ChangeTextColorAlphaByBoolValue(c, val);
            }
        }

        public void SetUIComponentInteractable(Selectable component, bool val)
        {
            if (!component)
            {
                return;
            }
            component.interactable = val;
            // Only the first outline found, on the control itself or on a child, is recolored.
            var outline = component.GetComponentInChildren<Outline>();
            if (outline)
            {
                outline.effectColor = val ? NormalOutlineColor : NonInteractableOutlineColor;
            }
            var texts = component.GetComponentsInChildren<TMP_Text>();
            foreach (var x in texts)
            {
                // Enabled text gets alpha 1, or 0.5 when its object is named Placeholder; disabled
                // text gets 0.3. The RGB values are kept.
                x.color = new Color(x.color.r, x.color.g, x.color.b, val ? x.name == "Placeholder" ? 0.5f : 1 : 0.3f);
            }
            var images = component.GetComponentsInChildren<Image>();
            foreach (var x in images)
            {
                // GetComponentsInChildren also returns the control's own image, which keeps its
                // alpha here; only child images fade.
                if (x.gameObject != component.gameObject)
                {
                    x.color = new Color(x.color.r, x.color.g, x.color.b, val ? 1 : 0.3f);
                }
            }
        }

        public void SetCheckBoxInteractableVal(Toggle toggle, bool val)
        {
            if (!toggle)
            {
                return;
            }
            SetUIComponentInteractable(toggle, val);
            // This runs after the general pass, so the first label ends at exactly 1 or 0.3,
            // replacing a 0.5 Placeholder alpha if that label comes first.
            ChangeTextColorAlphaByBoolValue(toggle.GetComponentInChildren<TMP_Text>(), val);
        }

        public void ChangeTextColorAlphaByBoolValue(TMP_Text text, bool val)
        {
            if (!text)
            {
                return;
            }
            text.color = new Color(text.color.r, text.color.g, text.color.b, val ? 1 : 0.3f);
        }
    }
}
