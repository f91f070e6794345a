/*
 * Drives an orthographic camera that sits under a parent pivot transform. Right drag orbits around
 * a point picked by raycast, middle drag pans, the wheel zooms toward the cursor, and ZoomExtents
 * frames every active object carrying the image tag. Update is the per-frame driver: it sends
 * mouse input to rotate or pan, always runs ZoomCamera, refits the viewport rect when the screen
 * height changes, and advances the zoom-extents move. ZoomExtents only computes targets
 * (CameraOrtographicSize, CameraPosition) and raises IsZoomExtentsWorks; DoZommExtents moves
 * toward them, and any pan, rotate or wheel zoom clears the flag and cancels the move. The static
 * IsDisabled and IsCustomUIOver flags are shared by all instances, so other components can stop
 * all camera input or only wheel zoom.
 */
using System;
using System.Linq;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Model.Application;
using UnityEngine;

public class CameraOrbit : MonoBehaviour {
	/// <summary>
	/// Static and shared by every instance; while set, ZoomCamera returns without zooming.
	/// </summary>
	public static bool IsCustomUIOver { get; set; }

	/// <summary>
	/// Static and shared by every instance; while set, Update returns at once, so no pan, rotate,
	/// zoom or zoom-extents step runs.
	/// </summary>
	public static bool IsDisabled { get; set; }
	/// <summary>
	/// Stops pan, rotate and AdjustViewportRect, but not wheel zoom or the zoom-extents move.
	/// </summary>
	public bool FreezeCamera;

	[Header ("Parameters")]
	public float MouseRotationSensitivity = 4f;

	public float ScrollSensitvity = 4f;
	public float OrbitDampening = 10f;
	public float ScrollDampening = 6f;

	public bool LimitCamera = true;

	private Transform CameraPivot;
	private Camera   CameraComponent;

	public Vector3 SavedRotationPoint { get; private set; }

	/// <summary>
	/// Accumulated pivot angles used by ConstrainedRotate; the other rotation paths copy the
	/// pivot's angles back here so it stays in step.
	/// </summary>
	private Vector3    EulerRotation;
	/// <summary>
	/// Pivot rotation and camera position captured when the right button goes down;
	/// ConstrainedRotate recomputes the pose from them every frame.
	/// </summary>
	private Quaternion SavedRotation;
	private Vector3    CameraPosition;
	private Vector3    SavedCameraPosition;
	private Vector3    LastPanPosition;
	private int        LastScreenHeight;

	private float CameraOrtographicSize;

	private bool IsZoomExtentsWorks;
	private bool IsRotating;

	private Vector2 LastMousePos;
	private float   DefaultSize;

	private Vector3 DefaultPosition;

	private Quaternion DefaultRotation;

	private bool IsAwakeHandled;

	/// <summary>
	/// HandleAwake runs first so the defaults and component references exist even if this is called
	/// before Awake. EulerRotation is reset too, so the next constrained rotate starts from the
	/// default angles.
	/// </summary>
	public void ResetToDefaultState () {
		HandleAwake ();
		CameraComponent.orthographicSize = DefaultSize;
		transform.position               = DefaultPosition;
		transform.parent.rotation        = DefaultRotation;
		EulerRotation                    = DefaultRotation.eulerAngles;
	}

	public void SetNewRotation (Vector3 rot) {
		EulerRotation = rot;
	}

	public float GetCameraSize () {
		return CameraComponent.orthographicSize;
	}

	public void SetCameraSize (float size) {
		CameraComponent.orthographicSize = size;
	}

	public void ResetRotationPoint () {
		SavedRotationPoint = Vector3.zero;
	}

	#region viewport

	/// <summary>
	///     Главный режим просмотра
	/// </summary>
	public void AdjustViewportRect () {
		try {
			if (FreezeCamera)
				return;

			// The rect is set to the full screen first, so ScreenToViewportPoint measures against
			// the whole screen and not the previous rect. With a 1000-pixel-high screen and a
			// 100-pixel toolbar height, the new rect height is 0.9, anchored at the bottom, which
			// leaves the top strip uncovered.
			CameraComponent.rect = new Rect (0f, 0f, 1f, 1f);
			float toolbarHeight = Screen.height - PublicConstants.ToolBarHeight;
			Vector3 bottomToolbarCoefficients = CameraComponent.ScreenToViewportPoint (new Vector3 (0f, toolbarHeight));
			CameraComponent.rect = new Rect (0f, 0f, 1f, bottomToolbarCoefficients.y);
		} catch (Exception ex) {
			MLogger.Error (ex);
		}
	}

