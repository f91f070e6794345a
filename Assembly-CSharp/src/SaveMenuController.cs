/*
 * Drives a save button and an icon whose alpha marks unsaved assembly data. Start wires the button
 * to save through the main scene and subscribes to assembly events that make the icon fully opaque
 * on change and drop it back to 0.3 alpha on save or clear.
 */
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SaveMenuController : MonoBehaviour
{
    public Button BtnSaveMenu;
    public Image Icon;


    // show icon notifier
    void ShowNotifyIcon()
    {
        // Only alpha changes here; the icon's red, green and blue are copied back unchanged, so
        // the tint set on the Image holds in both states.
        Icon.color = new Color(Icon.color.r, Icon.color.g, Icon.color.b, 1);
    }
    // hide icon notifier
    void HideNotifyIcon()
    {
        Icon.color = new Color(Icon.color.r, Icon.color.g, Icon.color.b, 0.3f);
    }

    // show menu
    public void Show()
    {
        gameObject.SetActive(true);
    }
    // hide menu
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        BtnSaveMenu.onClick.AddListener(async () =>
        {
            EventSystem.current.SetSelectedGameObject(null);
            await UIContext.MainScene?.SaveAssembly(false, true);
        }
        );
        AssemblyContext.Assembly.OnAssemblyDataChanged += ShowNotifyIcon;
        AssemblyContext.Assembly.OnAssemblyDataSaved += HideNotifyIcon;
        AssemblyContext.Assembly.OnAssemblyDataCleared += HideNotifyIcon;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
