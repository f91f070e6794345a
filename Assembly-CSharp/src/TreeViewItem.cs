/*
 * Represents one row of a tree-view UI bound to a scene Transform: it shows that Transform's name,
 * or a localized string when the name is a table key, an optional icon and up to three option
 * buttons, and it keeps Parent and Childs links to other rows. The owning TreeView calls Init,
 * which on first use caches RectTransforms and wires pointer enter, exit and down events on the
 * background. AddChild and RemoveChild build the hierarchy, and ToggleExpand shows or hides
 * descendants while shifting a tree view placed below. Hover, selection and clicks elsewhere
 * recolor the background and TargetComponents and raise the selection events, while drags on the
 * background are forwarded to the owner.
 */
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Extensions;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Components;
using System.Collections.Generic;
using Assets.Scripts.Controller.Context.Localization;
using UnityEngine.Localization;
using TMPro;

public class TreeViewItem : MonoBehaviour
{
    [Header("Parameters")]
    public bool IsLinkLinesEnabled = false;
    /// <summary>
    /// Direct children only, in display order; link lines and sibling lookups rely on this order.
    /// </summary>
    public List<TreeViewItem> Childs { get; private set; } = new List<TreeViewItem>();
    public bool IsInteractable { get; set; } = true;
    /// <summary>
    /// Starts true, so rows added as children are visible until CheckToggle or ToggleExpand
    /// collapses this row.
    /// </summary>
    public bool IsExpanded { get; private set; } = true;
    /// <summary>
    /// Last text given to SetText; Refresh calls SetText every frame, and matching text is skipped.
    /// </summary>
    private string _PreviousTextSetting = "";
    /// <summary>
    /// Text alpha applied by ChangeEnabledStyle(false); enabling restores alpha 1.
    /// </summary>
    public float InactiveAlpha = 0.2f;
    /// <summary>
    /// When true, a left click anywhere while the pointer is not over this row unselects it in
    /// Update.
    /// </summary>
    public bool CanUnselectManually = true;
    /// <summary>
    /// Color takes channels from 0 to 1, hence the division of 0–255 values by 255f.
    /// </summary>
    public Color DefaultColor = new Color(193 / 255f, 193 / 255f, 193 / 255f);
	public Color MouseOveredColor = new Color(193 / 255f, 193 / 255f, 193 / 255f);
	public Color SelectedColor = new Color(102 / 255f, 102 / 255f, 102 / 255f);
    [Header("Components in panel")]
    public UnityEngine.Component[] TargetComponents = new UnityEngine.Component[] { };
    public Color ComponentDefaultColor = new Color(89 / 255f, 89 / 255f, 89 / 255f);
    public Color ComponentMouseOveredColor = new Color(193 / 255f, 193 / 255f, 193 / 255f);
    public Color ComponentSelectedColor = new Color(1, 1, 1);
    [Header("Binding items")]
    public LocalizeStringEvent LocalizeStringEvent = null;
    public event UnityEngine.Events.UnityAction OnItemSelected;
    public event UnityEngine.Events.UnityAction OnItemUnSelected;
    public TreeViewItemLink TreeViewItemLink;
    public UnityEngine.UI.Image Background;
    public RectTransform ExpandToggle;
    public Image IconExpand;
    public Image Icon;
    public TMP_Text TextComponent;
    /// <summary>
    /// Spacer that SetWidth stretches to the width left over after PreferedWidth.
    /// </summary>
    public RectTransform BetweenOffset;
    public ToggleButton BtnFirstOption;
    public ToggleButton BtnSecondOption;
    public UnityEngine.UI.Button BtnThirdOption;
    /// <summary>
    /// Parents of the option buttons, cached in FirstInit; whether each is active decides if that
    /// option counts in PreferedWidth.
    /// </summary>
    private RectTransform FirstOptionRT;
    private RectTransform SecondOptionRT;
    private RectTransform ThirdOptionRT;
    public RectTransform RectTransform { get; private set; }
    public RectTransform BackgroundRT { get; private set; }
    public RectTransform IconRT { get; private set; }
    public RectTransform TextRT { get; private set; }
    private float LastPreferedWidth = 0;
    public int SiblingIndex { get; private set; }
    /// <summary>
    /// Nesting level, 0 for a root; TreeViewItemLink sizes the indent as ImageSize times Depth.
    /// </summary>
    public int Depth { get; private set; }
    /// <summary>
    /// Tree view laid out under this one; ToggleExpand moves it by the height of the rows shown or
    /// hidden.
    /// </summary>
    public TreeView BottomTreeView { get; set; }
    private bool IsInitialized = false;
    private TreeView Owner;
    public TreeViewItem Parent { get; private set; }
    public Transform TargetTransform { get; private set; }
    public bool IsSelected { get; private set; } = false;
    public bool IsMouseOvered { get; private set; } = false;
    /// <summary>
    /// Reading this stores the current PreferedWidth, so each change reports true once: widths 100,
    /// 120, 120 read as true, true, false, the first being true because LastPreferedWidth starts at
    /// 0.
    /// </summary>
    public bool IsWidthChanged
    {
        get
        {
            var _PreferedWidth = PreferedWidth;
			if (_PreferedWidth != LastPreferedWidth)
			{
				LastPreferedWidth = _PreferedWidth;
				return true;
			}
            return false;
        }
    }
    /// <summary>
    /// Indent, expand toggle and text always count, the icon and first two options only while their
    /// slots are active, and the third option's slot always counts even while hidden.
    /// </summary>
    public float PreferedWidth
    {
        get
        {
            return
                TreeViewItemLink.Width
                + ExpandToggle.rect.width
                + (IconRT.gameObject.activeSelf ? IconRT.rect.width : 0)
                + TextComponent.GetPreferedWidthSafely()
                + (FirstOptionRT.gameObject.activeSelf ? FirstOptionRT.rect.width : 0)
                + (SecondOptionRT.gameObject.activeSelf ? SecondOptionRT.rect.width : 0)
                + ThirdOptionRT.rect.width;
        }
    }
    public float PreferedHeight
    {
        get
        {
            return RectTransform.sizeDelta.y;
        }
    }
    private bool CanExpand
    {
        get
        {
            return Childs.Count > 0;
        }
    }

