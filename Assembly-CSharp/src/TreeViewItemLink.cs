/*
 * Draws the tree connector lines to the left of a TreeViewItem. Its width is an indent of
 * ImageSize per depth level, and when link lines are enabled it rebuilds a row of cloned template
 * images under Content. InvalidateVisual reads the item's Depth, Parent and sibling order, so it
 * has to be called again whenever those change; Init binds the item and builds the first visual.
 */
using Assets.Scripts.Extensions;
using System.Collections.Generic;
using UnityEngine;

public class TreeViewItemLink : MonoBehaviour
{
    public Transform Content;
    public Transform ImageVerticalLine;
    public Transform ImageHorizontalLine;
    public Transform ImageCrossLine;
    public Transform ImageEnd;
    public Transform ImageEndMain;
    public Transform ImageBlank;
    /// <summary>
    /// Clones made by AddNewItem; each rebuild destroys and clears them first.
    /// </summary>
    private List<Transform> Items = new List<Transform>();
    private TreeViewItem TreeViewItem;
    private RectTransform m_RectTransform;
    public float Width
    {
        get
        {
            return RectTransform.rect.width;
        }
    }
    private RectTransform RectTransform
    {
        get
        {
            if (!m_RectTransform)
            {
                m_RectTransform = GetComponent<RectTransform>();
            }
            return m_RectTransform;
        }
    }
    /// <summary>
    /// Indent per depth level: Depth 3 with 16 gives a width of 48.
    /// </summary>
    public float ImageSize = 16;


    #region Functional
    public void Init(TreeViewItem treeViewItem, bool visualizeLinks)
    {
        TreeViewItem = treeViewItem;
        Content.gameObject.SetActive(visualizeLinks);
        InvalidateVisual();
    }
    private void AddNewItem(Transform image, int idx = -1)
    {
        // Clones go under Content; with the default idx of -1 their order is creation order.
        GameObject item = Object.Instantiate(image.gameObject, Content);
        Items.Add(item.transform);
        ChangeItemIdx(item.transform, idx);
    }
    private void ChangeMainWidth(float width)
    {
        RectTransform.sizeDelta = new Vector2(width, RectTransform.sizeDelta.y);
    }
    private void ChangeItemIdx(Transform item, int idx)
    {
        if (idx < 0)
        {
            return;
        }
        if (!item.IsChildOf(Content))
        {
            item.SetParent(Content);
        }
        item.SetSiblingIndex(idx);
    }
    /// <summary>
    /// Метод должен вызываться при любом изменении родительских связок
    /// </summary>
    public void InvalidateVisual()
    {
        // The width is set even when lines are hidden, so indentation still applies.
        ChangeMainWidth(ImageSize * TreeViewItem.Depth);

        if (!Content.gameObject.activeSelf)
        {
            return;
        }
        foreach (Transform item in Items)
        {
            DestroyImmediate(item.gameObject);
        }
        Items.Clear();

        // Первый уровень
        if (TreeViewItem.Depth == 0)
        {
            return;
        }
        else if (TreeViewItem.Depth == 1)
        {
            AddImageToCurrentDepth();
        }
        else if (TreeViewItem.Depth > 1)
        {
            // For Depth 3, levels 1 and 2 get a vertical line when the ancestor at that depth has
            // a next sibling, else a blank, and level 3 gets this row's own connector.
            for (int i = 1; i <= TreeViewItem.Depth; i++)
            {
                // Если этот уровень самый глубокий
                if (i == TreeViewItem.Depth)
                {
                    AddImageToCurrentDepth();
                }
                else
                {
                    // Иначе добавляем соответствующее начало
                    TreeViewItem parentByDepth = GetParentByDepth(TreeViewItem, i);
                    if (parentByDepth && parentByDepth.GetNextSibling())
                    {
                        AddNewItem(ImageVerticalLine);
                    }
                    else
                    {
                        AddNewItem(ImageBlank);
                    }
                }
            }
        }
        // Leaf rows get an extra horizontal segment after the connector.
        if (TreeViewItem.Depth > 0 && TreeViewItem.Childs.Count == 0)
        {
            AddNewItem(ImageHorizontalLine);
        }
    }
    void AddImageToCurrentDepth()
    {
        // An only child, or a row without a parent, gets ImageEnd; among several siblings the last
        // gets ImageEndMain and every other one, the first included, gets ImageCrossLine.
        if (TreeViewItem.Parent && TreeViewItem.Parent.Childs.Count > 1)
        {
            int selfIndex = TreeViewItem.Parent.Childs.IndexOf(TreeViewItem);
            if (selfIndex >= 0)
            {
                if (selfIndex != 0 && selfIndex == TreeViewItem.Parent.Childs.Count - 1)
                {
                    AddNewItem(ImageEndMain);
                }
                else
                {
                    AddNewItem(ImageCrossLine);
                }
            }
        }
        else
        {
            // Тут добавляем образец с горизонтальным переходом ├── другое имя ImageEnd
            AddNewItem(ImageEnd);
        }
    }
    private TreeViewItem GetParentByDepth(TreeViewItem target, int depth)
    {
        // Walks up Parent links to the ancestor with exactly that Depth; returns null when none
        // matches.
        if (target.Parent)
        {
            if (target.Parent.Depth == depth)
            {
                return target.Parent;
            }
            else
            {
                return GetParentByDepth(target.Parent, depth);
            }
        }
        return null;
    }
    #endregion
    #region Core
    void Start()
    {

    }


    void Update()
    {

    }
    #endregion
}