	/// <summary>
	/// Режим редактирования
	/// </summary>
	public void SwitchViewportRectToEditMode (bool horizontalMode = true) {
		try {
			CameraComponent.rect = new Rect (0f, 0f, 1f, 1f);
			if (horizontalMode) {
				// The width fraction is (Screen.width - panel width) / Screen.width, so the camera
				// keeps the left part and the panel strip on the right is left uncovered.
				float parametersPanelWidth                           = Screen.width - PublicConstants.ParametersPanelWidth;
				Vector3 parametersPanelCameraBorderCoefficient = CameraComponent.ScreenToViewportPoint (new Vector3 (parametersPanelWidth, 0f));
				CameraComponent.rect = new Rect (0f, 0f, parametersPanelCameraBorderCoefficient.x, 1f);
			} else {
				float toolbarHeight                        = Screen.height - 301;
				Vector3 bottomToolbarCoefficients = CameraComponent.ScreenToViewportPoint (new Vector3 (0f, toolbarHeight));
				CameraComponent.rect = new Rect (0f, 0f, 1f, bottomToolbarCoefficients.y);
			}
		} catch (Exception ex) {
			MLogger.Error (ex);
		}
	}

	/// <summary>
	/// Главный режим просмотра
	/// </summary>
	public void SwitchViewportRectToMainMode () {
		try {
			CameraComponent.rect = new Rect (0f, 0f, 1f, 1f);
		} catch (Exception ex) {
			MLogger.Error (ex);
		}
	}

	#endregion