    #region Functional
    /// <summary>
    /// Can be called more than once; the one-time setup runs only first. target must be non-null
    /// because its name is read, and Owner must be set before CheckToggle reads
    /// Owner.CheckItemDefaultExpandState. FirstInit runs before SetDepth, so the link visual built
    /// there uses the old Depth until InvalidateLinkLinesVisual is called.
    /// </summary>
    public void Init(TreeView owner, TreeViewItem parent, Transform target, int siblingIndex, int depth)
    {
        if (!IsInitialized)
        {
            FirstInit();
        }
        Owner = owner;
        Parent = parent;
        SiblingIndex = siblingIndex;
        SetDepth(depth);
        TargetTransform = target;
        SetText(target.name);
        CheckToggle();
    }
    /// <summary>
    /// Вставляет первую опцию в представление TVItem
    /// </summary>
    public void SetFirstOption(UnityEngine.Events.UnityAction<bool> callback, bool state = false, bool visiblity = false)
    {
        // Visibility is applied without force, so a request to hide is ignored while the button's
        // State is false; the callback receives the State read after the click.
        FirstOptionRT.gameObject.SetActive(true);
        ChangeFirstOptionVisibility(visiblity);
        BtnFirstOption.SetOnClickCallback(
            state,
            () => { callback?.Invoke(BtnFirstOption.State); }
        );
    }
    /// <summary>
    /// Вставляет вторую опцию в представление TVItem
    /// </summary>
    public void SetSecondOption(UnityEngine.Events.UnityAction<bool> callback, bool state = false, bool visiblity = false)
    {
        // Unlike the first option, visibility is forced here; the callback also receives the State
        // after the click.
        SecondOptionRT.gameObject.SetActive(true);
        ChangeSecondOptionVisibility(visiblity, true);
        BtnSecondOption.SetOnClickCallback(
            state,
            () => { callback?.Invoke(BtnSecondOption.State); }
        );
    }
    /// <summary>
	/// Вставляет третью опцию в представление TVItem
	/// </summary>
	public void SetThirdOption(UnityEngine.Events.UnityAction callback)
    {
        // onClick listeners accumulate, so calling this twice runs both callbacks on each click.
        ChangeThirdOptionEnabledParam(true);
        BtnThirdOption.onClick.AddListener(callback);
    }
    public void ChangeFirstOptionEnabledParam(bool isEnabled)
    {
        BtnFirstOption.ChangeEnabledParam(isEnabled);
    }
    public void ChangeSecondOptionEnabledParam(bool isEnabled)
    {
        BtnSecondOption.ChangeEnabledParam(isEnabled);
    }
    public void ChangeThirdOptionEnabledParam(bool isEnabled)
    {
        BtnThirdOption.gameObject.SetActive(isEnabled);
    }
    /// <summary>
    /// Other rows are not unselected here; notify false changes only the look and state without
    /// raising OnItemSelected.
    /// </summary>
    public void Select(bool notify = true)
    {
        IsSelected = true;
        ChangeColorToSelected();
        if (notify)
		{
			OnItemSelected?.Invoke();
		}
    }
    public void UnSelect(bool notify = true)
    {
        IsSelected = false;
        ChangeColorToDefault();
        if (notify)
		{
			OnItemUnSelected?.Invoke();
		}
    }
    #endregion
    #region Core

