/*
 * A list row that shows a Lead's name and command and handles hover, selection and a remove
 * button. Init must run first: it stores the lead, sets Target, connects the remove button to
 * OnRemoveItemClick and records the default text and button colours that unselecting restores.
 * Each frame, Update tests the pointer against the row's rect to track hover, and a left click
 * outside the remove button selects the row. While the row is selected, hover tracking pauses
 * until UnSelect is called.
 */
using Assets.Scripts.Extensions;
using Assets.Scripts.Model.Assembly;
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LeadField : MonoBehaviour
{
    public event UnityAction OnRemoveItemClick;
    public event UnityAction<Transform> OnLeadSelected;

    public TMP_Text LeadName;
    public TMP_Text LeadCommand;
    public Button BtnRemove;

    public bool IsRemovable = true;

    bool IsEditMode = false;

    public bool IsSelected { get; private set; }
    public bool IsMouseOvered { get; private set; }

    //------------ Style ------------------
    Color TextDefaultColor = Color.black;
    Color BtnRemoveDefaultColor = Color.black;

    Color SelectedBackground = new Color(0.882352941f, 0.882352941f, 0.882352941f);
    Color OveredBackground = new Color(0.980392157f, 0.980392157f, 0.980392157f);
    Color NormalBackground = Color.white;
   
    private Image image_;
    /// <summary>
    /// Finds the row's Image on first use and caches it. If the object has no Image, the lookup
    /// repeats on every access and the background changes are skipped.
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

    public Lead lead;
    public Transform Target { get; private set; }

    public void Init(Lead lead)
    {
        this.lead = lead;
        Target = transform;

        UpdateFields();

        BtnRemove.onClick.AddListener(()=> 
        {
            OnRemoveItemClick?.Invoke();
        });

        // Colours are read after the inspector has set them, so ChangeStyleToUnselected restores
        // these values. If Init never runs, the black defaults from the field initialisers apply.
        TextDefaultColor = LeadName.color;
        BtnRemoveDefaultColor = BtnRemove.colors.normalColor;
    }

    public void UpdateFields()
    {
        if (lead == null)
        {
            return;
        }
        LeadName.text = lead.Name;
        LeadCommand.text = lead.Command;
    }

    private void OnMouseEnter()
    {
        IsMouseOvered = true;

        // The hover flag still updates while the row is selected, but the style does not change,
        // so the selected background stays.
        if (IsSelected)
        {
            return;
        }

        ChangeStyleToMouseOvered();
    }

    private void OnMouseExit()
    {
        IsMouseOvered = false;

        if (IsSelected)
        {
            return;
        }

        ChangeStyleToMouseExited();
    }

    private void ChangeStyleToMouseOvered()
    {
        if (Image != null)
        {
            Image.color = OveredBackground;
        }

        BtnRemove.gameObject.SetActive(IsRemovable);
    }

    private void ChangeStyleToMouseExited()
    {
        if (Image != null)
        {
            Image.color = NormalBackground;
        }

        // IsMouseOvered is already false on exit, so this hides the button.
        BtnRemove.gameObject.SetActive(IsRemovable && IsMouseOvered);
    }

    /// <summary>
    /// Listeners receive the row's own transform, which Init sets as Target.
    /// </summary>
    public void Select()
    {
        IsSelected = true;
        OnLeadSelected?.Invoke(Target);
       
        ChangeStyleToSelected();
    }

    public void UnSelect()
    {
        IsSelected = false;

        ChangeStyleToUnselected();

        if (IsEditMode)
        { 
            IsEditMode = false;
        }
    }

    private void ChangeStyleToSelected()
    {
        if (Image != null)
        {
            Image.color = SelectedBackground;
        }

        BtnRemove.gameObject.SetActive(IsRemovable);
    }

    private void ChangeStyleToUnselected()
    {
        if (Image != null)
        {
            Image.color = Color.white;
        }


        LeadName.color = TextDefaultColor;
        LeadCommand.color = TextDefaultColor;

        var colors = BtnRemove.colors;
        colors.normalColor = BtnRemoveDefaultColor;

        BtnRemove.colors = colors;

        // A removable row that is still under the pointer keeps its remove button visible after
        // being unselected.
        BtnRemove.gameObject.SetActive(IsRemovable && IsMouseOvered);
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Update returns early while the row is selected, so IsMouseOvered keeps the value it had
        // when the row was selected. That value is normally true, because selecting needs hover.
        if (IsSelected)
        {
            return;
        }

        // Enter or exit runs on every frame, not only when hover changes, so the style is
        // reapplied each frame.
        if (gameObject.GetUIObjectRect().Contains(Input.mousePosition))
        {
            OnMouseEnter();
        }
        else
        {
            OnMouseExit();
        }

        if (IsMouseOvered && Input.GetMouseButtonDown(0))
        {
            // Clicks on the remove button are excluded so that removing an item does not also
            // select its row.
            if (!BtnRemove.gameObject.GetUIObjectRect().Contains(Input.mousePosition))
            {
                Select();
            }
        }
    }
}