	public void ZoomExtents (bool resetPosition = false, bool animate = true, float paddingsFactor = 1.5f) {
		var imagesGo = GameObject.FindGameObjectsWithTag (PublicConstants.imageTag).OfType<GameObject> ().Where (g => g.activeSelf).ToList ();

		// The code from here on uses the orthographic projection, where one pixel covers the same
		// world distance on both screen axes.
		Bounds bounds = MathUtils.GetMaxBounds (imagesGo);

		Vector3 size = bounds.size;
		// When the bounds have zero size, the target size keeps its previous value, but the target
		// position is still recentred on bounds.center below.
		if (size.magnitude > 0) {
			Vector3 max = bounds.max;

			Vector3 min = bounds.min;
			// Depth
			Vector3 sizeZndpt = new Vector3 (max.x, max.y, max.z - size.z);
			Vector3 sizeZpub =  new Vector3 (min.x, min.y, min.z + size.z);
			// Height
			Vector3 sizeYndpt = new Vector3 (max.x, max.y - size.y, max.z);
			Vector3 sizeYpub =  new Vector3 (min.x, min.y + size.y, min.z);
			// Width
			Vector3 sizeXndpt = new Vector3 (max.x - size.x, max.y, max.z);
			Vector3 sizeXpub =  new Vector3 (min.x + size.x, min.y, min.z);

			Vector3 maxScreenPoint  = CameraComponent.WorldToScreenPoint (max);
			Vector3 minScreenPoint  = CameraComponent.WorldToScreenPoint (min);
			Vector3 scznptScreen    = CameraComponent.WorldToScreenPoint (sizeZndpt);
			Vector3 szpubScreen     = CameraComponent.WorldToScreenPoint (sizeZpub);
			Vector3 syndptScreen    = CameraComponent.WorldToScreenPoint (sizeYndpt);
			Vector3 sypubScreen     = CameraComponent.WorldToScreenPoint (sizeYpub);
			Vector3 sxndptScreen    = CameraComponent.WorldToScreenPoint (sizeXndpt);
			Vector3 sxpubScreen     = CameraComponent.WorldToScreenPoint (sizeXpub);
			// The Min and Max over y give the corners' vertical screen extent, and those over x
			// give the horizontal extent.
			float   screenExtentsX  = Mathf.Min (maxScreenPoint.y, minScreenPoint.y, scznptScreen.y, szpubScreen.y, syndptScreen.y, sypubScreen.y, sxndptScreen.y, sxpubScreen.y);
			float   screenExtentsXn = Mathf.Max (maxScreenPoint.y, minScreenPoint.y, scznptScreen.y, szpubScreen.y, syndptScreen.y, sypubScreen.y, sxndptScreen.y, sxpubScreen.y);
			float   screenExtentsY  = Mathf.Min (maxScreenPoint.x, minScreenPoint.x, scznptScreen.x, szpubScreen.x, syndptScreen.x, sypubScreen.x, sxndptScreen.x, sxpubScreen.x);
			float   screenExtentsYn = Mathf.Max (maxScreenPoint.x, minScreenPoint.x, scznptScreen.x, szpubScreen.x, syndptScreen.x, sypubScreen.x, sxndptScreen.x, sxpubScreen.x);
			Vector3 pX              = new Vector3 (0f, screenExtentsX);
			Vector3 pXn             = new Vector3 (0f, screenExtentsXn);
			// The x extents are placed on the screen y axis on purpose: only the distance between
			// the two points matters, and in orthographic view it converts to world units the same
			// way. So sizeHeightY is the horizontal world span and sizeWidthX is the vertical
			// span.
			Vector3 pY              = new Vector3 (0f, screenExtentsY);
			Vector3 pYn             = new Vector3 (0f, screenExtentsYn);

			Vector3 worldExtentsX = CameraComponent.ScreenToWorldPoint (pX);
			Vector3 worldExtentsXn = CameraComponent.ScreenToWorldPoint (pXn);
			Vector3 worldExtentsY = CameraComponent.ScreenToWorldPoint (pY);
			Vector3 worldExtentsYn = CameraComponent.ScreenToWorldPoint (pYn);
			float sizeWidthX = (worldExtentsXn - worldExtentsX).magnitude;
			float sizeHeightY = (worldExtentsYn - worldExtentsY).magnitude;
			float sizeWidthToHeightRatio = sizeHeightY / sizeWidthX;
			float cameraScreenWidthToHeightRatio = CameraComponent.pixelRect.width / CameraComponent.pixelRect.height;
			// The ratio compares the on-screen width/height of the bounds with the camera aspect.
			// With a 20 by 5 span and a 16:9 aspect, 4 > 1.78, so the size is 1.5 * (20 / 1.78) /
			// 2 ≈ 8.44, because the half-width shown equals the orthographic size times the
			// aspect. Otherwise the size is set from the vertical span.
			if (sizeWidthToHeightRatio > cameraScreenWidthToHeightRatio) {
				CameraOrtographicSize = paddingsFactor * ((sizeHeightY / cameraScreenWidthToHeightRatio) / 2f);
			} else {
				CameraOrtographicSize = paddingsFactor * (sizeWidthX / 2f);
			}
		}

		Vector3 screenCenterPoint = new Vector3 (CameraComponent.pixelRect.width / 2, CameraComponent.pixelRect.height / 2);
		// This is the world offset between what the viewport centre shows and the bounds centre;
		// subtracting it from the camera position moves the bounds centre to the screen centre.
		Vector3 cameraCenterOffset = CameraComponent.ScreenToWorldPoint (screenCenterPoint) - bounds.center;
		CameraPosition = CameraComponent.transform.position - cameraCenterOffset;
		IsZoomExtentsWorks   = true;
		if (resetPosition) {
			ZoomCamera ();
			DoZommExtents (animate);
		}
	}

	private Vector2 InputGetMousePos () {
		// Returns the cursor movement since the previous call, scaled by 0.05, and records the
		// current position. Callers must call it once before the first use so that the first delta
		// is not a jump from an old position.
		Vector3 p = new Vector3 (-(LastMousePos.x - Input.mousePosition.x) * 0.05f,
		                         -(LastMousePos.y - Input.mousePosition.y) * 0.05f,
		                         Input.GetAxis ("Mouse ScrollWheel"));

		LastMousePos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		return new Vector2 (p.x, p.y);
	}

	private void PanCamera (Vector3 newPanPosition) {
		IsZoomExtentsWorks = false;
		// The world delta between the previous and current cursor positions is applied in reverse,
		// so the world point under the cursor follows the cursor.
		Vector3 oldPos = CameraComponent.ScreenToWorldPoint (LastPanPosition);
		Vector3 newPos = CameraComponent.ScreenToWorldPoint (newPanPosition);
		Vector3 finalW = newPos - oldPos;
		transform.Translate (-finalW, Space.World);
		LastPanPosition = newPanPosition;
	}

