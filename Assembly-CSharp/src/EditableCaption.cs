/*
 * A numeric caption anchored to a world point that can switch into an input field. While not
 * editing, Update projects Position, offset by Margin scaled with the orbit camera's orthographic
 * size, into screen space and places the label's parent there. EnableEditMode swaps the label for
 * the input field and sets CameraOrbit.IsDisabled so camera input stops; DisableEditMode reverses
 * both. In edit mode, a left click after the pointer has left, or Return, Space or keypad Enter,
 * commits the parsed value and leaves edit mode.
 */
using Assets.Scripts.Common.Utils;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

public class EditableCaption : MonoBehaviour {

	public TMP_InputField InputBox;
	public TMP_Text       label;
	public string         Caption = "";
	public Vector3        Position;

	private readonly float   Margin = 25f;
	
	public bool IsEditMode {
		get;
		private set;
	}

	public bool IsMouseExited {
		get;
		private set;
	}

	private float CameraZoomDelta {
		get {
			// Scales the offset with zoom: an orthographic size of 500 gives 1, so Margin 25 lifts
			// the point 25 units, and a size of 100 gives 5.
			return Camera.main.GetComponent< CameraOrbit >().GetCameraSize () / 500;
		}
	}

	private SnapAxis AxisOrientation;

	public event UnityAction<float> OnCaptionEdited;
	public event UnityAction<float, float> OnCaptionEditedWithOldVal;
	public event UnityAction OnEditModeEnabled;
	public event UnityAction OnEditModeDisabled;

	void Update () {
		if (IsEditMode) {
			// IsMouseExited is set by OnMouseEnter and OnMouseExit and starts false, so a click
			// counts as outside only after the pointer has left the caption.
			if (
				(Input.GetMouseButtonDown (0) && IsMouseExited)
				|| (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.Space) || Input.GetKeyDown (KeyCode.KeypadEnter))
			) {
				OnValueChangedSubmit();
				DisableEditMode ();
			}
		}

		// While editing, the position is not refreshed, so the field stays where it was when
		// editing began.
		if (IsEditMode) 
			return;
		
		// Setting caption position
		Vector3 adjusted = Position;
		switch (AxisOrientation){
			case SnapAxis.Z:
				adjusted.y += Margin/1.5f*CameraZoomDelta;
				break;
			case SnapAxis.Y:
				adjusted.z += Margin*CameraZoomDelta;
				adjusted.x -= Margin*CameraZoomDelta;
				break;
			case SnapAxis.X:
				adjusted.y += Margin/1.5f*CameraZoomDelta;
				break;
		}

		var caption_pos        = Camera.main.WorldToScreenPoint (adjusted);
		// WorldToScreenPoint puts the depth from the camera in z; it is zeroed so only screen x
		// and y are used.
		caption_pos.z          = 0f;
		label.transform.parent.position = caption_pos;
		label.text                      = Caption;
	}

	public void SetSortingOrder (int idx) {
		try {
			// Sets the sorting order on the first child's Canvas; a missing child or Canvas is
			// logged instead of thrown.
			gameObject.transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = idx;
		} catch (System.Exception e) {
			Assets.Scripts.Controller.Common.MLogger.Error(e);
		}
	}

	public void SetOrientation (SnapAxis type) {
		AxisOrientation = type;
	}

	public void OnValueChanged (string value) {
		float roundedValue;
		// Reads InputBox.text, not the value argument. On a failed parse nothing changes and no
		// event fires; otherwise the value is rounded to two decimals.
		if (!MathUtils.ParseRoundStr (InputBox.text, out roundedValue, 2)) {
			return;
		}
		// The old value is parsed before Caption is overwritten, so OnCaptionEditedWithOldVal
		// receives both old and new values.
		float oldVal = float.Parse (Caption);
		Caption = roundedValue.ToString ();
		label.text = Caption;
		OnCaptionEdited?.Invoke(roundedValue);
		OnCaptionEditedWithOldVal?.Invoke(oldVal, roundedValue);
	}

	/// <summary>
	/// Updates the caption like OnValueChanged but raises no events.
	/// </summary>
	public void OnValueChangedSubmit () {
		float roundedValue;
		if (!MathUtils.ParseRoundStr (InputBox.text, out roundedValue, 2)) {
			return;
		}
		Caption    = roundedValue.ToString ();
		label.text = Caption;
	}

	public void EnableEditMode () {
		// Ignored while the object is inactive or already editing, so the camera is never disabled
		// twice.
		if (!this.gameObject.activeSelf || IsEditMode) {
			return;
		}

		CameraOrbit.IsDisabled = true;
		IsEditMode = true;
		this.InputBox.transform.gameObject.SetActive (IsEditMode);
		this.InputBox.text = Caption;
		this.InputBox.Select ();
		this.label.transform.gameObject.SetActive (!IsEditMode);
		this.label.text = Caption;
		OnEditModeEnabled?.Invoke ();
	}

	public void DisableEditMode () {
		if (!IsEditMode) {
			return;
		}
		
		CameraOrbit.IsDisabled = false;
		IsEditMode = false;
		this.InputBox.transform.gameObject.SetActive (IsEditMode);
		this.InputBox.text = Caption;
		this.label.transform.gameObject.SetActive (!IsEditMode);
		this.label.text = Caption;
		OnEditModeDisabled?.Invoke ();
	}

	public void OnMouseEnter () {
		IsMouseExited = false;
	}

	public void OnMouseExit () {
		IsMouseExited = true;
	}
	
}
