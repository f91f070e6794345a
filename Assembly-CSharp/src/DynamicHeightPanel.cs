/*
 * Base panel that sets its title and resizes its own height to fit a given number of equal-height
 * rows in the Content VerticalLayoutGroup; Awake goes through the virtual OnAwake, which wires the
 * close button to HandleClosing.
 */
using TMPro;

using UnityEngine;
using UnityEngine.UI;

public class DynamicHeightPanel : MonoBehaviour
{
    public TMP_Text Title;
    public RectTransform Content;
    public Button BtnClose;
    public float ItemHeight = 21;

    protected bool IsResetMode = false;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void UpdatePanel(string caption, int fieldsCount)
    {
        Title.text = caption;
        VerticalLayoutGroup layout = Content.GetComponent<VerticalLayoutGroup>();
        if (!layout)
            return;
        RectTransform rt = GetComponent<RectTransform>();
        if (!rt)
            return;
        // With padding 5/5, spacing 2 and 3 rows of 21, the height is 5 + 63 + 4 + 5 = 77.
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, layout.padding.top + (fieldsCount * ItemHeight) + ((fieldsCount - 1) * layout.spacing) + layout.padding.bottom);
    }

    protected virtual void HandleClosing()
    {
        Hide();
    }

    protected virtual void OnAwake()
    {
        BtnClose.onClick.AddListener(HandleClosing);
    }

    public bool IsVisible()
    {
        return gameObject.activeSelf;
    }

    private void Awake()
    {
        OnAwake();
    }
}