	private void RotateCamera () {
		IsZoomExtentsWorks = false;
		// The pivot point and the starting pose are captured only on the press frame. If the
		// raycast hits nothing, the previous SavedRotationPoint stays in use.
		if (Input.GetMouseButtonDown (1)) {
			SavedRotation       = Quaternion.Euler (EulerRotation.x, EulerRotation.y, EulerRotation.z);
			SavedCameraPosition = transform.position;
			RaycastHit hit;
			if (Physics.Raycast (CameraComponent.ScreenPointToRay (Input.mousePosition), out hit)) {
				SavedRotationPoint = hit.point;
			}
		}

		if (SettingsContext.Instance.Settings.FixZAxis) {
			ConstrainedRotate ();
		} else {
			FreeRotate ();
		}
	}

	private void ConstrainedRotate () {
		Vector2 mousePos = InputGetMousePos ();
		if (mousePos.x != 0 || mousePos.y != 0) {
			// Vertical mouse movement changes x and horizontal movement changes y; with
			// LimitCamera, y is then clamped to 10..90 degrees.
			EulerRotation.x -= mousePos.y * MouseRotationSensitivity;
			EulerRotation.y += mousePos.x * MouseRotationSensitivity;

			if (LimitCamera) {
				if (EulerRotation.y < 10) {
					EulerRotation.y = 10;
				} else if (EulerRotation.y > 90) {
					EulerRotation.y = 90;
				}
			}
		}

		Quaternion rot = Quaternion.Euler (EulerRotation.x, EulerRotation.y, EulerRotation.z);
		// q is the rotation from the press-time orientation to the current one. Rotating the saved
		// press-time position by q around the saved point, instead of adding to it frame by frame,
		// means rounding errors do not build up while dragging.
		Quaternion q = rot * Quaternion.Inverse (SavedRotation);
		Vector3 cr = MathUtils.RotateAroundPoint (SavedCameraPosition, SavedRotationPoint, q);
		CameraPivot.transform.rotation = rot;
		transform.position             = cr;
	}

	private void FreeRotate () {
		Vector2 mousePos = InputGetMousePos ();
		float dx         = mousePos.x * MouseRotationSensitivity;
		float dy         = mousePos.y * MouseRotationSensitivity;
		// These are incremental rotations around the pivot's own current axes. The resulting x and
		// y angles are copied back into EulerRotation so the constrained path continues from this
		// orientation.
		CameraPivot.transform.RotateAround (SavedRotationPoint, CameraPivot.transform.up, dx);
		CameraPivot.transform.RotateAround (SavedRotationPoint, CameraPivot.transform.right, -dy);
		EulerRotation.x = CameraPivot.transform.rotation.eulerAngles.x;
		EulerRotation.y = CameraPivot.transform.rotation.eulerAngles.y;
	}

	private void ZoomCamera () {
		if (IsCustomUIOver)
			return;
		Vector3 viewportPoint = CameraComponent.ScreenToViewportPoint (Input.mousePosition);

		// Zoom only applies while the cursor is inside the camera's viewport rect and the wheel
		// has moved.
		if (viewportPoint.x < 0 || viewportPoint.x > 1 || viewportPoint.y < 0 || viewportPoint.y > 1 || Input.GetAxis ("Mouse ScrollWheel") == 0)
			return;

		IsZoomExtentsWorks = false;
		Vector3 posBeforeZoom = CameraComponent.ScreenToWorldPoint (Input.mousePosition);

		float cameraOrthographicSize = CameraComponent.orthographicSize;

		// The step is proportional to the current size, so each notch changes the zoom by the same
		// ratio. For example, scroll 0.1 with sensitivity 4 at size 10 gives a step of 1.2. With
		// ScrollDownZoomOut, a positive scroll turns 10 into 8.8.
		float deltaCoef = Input.GetAxis ("Mouse ScrollWheel") * ScrollSensitvity * cameraOrthographicSize * 0.3f;

		if (SettingsContext.Instance.Settings.WheelZoomDirection == WheelZoomDirection.ScrollDownZoomOut) {
			cameraOrthographicSize -= deltaCoef;
		} else {
			cameraOrthographicSize += deltaCoef;
		}
		const float minOrtographicSize = 1.5f;
		const float maxOrtographicSize = 10000f;
		cameraOrthographicSize = Mathf.Clamp (cameraOrthographicSize, minOrtographicSize, maxOrtographicSize);
		CameraComponent.orthographicSize = cameraOrthographicSize;
		// The world point under the cursor is compared before and after resizing, and the camera
		// is shifted by the difference, so the point under the cursor stays fixed.
		Vector3 posAfterZoom = CameraComponent.ScreenToWorldPoint (Input.mousePosition);
		Vector3 posDelta = posBeforeZoom - posAfterZoom;
		transform.Translate (posDelta, Space.World);

		ChangeRotationPoint ();
	}