	private void Awake()
	{
		// Background must carry a UIDragHandler. Drag start is forwarded only for the left button,
		// and both handlers use Owner, which Init assigns.
		UIDragHandler dragHandler = Background.GetComponent<UIDragHandler>();
		dragHandler.OnStartDragEvent += (eventData) => {
			if (!IsInteractable
                || eventData.button != PointerEventData.InputButton.Left)
			{
				return; 
			}
			Owner.StartDragItem(this, eventData.pressPosition);
		};
		dragHandler.OnStopDragEvent += () => {
			if (!IsInteractable)
			{
				return;
			}
			Owner.EndDragItem(this);
		};
	}

    private void Update()
    {
		// Если подключено то ему обновляем параметры
		Refresh();

        // A left-button press while the pointer is off this row unselects it and raises
        // OnItemUnSelected; presses on the row select it through OnMouseDown.
        if (CanUnselectManually
            && !IsMouseOvered
            && Input.GetMouseButtonDown(0))
        {
            UnSelect();
        }
    }

    
    /// <summary>
    /// Caches the RectTransforms that PreferedWidth and SetWidth read, so those need Init to have
    /// run. Icon and option sizes come from each control's parent, the slot that gets activated or
    /// hidden.
    /// </summary>
    void FirstInit()
    {
        IsInitialized = true;
        TreeViewItemLink.Init(this, IsLinkLinesEnabled);
        RectTransform = GetComponent<RectTransform>();
        BackgroundRT = Background.GetComponent<RectTransform>();
        IconRT = Icon.transform.parent.GetComponent<RectTransform>();
        TextRT = TextComponent.GetComponent<RectTransform>();
        FirstOptionRT = BtnFirstOption.transform.parent.GetComponent<RectTransform>();
        SecondOptionRT = BtnSecondOption.transform.parent.GetComponent<RectTransform>();
        ThirdOptionRT = BtnThirdOption.transform.parent.GetComponent<RectTransform>();

        // Reuses an EventTrigger already on the background or adds one, then appends PointerEnter,
        // PointerExit and PointerDown entries routed to the private handlers below.
        EventTrigger panelEventTrigger = Background.GetComponent<EventTrigger>();
        if (!panelEventTrigger)
        {
            panelEventTrigger = Background.gameObject.AddComponent<EventTrigger>();
        }

        EventTrigger.TriggerEvent onMouseEnterEvent = new EventTrigger.TriggerEvent();
        EventTrigger.Entry onMouseEnterEventEntry = new EventTrigger.Entry();
        onMouseEnterEvent.AddListener((eventData) => { OnMouseEnter(); });
        onMouseEnterEventEntry.eventID = EventTriggerType.PointerEnter;
        onMouseEnterEventEntry.callback = onMouseEnterEvent;
        EventTrigger.TriggerEvent onMouseExitEvent = new EventTrigger.TriggerEvent();
        EventTrigger.Entry onMouseExitEventEntry = new EventTrigger.Entry();
        onMouseExitEvent.AddListener((eventData) => { OnMouseExit(); });
        onMouseExitEventEntry.eventID = EventTriggerType.PointerExit;
        onMouseExitEventEntry.callback = onMouseExitEvent;
        EventTrigger.TriggerEvent onMouseDownEvent = new EventTrigger.TriggerEvent();
        EventTrigger.Entry onMouseDownEventEntry = new EventTrigger.Entry();
        onMouseDownEvent.AddListener((eventData) => { OnMouseDown(); });
        onMouseDownEventEntry.eventID = EventTriggerType.PointerDown;
        onMouseDownEventEntry.callback = onMouseDownEvent;
        panelEventTrigger.triggers.Add(onMouseEnterEventEntry);
        panelEventTrigger.triggers.Add(onMouseExitEventEntry);
        panelEventTrigger.triggers.Add(onMouseDownEventEntry);
    }
    private void CheckToggle()
    {
        if (!TargetTransform)
        {
            return;
        }
        // The arrow child of the toggle is shown only when the row has children.
        ExpandToggle.GetChild(0).gameObject.SetActive(Childs.Count > 0);
		// A row whose target the owner's predicate rejects is collapsed once; since ToggleExpand
		// needs children, a childless row stays expanded until a later AddChild calls this again.
		if (Owner.CheckItemDefaultExpandState != null
            && !Owner.CheckItemDefaultExpandState(TargetTransform)
			&& IsExpanded)
		{
			ToggleExpand();
		}
    }
    /// <summary>
    /// Stores the level only; ChangeDepth renumbers the subtree.
    /// </summary>
    void SetDepth(int depth)
    {
        if (Depth == depth)
        {
            return;
        }
        Depth = depth;
    }
    void UpdateBackgroundSize(float width)
    {
        // The background spans the row minus the indent and, when active, the toggle: width 300,
        // indent 32, toggle 16 gives 252.
        BackgroundRT.sizeDelta = new Vector2(width - TreeViewItemLink.Width - (ExpandToggle.gameObject.activeSelf ? ExpandToggle.sizeDelta.x : 0),
            BackgroundRT.sizeDelta.y);
    }
    public void ToggleExpand()
    {
        // Childless rows keep their state, so IsExpanded never flips on a leaf.
        if (!CanExpand)
        {
            return;
        }
        IsExpanded = !IsExpanded;
        // The arrow points down at 0 degrees when expanded and is turned 90 degrees when
        // collapsed.
        IconExpand.transform.localRotation = Quaternion.Euler(0, 0, (IsExpanded ? 0 : 90));
        foreach (TreeViewItem item in Childs)
        {
            // Recursive ChangeVisibility keeps the rows under collapsed grandchildren hidden when
            // this row expands.
            item.ChangeVisibility(IsExpanded, true);
        }
        // The next tree view below is moved by the height of the rows shown or hidden. It moves up
        // on collapse and down on expand.
        ChangeBottomTreeViewPositions(IsExpanded);
    }
    void ChangeBottomTreeViewPositions(bool IsExpanded)
    {
        if (!BottomTreeView)
        {
            return;
        }
        // Every shown or hidden row is taken to be as tall as this one: with 20-unit rows and 3
        // descendant rows, the tree below moves 60 units.
        float itemHeight = ((RectTransform)gameObject.transform).rect.height;
        int mlpr = IsExpanded ? -1 : 1;
        Vector3 bottomLocalPos = BottomTreeView.transform.localPosition;
        Vector3 newLocalPos = new Vector3(bottomLocalPos.x, bottomLocalPos.y + mlpr * itemHeight * CountExpandedRows(), bottomLocalPos.z);
        BottomTreeView.transform.localPosition = newLocalPos;
    }
    /// <summary>
    /// Counts each child plus, recursively, the rows under expanded children; rows under collapsed
    /// children stay hidden and don't count. Two children, the first expanded with one child, gives
    /// 1 + 1 + 1 = 3.
    /// </summary>
    private int CountExpandedRows()
    {
        int count = 0;
        foreach (TreeViewItem item in Childs)
        {
            count += 1 + (item.IsExpanded ? item.CountExpandedRows() : 0);
        }
        return count;
    }
    
