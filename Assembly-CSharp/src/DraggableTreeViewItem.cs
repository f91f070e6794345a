/*
 * Shows a floating copy of a tree view row that follows the mouse during a drag. StartDrag copies
 * the pressed item's size, position, icon and label, rebuilds the layout, and records the offset
 * between this object and the press point. Update then keeps that offset from the cursor every
 * frame while the object is active, and StopDrag hides it.
 */
using Assets.Scripts.Helper;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DraggableTreeViewItem : MonoBehaviour
{
    public RectTransform RectTransform;
    public RectTransform Offset;
    public RectTransform ImageTranform;
    public RectTransform TextTranform;
    public UnityEngine.UI.Image Image;
    public TMP_Text TextComponent;

    private Camera MainCamera;

    private Vector3 OffsetPos;

    public void StartDrag(TreeViewItem item, Vector3 pressPos)
    {
        // A null or destroyed item hides the copy instead of starting a drag.
        if (!item)
        {
            Hide();
            return;
        }

        if (!MainCamera)
        {
            MainCamera = Camera.main;
        }

        Show();
        
        RectTransform.sizeDelta = item.RectTransform.sizeDelta;
        RectTransform.position = item.RectTransform.position;

        // The width is the row's link width plus the expand toggle width, so the copied icon and
        // text sit at the same indent as the source row.
        Offset.sizeDelta = new Vector2(item.TreeViewItemLink.Width + item.ExpandToggle.rect.width, Offset.sizeDelta.y);
        ImageTranform.sizeDelta = item.IconRT.sizeDelta;
        TextTranform.sizeDelta = item.TextRT.sizeDelta;

        Image.sprite = item.Icon.sprite;
        TextComponent.text = item.TextComponent.text;

        ImageTranform.gameObject.SetActive(item.IconRT.gameObject.activeSelf);

        // The layout is rebuilt now so the copied sizes take effect before the first frame is
        // drawn.
        LayoutRebuilder.ForceRebuildLayoutImmediate(RectTransform);

        // For example, with the object at (200,300) and the press at (210,305), the offset is
        // (-10,-5), so the copy keeps the same grip point relative to the cursor.
        OffsetPos = transform.position - pressPos;
    }

    public void StopDrag()
    {
        Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void Update()
    {
        transform.position = Input.mousePosition + OffsetPos;
    }
}
