/*
 * Toggles assembly settings mode from a toolbar button and tints the button while that mode is
 * active. A running simulation is stopped before settings are opened or closed. The button color
 * is read from the scene mode after the toggle completes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Extensions;
using UnityEngine.EventSystems;

public class AssemblySettingsMenuController : MonoBehaviour
{
    public Button BtnAssemblySettings;
    public Color SelectedBtnColor = new Color(44f / 255f, 44f / 255f, 44f / 255f);
    private Image BtnBackground;
    private Color DefaultBtnColor;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void Start()
    {
        BtnBackground = BtnAssemblySettings.GetComponent<Image>();
        // The button's starting color is stored once so that ChangeVisual can restore it later.
        DefaultBtnColor = BtnBackground.color;
        BtnAssemblySettings.onClick.AddListener(async () =>
        {
            // Clearing the selected object keeps the button from staying in its selected state
            // after the click.
            EventSystem.current.SetSelectedGameObject(null);
            var mainSceneController = UIContext.MainScene;
            if (mainSceneController.MainSceneMode == MainSceneController.SceneMode.AssemblySimulation)
            {
                UIContext.ToolBarPanel.StopSimulation(false, mainSceneController);
            }
            if (mainSceneController.MainSceneMode == MainSceneController.SceneMode.AssemblySettings)
            {
                mainSceneController.CloseAssemblySettings();
            }
            else
            {
                await mainSceneController.OpenAssemblySettings();
            }

            // The color follows the mode actually reached after the awaited call, not the one that
            // was requested.
            ChangeVisual(mainSceneController.MainSceneMode == MainSceneController.SceneMode.AssemblySettings);
        });
    }

    public void ChangeVisual(bool isSettingsModeEnabled)
    {
        BtnBackground.color = isSettingsModeEnabled ? SelectedBtnColor : DefaultBtnColor;
    }
}
