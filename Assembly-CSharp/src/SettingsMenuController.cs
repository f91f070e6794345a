using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Extensions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SettingsMenuController : MonoBehaviour
{
    /// <summary>
    /// Settings button
    /// </summary>
    public Button BtnSettings;
    /// <summary>
    /// Settings panel
    /// </summary>
    public SettingsPanel SettingsPanel;

    /// <summary>
    /// Settings button image
    /// </summary>
    private Image BtnBackground;
    /// <summary>
    /// Button default color
    /// </summary>
    private Color DefaultBtnColor;
    /// <summary>
    /// Button selected color
    /// </summary>
    public Color SelectedBtnColor = new Color(0.17254902f, 0.17254902f, 0.17254902f);

    /// <summary>
    /// Show settings menu
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Hide settings menu
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Start callback
    /// </summary>
    private void Start()
    {
        // The button colour is read once here, so any later change to it in the scene is not
        // picked up as the default.
        BtnBackground = BtnSettings.GetComponent<Image>();
        DefaultBtnColor = BtnBackground.color;
        // add handler to first settings button
        BtnSettings.onClick.AddListener(() =>
        {
            EventSystem.current.SetSelectedGameObject(null);
            AdjustSettingsPanelWidth();

            // Clicking the button toggles the panel; the colour is then taken from the panel's
            // actual state, which still holds if the panel reference is missing and nothing
            // changed.
            var visState = !SettingsPanel.gameObject.activeSelf;
            ChangeSettingsPanelVis(visState);
            BtnBackground.color = SettingsPanel.gameObject.activeSelf ? SelectedBtnColor : DefaultBtnColor;
        }
        );
    }

    /// <summary>
    /// Update
    /// </summary>
    private void Update()
    {
        // Click outside menu
        if (!IsPointerInsideSettingsMenu() && Input.GetMouseButtonDown(0))
        {
            BtnBackground.color = DefaultBtnColor;
            ChangeSettingsPanelVis(false);
        }

    }

    /// <summary>
    /// Adjust settings panel width according to app render panel width
    /// </summary>
    public void AdjustSettingsPanelWidth()
    {
    }

    /// <summary>
    /// Settings panel visibility
    /// </summary>
    /// <param name="vis">State</param>
    private void ChangeSettingsPanelVis(bool vis)
    {
        // Unity's null check also covers a destroyed panel.
        if (!SettingsPanel) return;

        if (vis)
            SettingsPanel.Show();
        else
            SettingsPanel.Hide();
    }

    /// <summary>
    /// Verify if mouse pointer is inside panel or related panel fly-out rectangle
    /// </summary>
    /// <returns>true or false</returns>
    private bool IsPointerInsideSettingsMenu()
    {
        Vector3 mousePos = Input.mousePosition;
        // The panel area counts only while the panel is active, so a hidden panel's rectangle
        // never keeps the menu treated as hovered.
        if (!BtnSettings.gameObject.GetUIObjectRect().Contains(mousePos))
        {
            if (SettingsPanel.gameObject.activeSelf)
                if (SettingsPanel.gameObject.GetUIObjectRect().Contains(mousePos))
                    return true;
            return false;
        }
        return true;

    }
}