    /// <summary>
    /// Compares the screen-space pointer position with the toggle's rect so presses on the toggle
    /// can be told apart from presses on the row.
    /// </summary>
    private bool IsPointerInsideExpand()
    {
        Vector3 mousePos = Input.mousePosition;
        return ExpandToggle.gameObject.GetUIObjectRect().Contains(mousePos);
    }
    /// <summary>
    /// Проверяет, что все родительские элементы сверху сейчас не свернуты
    /// </summary>
    bool IsHaveNotExpandedParentOnTopLevel()
    {
        // Includes this row's own state: true only when this row and every ancestor up to the root
        // are expanded.
        bool res = IsExpanded;
        if (Parent)
        {
            res &= Parent.IsHaveNotExpandedParentOnTopLevel();
        }
        return res;
    }
    #endregion
    #region RectTransform
    public void SetWidth(float width)
    {
        // Returns early before Init, because RectTransform is cached in FirstInit.
        if (!RectTransform)
        {
            return;
        }
        RectTransform.sizeDelta = new Vector2(width, RectTransform.sizeDelta.y);
        // Leftover width is clamped at 0: width 250 with preferred 200 gives a 50-unit spacer,
        // width 180 gives 0.
        float extraOffset = width - PreferedWidth;
        if (extraOffset < 0)
        {
            extraOffset = 0;
        }
        BetweenOffset.sizeDelta = new Vector2(extraOffset, BetweenOffset.sizeDelta.y);
        UpdateBackgroundSize(width);
        // Layouts are rebuilt at once so the new sizes apply in this frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(RectTransform);
        LayoutRebuilder.ForceRebuildLayoutImmediate(BackgroundRT);
    }
    /// <summary>
    /// В случае смены индекса, не гарантируется правильность расположения предков, поэтому конечную иерархию элемента должен устанавливать экземпляр TreeView
    /// </summary>
    public void SetSiblingIndex(int idx, bool checkChilds = false)
    {
        // Only this row's GameObject moves among its transform siblings; children are left to the
        // TreeView.
        SiblingIndex = idx;
        transform.SetSiblingIndex(idx);
    }
    /// <summary>
    /// Меняет отступ/глубину данного элемента с учетом его детей
    /// </summary>
    public void ChangeDepth(int depth)
    {
        // Each descendant ends at its parent's depth plus one; link visuals are not refreshed
        // here.
        SetDepth(depth);
        foreach (TreeViewItem child in Childs)
        {
            child.ChangeDepth(depth + 1);
        }
    }
    /// <summary>
    /// Вставляет элемент item как ребенка данного элемента
    /// </summary>
    public void AddChild(TreeViewItem item)
    {
        // Null or already-listed items are ignored. The new child is shown only when this row and
        // all its ancestors are expanded, and its subtree is renumbered from Depth + 1.
        if (!item || Childs.Contains(item))
        {
            return;
        }
        item.ChangeVisibility(IsExpanded && IsHaveNotExpandedParentOnTopLevel(), true);
        item.ChangeDepth(Depth + 1);
        item.Parent = this;
        Childs.Add(item);
        CheckToggle();
    }
    /// <summary>
    /// Удаляет элемент item как ребенка данного элемента. Возможности добавить его как дочерний к другому элементу, или вернуть в контейнер нет
    /// </summary>
    public void RemoveChild(TreeViewItem item)
    {
        // Parent is cleared only if it still points here. The removed item and its subtree are
        // shown again, subject to their own expansion, and Depth is left unchanged.
        if (!item || !Childs.Contains(item))
        {
            return;
        }
        if (item.Parent == this)
        {
            item.Parent = null;
        }
        item.ChangeVisibility(true, true);
        Childs.Remove(item);
        CheckToggle();
    }
    #endregion
    #region Visiblity logic

