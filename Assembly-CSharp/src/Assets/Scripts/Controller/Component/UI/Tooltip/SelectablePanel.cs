/*
 * Drives one item of the popup list by colouring its background Image and target components for
 * the default, hover, selected and disabled states. It raises OnItemSelected and OnItemUnSelected
 * when its selection flips. Init stores the text as Id, shows it through a localization table
 * reference or as plain text, and adds pointer enter, exit and down entries to an EventTrigger.
 * Selection comes from a pointer press or, when CheckMouseOveredTime is set, from hovering longer
 * than half a second. When IsManuallyUnSelectingEnabled is set, a left press elsewhere unselects
 * the item. Disabled items ignore pointer input but still track hover.
 */
using System;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Extensions;
using Assets.Scripts.Helper.Cursor;
using TMPro;
using Unity.VectorGraphics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Components;
using UnityEngine.UI;

namespace Assets.Scripts.Controller.Component.UI.Tooltip {
	/// <summary>
	/// Панелька элементы PopupPanel при наведении меняет цвет
	/// </summary> 
	public class SelectablePanel : MonoBehaviour {
		public bool CheckMouseOveredTime;
		/// <summary>
		/// When set, Start calls Init with the text already shown, for items that are not built by
		/// PopupPanel.
		/// </summary>
		public bool InitFromStart; 

		/// <summary>
		/// Set by Init to the text passed in, which may be a localization key;
		/// PopupPanel.DisableItem matches on it.
		/// </summary>
		public string Id { get; private set; } = "";
		public bool IsInteractable { get; private set; } = true;
		public bool IsMouseOvered { get; private set; }
		public bool IsSelected { get; private set; }
		public bool IsManuallyUnSelectingEnabled = true;

		public GameObject OuterConnector;
		/// <summary>
		/// With these defaults the hover colour equals the default colour, so hovering shows no
		/// change unless one of them is changed in the inspector.
		/// </summary>
		public Color DefaultColor = new Color(193f / 255f, 193f / 255f, 193f / 255f);
		public Color MouseOveredColor = new Color(193f / 255f, 193f / 255f, 193f / 255f);
		public Color SelectedColor = new Color(102f / 255, 102f / 255, 102f / 255);
		public Color DisabledColor = Color.gray;
		
		[Header("Panel params")]
		public LocalizeStringEvent LocalizeStringEvent;
		public Image PanelImage;
		public TMP_Text Text;
		
		/// <summary>
		/// Each target component is recoloured by state and measured by PreferedWidth; null entries
		/// are skipped in both.
		/// </summary>
		[Header("Components in panel")]
		public UnityEngine.Component[] TargetComponents = new UnityEngine.Component[0];
		public Color ComponentDefaultColor = new Color(89f / 255f, 89f / 255f, 89f / 255f, 1);
		public Color ComponentMouseOveredColor = new Color(193f / 255f, 193f / 255f, 193f / 255f);
		public Color ComponentSelectedColor = new Color(1f, 1f, 1f, 1);
		public Color ComponentDisabledColor = new Color(89f / 255f, 89f / 255f, 89f / 255f, 1);

		private RectTransform m_RectTransform;
		public RectTransform RectTransform
		{
			get {
                if ( m_RectTransform == null) {
					m_RectTransform = GetComponent<RectTransform>();
				}
				
				return m_RectTransform;
			}
		}
		public event UnityAction OnItemSelected;
		public event UnityAction OnItemUnSelected;
		
		/// <summary>
		/// Sums each target component's width: a TextMeshProUGUI adds its left margin plus its
		/// preferred text width, and anything else adds its rect width. Example: margin 10, text 80
		/// and an icon 24 wide give 114. On an exception the error is logged and the partial sum is
		/// kept, and a total of 0 becomes 100.
		/// </summary>
		public float PreferedWidth {
			get {
				float width = 0;
				try {
					foreach (UnityEngine.Component component in TargetComponents) {
						if (component == null) {
							continue;
						}
						
						var tmpText = component.GetComponent<TextMeshProUGUI>();
						if (tmpText) {
							width += tmpText.margin.x + tmpText.GetPreferedWidthSafely();
						} else {
							var rectTransform = component.GetComponent<RectTransform>();
							if (rectTransform) {
								width += rectTransform.rect.width;
							}
						}
					}
				} catch (Exception e) {
					MLogger.Error(e);
				}

				if (width == 0) {
					width = 100f;
				}

				return width;
			}
		}

