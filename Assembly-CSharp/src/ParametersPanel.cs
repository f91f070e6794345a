using System;
using TMPro;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Tabbed pages: each button shows its panel; a switch can be vetoed through CanChangeActivePanel.
/// </summary>
public class ParametersPanel : MonoBehaviour {
    [Serializable]
    public class ButtonControlledPanel {
        public Button Button;
        public GameObject Panel;
    }

    /// <summary>
    /// Panels switched by their buttons
    /// </summary>
    public ButtonControlledPanel[] Panels;

    public bool ChangePageButtonBackground = false;

    /// <summary>
    /// Background color of inactive Page Button
    /// </summary>
    public Color DefaultBtnPageColor;

    /// <summary>
    /// Background color of active Page Button
    /// </summary>
    public Color SelectedBtnPageColor;

    /// <summary>
    /// Delegate to check if can change the shown panel
    /// </summary>
    public Func<System.Threading.Tasks.Task<bool>> CanChangeActivePanel;

    /// <summary>
    /// While Panels are inactive then button clicks cannot trigger active panel changing.
    /// This is required if the user makes a decision in modal OK/Cancel windows and chages Panel in the main ParametersPanel.
    /// </summary>
    public bool IsButtonsInteractable { get; set; } = true;

    /// <summary>
    /// Subscribe how to close something when this event is called.
    /// This can be used for example: if an user opens a testBlock and dup to printfield, the testblock should be closed.
    /// </summary>
    public event UnityAction<ButtonControlledPanel> OnPanelChanged;

    public float InactiveButtonTransparancy = 0.3f;
    private ButtonControlledPanel ActivePanel;
    private int activeIndex;
    public int ActiveIndex {
        get => activeIndex;
        set {
            // Values outside Panels are ignored, so the page stays as it is.
            if (value < 0 || value > Panels.Length - 1)
                return;

            activeIndex = value;
            ActivePanel = Panels[value];
            SwitchActivePanel(ActivePanel);
        }
    }

    public void Show(int activePanelIdx = -1, bool showButton = false) {
        gameObject.SetActive(true);

        // A negative argument (the default) leaves the page as it is and shows no button.
        if (activePanelIdx >= 0) {
            ActiveIndex = activePanelIdx;
            if (showButton)
                Panels[activePanelIdx].Button.gameObject.SetActive(true);
        }
    }

    public void HidePanel(int idx) {
        if (idx >= Panels.Length)
            return;

        Panels[idx].Button.gameObject.SetActive(false);
    }

    public void ShowOnly(int activePanelIdx = -1) {
        gameObject.SetActive(true);

        if (activePanelIdx >= 0) {
            ActiveIndex = activePanelIdx;
            foreach (var panel in Panels) {
                // Hides every button except the active page's.
                if (Array.IndexOf(Panels, panel) != activePanelIdx)
                    panel.Button.gameObject.SetActive(false);
            }
        }
    }

    public void ShowAllPanels() {
        foreach (var _panel in Panels) {
            _panel.Button.gameObject.SetActive(true);
        }
    }

    public void HideAllPanels() {
        foreach (var _panel in Panels) {
            _panel.Button.gameObject.SetActive(false);
        }
    }

    public virtual void Hide() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the index only; the shown page and ActivePanel are not updated.
    /// </summary>
    public void SetActiveIndex(int value) => activeIndex = value;

    /// <summary>
    /// If panels are hidden inside another panels this function enables visibility when the appropriate buttons are pressed. 
    /// </summary>
    /// <param name="index"></param>
    /// <param name="visible"></param>
    public void EnablePanelVisibility(int index, bool visible) {
        Panels[index].Button.gameObject.SetActive(visible);
    }

    private void SetButtonControlledPanelEnabled(ButtonControlledPanel panel, bool enabled) {
        panel.Panel.SetActive(enabled);
        // Inactive buttons get their text alpha set to InactiveButtonTransparancy; active ones use
        // full alpha.
        float alpha = 1;
        if (!enabled)
            alpha = InactiveButtonTransparancy;
        TMP_Text text = panel.Button.GetComponentInChildren<TMP_Text>();
        var color = text.color;
        color.a = alpha;
        text.color = color;

        if (ChangePageButtonBackground) {
            panel.Button.GetComponent<Image>().color = enabled ? SelectedBtnPageColor : DefaultBtnPageColor;
        }
    }

    /// <summary>
    /// Keeps activeIndex in step with the panel shown, then shows only that page.
    /// </summary>
    private void SwitchActivePanel(ButtonControlledPanel value) {
        for(int i = 0; i < Panels.Length; i++) {
            if(Panels[i] == value) {
                activeIndex = i;
                break;
            }
        }

        DisableAll();

        SetButtonControlledPanelEnabled(value, true);
    }

    private void DisableAll() {
        foreach (ButtonControlledPanel _panel in Panels) {
            SetButtonControlledPanelEnabled(_panel, false);
        }
    }

    public void NotifyActivePanelChanged() {
        var activePanel = ActivePanel;
        // Does nothing before any page has been chosen through ActiveIndex.
        if (activePanel == null) return;

        OnPanelChanged?.Invoke(activePanel);
    }

    void Start() {
        foreach (ButtonControlledPanel panel in Panels) {
            // Local copy so each listener captures its own panel.
            var cur = panel;
            panel.Button.onClick.AddListener(async () => {
                // Clicks are ignored while a modal decision is pending.
                if (!IsButtonsInteractable)
                    return;

                bool canChange = true;
                if (CanChangeActivePanel != null)
                    canChange = await CanChangeActivePanel();

                if(!canChange) {
                    // On veto the clicked page is dimmed and hidden; the current page keeps its
                    // state.
                    SetButtonControlledPanelEnabled(cur, false);
                } else {
                    SwitchActivePanel(cur);
                    // ActivePanel is not updated here, so NotifyActivePanelChanged still reports
                    // the page last set through ActiveIndex.
                    OnPanelChanged?.Invoke(cur);
                }
            });
        }
    }
}