	private void ChangeRotationPoint () {
		RaycastHit hit;
		// The point under the cursor is tried first, then the screen centre; if both rays miss,
		// the old rotation point is kept.
		if (Physics.Raycast (CameraComponent.ScreenPointToRay (Input.mousePosition), out hit)) {
			SavedRotationPoint = hit.point;
			return;
		}
		if (Physics.Raycast (CameraComponent.ScreenPointToRay (new Vector2 (Screen.width / 2, Screen.height / 2)), out hit)) {
			SavedRotationPoint = hit.point;
		}
	}

	private void DoZommExtents (bool animate = true) {
		if (!IsZoomExtentsWorks)
			return;
		const float speed = 20;
		if (animate) {
			// Each call closes a fraction deltaTime * 20 of the remaining gap; at 60 fps that is
			// about a third per frame. Update keeps calling this until the snap check below clears
			// the flag.
			CameraComponent.orthographicSize           = Mathf.Lerp (CameraComponent.orthographicSize, CameraOrtographicSize, Time.deltaTime * speed);
			CameraComponent.transform.position         = Vector3.Lerp (CameraComponent.transform.position, CameraPosition, Time.deltaTime * speed);
		} else {
			CameraComponent.orthographicSize   = CameraOrtographicSize;
			CameraComponent.transform.position = CameraPosition;
		}

		// Once the position is within 0.1 and the size is within 0.1 (after rounding to two
		// decimals), both are snapped exactly onto the targets and the move ends.
		if (Vector3.Magnitude (CameraComponent.transform.position - CameraPosition) < 0.1f &&
		    Math.Abs (MathUtils.RoundFloat (CameraComponent.orthographicSize - CameraOrtographicSize, 2)) < 0.1f) {
			CameraComponent.orthographicSize   = CameraOrtographicSize;
			CameraComponent.transform.position = CameraPosition;
			IsZoomExtentsWorks                 = false;
		}
	}

	#region Unity lifecycle

	void HandleAwake () {
		// Runs once, whichever of Awake or ResetToDefaultState calls it first. It expects a parent
		// transform (the pivot) and a Camera on this object, and it records the defaults that
		// ResetToDefaultState restores.
		if (IsAwakeHandled)
			return;
		CameraPivot       = this.transform.parent;
		CameraComponent   = GetComponent<Camera>();
		DefaultSize       = CameraComponent.orthographicSize;
		DefaultPosition   = transform.position;
		DefaultRotation   = transform.parent.rotation;
		IsAwakeHandled = true;
	}
	
	void Awake () {
		HandleAwake ();
	}

	private void Start () {
		SavedCameraPosition = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
		EulerRotation       = new Vector3 (CameraPivot.rotation.eulerAngles.x, CameraPivot.rotation.eulerAngles.y, CameraPivot.rotation.eulerAngles.z);
		LastScreenHeight    = Screen.height;
		AdjustViewportRect ();
		// The targets start at the current state, so a DoZommExtents step before any ZoomExtents
		// call would not move the camera.
		CameraPosition           = CameraComponent.transform.position;
		CameraOrtographicSize    = CameraComponent.orthographicSize;
	}

	private void Update () {
		
		if (IsDisabled)
			return;
		
		if (!FreezeCamera) {
			if (Input.GetMouseButtonDown (2)) {
				LastPanPosition    = Input.mousePosition;
				IsZoomExtentsWorks = false;
			}

			if (Input.GetMouseButtonUp (1)) {
				IsRotating = false;
			}

			if (Input.GetMouseButton (1)) {
				// Calling it on the first held frame only refreshes LastMousePos, so the rotation
				// does not jump.
				if (!IsRotating)
					InputGetMousePos ();
				IsRotating = true;
				RotateCamera ();
			} else if (Input.GetMouseButton (2)) {
				PanCamera (Input.mousePosition);
			}
		}

		ZoomCamera ();

		// Only a height change is watched, because AdjustViewportRect depends only on
		// Screen.height.
		if (LastScreenHeight != Screen.height) {
			AdjustViewportRect ();
			LastScreenHeight = Screen.height;
		}

		DoZommExtents ();
	}

	#endregion
}
