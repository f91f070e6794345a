/*
 * Polls Camera.main every frame and raises OnCameraSizeChanged when its orthographic size or
 * viewport rect changes, or, when CheckCameraPos is set, its position; the saved values are
 * updated first, so each change fires once.
 */
using UnityEngine;
using UnityEngine.Events;

public class CameraSizeHandler : MonoBehaviour {
	public event UnityAction OnCameraSizeChanged;

	private Camera MainCamera;

	public bool CheckCameraPos;

	private float SavedCameraOrtographicSize;
	private Rect SavedCameraRect;
	private Vector3 CameraPos;
	private void Start () {
		MainCamera = Camera.main;
	}

	private void Update () {
		// && binds tighter than ||, so position is compared only when CheckCameraPos is set, while
		// size and rect are always compared.
		if (CheckCameraPos && CameraPos != MainCamera.transform.position ||
		    SavedCameraOrtographicSize != MainCamera.orthographicSize       ||
		    !SavedCameraRect.Equals (MainCamera.rect)) {
			if (CheckCameraPos)
				CameraPos = MainCamera.transform.position;
			SavedCameraOrtographicSize = MainCamera.orthographicSize;
			SavedCameraRect = MainCamera.rect;
			OnCameraSizeChanged?.Invoke ();
		}
	}
}
