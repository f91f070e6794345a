/*
 * Builds a cascading popup menu from a tree of ContextMenuItem objects. Show clears the previous
 * tree, activates the menu and calls InitPopup. InitPopup clones PopupPanelTemplate for one level,
 * then recurses for each item that has submenu items, creating each child popup hidden and
 * recording it in SubMenuPopups against the item that opens it. Selecting an item runs its
 * OnSelected handler, collapses open child popups through the ExternalCallback chain, and toggles
 * that item's own submenu. Hide and Show both go through Clear, which disposes the recorded items
 * and destroys their popups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Controller.Component.UI.Tooltip;

public class ContextMenu : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned once per menu level; each clone is parented to this object's transform, so
    /// deactivating this object hides the whole tree.
    /// </summary>
    public PopupPanel PopupPanelTemplate;

    public static void ShowTestMenu()
    {
        UIContext.ContextMenu.Hide();

        UIContext.ContextMenu.Show(Input.mousePosition,
                                   new ContextMenuItem("Item 1"),
                                   new ContextMenuItem("Item 2",
                                                       null,
                                                       new ContextMenuItem("Item 1 gdfgdfg",
                                                                           null,
                                                                           new ContextMenuItem("Item 1"),
                                                                           new ContextMenuItem("Item 2"),
                                                                           new ContextMenuItem("Item 3")),
                                                       new ContextMenuItem("Item 2"),
                                                       new ContextMenuItem("Item 3 gggg")),
                                   new ContextMenuItem("Item 3 dgdgdgg"),
                                   new ContextMenuItem("Item 4",
                                                       null,
                                                       new ContextMenuItem("Item 1"),
                                                       new ContextMenuItem("Item 2"),
                                                       new ContextMenuItem("Item 3 gfdgdf")),
                                   new ContextMenuItem("Item 5"),
                                   new ContextMenuItem("Item 6",
                                                       null,
                                                       new ContextMenuItem("Item 1"),
                                                       new ContextMenuItem("Item 2"),
                                                       new ContextMenuItem("Item 3 gfdgdf")));
    }

    /// <summary>
    /// Every popup built for the current menu, paired with the item that opens it; the root popup
    /// is stored with a null item. Entries are added in post-order: a submenu's children are added
    /// before it, and the root last.
    /// </summary>
    private List<(ContextMenuItem contextMenuItem, PopupPanel popupPanel)> SubMenuPopups = new List<(ContextMenuItem, PopupPanel)>();

    public void Show(Vector2 position, params ContextMenuItem[] items)
    {
        Clear();

        gameObject.SetActive(true);

        SubMenuPopups.Add((null, InitPopup(position, items)));
    }


    private PopupPanel InitPopup(Vector2 position, ContextMenuItem[] items)
    {
        if (items == null || items.Length == 0)
            return null;

        // Create popup panel
        PopupPanel popup = Instantiate(PopupPanelTemplate, transform);
        popup.Items = new string[items.Length];

        for (var i = 0; i < items.Length; i++)
        {
            popup.Items[i] = items[i].Caption;
            // Indices of items that own submenus are appended to ItemsIdx; for the sample root
            // level, items 1, 3 and 5 are recorded.
            if (items[i].SubMenuItems.Length != 0)
            {
                popup.ItemsRightPadding = 10f;
                Array.Resize(ref popup.ItemsIdx, popup.ItemsIdx.Length + 1);
                popup.ItemsIdx[popup.ItemsIdx.Length - 1] = i;
            }
        }


        PopupPanel GetPopupAssociatedWith(ContextMenuItem contextMenuItem)
        {
            // List.Find returns a default (null, null) tuple when nothing matches, so that pair
            // maps to null. Items match by reference, since ContextMenuItem does not override ==.
            var result = SubMenuPopups.Find(p => p.contextMenuItem == contextMenuItem);
            if (result.contextMenuItem == null && result.popupPanel == null)
                return null;

            return result.popupPanel;
        }

        // Hides each visible child popup of this level and invokes that child's own
        // ExternalCallback, so the collapse cascades through all deeper open levels.
        popup.ExternalCallback += () =>
        {
            foreach (var item in items)
            {
                PopupPanel subPopup = GetPopupAssociatedWith(item);
                if (subPopup && subPopup.IsVisible())
                {
                    subPopup.Hide();

                    subPopup.ExternalCallback?.Invoke();
                }
            }
        };

        popup.OnPopupItemSelected += (value) =>
        {
            if (value >= items.Length)
                return;

            ContextMenuItem item = items[value];
            item.OnSelected?.Invoke();

            // Collapses this level's open submenus before the clicked item's submenu is handled,
            // so sibling submenus do not stay open together.
            popup.ExternalCallback?.Invoke();

            if (item.SubMenuItems.Length != 0)
            {
                PopupPanel subPopup = GetPopupAssociatedWith(item);
                if (!subPopup)
                    return;

                if (subPopup.IsVisible())
                {
                    subPopup.Hide();
                }
                else
                {
                    subPopup.Show();
                    // The position comes from the connector at show time, so the submenu follows
                    // the parent popup's current place rather than where it was when built.
                    subPopup.transform.position = popup.GetItemOuterConnectorPosition(value);
                }
            }
        };

        popup.FirstInit();
        popup.Show();
        popup.transform.position = position;

        // Child popups are built only after this popup is shown and positioned, so
        // GetItemOuterConnectorPosition gives their start point. Each one is hidden until its item
        // is selected. Indices with no item at this level are skipped.
        foreach (var idx in popup.ItemsIdx)
        {
            if (idx >= items.Length)
                continue;
            var curItem = items[idx];
            PopupPanel subPopup = InitPopup(popup.GetItemOuterConnectorPosition(idx), curItem.SubMenuItems);
            subPopup.Hide();
            SubMenuPopups.Add((curItem, subPopup));
        }

        return popup;
    }

    public void Hide()
    {
        Clear();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Disposes each item (the root's null key is skipped by ?.), destroys each popup's GameObject,
    /// then empties the list so the next Show starts fresh.
    /// </summary>
    private void Clear()
    {
        foreach (var popupInfo in SubMenuPopups)
        {
            popupInfo.contextMenuItem?.Dispose();
            Destroy(popupInfo.popupPanel.gameObject);
        }

        SubMenuPopups.Clear();
    }


    /// <summary>
    /// Item of the context menu
    /// </summary>
    public class ContextMenuItem : IDisposable
    {
        /// <summary>
        /// Key for the button representation
        /// </summary>
        public string Caption { get; private set; } = "";

        /// <summary>
        /// Delegate for the clicking handling.
        /// </summary>
        public UnityEngine.Events.UnityAction OnSelected;

        /// <summary>
        /// Can be used to assign data object to the ContextMenu button.
        /// This could be used in a handler function.
        /// </summary>
        public object Data { get; private set; }

        /// <summary>
        /// Starts as an empty array and stays non-null until Dispose, so callers test Length
        /// without a null check.
        /// </summary>
        public ContextMenuItem[] SubMenuItems { get; private set; } = new ContextMenuItem[0];

        #region Constructor

        public ContextMenuItem(string caption, UnityEngine.Events.UnityAction handleSelecting = null, params ContextMenuItem[] subMenuItems)
        {
            this.Caption = caption;

            if (handleSelecting != null)
                OnSelected = handleSelecting;

            // A params call with no submenu arguments passes an empty array, and an explicit null
            // is ignored; both keep the default.
            if (subMenuItems != null && subMenuItems.Length > 0)
                SubMenuItems = subMenuItems;
        }

        #endregion

        /// <summary>
        /// Grows by copying: with two submenu items, a three-slot array is made, the two are copied
        /// and the new item goes into slot 2. A null array left by Dispose is first replaced with
        /// an empty one.
        /// </summary>
        public void AddNewSubMenuItem(ContextMenuItem item)
        {
            if (SubMenuItems == null)
                SubMenuItems = new ContextMenuItem[0];

            ContextMenuItem[] result = new ContextMenuItem[SubMenuItems.Length + 1];
            Array.Copy(SubMenuItems, result, SubMenuItems.Length);
            result[result.Length - 1] = item;
            SubMenuItems = result;
        }

        /// <summary>
        /// Assigns data object to the ContextMenu button.
        /// This could be used in the handler function.
        /// </summary>
        public void SetData(object data)
        {
            Data = data;
        }

        public void Dispose()
        {
            Data = null;
            OnSelected = null;
            SubMenuItems = null;
        }
    }
}
