// Stand-in for Unity's UI packages: UnityEngine.Events (UnityAction/UnityEvent), UnityEngine.EventSystems and UnityEngine.UI (uGUI).
// Controls hold their state and raise their events when it changes, as the scripts expect; nothing is drawn or laid out.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();
    }
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> m_Calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => m_Calls.Add(call);
        public override void RemoveAllListeners() => m_Calls.Clear();
        public void Invoke() { foreach (var c in m_Calls.ToList()) c(); }
    }
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);
        public override void RemoveAllListeners() => m_Calls.Clear();
        public void Invoke(T0 arg0) { foreach (var c in m_Calls.ToList()) c(arg0); }
    }
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        private readonly List<UnityAction<T0, T1>> m_Calls = new List<UnityAction<T0, T1>>();
        public void AddListener(UnityAction<T0, T1> call) => m_Calls.Add(call);
        public override void RemoveAllListeners() => m_Calls.Clear();
        public void Invoke(T0 arg0, T1 arg1) { foreach (var c in m_Calls.ToList()) c(arg0, arg1); }
    }
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        private readonly List<UnityAction<T0, T1, T2>> m_Calls = new List<UnityAction<T0, T1, T2>>();
        public void AddListener(UnityAction<T0, T1, T2> call) => m_Calls.Add(call);
        public override void RemoveAllListeners() => m_Calls.Clear();
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { foreach (var c in m_Calls.ToList()) c(arg0, arg1, arg2); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }
    public class BaseEventData
    {
        /// <summary>
        /// This stub keeps the event system itself as currentInputModule, while in Unity that
        /// property gives the event system's active BaseInputModule.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { currentInputModule = eventSystem; }
        public EventSystem currentInputModule { get; }
    }
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public InputButton button { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
    }
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;
        /// <summary>
        /// When no event system is set, reading current creates and keeps a GameObject named
        /// EventSystem, unlike Unity, which returns null until an EventSystem is enabled.
        /// </summary>
        public static EventSystem current { get => s_Current != null ? s_Current : (s_Current = new GameObject("EventSystem").AddComponent<EventSystem>()); set => s_Current = value; }
        public GameObject currentSelectedGameObject { get; private set; }
        // The pointer is over no UI: there is no pointer here.
        public bool IsPointerOverGameObject() => false;
        public bool IsPointerOverGameObject(int pointerId) => false;
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) => currentSelectedGameObject = selected;
        /// <summary>
        /// This stub only empties the list, so every raycast finds nothing, while Unity fills it
        /// with the sorted hits of all active raycasters.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) => raycastResults.Clear();
    }
    public struct RaycastResult { public GameObject gameObject { get; set; } }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerClick, Scroll }
    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }
        private List<Entry> m_Delegates;
        public List<Entry> triggers { get => m_Delegates ?? (m_Delegates = new List<Entry>()); set => m_Delegates = value; }
        // Raises the entries registered for an event, as the input module does on a pointer event.
        public void Raise(EventTriggerType id, BaseEventData data) { foreach (var e in triggers.Where(t => t.eventID == id).ToList()) e.callback.Invoke(data); }
        public virtual void OnPointerDown(PointerEventData eventData) => Raise(EventTriggerType.PointerDown, eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => transform as RectTransform;
    }
    public class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float preferredWidth => sprite != null ? sprite.rect.width : 0f;
        public float preferredHeight => sprite != null ? sprite.rect.height : 0f;
    }
    public class RawImage : MaskableGraphic { public Texture texture { get; set; } }
    public class Text : MaskableGraphic { public string text { get; set; } = ""; public int fontSize { get; set; } = 14; }

    public abstract class BaseMeshEffect : UIBehaviour { }
    public class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
    }
    public class Outline : Shadow { }

    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color selectedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }
        public static ColorBlock defaultColorBlock => new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.gray, selectedColor = Color.white, disabledColor = Color.gray, colorMultiplier = 1f, fadeDuration = 0.1f };
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public Graphic targetGraphic { get; set; }
        /// <summary>
        /// When targetGraphic is not an Image, this getter falls back to an Image on the same
        /// object, while Unity returns only targetGraphic as Image.
        /// </summary>
        public Image image { get => targetGraphic as Image ?? GetComponent<Image>(); set => targetGraphic = value; }
        public virtual void Select() => EventSystem.current.SetSelectedGameObject(gameObject);
    }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        // A click, as the input module delivers it.
    }
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        private bool m_IsOn;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public bool isOn { get => m_IsOn; set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); } }
    }
    public class Slider : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft }
        public class SliderEvent : UnityEvent<float> { }
        private float m_Value, m_Min, m_Max = 1f;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public Direction direction { get; set; }
        public bool wholeNumbers { get; set; }
        public float minValue { get => m_Min; set { m_Min = value; Set(m_Value, true); } }
        public float maxValue { get => m_Max; set { m_Max = value; Set(m_Value, true); } }
        public float value { get => m_Value; set => Set(value, true); }
        public void SetValueWithoutNotify(float input) => Set(input, false);
        private void Set(float input, bool notify)
        {
            var v = Mathf.Clamp(input, Math.Min(m_Min, m_Max), Math.Max(m_Min, m_Max)); if (wholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return; m_Value = v; if (notify) onValueChanged.Invoke(v);
        }
    }
    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        private float m_Value;
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        public float value { get => m_Value; set { var v = Mathf.Clamp01(value); if (m_Value == v) return; m_Value = v; onValueChanged.Invoke(v); } }
        public float size { get; set; } = 0.2f;
    }
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        public Scrollbar verticalScrollbar { get; set; }
    }
    public class Dropdown : Selectable
    {
        public class OptionData { public OptionData() { } public OptionData(string text) { this.text = text; } public string text { get; set; } }
        public class DropdownEvent : UnityEvent<int> { }
        public List<OptionData> options { get; set; } = new List<OptionData>();
        /// <summary>
        /// In this stub, value is a plain property: setting it neither clamps to the options nor
        /// raises onValueChanged, unlike Unity's Dropdown.
        /// </summary>
        public int value { get; set; }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
    }
    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        /// <summary>
        /// Setting text raises no onValueChanged in this stub, unlike Unity's InputField, which
        /// raises it when the text changes.
        /// </summary>
        public string text { get; set; } = "";
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public OnChangeEvent onEndEdit { get; set; } = new OnChangeEvent();
    }

    public class RectOffset
    {
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }
    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
        /// <summary>
        /// Both preferred sizes stay 0 in this stub, while Unity computes them from the children,
        /// padding and spacing.
        /// </summary>
        public virtual float preferredHeight => 0f;
        public virtual float preferredWidth => 0f;
    }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public static class LayoutRebuilder
    {
        /// <summary>
        /// Both methods do nothing in this stub, while in Unity the first rebuilds the layout under
        /// the given RectTransform at once and the second queues it for the next rebuild.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }
}

namespace UnityEngine
{
}