    /// <summary>
    /// Устанавливает состояние первой опции и, при необходимости, ее видимость
    /// </summary>
    public void ChangeFirstOptionState(bool state, bool changeVisibility = false)
    {
        // The state also sets the subtree's text alpha, full when true and InactiveAlpha when
        // false; with changeVisibility the button is force-shown when the state is false and
        // hidden when true.
        BtnFirstOption.ChangeState(state);
        if (changeVisibility)
        {
            ChangeFirstOptionVisibility(!state, true);
        }
        ChangeEnabledStyle(state, true);
    }
    /// <summary>
    /// Устанавливает состояние и видимость второй опции
    /// </summary>
    public void ChangeSecondOptionState(bool state)
    {
        // Visibility follows the state with force: shown when true, hidden when false.
        BtnSecondOption.ChangeState(state);
        ChangeSecondOptionVisibility(state, true);
    }
    /// <summary>
    /// Получаем TreeViewItem предыдущего соседа или null, если такового нет
    /// </summary>
    public TreeViewItem GetPreviousSibling()
    {
        // Looks only inside Parent.Childs, so a root row always gets null.
        if (Parent)
        {
            int selfIndex = Parent.Childs.IndexOf(this);
            if (selfIndex > 0)
            {
                return Parent.Childs[selfIndex - 1].GetComponent<TreeViewItem>();
            }
            return null;
        }
        return null;
    }
    /// <summary>
    /// Получаем TreeViewItem следующего соседа или null, если такового нет
    /// </summary>
    public TreeViewItem GetNextSibling()
    {
        // Also null for the last child and for a row missing from its parent's list; link lines
        // use this to decide whether a vertical line continues.
        if (Parent)
        {
            int selfIndex = Parent.Childs.IndexOf(this);
            if (selfIndex >= 0 && selfIndex < Parent.Childs.Count - 1)
            {
                return Parent.Childs[selfIndex + 1].GetComponent<TreeViewItem>();
            }
            return null;
        }
        return null;
    }
    #endregion
    #region Updating
    public void Refresh()
    {
        // Rows without a bound target are not refreshed.
        if (!TargetTransform)
        {
            return;
        }
        SetText(TargetTransform.name);
    }
    public void SetImage(Sprite sprite)
    {
        // A non-null sprite activates the icon slot; passing null clears the sprite but leaves the
        // slot active, so its width still counts in PreferedWidth.
        if (sprite && !IconRT.gameObject.activeSelf)
        {
            IconRT.gameObject.SetActive(true);
        }
        Icon.sprite = sprite;
    }
    public void ChangeVisibility(bool vis, bool recursively = false)
    {
        // Hiding propagates to all descendants, while showing reaches a row's children only when
        // that row is expanded.
        gameObject.SetActive(vis);
        if (recursively)
        {
            foreach (TreeViewItem item in Childs)
            {
                item.ChangeVisibility(vis && IsExpanded, recursively);
            }
        }
    }
    public void ChangeEnabledStyle(bool enabled, bool recursively = false)
    {
        // Children of collapsed rows get the inactive style even when enabled is true.
        if (enabled)
        {
            TextComponent.color = TextComponent.color.ChangeAlpha(1);
        }
        else
        {
            TextComponent.color = TextComponent.color.ChangeAlpha(InactiveAlpha);
        }
        if (recursively)
        {
            foreach (TreeViewItem item in Childs)
            {
                item.ChangeEnabledStyle(enabled && IsExpanded, recursively);
            }
        }
    }
    public TreeViewItem GetChildByTransform(Transform transform, bool searchInChilds = false)
    {
        TreeViewItem result = null;
        // Direct children are checked first; subtrees are searched depth-first only with
        // searchInChilds, and null is returned when nothing matches.
        foreach (TreeViewItem child in Childs)
        {
            if (child.TargetTransform == transform)
            {
                result = child;
                break;
            }
        }
        if (!result && searchInChilds)
        {
            foreach (TreeViewItem child in Childs)
            {
                result = child.GetChildByTransform(transform, true);
                if (result)
                {
                    break;
                }
            }
        }
        return result;
    }
    public void InvalidateLinkLinesVisual()
    {
        TreeViewItemLink.InvalidateVisual();
    }
    #endregion
    #region Auxilary
    private void SetText(string text)
	{
		// Для экономии ресурсов - небольшая оптимизация, чтобы не выполнять
		// в случае уже установленного текста
		if ((text != null && _PreviousTextSetting != null && text.Equals(_PreviousTextSetting))
			|| (text != null && _PreviousTextSetting == null))
        {
			return;
		}

        _PreviousTextSetting = text;

        // Names that are keys of the localization table go to LocalizeStringEvent, which fills the
        // text; other names pass through CheckLength(24) first.
        if (Localization.IsLocalizableTableKey(text))
        {
            LocalizeStringEvent.StringReference.SetReference(PublicConstants.LocalizationTableName, text);
        }
        else
        {
			TextComponent.SetText(text.CheckLength(24));
		}
    }
    void ChangeFirstOptionVisibility(bool visible, bool force = false)
    {
        // A disabled button is always hidden. Without force, hiding is skipped while State is
        // false, so an off first option stays visible after the pointer leaves.
        if (BtnFirstOption.IsEnabled)
        {
            if (!force && !visible && !BtnFirstOption.State)
            {
                return;
            }
            BtnFirstOption.ChangeVisibility(visible);
        } else
        {
            BtnFirstOption.ChangeVisibility(false);
        }
    }
    void ChangeSecondOptionVisibility(bool visible, bool force = false)
    {
        // The opposite rule to the first option: without force, hiding is skipped while State is
        // true, so an on second option stays visible after the pointer leaves.
        if (BtnSecondOption.IsEnabled)
        {
            if (!force && !visible && BtnSecondOption.State)
            {
                return;
            }
            BtnSecondOption.ChangeVisibility(visible);
        }
        else
        {
            BtnSecondOption.ChangeVisibility(false);
        }
    }
    void ChangeThirdOptionVisibility(bool visible)
    {
        // Only hover changes this, so the third option shows just while the pointer is over the
        // row.
        ThirdOptionRT.gameObject.SetActive(visible);
    }

