/*
 * Mirrors a Transform hierarchy as a flat list of TreeViewItem rows under Content, drawing only
 * transforms whose tag is in AllowedTags. SetRoot (also run from Start) builds the first set of
 * rows recursively. Update then calls Refresh every RefreshTime seconds so that the rows follow
 * created, destroyed and reparented transforms, and it keeps row widths in step. Lookups go
 * through GetItemByTransform, a linear scan of Drawers, which is the shared state that nearly
 * every method reads. Selection and drag-and-drop run through per-item events, and the results are
 * reported through OnSelectionChanged and OnItemDropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Assets.Scripts.Extensions;

public class TreeView : MonoBehaviour
{
    [Header("Parameters")]
    public RectTransform Content;
    public float RefreshTime = 0.5f;
    public TreeViewItem ItemTemplate;
    /// <summary>
    /// Instantiated once, on the first drag, as a child of this object, and reused for later drags.
    /// </summary>
    public DraggableTreeViewItem DraggedItemTemplate;
    /// <summary>
    /// When true, rows take the width of this view's RectTransform; otherwise they all take the
    /// widest row's preferred width.
    /// </summary>
    public bool StretchItemsWidth;

    [Header("Root")]
    public Transform RootTransform;
    public UnityAction<Transform> OnSelectionChanged;
    public UnityAction<Transform, Transform, Transform> OnItemDropped;
    public Func<Transform, bool> CheckItemDefaultExpandState;

    /// <summary>
    /// Static, so it is shared by every TreeView instance; PreferedHeight adds it once per row.
    /// </summary>
    public static float VerticalLayoutSpacing = 2;

    /// <summary>
    /// Every row, the root row included, in a flat list; parent/child links live on the items
    /// themselves.
    /// </summary>
    private List<TreeViewItem> Drawers = new List<TreeViewItem>();
    /// <summary>
    /// Read only when a row is created, so binding a tag does not restyle rows that already exist.
    /// </summary>
    private Dictionary<string, Sprite> BindedTagsTranformsIcon = new Dictionary<string, Sprite>();
    private List<string> NonInteractableTransformTags = new List<string>();
    private List<string> AllowedTags = new List<string>();

    /// <summary>
    /// Accumulates Time.deltaTime and is reset to 0 each time Update runs a Refresh.
    /// </summary>
    private float PassedTimeAfterRefreshing;
    /// <summary>
    /// Last width applied in stretch mode; setting it to 0 forces the next CheckDrawersWidth to
    /// reapply the width.
    /// </summary>
    private float OldTreeViewWidth;
    private RectTransform m_TreeViewRT;
    private DraggableTreeViewItem DraggedItem;

    public RectTransform TreeViewRT
    {
        get
        {
            // Lazily cached; the Unity bool conversion also re-fetches the component if the cached
            // one was destroyed.
            if (!m_TreeViewRT)
            {
                m_TreeViewRT = GetComponent<RectTransform>();
            }
            return m_TreeViewRT;
        }
    }

    public float PreferedWidth => GetDrawersMaxPreferedWidth();
    public float PreferedHeight
    {
        get
        {
            // Sum of row heights plus one spacing per row, e.g. three rows of 20 with spacing 2
            // give 60 + 6 = 66.
            float preferedHeight = 0;
            foreach (TreeViewItem treeViewItem in Drawers)
            {
                preferedHeight += treeViewItem.PreferedHeight;
            }

            preferedHeight += Drawers.Count * VerticalLayoutSpacing;

            return preferedHeight;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetRoot(Transform target, TreeView bottomTreeView = null)
    {
        // Returns early for the current root, which is why Start clears RootTransform before
        // calling this.
        if (target == RootTransform)
        {
            return;
        }
        RootTransform = target;

        TreeViewItem root = AddNewDrawer(RootTransform, null, bottomTreeView);
        // AddNewDrawer returns null when the root's tag is not allowed, so the root is reset and
        // nothing is built.
        if (!root)
        {
            RootTransform = null;
            return;
        }
        // The root row cannot be interacted with, even though it is drawn.
        root.IsInteractable = false;

        AddNewDrawerToDrawersList(root);
        PrepareDrawers(target, root);
    }

    public void Select(Transform target)
    {
        // Clears any selection with notification first, so passing null leaves nothing selected.
        UnSelectAll(null, true);

        if (!target)
            return;


        TreeViewItem item = GetItemByTransform(target);
        if (item == null)
            return;

        item.Select(true);
    }

    public void SetAllowedTags(params string[] tags)
    {
        // Null or empty input is ignored; otherwise the tags are appended to the existing ones.
        if (tags == null || tags.Length == 0)
            return;

        foreach (string tag in tags)
        {
            AllowedTags.Add(tag);
        }
    }

    public void Clear()
    {
        RootTransform = null;

        foreach (TreeViewItem drawer in Drawers)
        {
            Destroy(drawer.gameObject);
        }

        // AllowedTags is not cleared, so a later SetRoot draws the same tags again.
        BindedTagsTranformsIcon.Clear();
        NonInteractableTransformTags.Clear();
        Drawers.Clear();

        OnSelectionChanged = null;
        OnItemDropped = null;
        // Reset so that stretch mode reapplies its width on the next check.
        OldTreeViewWidth = 0;
    }

    public void ExpandItem(Transform target)
    {
        TreeViewItem item = GetItemByTransform(target);
        if (item && !item.IsExpanded)
        {
            item.ToggleExpand();
        }
    }

    public void BindIconToTransformsWithTag(string tag, Sprite sprite)
    {
        // Replaces the sprite for a tag that is already bound, so each tag keeps one icon.
        if (BindedTagsTranformsIcon.ContainsKey(tag))
        {
            BindedTagsTranformsIcon[tag] = sprite;
        }
        else
        {
            BindedTagsTranformsIcon.Add(tag, sprite);
        }
    }

    /// <summary>
    /// Like icon bindings, this takes effect only for rows created afterwards.
    /// </summary>
    public void SetNonInteractableTag(string tag)
    {
        if (!NonInteractableTransformTags.Contains(tag))
        {
            NonInteractableTransformTags.Add(tag);
        }
    }

    public void SetIconToTranform(Transform target, Sprite sprite)
    {
        if (!target)
            return;

        TreeViewItem item = GetItemByTransform(target);

        item?.SetImage(sprite);
    }

    /// <summary>
    /// Applies to existing rows, unlike BindIconToTransformsWithTag, which affects future rows
    /// only.
    /// </summary>
    public void SetIconToTransformsWithTag(Sprite sprite, string tag)
    {
        foreach (TreeViewItem item in Drawers)
        {
            if (item.TargetTransform.CompareTag(tag))
            {
                SetIconToTranform(item.TargetTransform, sprite);
            }
        }
    }

    public void ChangeFirstOptionEnabledParam(Transform target, bool isEnabled)
    {
        TreeViewItem item = GetItemByTransform(target);

        item?.ChangeFirstOptionEnabledParam(isEnabled);
    }

    public void ChangeSecondOptionEnabledParam(Transform target, bool isEnabled)
    {
        TreeViewItem item = GetItemByTransform(target);

        item?.ChangeSecondOptionEnabledParam(isEnabled);
    }

    public void ChangeThirdOptionEnabledParam(Transform target, bool isEnabled)
    {
        TreeViewItem item = GetItemByTransform(target);

        item?.ChangeThirdOptionEnabledParam(isEnabled);
    }

    public void SetFirstOptionCallback(Transform target, UnityAction<bool> onStateChanged, bool state = false, bool visiblity = false)
    {
        TreeViewItem item = GetItemByTransform(target);

        item?.SetFirstOption(onStateChanged, state, visiblity);
    }

    public void SetSecondOptionCallback(Transform target, UnityAction<bool> onStateChanged, bool state = false, bool visiblity = false)
    {
        TreeViewItem item = GetItemByTransform(target);

        item?.SetSecondOption(onStateChanged, state, visiblity);
    }

    public void SetThirdOptionCallback(Transform target, UnityAction onClickEvent)
    {
        TreeViewItem item = GetItemByTransform(target);

        item?.SetThirdOption(onClickEvent);
    }

    public void ChangeFirstOptionState(Transform target, bool state, bool changeVisibility = false)
    {
        TreeViewItem item = GetItemByTransform(target);

        item?.ChangeFirstOptionState(state, changeVisibility);
    }

    public void ChangeSecondOptionState(Transform target, bool state)
    {
        TreeViewItem item = GetItemByTransform(target);

        item?.ChangeSecondOptionState(state);
    }

    /// <summary>
    /// Runs only with a root set; it syncs rows with the live hierarchy, removes stale rows and,
    /// when rows were added or moved, reorders them.
    /// </summary>
    public void Refresh(bool sortDrawers = false)
    {
        if (!RootTransform)
        {
            return;
        }

        List<TreeViewItem> removeTreeList = new List<TreeViewItem>();
        List<TreeViewItem> newAddedDrawers = new List<TreeViewItem>();
        bool needResetSiblingIndex = false;

        foreach (TreeViewItem item in Drawers)
        {
            // A destroyed target compares equal to false under Unity's object equality, so its row
            // is queued for removal.
            if (item.TargetTransform == false)
            {
                removeTreeList.Add(item);
                continue;
            }

            for (int i = 0; i < item.TargetTransform.childCount; i++)
            {
                Transform child = item.TargetTransform.GetChild(i);

                // A child with a disallowed tag gets no row, but its descendants are searched so
                // that allowed ones attach to this row.
                if (!IsAllowedTransformForDrawing(child))
                {
                    CheckChildsTransform(item, child);
                    continue;
                }

                if (item.GetChildByTransform(child, false) == false)
                {
                    AddNewTreeItem(item, child);
                }
            }
        }

        // Either creates rows for a transform that has none, or moves an existing row whose
        // transform was reparented under cur.
        void AddNewTreeItem(TreeViewItem cur, Transform curChildTransform)
        {
            needResetSiblingIndex = true;
            TreeViewItem foundedItem = GetItemByTransform(curChildTransform);
            if (foundedItem == false)
            {
                AddNewDrawerAndCheckChilds(curChildTransform, cur, newAddedDrawers);
            }
            else
            {
                // Detaches the row from its old parent row before attaching it to cur, so it sits
                // under only one parent.
                foundedItem.Parent?.RemoveChild(foundedItem);
                cur.AddChild(foundedItem);
            }
        }

        // Descends through disallowed transforms until it reaches allowed ones; those become
        // children of cur, the nearest drawn ancestor.
        void CheckChildsTransform(TreeViewItem cur, Transform curChildTransform)
        {
            for (int i = 0; i < curChildTransform.childCount; i++)
            {
                Transform child = curChildTransform.GetChild(i);

                if (IsAllowedTransformForDrawing(child))
                {
                    if (cur.GetChildByTransform(child, false) == false)
                    {
                        AddNewTreeItem(cur, child);
                    }
                }
                else
                {
                    CheckChildsTransform(cur, child);
                }
            }
        }

        // New rows were gathered separately and are added only here, because adding to Drawers
        // inside the foreach above would throw an InvalidOperationException.
        AddNewDrawersToDrawersList(newAddedDrawers);

        List<TreeViewItem> removeRechableTreeList = new List<TreeViewItem>();

        // Rows whose targets still exist but no longer sit under the root, for example after being
        // moved elsewhere, are removed as well.
        foreach (TreeViewItem item in Drawers)
        {
            if (item.TargetTransform && item.TargetTransform != RootTransform)
            {
                if (RootTransform.gameObject.ContainsChild(item.TargetTransform.gameObject) == false)
                {
                    removeRechableTreeList.Add(item);
                }
            }
        }

        removeTreeList.AddRange(removeRechableTreeList);

        foreach (TreeViewItem removingItem in removeTreeList)
        {
            removingItem.Parent?.RemoveChild(removingItem);
            Drawers.Remove(removingItem);
            // DestroyImmediate removes the row object now rather than at the end of the frame.
            DestroyImmediate(removingItem.gameObject);
        }

        if (needResetSiblingIndex)
        {
            // Every non-root row is parked under a temporary object and then reparented to Content
            // in hierarchy order, so each lands as Content's last child and the visual order
            // follows the traversal index.
            GameObject tempObject = new GameObject();
            tempObject.transform.parent = transform;

            List<(int index, TreeViewItem item)> indexedItems = new List<(int index, TreeViewItem item)>();
            foreach (TreeViewItem item in Drawers)
            {
                if (item.TargetTransform != RootTransform)
                {
                    item.gameObject.transform.SetParent(tempObject.transform, true);
                    indexedItems.Add((GetTranformIndexFromRoot(item.TargetTransform), item));
                }
            }

            // Orders rows by their depth-first index from the root, e.g. A=1, A's child=2, B=3.
            indexedItems.Sort((x, y) => x.index.CompareTo(y.index));

            foreach (var indexedItem in indexedItems)
            {

                indexedItem.item.gameObject.transform.SetParent(Content.transform, true);
                indexedItem.item.SetSiblingIndex(indexedItem.index, false);
            }
            DestroyImmediate(tempObject);

            foreach (TreeViewItem item in Drawers)
            {
                item.InvalidateLinkLinesVisual();
            }
        }

        if (sortDrawers)
        {
            SortDrawersByOriginHierarchy();
        }
    }

    /// <summary>
    /// Sorts the flat list and each item's child list by SiblingIndex, then forces link lines and
    /// width to be redrawn.
    /// </summary>
    public void SortDrawersByOriginHierarchy()
    {
        Drawers.Sort((x, y) => x.SiblingIndex.CompareTo(y.SiblingIndex));

        foreach (TreeViewItem item in Drawers)
        {
            item.Childs.Sort((x, y) => x.SiblingIndex.CompareTo(y.SiblingIndex));
        }

        InvalidateItemsLinks();
        OldTreeViewWidth = 0;
    }

    public void InvalidateItemsLinks()
    {
        foreach (TreeViewItem item in Drawers)
        {
            item?.InvalidateLinkLinesVisual();
        }
    }

    /// <summary>
    /// Case-by-case tag check; with AllowedTags empty, no transform is ever drawn.
    /// </summary>
    bool IsAllowedTransformForDrawing(Transform transform)
    {
        foreach (string allowedTag in AllowedTags)
        {
            if (transform.CompareTag(allowedTag))
            {
                return true;
            }
        }

        return false;
    }

    void AddNewDrawersToDrawersList(List<TreeViewItem> items)
    {
        foreach (TreeViewItem item in items)
        {
            AddNewDrawerToDrawersList(item);
        }
    }

    void AddNewDrawerToDrawersList(TreeViewItem item)
    {
        if (!Drawers.Contains(item))
        {
            Drawers.Add(item);
        }
    }

    /// <summary>
    /// Recursive: a disallowed transform adds no row, and its children attach to the nearest drawn
    /// ancestor via newTreeViewitem ?? parent.
    /// </summary>
    void AddNewDrawerAndCheckChilds(Transform curChildTransform, TreeViewItem parent, List<TreeViewItem> newAddedDrawers = null)
    {
        if (newAddedDrawers == null)
        {
            newAddedDrawers = new List<TreeViewItem>();
        }

        TreeViewItem newTreeViewitem = AddNewDrawer(curChildTransform, parent);
        if (newTreeViewitem)
        {
            // The width is taken from rows already in Drawers, since rows gathered in
            // newAddedDrawers are not added until the caller finishes.
            newTreeViewitem.SetWidth(GetDrawersMaxPreferedWidth());
            newAddedDrawers.Add(newTreeViewitem);
        }

        for (int iChild = 0; iChild < curChildTransform.childCount; iChild++)
        {
            AddNewDrawerAndCheckChilds(curChildTransform.GetChild(iChild), newTreeViewitem ?? parent, newAddedDrawers);
        }
    }

    /// <summary>
    /// Builds the initial rows depth first and adds each one to Drawers at once; the link refresh
    /// at the end runs once per recursive call.
    /// </summary>
    void PrepareDrawers(Transform target, TreeViewItem parent = null)
    {
        for (int iChild = 0; iChild < target.childCount; iChild++)
        {
            Transform child = target.GetChild(iChild);
            TreeViewItem newTreeViewitem = AddNewDrawer(child, parent);
            if (newTreeViewitem)
            {
                AddNewDrawerToDrawersList(newTreeViewitem);
            }

            PrepareDrawers(child, newTreeViewitem ?? parent);
        }

        foreach (TreeViewItem item in Drawers)
        {
            item.InvalidateLinkLinesVisual();
        }
    }

    TreeViewItem AddNewDrawer(Transform target, TreeViewItem parent = null, TreeView bottomTreeView = null)
    {
        // Returns an existing row for the target instead of making a duplicate; SetRoot and
        // Refresh rely on this.
        TreeViewItem itemByTran = GetItemByTransform(target);
        if (itemByTran)
            return itemByTran;

        if (IsAllowedTransformForDrawing(target))
        {
            // The root row has depth 0 and each row's depth is its parent row's depth + 1.
            int depth = parent ? parent.Depth + 1 : 0;

            TreeViewItem item = Instantiate(ItemTemplate, Content);
            item.gameObject.name = target.name;
            item.gameObject.SetActive(true);

            item.Init(this, parent, target, GetTranformIndexFromRoot(target), depth);

            if (bottomTreeView != null)
            {
                item.BottomTreeView = bottomTreeView;
            }

            // Selecting a row unselects every other row before reporting the new selection.
            item.OnItemSelected += () =>
            {
                UnSelectAll(item);
                OnSelectionChanged?.Invoke(item.TargetTransform);
            };

            if (BindedTagsTranformsIcon.TryGetValue(target.tag, out Sprite icon))
            {
                item.SetImage(icon);
            }

            if (NonInteractableTransformTags.Contains(target.tag))
            {
                item.IsInteractable = false;
            }

            // The row is linked into its parent's children here, so callers need to add it to
            // Drawers only.
            parent?.AddChild(item);

            return item;
        }

        return null;
    }

    void CheckDrawersWidth()
    {
        // Stretch mode follows this view's RectTransform width and applies it only when that width
        // changes.
        if (StretchItemsWidth)
        {
            if (OldTreeViewWidth == TreeViewRT.sizeDelta.x)
            {
                return;
            }

            OldTreeViewWidth = TreeViewRT.sizeDelta.x;
            SetDrawersWidth(OldTreeViewWidth);
        }
        else
        {
            // Non-stretch mode resizes all rows to the widest preferred width whenever any row
            // reports a width change.
            if (IsDrawersWidthChanged())
            {
                float maxPreferedWidth = GetDrawersMaxPreferedWidth();
                SetDrawersWidth(maxPreferedWidth);
            }
        }
    }

    bool IsDrawersWidthChanged()
    {
        foreach (TreeViewItem item in Drawers)
        {
            if (item.IsWidthChanged)
            {
                return true;
            }
        }

        return false;
    }

    float GetDrawersMaxPreferedWidth()
    {
        float maxPreferedWidth = 0;
        foreach (TreeViewItem item in Drawers)
        {
            if (item.PreferedWidth > maxPreferedWidth)
            {
                maxPreferedWidth = item.PreferedWidth;
            }
        }
        return maxPreferedWidth;
    }

    void SetDrawersWidth(float width)
    {
        foreach (TreeViewItem item in Drawers)
        {
            item.SetWidth(width);
        }
    }

    void UnSelectAll(TreeViewItem exlude = null, bool notify = true)
    {
        foreach (TreeViewItem item in Drawers)
        {
            // With exlude null, the first condition is true for every item, so all selected rows
            // are unselected.
            if (!exlude || item != exlude)
            {
                if (item.IsSelected)
                    item.UnSelect(notify);
            }
        }
    }

    /// <summary>
    /// Linear scan of Drawers; returns the first row whose target matches, or null.
    /// </summary>
    TreeViewItem GetItemByTransform(Transform target)
    {
        foreach (TreeViewItem item in Drawers)
        {
            if (item.TargetTransform == target)
            {
                return item;
            }
        }
        return null;
    }

    TreeViewItem GetSelectedItem()
    {
        foreach (TreeViewItem item in Drawers)
        {
            if (item.IsSelected)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first hovered row in Drawers order; passing false includes non-interactable rows
    /// such as the root.
    /// </summary>
    TreeViewItem GetMouseOveredItem(bool checkForInteractabledItems = true)
    {
        foreach (TreeViewItem item in Drawers)
        {
            if (checkForInteractabledItems && !item.IsInteractable)
            {
                continue;
            }

            if (item.IsMouseOvered)
            {
                return item;
            }
        }
        return null;
    }

    int GetTranformIndexFromRoot(Transform target)
    {
        // Ignores the found flag, so a target not under the root yields the total number of the
        // root's descendants.
        return GetTranformIndex(RootTransform, target).idx;
    }

    (int idx, bool isFounded) GetTranformIndex(Transform searchRoot, Transform target, int idx = 0)
    {
        // Counts transforms in depth-first pre-order starting at 1: with root children A (child
        // A1) and B, searching B gives A=1, A1=2, then B=3 and returns (3, true).
        if (searchRoot)
        {
            for (int i = 0; i < searchRoot.childCount; i++)
            {
                idx++;

                Transform child = searchRoot.GetChild(i);
                if (child == target)
                {
                    return (idx, true);
                }
                else if (child.childCount > 0)
                {
                    var result = GetTranformIndex(child, target, idx);
                    // The recursion carries the running count back up, so numbering continues
                    // after the subtree that was searched.
                    idx = result.idx;

                    if (result.isFounded)
                    {
                        return (idx, true);
                    }
                }
            }
        }

        return (idx, false);
    }

    void Start()
    {
        if (RootTransform)
        {
            // RootTransform is cleared first because SetRoot returns early when given the current
            // root, so a root set in the Inspector would otherwise never be built.
            Transform root = RootTransform;
            RootTransform = null;
            SetRoot(root);
        }
    }

    void Update()
    {
        if (!RootTransform)
        {
            return;
        }

        PassedTimeAfterRefreshing += Time.deltaTime;
        // Rows are resynced and resized at most once per RefreshTime interval, not every frame.
        if (PassedTimeAfterRefreshing > RefreshTime)
        {
            PassedTimeAfterRefreshing = 0;
            Refresh();
            CheckDrawersWidth();
        }
    }

    public void StartDragItem(TreeViewItem item, Vector3 pressPos)
    {
        if (!item) return;

        if (!DraggedItem)
        {
            DraggedItem = Instantiate(DraggedItemTemplate, transform);
        }

        DraggedItem.StartDrag(item, pressPos);
    }

    public void EndDragItem(TreeViewItem item)
    {
        // The drag visual is stopped first, even when the drop ends up being ignored.
        DraggedItem?.StopDrag();

        if (!item) return;

        TreeViewItem mouseOveredItem = GetMouseOveredItem(false);

        // The drop is rejected when there is no hovered row, when the hovered row is the dragged
        // row, or when the dragged item's GetChildByTransform finds the hovered row's target.
        if (!mouseOveredItem || mouseOveredItem == item || item.GetChildByTransform(mouseOveredItem.TargetTransform, true))
        {
            return;
        }

        Transform oldParent = item.TargetTransform.parent;
        // Only the real Transform is reparented here; the next Refresh moves the row to match
        // through AddNewTreeItem.
        item.TargetTransform.parent = mouseOveredItem.TargetTransform;

        OnItemDropped?.Invoke(oldParent, item.TargetTransform, mouseOveredItem.TargetTransform);

        // Forces stretch mode to reapply its width on the next check.
        if (StretchItemsWidth) OldTreeViewWidth = 0;
    }
}
