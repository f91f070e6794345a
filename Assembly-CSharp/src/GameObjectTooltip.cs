/*
 * Shows CaptionString in a panel placed next to the mouse. ShowCaption positions the panel at the
 * given point, or at the current mouse if none is given, and then activates it. While the panel is
 * active, Update moves it with the mouse every frame, and HideCaption deactivates it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common;
using UnityEngine.Localization.Tables;

public class GameObjectTooltip : MonoBehaviour
{
    public TMP_Text Label;
    public RectTransform Panel;

    public string CaptionString = "";


    public void ShowCaption(Vector3? mousePos)
    {
        Redraw(mousePos.HasValue ? mousePos.Value : Input.mousePosition);

        Panel.gameObject.SetActive(true);
    }

    public void HideCaption()
    {
        Panel.gameObject.SetActive(false);
    }

    void Update()
    {
        if (Panel.gameObject.activeSelf == false)
        {
            return;
        }

        Redraw(Input.mousePosition);
    }

    private void Redraw(Vector3 mousePos)
    {
        Label.text = CaptionString;
        Panel.anchoredPosition = new Vector2((Panel.sizeDelta.x / 2), Panel.anchoredPosition.y);

        // delta is the screen space left to the right of the scaled panel, and it is added only
        // when negative. With screen width 1920, mouse x 1800, panel width 200 and scale 1, delta
        // is -80 and x = 1800 + 100 - 80 = 1820. The y value places the panel below the cursor by
        // half its height plus CursorSize.
        float delta = Screen.width - mousePos.x - Panel.sizeDelta.x * PublicConstants.ScaleFactor;
        Panel.transform.position = new Vector3(mousePos.x + Panel.sizeDelta.x * PublicConstants.ScaleFactor / 2 + (delta < 0 ? delta : 0),
                                               mousePos.y - Panel.sizeDelta.y * PublicConstants.ScaleFactor / 2 - PublicConstants.CursorSize + 0, 0);
    }
}