    //Пытаемся изменить цвет компонента
    void ChangePanelColor(Image image, Color color)
    {
        // A missing image is skipped, so rows without a background still work.
        if (!image)
        {
            return;
        }
        image.color = color;
    }
    //Пытаемся изменить цвет компонентов на цвет - выделенный
    void ChangeColorToSelected()
    {
        ChangePanelColor(Background, SelectedColor);
        foreach (Component component in TargetComponents)
        {
            ChangeComponentColor(component, ComponentSelectedColor);
        }
    }
    //Пытаемся изменить цвет компонентов на цвет - по умолчанию
    void ChangeColorToDefault()
    {
        ChangePanelColor(Background, DefaultColor);
        foreach (Component component in TargetComponents)
        {
            ChangeComponentColor(component, ComponentDefaultColor);
        }
    }
    void ChangeComponentColor(Component component, Color color)
    {
        // Colors only the first match in the order TMP_Text, SVGImage, Image, searched on the
        // component's GameObject and its children.
        if (!component)
        {
            return;
        }
        TMP_Text text = component.GetComponentInChildren<TMP_Text>();
        if (text)
        {
            text.color = color;
            return;
        }
        Unity.VectorGraphics.SVGImage image = component.GetComponentInChildren<Unity.VectorGraphics.SVGImage>();
        if (image)
        {
            image.color = color;
            return;
        }
        Image img = component.GetComponentInChildren<Image>();
        if (img)
        {
            img.color = color;
        }
    }

