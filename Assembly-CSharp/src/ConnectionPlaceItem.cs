/*
 * Drives one list row for a ConnectionPlace. The row shows the caption, lets the user rename it by
 * double-click, lets them pick from a dropdown what equipment the place accepts, and can be
 * selected or asked to remove itself. Init must run first, because Target, the dropdown options
 * and the default colors come from it; Start wires the input, button and dropdown listeners.
 * Update re-reads the caption every frame, tracks hover against the row rectangle and selects on a
 * left click. Every outcome leaves through an event carrying Target.
 */
using System.Collections.Generic;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Extensions;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ConnectionPlaceItem : MonoBehaviour, IPointerDownHandler
{
    public bool IsRemovable = true;

    public Color SelectedBackground = Color.gray;
    public Color SelectedTextColor = Color.white;
    public Color SelectedBtn_RemoveColor = Color.white;

    public TMP_Text Text;
    public TMP_InputField InputField;
    public TMP_Dropdown CBConnectorType;
    public Button BtnRemove;

    /// <summary>
    /// Double-click state for OnPointerDown: click count, time of the first click, and the window
    /// in seconds within which a second click starts editing.
    /// </summary>
    private float clicked = 0;
    private float clicktime = 0;
    private float clickdelay = 2f;

    public event UnityAction<ConnectionPlace> OnRemoveItemClick;
    public event UnityAction<ConnectionPlace> OnSelected;
    public event UnityAction<ConnectionPlace, string> OnNameChanged;
    public event UnityAction<ConnectionPlace> OnTypeChanged;

    /// <summary>
    /// Init replaces these with the colors the Text and remove button had, so
    /// ChangeStyleToUnselected can restore them.
    /// </summary>
    private Color TextDefaultColor = Color.black;
    private Color BtnRemoveDefaultColor = Color.black;

    public ConnectionPlace Target { get; private set; }
    public bool IsSelected { get; private set; }
    public bool IsMouseOvered { get; private set; }

    /// <summary>
    /// StartEdit saves the caption here so that FinishEdit(false) can put it back.
    /// </summary>
    private string cachedName = "";

    private bool IsEditMode = false;
    private bool IsEditableCaption = true;

    private Image image_;

    /// <summary>
    /// Looked up on first use and then cached; callers still check for null because the row may
    /// have no Image component.
    /// </summary>
    private Image Image
    {
        get
        {
            if (image_ == null)
            {
                image_ = GetComponent<Image>();
            }
            return image_;
        }
    }

    /// <summary>
    /// Async void: the caption is set at once, but the dropdown is filled only after each localized
    /// label has been awaited, and the default colors are captured last.
    /// </summary>
    public async void Init(ConnectionPlace target, bool isEditableCaption, bool isEditableEquip)
    {
        Target = target;
        SetText(target.Caption);
        IsEditableCaption = isEditableCaption;

        if (isEditableEquip)
        {
            CBConnectorType.gameObject.SetActive(true);

            var options = new List<TMP_Dropdown.OptionData>();
            options.Add(new TMP_Dropdown.OptionData(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextWorkpiece)));
            // The Tool option exists only for a place on a fixed table while a main robot is
            // selected, or for a place that already holds Tool, so the dropdown holds either two
            // or three options and the index meaning depends on the count.
            if (target.Owner.Owner is FixedTable && AssemblyContext.Assembly.SelectedMainRobot ||
                target.Equipment == ConnectionPlace.ConnectableEquipment.Tool)
            {
                options.Add(new TMP_Dropdown.OptionData(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextTool)));
            }
            options.Add(new TMP_Dropdown.OptionData(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextAssemblyEquip)));

            CBConnectorType.ClearOptions();
            CBConnectorType.AddOptions(options);

            if (!target.IsEmpty())
            {
                CBConnectorType.value = 2;
                CBConnectorType.interactable = false;
            }
            else
            {
                // Maps the current equipment to an index: Tool to 1, AssemblyEquipment to 2,
                // anything else to Workpiece at 0.
                CBConnectorType.value = target.Equipment == ConnectionPlace.ConnectableEquipment.Tool ? 1 : 
                            (target.Equipment == ConnectionPlace.ConnectableEquipment.AssemblyEquipment ? 2 : 0);
            }
        }
        else
        {
            CBConnectorType.gameObject.SetActive(false);
        }

        TextDefaultColor = Text.color;
        BtnRemoveDefaultColor = BtnRemove.colors.normalColor;
    }

    public void ChangeRemovableParam(bool flag)
    {
        IsRemovable = flag;
        BtnRemove.gameObject.SetActive(IsSelected && IsRemovable);
    }

    public void Select()
    {
        IsSelected = true;
        OnSelected?.Invoke(Target);
        ChangeStyleToSelected();
    }

    public void UnSelect()
    {
        IsSelected = false;
        ChangeStyleToUnselected();

        // Leaving the row cancels an open rename, so the typed text is dropped and the cached
        // caption comes back.
        if (IsEditMode)
        {
            IsEditMode = false;
            FinishEdit(false);
        }

        // Resets the double-click count, so the first click after reselecting starts a new pair.
        clicked = 0;
    }

    /// <summary>
    /// Target.Caption keeps the full text. Only the shown copy goes through CheckLength(24) and a
    /// lookup by value, and the label updates only after that lookup completes.
    /// </summary>
    private async void SetText(string text)
    {
        Target.Caption = text;
        Text.text = await Localization.GetLocalizedStringByValue(text.CheckLength(24));
    }

    private void Start()
    {
        // Each change of the field text writes the caption to Target and raises OnNameChanged, so
        // a rename is live before it is confirmed. FinishEdit(false) undoes it by writing the
        // cached name back into the field, which runs this listener again.
        InputField.onValueChanged.AddListener(delegate (string value)
        {
            SetText(value);
            OnNameChanged?.Invoke(Target, value);
        });

        BtnRemove.onClick.AddListener(delegate ()
        {
            if (!IsRemovable) { return; }
            OnRemoveItemClick?.Invoke(Target);
        });

        InputField.onEndEdit.AddListener((str) => { if (IsEditMode) { FinishEdit(true); } });

        // The index meaning depends on how many options Init built. With two, 0 is Workpiece and 1
        // is AssemblyEquipment; with three, Tool sits at 1 and AssemblyEquipment moves to 2.
        // OnTypeChanged is raised after the mapping in every case.
        CBConnectorType.onValueChanged.AddListener(delegate (int value)
        {
            if (CBConnectorType.options.Count == 2)
            {
                switch (value)
                {
                    case 0:
                        Target.Equipment = ConnectionPlace.ConnectableEquipment.Workpiece;
                        break;
                    case 1:
                        Target.Equipment = ConnectionPlace.ConnectableEquipment.AssemblyEquipment;
                        break;
                }
            }
            else if (CBConnectorType.options.Count == 3)
            {
                switch (value)
                {
                    case 0:
                        Target.Equipment = ConnectionPlace.ConnectableEquipment.Workpiece;
                        break;
                    case 1:
                        Target.Equipment = ConnectionPlace.ConnectableEquipment.Tool;
                        break;
                    case 2:
                        Target.Equipment = ConnectionPlace.ConnectableEquipment.AssemblyEquipment;
                        break;
                }
            }
            OnTypeChanged?.Invoke(Target);
        });
    }

    private void Update()
    {
        // Re-applies the caption each frame, which also replaces the raw text FinishEdit put into
        // the label with the shortened, localized form.
        if (Target)
        {
            SetText(Target.Caption);
        }

        if (IsEditMode)
        {
            if (Input.GetKey(KeyCode.Return))
            {
                FinishEdit(true);
            }
            if (Input.GetKey(KeyCode.Escape))
            {
                FinishEdit(false);
            }
        }

        // A selected row skips hover tracking and click selection; it leaves that state only when
        // UnSelect is called.
        if (IsSelected) { return; }

        if (gameObject.GetUIObjectRect().Contains(Input.mousePosition))
        {
            OnMouseEnter();
        }
        else
        {
            OnMouseExit();
        }

        if (IsMouseOvered)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The remove button's rectangle is excluded, so a click on it does not also select
                // the row.
                if (!BtnRemove.gameObject.GetUIObjectRect().Contains(Input.mousePosition))
                {
                    Select();
                }
            }
        }
    }

    private void OnMouseEnter()
    {
        IsMouseOvered = true;

        if (IsSelected) { return; }

        ChangeStyleToMouseOvered();
    }

    private void OnMouseExit()
    {
        IsMouseOvered = false;

        if (IsSelected) { return; }

        ChangeStyleToMouseExited();
    }

    private void ChangeStyleToMouseOvered()
    {
        BtnRemove.gameObject.SetActive(IsRemovable);
    }

    private void ChangeStyleToMouseExited()
    {
        BtnRemove.gameObject.SetActive(false);
    }

    private void ChangeStyleToSelected()
    {
        if (Image != null) { Image.color = SelectedBackground; }
        Text.color = SelectedTextColor;

        // Button.colors is a struct copy, so the edited block must be assigned back to take
        // effect.
        var btnRemoveColors = BtnRemove.colors;
        btnRemoveColors.normalColor = SelectedBtn_RemoveColor;

        CBConnectorType.GetComponent<Image>().color = SelectedBackground;
        CBConnectorType.GetComponentInChildren<TMP_Text>().color = SelectedTextColor;

        BtnRemove.colors = btnRemoveColors;
        BtnRemove.gameObject.SetActive(IsRemovable);
    }

    private void ChangeStyleToUnselected()
    {
        if (Image != null) { Image.color = Color.white; }
        Text.color = TextDefaultColor;

        var btnRemoveColors = BtnRemove.colors;
        btnRemoveColors.normalColor = BtnRemoveDefaultColor;

        CBConnectorType.GetComponent<Image>().color = Color.white;
        CBConnectorType.GetComponentInChildren<TMP_Text>().color = TextDefaultColor;

        BtnRemove.colors = btnRemoveColors;
        BtnRemove.gameObject.SetActive(false);
    }

    /// <summary>
    /// Swaps the label for the input field, prefills the field with the current caption and focuses
    /// it; the remove button stays hidden while editing.
    /// </summary>
    public void StartEdit()
    {
        cachedName = Target.Caption;
        InputField.text = Target.Caption;
        InputField.gameObject.SetActive(true);
        Text.gameObject.SetActive(false);
        IsEditMode = true;
        InputField.Select();
        BtnRemove.gameObject.SetActive(false);
    }

    /// <summary>
    /// With Apply false, cachedName is written back to the field first, so the label and caption
    /// end up with the pre-edit name.
    /// </summary>
    public void FinishEdit(bool Apply)
    {
        if (!Apply)
        {
            InputField.text = cachedName;
        }
        Text.text = InputField.text;
        InputField.gameObject.SetActive(false);
        Text.gameObject.SetActive(true);
        IsEditMode = false;
        BtnRemove.gameObject.SetActive(IsRemovable);
    }

    /// <summary>
    /// Two presses within clickdelay (2 s) start editing. Example: a press at t=10 sets clicked=1
    /// and clicktime=10, and a press at t=11.5 gives clicked=2 with 1.5 &lt; 2, so StartEdit runs.
    /// A second press at t=12.5 instead fails that test; since 2.5 &gt; 1 the count drops to 0, and
    /// the next press starts a new pair.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!IsEditableCaption || IsEditMode) { return; }

        clicked++;

        if (clicked == 1)
        {
            clicktime = Time.time;
        }

        if (clicked > 1 && Time.time - clicktime < clickdelay)
        {
            clicked = 0;
            clicktime = 0;
            StartEdit();
        }
        else if (clicked > 2 || Time.time - clicktime > 1)
        {
            clicked = 0;
        }
    }
}
