/*
 * Toggles the mechanisms library panel from a toolbar button and closes that panel when the user
 * clicks somewhere else. The button color tracks whether the panel is shown, both after a click
 * and when an outside click hides it. Hide closes the library panel together with this
 * controller's own object.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Extensions;
using UnityEngine.EventSystems;

public class LoadFromLibraryMenuController : MonoBehaviour
{
    public Color SelectedBtnColor = new Color(44f / 255f, 44f / 255f, 44f / 255f);
    public Button BtnLoadFromLibrary;
    public Image Icon;
    private Image BtnBackground;
    private Color DefaultBtnColor;

    public bool m_interactable;
    /// <summary>
    /// Setting this also enables or disables the button. The icon's RGB is kept, and its alpha
    /// drops to 0.3 while not interactable and returns to 1 otherwise.
    /// </summary>
    public bool interactable
    {
        get { return m_interactable; }
        set
        {
            m_interactable = value;
            BtnLoadFromLibrary.interactable = m_interactable;
            Icon.color = new Color(Icon.color.r, Icon.color.g, Icon.color.b, (m_interactable) ? 1f : 0.3f);
        }
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
        UIContext.MainScene.MechanismsLibraryPanel.Hide();
    }

    private void Awake()
    {
        // The default color is captured before any click can change the background.
        BtnBackground = BtnLoadFromLibrary.GetComponent<Image>();
        DefaultBtnColor = BtnBackground.color;
        BtnLoadFromLibrary.onClick.AddListener(() =>
        {
            EventSystem.current.SetSelectedGameObject(null);
            if (UIContext.MainScene.MechanismsLibraryPanel.gameObject.activeSelf)
            {
                UIContext.MainScene.MechanismsLibraryPanel.Hide();
            }
            else
            {
                UIContext.MainScene.MechanismsLibraryPanel.Show();
            }
            // Reads the panel's active state after the toggle rather than assuming it flipped.
            BtnBackground.color = UIContext.MainScene.MechanismsLibraryPanel.gameObject.activeSelf ? SelectedBtnColor : DefaultBtnColor;
        });
    }
    

    private void Start()
    {
        
    }

    private void Update()
    {
        // No outside-click check runs while the panel reports its UI as blocked. A left click
        // closes the panel only when it lands outside this button, outside the panel, and outside
        // the info panel if that panel is shown. Clicks on any of those areas leave it open.
        if (UIContext.MainScene.MechanismsLibraryPanel.gameObject.activeSelf &&
            !UIContext.MainScene.MechanismsLibraryPanel.IsUIBlocked)
        {
            //отработка клика в UI
            if (Input.GetMouseButtonDown(0))
            {
                //Если курсор не в области кнопки расширения
                if (!gameObject.GetUIObjectRect().Contains(Input.mousePosition))
                {
                    //Если курсор не в окне библиотеки механизмов
                    if (!UIContext.MainScene.MechanismsLibraryPanel.gameObject.GetUIObjectRect().Contains(Input.mousePosition))
                    {
                        //Если курсор не в блоке информации
                        if (!UIContext.MainScene.MechanismsLibraryPanel.MechanismInfoPanel.gameObject.activeSelf ||
                            (UIContext.MainScene.MechanismsLibraryPanel.MechanismInfoPanel.gameObject.activeSelf && 
                            !UIContext.MainScene.MechanismsLibraryPanel.MechanismInfoPanel.gameObject.GetUIObjectRect().Contains(Input.mousePosition)))
                        {
                            // The color is reset here because this path hides the panel without
                            // going through the button listener.
                            BtnBackground.color = DefaultBtnColor;
                            UIContext.MainScene.MechanismsLibraryPanel.Hide();
                        }
                        else
                            return;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
        }
    }
}