		/// <summary>
		/// Seconds of uninterrupted hover, reset to 0 in any frame where the pointer is not over
		/// the item.
		/// </summary>
		private float TotalTimeIsMouseOvered = 0;

		public void ClearHandlers() {
			OnItemSelected = null;
			OnItemUnSelected = null;
		}

		public void Init(string text) {
			Id = text;
			SetText(text);
			
			// Colours only the panel image here; the target components keep their own colours
			// until the first state change.
			ChangePanelColor(PanelImage, DefaultColor);
			
			// Reuses an existing EventTrigger so that entries set up beforehand are kept.
			EventTrigger eventTrigger = gameObject.GetComponent<EventTrigger>();
			if (!eventTrigger) {
				eventTrigger = gameObject.AddComponent<EventTrigger>();
			}
						
			EventTrigger.TriggerEvent triggerOnMouseEnterEvent = new EventTrigger.TriggerEvent();
			EventTrigger.Entry mouseEnterEntry = new EventTrigger.Entry();
			triggerOnMouseEnterEvent.AddListener(_ => OnMouseEnter());
			mouseEnterEntry.eventID = EventTriggerType.PointerEnter;
			mouseEnterEntry.callback = triggerOnMouseEnterEvent;
						
			EventTrigger.TriggerEvent triggerOnMouseExitEvent = new EventTrigger.TriggerEvent();
			EventTrigger.Entry mouseExitEntry = new EventTrigger.Entry();
			triggerOnMouseExitEvent.AddListener(_ => OnMouseExit());
			mouseExitEntry.eventID = EventTriggerType.PointerExit;
			mouseExitEntry.callback = triggerOnMouseExitEvent;
						
			EventTrigger.TriggerEvent triggerOnMouseDownEvent = new EventTrigger.TriggerEvent();
			EventTrigger.Entry mouseDownEntry = new EventTrigger.Entry();
			triggerOnMouseDownEvent.AddListener(_ => OnMouseDown());
			mouseDownEntry.eventID = EventTriggerType.PointerDown;
			mouseDownEntry.callback = triggerOnMouseDownEvent;
						
			eventTrigger.triggers.Add(mouseEnterEntry);
			eventTrigger.triggers.Add(mouseExitEntry);
			eventTrigger.triggers.Add(mouseDownEntry);
		}

		public void SetText(string text) {
			// Localizable keys go through LocalizeStringEvent so the text follows the active
			// locale; other strings are written directly.
			if (Context.Localization.Localization.IsLocalizableTableKey(text)) {
				LocalizeStringEvent.StringReference.SetReference(PublicConstants.LocalizationTableName, text);
			} else {
				Text.SetText(text);
			}
		}

		private void Start() {
			if (InitFromStart) {
				Init(Text.text);
			}
		}

		private void Update() {
			if (CheckMouseOveredTime) {
				if (IsMouseOvered) {
					TotalTimeIsMouseOvered += UnityEngine.Time.deltaTime;
				} else {
					TotalTimeIsMouseOvered = 0; 
				}
                
				// SelectPanel returns early once selected, so continued hover raises
				// OnItemSelected only once even though the timer keeps growing.
				if (IsInteractable && TotalTimeIsMouseOvered > 0.5f) {
					SelectPanel();
				}
			}

			// Any left press while the pointer is not over this item unselects it, including
			// presses on other items, which then select themselves.
			if (IsManuallyUnSelectingEnabled && !IsMouseOvered && Input.GetMouseButtonDown(0)) {
				UnSelectPanel();
			}
		}

