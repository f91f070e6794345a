/*
 * Keeps a TextMeshPro label panel placed over a world point. Every frame, Redraw projects
 * Position, offset by Margin along an axis chosen by AxisOrientation, into screen space and moves
 * the panel there. The panel (the text's parent), its parent canvas rect and that Canvas are
 * looked up on first use and cached. ShowCaption stores the inputs, shows the panel and redraws at
 * once; HideCaption only hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Caption : MonoBehaviour {
	public TMP_Text TextComponent;
	public string CaptionString = "";
	public float Margin = 0.1f;

	public Vector3 Position;
	public bool IsBackgroundVisible = true;

	private SnapAxis AxisOrientation;

	/// <summary>
	/// A constant 1, so Margin is applied in world units with no zoom scaling.
	/// </summary>
	private float CameraZoomDelta {
		get {
			return 1;
		}
	}

	private RectTransform m_PanelRectTransform;

	private RectTransform PanelRectTransform {
		get {
			if (!m_PanelRectTransform)
				m_PanelRectTransform = TextComponent.transform.parent.GetComponent<RectTransform> ();
			return m_PanelRectTransform;
		}
	}

	private RectTransform m_CanvasRectTransform;

	private RectTransform CanvasRectTransform {
		get {
			if (!m_CanvasRectTransform)
				m_CanvasRectTransform = PanelRectTransform.parent as RectTransform;
			return m_CanvasRectTransform;
		}
	}

	private Canvas m_CaptionCanvas;

	private Canvas CaptionCanvas {
		get {
			if (!m_CaptionCanvas)
				m_CaptionCanvas = CanvasRectTransform.GetComponent<Canvas> ();
			return m_CaptionCanvas;
		}
	}

	public void ShowCaption (string text, Vector3 position, SnapAxis axisOrientation, float margin = 0.1f) {
		CaptionString   = text;
		Position        = position;
		AxisOrientation = axisOrientation;
		Margin          = margin;
		TextComponent.transform.parent?.gameObject.SetActive (true);

		Redraw ();
	}

	public void HideCaption () {
		TextComponent.transform.parent?.gameObject.SetActive (false);
	}

	private void ChangePanelBackgroundVisibility (bool state) {
		var backgroundImage = TextComponent.transform.parent.GetComponent<Image> ();
		// Only the alpha changes, so the background keeps its colour. It is applied only in Awake,
		// so IsBackgroundVisible is read once.
		backgroundImage.color = new Color (backgroundImage.color.r, backgroundImage.color.g, backgroundImage.color.b, state ? 1f : 0f);
	}

	void Awake () {
		ChangePanelBackgroundVisibility (IsBackgroundVisible);
	}

	void Update () {
		Redraw ();
	}

	public void Redraw () {
		if (!TextComponent || !CaptionCanvas)
			return;


		var adjusted = Position;
		// Z and X lift the point on y by Margin / 1.5 (0.1 gives about 0.067), Y pushes it along z
		// by the full Margin, and any other axis leaves it where it is.
		switch (AxisOrientation) {
			case SnapAxis.Z:
				adjusted.y += Margin / 1.5f * CameraZoomDelta;
				break;
			case SnapAxis.Y:
				adjusted.z += Margin * CameraZoomDelta;
				break;
			case SnapAxis.X:
				adjusted.y += Margin / 1.5f * CameraZoomDelta;
				break;
		}

		Vector3 captionPosition = Camera.main.WorldToScreenPoint (adjusted);
		// The text is assigned only when it differs, so it is not set again every frame.
		if (TextComponent.text != CaptionString) {
			TextComponent.text = CaptionString;
		}
		// Screen pixels divided by the canvas scale factor give canvas units, and subtracting the
		// canvas height measures y from the canvas top edge; with screen y 900, scale 1 and a
		// 1080-unit canvas, y becomes -180.
		PanelRectTransform.anchoredPosition = captionPosition / CaptionCanvas.scaleFactor - new Vector3 (0, CanvasRectTransform.sizeDelta.y);
	}

}
