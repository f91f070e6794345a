/*
 * Modal message box with up to four action buttons and a close button, reused for every message.
 * Each Show variant first sets labels, visibility, hide-on-click flags and single click handlers
 * through PrepareButtons, then shows the text. The awaited variants pause scaled time and poll
 * each frame until a click handler stores a MessageBoxResult in SelectedButton, which completes
 * the returned task. Each show increments ShowCount through DefaultPosition. This lets a click
 * handler detect that its action reopened the panel and leave it open. Hide restores
 * Time.timeScale to 1 and clears CameraOrbit.IsDisabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Threading.Tasks;

using Assets.Scripts.Controller.Common;
using UnityEngine.Events;

public class MessageBoxPanel : MonoBehaviour
{
    public GameObject TopPanel;
    public TMP_Text Header;
    public TMP_Text Label;

    public Button BtnLeftAddit;
    public Button BtnLeft;
    public Button BtnRight;
    public Button BtnHelp;
    public Button BtnClose;

    public string LabelText;
    public string HeaderText;

    /// <summary>
    /// Set by the Show variants; when a flag is false, a click still records its result and ends
    /// the wait but leaves the panel visible.
    /// </summary>
    bool HideOnLeftAddit = true;
    bool HideOnLeft = true;
    bool HideOnRight = true;
    bool HideOnHelp = true;
    bool HideOnClose = true;

    /// <summary>
    /// NotSelected (0) is the value ShowAsync resets to and polls against, so it must stay distinct
    /// from every button result.
    /// </summary>
    public enum MessageBoxResult
    {
        NotSelected = 0,
        LeftAdditButtonClick,
        LeftButtonClick,
        RightButtonClick,
        HelpButtonClick,
        CloseButtonClick
    }

    MessageBoxResult SelectedButton = MessageBoxResult.NotSelected;

    // Counts shows, so a button action that opens another message can be detected.
    int ShowCount = 0;

    private event UnityAction OnLeftAdditBtn_ClickEvent;
    private event UnityAction OnLeftBtn_ClickEvent;
    private event UnityAction OnHelpBtn_ClickEvent;
    private event UnityAction OnRightBtn_ClickEvent;
    private event UnityAction OnCloseBtn_ClickEvent;


    #region Set Actions to Buttons regardless its Active state

    /// <summary>
    /// Unsubscribes every delegate in the invocation list, then adds the new action, so repeated
    /// shows replace handlers instead of piling them up. The other SetAction_ methods follow the
    /// same rule.
    /// </summary>
    private void SetAction_LeftAdditBtn(UnityEngine.Events.UnityAction action) {
        if(OnLeftAdditBtn_ClickEvent != null) {
            foreach(Delegate d in OnLeftAdditBtn_ClickEvent.GetInvocationList()) {
                OnLeftAdditBtn_ClickEvent -= (UnityEngine.Events.UnityAction)d;
            }
        }

        OnLeftAdditBtn_ClickEvent += action;
    }

    private void SetAction_LeftBtn(UnityEngine.Events.UnityAction action) {
        if(OnLeftBtn_ClickEvent != null) {
            foreach(Delegate d in OnLeftBtn_ClickEvent.GetInvocationList()) {
                OnLeftBtn_ClickEvent -= (UnityEngine.Events.UnityAction)d;
            }
        }

        OnLeftBtn_ClickEvent += action;
    }

    private void SetAction_RightBtn(UnityEngine.Events.UnityAction action) {
        if(OnRightBtn_ClickEvent != null) {
            foreach(Delegate d in OnRightBtn_ClickEvent.GetInvocationList()) {
                OnRightBtn_ClickEvent -= (UnityEngine.Events.UnityAction)d;
            }
        }

        OnRightBtn_ClickEvent += action;
    }

    private void SetAction_HelpBtn(UnityEngine.Events.UnityAction action) {
        if(OnHelpBtn_ClickEvent != null) {
            foreach(Delegate d in OnHelpBtn_ClickEvent.GetInvocationList()) {
                OnHelpBtn_ClickEvent -= (UnityEngine.Events.UnityAction)d;
            }
        }

        OnHelpBtn_ClickEvent += action;
    }

    /// <summary>
    /// Writes the first TMP_Text found on the button or its children.
    /// </summary>
    public void SetLeftAdditBtnLabelText(string text) {
        BtnLeftAddit.GetComponentInChildren<TMP_Text>().text = text;
    }

    public void SetLeftBtnLabelText(string text) {
        BtnLeft.GetComponentInChildren<TMP_Text>().text = text;
    }

    public void SetRightBtnLabelText(string text) {
        BtnRight.GetComponentInChildren<TMP_Text>().text = text;
    }

    public void SetHelpBtnLabelText(string text) {
        BtnHelp.GetComponentInChildren<TMP_Text>().text = text;
    }

    #endregion

    #region Buttons Click
    /// <summary>
    /// Exceptions from the action are logged and swallowed, so the panel can still close and an
    /// awaiting Show can still complete.
    /// </summary>
    public void OnLeftAdditBtnClick() {
        int showCountBefore = ShowCount;
        try {
            OnLeftAdditBtn_ClickEvent?.Invoke();
        } catch(Exception e) {
            MLogger.Error(e);
        }

        // The action opened another message on this panel; leave it open and waiting.
        if(showCountBefore != ShowCount) {
            return;
        }

        if(HideOnLeftAddit) {
            Hide();
        }

        // Setting the result ends the polling loop in ShowAsync, which then returns this value.
        SelectedButton = MessageBoxResult.LeftAdditButtonClick;
    }

    public void OnLeftBtnClick() {
        int showCountBefore = ShowCount;
        try {
            OnLeftBtn_ClickEvent?.Invoke();
        } catch(Exception e) {
            MLogger.Error(e);
        }

        if(showCountBefore != ShowCount) {
            return;
        }

        if(HideOnLeft) {
            Hide();
        }

        SelectedButton = MessageBoxResult.LeftButtonClick;
    }

    public void OnRightBtnClick() {
        int showCountBefore = ShowCount;
        try {
            OnRightBtn_ClickEvent?.Invoke();
        } catch(Exception e) {
            MLogger.Error(e);
        }

        if(showCountBefore != ShowCount) {
            return;
        }

        if(HideOnRight) {
            Hide();
        }

        SelectedButton = MessageBoxResult.RightButtonClick;
    }

    public void OnHelpBtnClick() {
        int showCountBefore = ShowCount;
        try {
            OnHelpBtn_ClickEvent?.Invoke();
        } catch(Exception e) {
            MLogger.Error(e);
        }

        if(showCountBefore != ShowCount) {
            return;
        }

        if(HideOnHelp) {
            Hide();
        }

        SelectedButton = MessageBoxResult.HelpButtonClick;
    }

    /// <summary>
    /// Unlike the other buttons, there is no ShowCount check here, so HideOnClose is always applied
    /// and CloseButtonClick is always recorded.
    /// </summary>
    public void OnCloseBtnClick() {
        try {
            OnCloseBtn_ClickEvent?.Invoke();
        } catch(Exception e) {
            MLogger.Error(e);
        }

        if(HideOnClose) {
            Hide();
        }

        SelectedButton = MessageBoxResult.CloseButtonClick;
    }
    #endregion

    #region Show Message Box
    /// <summary>
    /// Show("Delete?", "Confirm", "Yes", "No") shows Left and Right and hides Help and LeftAddit.
    /// It returns RightButtonClick if No is clicked or Return is pressed.
    /// </summary>
    public async Task<MessageBoxResult> Show(string text, string headertext, string leftBtnText, string rightBtnText, UnityAction actionLeft = null, UnityAction actionRight = null, UnityAction actionHelp = null, bool hideOnLeft = true, bool hideOnRight = true, bool hideOnHelp = true, bool showHelp = false) {
        PrepareButtons(leftBtnText, rightBtnText, actionLeft, actionRight, actionHelp, hideOnLeft, hideOnRight, hideOnHelp, showHelp);

        return await ShowAsync(text, headertext);
    }

    /// <summary>
    /// Show MessageBox with additional option
    /// </summary>
    public async Task<MessageBoxResult> ShowWithAdditionalOption(string text, string headertext, string leftAdditBtnText, string leftBtnText, string rightBtnText, UnityAction actionLeftAddit = null, UnityAction actionLeft = null, UnityAction actionRight = null, UnityAction actionHelp = null, bool hideOnLeftAddit = true, bool hideOnLeft = true, bool hideOnRight = true, bool hideOnHelp = true, bool showHelp = false) {
        // PrepareButtons deactivates the additional button, so its flag, label and action are set
        // afterwards and its visibility is decided last.
        PrepareButtons(leftBtnText, rightBtnText, actionLeft, actionRight, actionHelp, hideOnLeft, hideOnRight, hideOnHelp, showHelp);

        HideOnLeftAddit = hideOnLeftAddit;

        bool _isLeftAdditBtnTextEntered = (leftAdditBtnText != null && leftAdditBtnText.Length > 0);
        if(_isLeftAdditBtnTextEntered) {
            SetLeftAdditBtnLabelText(leftAdditBtnText);
        }

        if(actionLeftAddit != null) {
            SetAction_LeftAdditBtn(actionLeftAddit);
        }

        BtnLeftAddit.gameObject.SetActive(_isLeftAdditBtnTextEntered);

        return await ShowAsync(text, headertext);
    }

    /// <summary>
    /// Shows without pausing time or resetting SelectedButton, and nothing waits for a result.
    /// </summary>
    public void ShowWithoutAwait(string text, string headertext, string leftBtnText, string rightBtnText, UnityAction actionLeft = null, UnityAction actionRight = null, UnityAction actionHelp = null, bool hideOnLeft = true, bool hideOnRight = true, bool hideOnHelp = true, bool showHelp = false) {
        PrepareButtons(leftBtnText, rightBtnText, actionLeft, actionRight, actionHelp, hideOnLeft, hideOnRight, hideOnHelp, showHelp);
        ShowSync(text, headertext);
    }
    #endregion

    /// <summary>
    /// Labels are replaced only for non-empty text, and a button with null or empty text is
    /// deactivated. A null action leaves the handler from an earlier show in place. Help visibility
    /// depends on showHelp alone, not on whether actionHelp is given.
    /// </summary>
    private void PrepareButtons(string leftBtnText, string rightBtnText, UnityAction actionLeft = null, UnityAction actionRight = null, UnityAction actionHelp = null, bool hideOnLeft = true, bool hideOnRight = true, bool hideOnHelp = true, bool showHelp = false) {
        HideOnLeft = hideOnLeft;
        HideOnRight = hideOnRight;
        HideOnHelp = hideOnHelp;

        bool _isLeftBtnTextEntered = (leftBtnText != null && leftBtnText.Length > 0);
        bool _isRightBtnTextEntered = (rightBtnText != null && rightBtnText.Length > 0);

        if(_isLeftBtnTextEntered) {
            SetLeftBtnLabelText(leftBtnText);
        }

        if(_isRightBtnTextEntered) {
            SetRightBtnLabelText(rightBtnText);
        }

        if(actionLeft != null) {
            SetAction_LeftBtn(actionLeft);
        }

        if(actionRight != null) {
            SetAction_RightBtn(actionRight);
        }

        if(actionHelp != null) {
            SetAction_HelpBtn(actionHelp);
        }

        BtnLeft.gameObject.SetActive(_isLeftBtnTextEntered);

        BtnRight.gameObject.SetActive(_isRightBtnTextEntered);

        BtnHelp.gameObject.SetActive(showHelp);

        BtnLeftAddit.gameObject.SetActive(false);
    }

    #region Show Message Box Functions
    private void ShowSync(string text, string headertext = "") {
        DefaultPosition();

        LabelText = text;
        HeaderText = headertext;
        // Multi-line text or text over 55 characters is aligned to the middle line; for example, a
        // 60-character single line gets MidlineLeft and "Save?" gets TopLeft.
        if(LabelText.Contains("\n") || LabelText.Contains(Environment.NewLine) || LabelText.Length > 55) {
            Label.alignment = TextAlignmentOptions.MidlineLeft;
        } else {
            Label.alignment = TextAlignmentOptions.TopLeft;
        }
        gameObject.SetActive(true);
        CameraOrbit.IsDisabled = true;
    }

    /// <returns>The clicked button.</returns>
    private async Task<MessageBoxResult> ShowAsync(string text, string headertext = "") {
        DefaultPosition();

        // Reset before showing, because a result left over from the previous message would end the
        // loop below at once.
        SelectedButton = MessageBoxResult.NotSelected;

        LabelText = text;
        HeaderText = headertext;
        if(LabelText.Contains("\n") || LabelText.Contains(Environment.NewLine) || LabelText.Length > 55) {
            Label.alignment = TextAlignmentOptions.MidlineLeft;
        } else {
            Label.alignment = TextAlignmentOptions.TopLeft;
        }

        this.gameObject.SetActive(true);

        // Scaled time stays frozen while the box is open; in this class only Hide sets it back to
        // 1.
        Time.timeScale = 0.0f;

        CameraOrbit.IsDisabled = true;

        // Polls once per yield; a new Return press after the show frame fires the visible right button.
        int shownFrame = Time.frameCount;
        while(SelectedButton == MessageBoxResult.NotSelected) {
            if(BtnRight && BtnRight.gameObject && BtnRight.gameObject.activeSelf && Time.frameCount > shownFrame && Input.GetKeyDown(KeyCode.Return))
                OnRightBtnClick();
            // Task.Yield posts the continuation to Unity's synchronization context, so the wait
            // does not block the main thread, and Input and the frame count are read there.
            await Task.Yield();
        }

        return await Task.FromResult(SelectedButton);
    }

    private void DefaultPosition() {
        // Puts the first child back at local zero on every show; the ShowCount increment here is
        // what the click handlers compare against.
        transform.GetChild(0).transform.localPosition = Vector3.zero;
        ShowCount++;
    }

    /// <summary>
    /// Simple hiding
    /// </summary>
    public void Hide() {
        gameObject.SetActive(false);

        // Click handlers call Hide as well, so closing any message restores time, even after
        // ShowWithoutAwait, which never paused it.
        Time.timeScale = 1.0f;

        CameraOrbit.IsDisabled = false;
    }
    #endregion

    void Update() {
        // Refreshing the text each Update cycle is a little bit redudant but we will keep it now for simplicity.
        Label.text = LabelText;

        Header.text = HeaderText;
    }
}
