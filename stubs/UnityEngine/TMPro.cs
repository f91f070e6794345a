// Stand-in for TextMesh Pro (namespace TMPro): text, input field and drop-down controls hold their state and raise their
// events; text measuring uses a fixed glyph size, since there is no font renderer here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    [Flags] public enum FontStyles { Normal = 0, Bold = 1, Underline = 2 }
    public enum TextAlignmentOptions { TopLeft, Center, MidlineLeft }

    public class TMP_TextInfo { }

    public abstract class TMP_Text : MaskableGraphic
    {
        private string m_Text = "";
        public const float GlyphWidth = 0.6f;
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public void SetText(string sourceText) => text = sourceText;
        public void SetText(string sourceText, bool syncTextInputBox) => text = sourceText;
        public float fontSize { get; set; } = 36f;
        public FontStyles fontStyle { get; set; }
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public Vector4 margin { get; set; }
        public TMP_TextInfo textInfo { get; } = new TMP_TextInfo();
        public float preferredWidth => GetPreferredValues(m_Text).x;
        public float preferredHeight => GetPreferredValues(m_Text).y;
        public Vector2 GetPreferredValues() => GetPreferredValues(m_Text);
        /// <summary>
        /// Measures with a fixed glyph box instead of the font, unlike TextMesh Pro: width is the
        /// longest line's length × fontSize × 0.6 plus margin.x and margin.z, and height is the
        /// line count × fontSize × 1.2 plus margin.y and margin.w. So "Hi\nYou" at size 36 gives 3
        /// × 36 × 0.6 = 64.8 by 2 × 36 × 1.2 = 86.4.
        /// </summary>
        public Vector2 GetPreferredValues(string t)
        {
            var lines = (t ?? "").Split('\n');
            return new Vector2(lines.Max(l => l.Length) * fontSize * GlyphWidth + margin.x + margin.z, lines.Length * fontSize * 1.2f + margin.y + margin.w);
        }
        /// <summary>
        /// This stub ignores width and height, so no wrapping is measured, unlike TextMesh Pro.
        /// </summary>
        public Vector2 GetPreferredValues(string t, float width, float height) => GetPreferredValues(t);
        public void ForceMeshUpdate() { }
    }
    public class TextMeshProUGUI : TMP_Text { }
    public class TMP_SelectionCaret : MaskableGraphic { }

    public class TMP_InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        public class SelectionEvent : UnityEvent<string> { }
        private string m_Text = "";
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public SelectionEvent onSelect { get; set; } = new SelectionEvent();
        public TMP_Text textComponent { get; set; }
        public bool isFocused { get; private set; }
        public string text
        {
            get => m_Text;
            set { var v = value ?? ""; if (m_Text == v) return; m_Text = v; if (textComponent != null) textComponent.text = v; onValueChanged.Invoke(v); }
        }
        public override void Select() { base.Select(); isFocused = true; onSelect.Invoke(m_Text); }
    }

    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        private int m_Value;
        private List<OptionData> m_Options = new List<OptionData>();
        public List<OptionData> options { get => m_Options; set { m_Options = value; RefreshShownValue(); } }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public TMP_Text captionText { get; set; }
        public bool IsExpanded { get; private set; }
        public int value
        {
            get => m_Value;
            set { var v = m_Options.Count == 0 ? 0 : Mathf.Clamp(value, 0, m_Options.Count - 1); if (m_Value == v) return; m_Value = v; RefreshShownValue(); onValueChanged.Invoke(v); }
        }
        public void SetValueWithoutNotify(int input) { m_Value = m_Options.Count == 0 ? 0 : Mathf.Clamp(input, 0, m_Options.Count - 1); RefreshShownValue(); }
        public void AddOptions(List<OptionData> o) { m_Options.AddRange(o); RefreshShownValue(); }
        public void AddOptions(List<string> o) { m_Options.AddRange(o.Select(s => new OptionData(s))); RefreshShownValue(); }
        public void AddOptions(List<Sprite> o) { m_Options.AddRange(o.Select(s => new OptionData(null, s))); RefreshShownValue(); }
        public void ClearOptions() { m_Options.Clear(); m_Value = 0; RefreshShownValue(); }
        public void RefreshShownValue() { if (captionText != null) captionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text : ""; }
    }
}