    void OnMouseEnter()
    {
        IsMouseOvered = true;
        ChangeFirstOptionVisibility(true);
        ChangeSecondOptionVisibility(true);
        ChangeThirdOptionVisibility(true);
        // A selected row keeps its selection colors while hovered.
        if (!IsSelected)
        {
            ChangePanelColor(Background, MouseOveredColor);
            foreach (Component component in TargetComponents)
            {
                ChangeComponentColor(component, ComponentMouseOveredColor);
            }
        }
    }
    void OnMouseExit()
    {
        IsMouseOvered = false;
        ChangeFirstOptionVisibility(false);
        ChangeSecondOptionVisibility(false);
        ChangeThirdOptionVisibility(false);
        // Restores selection colors rather than defaults when the row is selected.
        if (IsSelected)
        {
            ChangeColorToSelected();
            return;
        }
        ChangeColorToDefault();
    }
    void OnMouseDown()
    {
        // Presses inside the expand toggle's rect are ignored so expanding does not also select
        // the row.
        if (IsPointerInsideExpand())
        {
            return;            
        }
        Select();
    }
    public static implicit operator bool(TreeViewItem item)
    {
        // Goes through Unity's overloaded comparison, so a destroyed row converts to false in
        // checks such as if (Parent).
        return item != null;
    }
    #endregion
}
