/*
 * Builds a dropdown-style list from the Items strings. Each null, empty or "null" entry becomes a
 * copy of the second child, used as a separator. Every other entry becomes a copy of the first
 * child, or of SpecialItemTemplate when its position is listed in ItemsIdx. Each created
 * SelectablePanel reports its selection back here, which raises OnPopupItemSelected with the
 * entry's position in Items and unselects the previously reported item. After building, the panel
 * resizes its height, and optionally its width, around the top and left edges captured on first
 * init. Show, Hide and AutoHide toggle the object, and Hide also unselects the interactable items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Assets.Scripts.Extensions;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Helper.Cursor;

namespace Assets.Scripts.Controller.Component.UI.Tooltip {

	/// <summary>
	/// Базовый класс для построения простых выпадающих списков
	///
	///всплывающая панельки такие как выпадающий список с длиной панели автоматическими расчетами 
	/// </summary>
	public class PopupPanel : MonoBehaviour {
		/// <summary>
		/// When set, CheckPanelSize widens every item and the panel itself to the widest item's
		/// preferred width plus ItemsRightPadding.
		/// </summary>
		public bool DynamicWidthEnabled;
		public bool CheckItemsMouseOveredTime;
		/// <summary>
		/// When set, a left press outside this panel's rect hides it; see Update.
		/// </summary>
		public bool AutoHide;
		public float ItemsRightPadding;
		/// <summary>
		/// When false, CheckPanelSize leaves size and position untouched.
		/// </summary>
		public bool ManuallyCalcPanelPosition = true;
		public bool ManuallItemsUnselecting = true;
		
		/// <summary>
		/// Entries that are null, empty or equal to "null" in any letter case become separators.
		/// The rest become items whose Id is the entry text.
		/// </summary>
		public string[] Items = new string[0];
		/// <summary>
		/// Positions in Items that are built from SpecialItemTemplate instead of the first child
		/// template.
		/// </summary>
		public int[] ItemsIdx = new int[0];

		[Header("Special items params")]
		public SelectablePanel SpecialItemTemplate;
		
		/// <summary>
		/// Pairs of (position in Items, created panel). Positions skip separator slots, so they are
		/// not consecutive when separators exist.
		/// </summary>
		private List<(int, SelectablePanel)> ItemsPanels = new List<(int, SelectablePanel)>();
		private List<GameObject> AddedSeparators = new List<GameObject>();
		private GameObject ItemTemplate;
		private GameObject SeparatorTemplate;
		/// <summary>
		/// Replaced by the separator template's real height in CacheStartParams.
		/// </summary>
		private float SeparatorHeight = 0.4f;

		public UnityAction<int> OnPopupItemSelected; // хендлер выбора элемента в выпадающем списке 
		public UnityAction ExternalCallback;
		public UnityAction Initialized;
		public bool IsInitialized { get; private set; }
		public RectTransform RectTransform { get; private set; }
		public Vector2 StartPosition { get; set; }
		public Vector2 StartSize { get; set; }
		
		/// <summary>
		/// Item last reported as selected; it is unselected when a different item reports
		/// selection.
		/// </summary>
		private SelectablePanel LastSelected;

		/// <summary>
		/// Инициализация если объект был создан при старте всех панелек или если был создан динамически
		/// </summary>
		private void Start () {
			FirstInit();
		}

		private void Update() {
			if (AutoHide && Input.GetMouseButtonDown(0)) {
				if (!gameObject.GetUIObjectRect().Contains(Input.mousePosition)) {
					Hide();
				}
			}
		}

		/// <summary>
		/// Runs its body only once: it captures start size, position and templates, builds the
		/// items, then fires Initialized. A creator can call it before Start, and Start then does
		/// nothing.
		/// </summary>
		public void FirstInit() {
			if (!IsInitialized) {
				CacheStartParams();
				InitItemsPanels();
				IsInitialized = true;
				Initialized?.Invoke();
			}
		}
		
		/// <summary>
		/// Установка позиции всплывающей панели она прилипает к указанному пикселю
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="isPivotPosition"></param>
		public void SetPosition(Vector3 pos, bool isPivotPosition = false) {
			Vector3 rnd = new Vector3(pos.x, pos.y, pos.z);
			if (isPivotPosition) {
				// Moves the parent instead, so the panel follows its parent's pivot.
				transform.parent.position = rnd;
			} else {
				transform.position = new Vector3(pos.x, pos.y, pos.z);
			}
		}
		
		private void CacheStartParams() {
			// Start parameters are captured once, so later calls from ReInit and Show keep the
			// original size and position, and resizing always keeps the same edges.
			if (RectTransform) {
				return;
			}
			
			RectTransform = GetComponent<RectTransform>();
			StartPosition = RectTransform.anchoredPosition;
			StartSize = RectTransform.sizeDelta;
			// Requires the item template as the first child and the separator template as the
			// second. Both stay in place and are copied, not moved.
			ItemTemplate = transform.GetChild(0).gameObject;
			SeparatorTemplate = transform.GetChild(1).gameObject;
			SeparatorHeight = SeparatorTemplate.GetComponent<RectTransform>().rect.height;
		}

		public void InitItemsPanels() {
			for(int i = 0; i < Items.Length; i++) {
				string text = Items[i];
				if (text == null || text.Length == 0
					|| text.ToLower().Equals("null")) {
					GameObject separator = Instantiate(SeparatorTemplate, transform);
					separator.SetActive(true);
					AddedSeparators.Add(separator);
					continue;
				}
				
				// SpecialItemTemplate is used only when it is assigned and i appears in ItemsIdx.
				GameObject itemPanel = Instantiate(
				    SpecialItemTemplate && ItemsIdx.Length > 0 && Array.Exists(ItemsIdx, p => p == i) ? SpecialItemTemplate.gameObject : ItemTemplate,
				    transform);
				itemPanel.SetActive(true);

				SelectablePanel selPanel = itemPanel.GetComponent<SelectablePanel>();
				// ReSharper disable once Unity.NoNullPropagation
				if (selPanel) {
					selPanel.Init(text);
					selPanel.IsManuallyUnSelectingEnabled = ManuallItemsUnselecting;
					selPanel.CheckMouseOveredTime = CheckItemsMouseOveredTime;

					// Runs whenever the item raises selection, whether by press or by hover time.
					// The pair is looked up by panel reference, and a default tuple (not found)
					// raises nothing.
					selPanel.OnItemSelected += () => {
						TMPro.TMP_Text lText = selPanel.GetComponentInChildren<TMPro.TMP_Text>();
						(int, SelectablePanel) result = ItemsPanels.Find(p => p.Item2 == selPanel);
						if (result != default) {
							// ReSharper disable once UseNullPropagation
							if (OnPopupItemSelected != null) {
								// Passes the position in Items, counting separators: for Items
								// {"A", "", "B"}, B reports 2.
								OnPopupItemSelected(result.Item1);
							}
                        
							if (LastSelected && LastSelected != result.Item2) {
								LastSelected.UnSelectPanel();
							}

							LastSelected = result.Item2;
						}
					};
					
					ItemsPanels.Add((i, selPanel));
				}
			}

			CheckPanelSize();
		}

		/// <summary>
		/// Перерасчет размеров панели когда были изменены элементы или все секции 
		/// </summary>
		public void CheckPanelSize() {
			if (!ItemTemplate || !ManuallyCalcPanelPosition) {
				return;
			}
			
			// Example: three items 30 tall and one separator 0.4 tall give 90.4.
			float height = ItemTemplate.GetComponent<RectTransform>().rect.height * ItemsPanels.Count + AddedSeparators.Count * SeparatorHeight;
		
			// Top and left edges of the starting rect, with StartPosition taken as its center:
			// start (0,0) with size (200,100) gives top 50 and left -100.
			float leftPaddingPosition = StartPosition.y + StartSize.y / 2;
			float leftCornerPositionX = StartPosition.x - StartSize.x / 2;
			if (DynamicWidthEnabled) {
				float maxItemWidth = GetMaxPreferedItemWidth();
			
				foreach ((int, SelectablePanel) sPanel in ItemsPanels) {
					sPanel.Item2.ChangePanelWidth(maxItemWidth);
				}

				ChangePanelWidth(maxItemWidth);
				// Keeps the left edge fixed: a width of 150 gives x = -100 + 75 = -25.
				RectTransform.anchoredPosition = new Vector2(leftCornerPositionX + maxItemWidth / 2, RectTransform.anchoredPosition.y);
			}
		
			ChangePanelHeight(height);
			// Keeps the top edge fixed so the list grows downward: a height of 90.4 gives y = 50 -
			// 45.2 = 4.8.
			RectTransform.anchoredPosition = new Vector2(RectTransform.anchoredPosition.x, leftPaddingPosition  - height / 2);
		}

		public float GetMaxPreferedItemWidth() {
			float maxWidth = 0;
			foreach ((int, SelectablePanel) sPanel in ItemsPanels) {
				if (sPanel.Item2.PreferedWidth > maxWidth) {
					maxWidth = sPanel.Item2.PreferedWidth;
				}
			}

			// Padding is added once to the widest item; with no items this returns
			// ItemsRightPadding alone.
			return maxWidth + ItemsRightPadding;
		}
		
		public void ChangePanelWidth(float newWidth) {
			RectTransform.sizeDelta = new Vector2(newWidth, RectTransform.sizeDelta.y);
		}
	
		public void ChangePanelHeight(float newHeight) {
			RectTransform.sizeDelta = new Vector2(RectTransform.sizeDelta.x, newHeight);
		}
		
		/// <summary>
		/// Rebuilds the items from the current Items and ItemsIdx, while the start parameters stay
		/// as first captured.
		/// </summary>
		public void ReInit() {
			CacheStartParams();
			Clear();
			InitItemsPanels();
		}
	
		/// <summary>
		/// Destroy takes effect at the end of the frame, but the lists are emptied now so rebuilt
		/// items do not mix with old ones.
		/// </summary>
		public void Clear() {
			foreach ((int, SelectablePanel) item in ItemsPanels) {
				Destroy(item.Item2.gameObject);
			}
		
			foreach (GameObject separator in AddedSeparators) {
				Destroy(separator);
			}
		
			ItemsPanels.Clear();
			AddedSeparators.Clear();
		}
	
		/// <summary>
		/// Drops only the panel-level handler; the item handlers wired in InitItemsPanels remain.
		/// </summary>
		public void ClearHandlers() {
			OnPopupItemSelected = null;
		}

		public void Show() {
			gameObject.SetActive(true);

			// Show can run before Start, so the start parameters are captured here too.
			CacheStartParams();
			CheckPanelSize();
		}

		public void Hide() {
			foreach ((int, SelectablePanel) item in ItemsPanels) {
				// Disabled items are skipped and keep their disabled colours.
				if (item.Item2.IsInteractable) {
					item.Item2.UnSelectPanel();
				}
			}
			
			gameObject.SetActive(false);
			// Resets the cursor, since the pointer exit that would normally do so may never arrive
			// once the object is inactive.
			CursorHelper.DisableMouseHand();
		}

		/// <summary>
		/// Find returns a default tuple with a null panel when idx is absent, so separators and
		/// out-of-range positions give null.
		/// </summary>
		private SelectablePanel GetItemByIdx(int idx) {
			SelectablePanel targetPanel = null;
			(int, SelectablePanel) result = ItemsPanels.Find(p => p.Item1 == idx);
			if (result.Item2 != null) {
				targetPanel = result.Item2;
			}

			return targetPanel;
		}
		
		public Vector3 GetItemOuterConnectorPosition(int idx) {
			var item = GetItemByIdx(idx);
			if (!item) {
				return Vector3.zero;
			}
			//-2f особенность расчета c "вайтспейсом" в начале текста в макетах (чтоб центрировать текст)
			return item.OuterConnector.transform.position + new Vector3(-2f, 0f);
		}

		/// <summary>
		/// Matches on Id, the raw Items text, so every item with that text is disabled.
		/// </summary>
		public void DisableItem(string textId) {
			if (textId == null || textId.Length == 0) {
				return;
			}
			
			foreach ((int, SelectablePanel) item in ItemsPanels) {
				if (item.Item2.Id.Equals(textId)) {
					item.Item2.ChangeInteractableFlag(false);
				}
			}
		}

		public void DisableItem(int idx) {
			var item = GetItemByIdx(idx);
			if (item) {
				item.ChangeInteractableFlag(false);
			}
		}
		
		public void EnableItem(int idx) {
			var item = GetItemByIdx(idx);
			if (item) {
				item.ChangeInteractableFlag(true);
			}
		}
		
		public void EnableAllItems() {
			// Separator positions return null and are skipped.
			for (int idx = 0; idx < Items.Length; idx++) {
				var item = GetItemByIdx(idx);
				if (item) {
					item.ChangeInteractableFlag(true);
				}
			}
		}

		/// <summary>
		/// Reports the object's own active flag, so a panel under an inactive parent still counts
		/// as visible.
		/// </summary>
		public bool IsVisible() {
			return gameObject.activeSelf;
		}

	}
}
