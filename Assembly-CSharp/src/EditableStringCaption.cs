/*
 * A text label that turns into an input field on double click. OnPointerDown counts left clicks,
 * and a second click within clickdelay seconds of the first calls StartEdit; right clicks raise
 * OnRightButtonClicked instead. While editing, the label mirrors the field. Return or the field's
 * end-of-edit commit, Escape restores cachedName, and FinishEdit then raises OnTextChanged with
 * the final text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.Events;

public class EditableStringCaption : MonoBehaviour, IPointerDownHandler {
	
	public TMP_InputField InputField;
	public TMP_Text       Text;

	public event UnityAction<string> OnTextChanged;
	public event UnityAction OnRightButtonClicked;

	void Start () {
		InputField.onValueChanged.AddListener (delegate (string value) {
			Text.text = value;
		});
		
		InputField.onEndEdit.AddListener (delegate (string str) {
			if (IsEditMode) {
				FinishEdit (true);
			}
		});
	}

	void Update () {
		if (IsEditMode) {
			if(Input.GetKey(KeyCode.Return)){
				FinishEdit (true);
			}
			if(Input.GetKey(KeyCode.Escape)){
				FinishEdit (false);
			}
		}
	}

	public void StartEdit() {
		// The current text is kept so that FinishEdit(false) can restore it.
		cachedName = Text.text;
		InputField.text = Text.text;
		InputField.gameObject.SetActive(true);
		Text.gameObject.SetActive(false);
		IsEditMode = true;
		InputField.Select();
	}

	public void FinishEdit(bool Apply) {
		if (!Apply) {
			InputField.text = cachedName;
		}
		Text.text = InputField.text;
		InputField.gameObject.SetActive(false);
		Text.gameObject.SetActive(true);
		IsEditMode = false;
		// This fires on cancel too, with the restored text.
		OnTextChanged?.Invoke (InputField.text);
	}

	#region Double click handling

	private float clickdelay = 2.0f;
	private float clicked = 0;
	private float clicktime = 0;
	private string cachedName = "";
	private bool IsEditMode = false;
	#endregion

	public void OnPointerDown (PointerEventData eventData) {
		if (IsEditMode) {
			return;
		}

		if (eventData.button == PointerEventData.InputButton.Right) {
			OnRightButtonClicked?.Invoke ();
			return;
		}

		clicked++;
		if (clicked == 1) {
			clicktime = Time.time;
		}
		// For example, a first click at t=5 sets clicktime; a second click at t=6 (under 2 s)
		// starts editing. A second click at t=8 instead resets the count, because more than 1 s
		// has passed, so the next click counts as a first click.
		if (clicked > 1 && Time.time - clicktime < clickdelay) {
			clicked = 0;
			clicktime = 0;
			StartEdit ();
		} else if (clicked > 2 || Time.time - clicktime > 1)
			clicked = 0;

	}
}