		/// <summary>
		/// force reapplies the selected colours and raises OnItemSelected again even if the item is
		/// already selected.
		/// </summary>
		public void SelectPanel(bool force = false) {
			if (!force && IsSelected) {
				return;
			}
			
			IsSelected = true;
			ChangeColorToSelected();
			OnItemSelected?.Invoke();
		}
		
		public void UnSelectPanel(bool force = false) {
			if (!force && !IsSelected) {
				return;
			}
			
			IsSelected = false;
			ChangeColorToUnSelected();
			OnItemUnSelected?.Invoke();
		}
		
		/// <summary>
		/// Leaves IsSelected unchanged; enabling always shows the default colours, even on a
		/// selected item.
		/// </summary>
		public void ChangeInteractableFlag(bool flag) {
			IsInteractable = flag;
			if (flag) {
				ChangeColorToUnSelected();
			} else {
				ChangeColorToDisabled();
			}
		}
			
		public void ChangePanelWidth(float newWidth) {
			RectTransform rectTransform = GetComponent<RectTransform>();
			rectTransform.sizeDelta = new Vector2(newWidth, rectTransform.sizeDelta.y);
		}
		
		private void ChangeColorToSelected() {
			ChangePanelColor(PanelImage, SelectedColor);
			foreach (UnityEngine.Component component in TargetComponents) {
				ChangeComponentColor(component, ComponentSelectedColor);
			}
		}
		
		private void ChangeColorToUnSelected() {
			ChangePanelColor(PanelImage, DefaultColor);
			
			foreach (UnityEngine.Component component in TargetComponents) {
				ChangeComponentColor(component, ComponentDefaultColor);
			}
		}
		
		private void ChangeColorToDisabled() {
			ChangePanelColor(PanelImage, DisabledColor);
			
			foreach (UnityEngine.Component component in TargetComponents) {
				ChangeComponentColor(component, ComponentDisabledColor);
			}
		}

		private void ChangePanelColor(Image image, Color color) {
			if (!image) {
				return;
			}

			image.color = color;
		}
		
		private void ChangeComponentColor(UnityEngine.Component component, Color color) {
			if (!component) {
				return;
			}

			// Only the first match is coloured, checked in the order text, SVG image, Image, each
			// searched in the component and its children.
			TMP_Text tmpText = component.GetComponentInChildren<TMP_Text>();

			//component can be TMPText
			if (tmpText) {
				tmpText.color = color;
				return;
			}
			
			//component can be svg
			SVGImage svgImage = component.GetComponentInChildren<SVGImage>();

			if (svgImage) {
				svgImage.color = color;
				return;
			}
			
			//only image
			Image image = component.GetComponentInChildren<Image>();
			if (image) {
				image.color = color;
			}
		}

		public virtual void OnMouseEnter() {
			IsMouseOvered = true;
			
			// Hover is recorded before this check, so the timer in Update still counts over
			// disabled items, but Update refuses to select them.
			if (!IsInteractable) {
				return;
			}
			
			CursorHelper.EnableMouseHand();

			// A selected item keeps its selected colours while hovered.
			if (!IsSelected) {
				ChangePanelColor(PanelImage, MouseOveredColor);
				foreach (UnityEngine.Component component in TargetComponents) {
					ChangeComponentColor(component, ComponentMouseOveredColor);
				}
			}
		}

		public virtual void OnMouseExit() {
			IsMouseOvered = false;
			if (!IsInteractable) {
				return;
			}
			
			CursorHelper.DisableMouseHand();
			
			// Restores whichever colours match the current selection state.
			if (IsSelected) {
				ChangeColorToSelected();
			} else {
				ChangeColorToUnSelected();
			}
		}

		/// <summary>
		/// PointerDown selects at once, without waiting for release.
		/// </summary>
		private void OnMouseDown() {
			if (!IsInteractable) {
				return;
			}

			SelectPanel();
		}
	}
}
