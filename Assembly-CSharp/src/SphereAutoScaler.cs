/*
 * Keeps a sphere at a fixed on-screen size by scaling it to 1.5 times the world width of
 * sphereDiameter pixels. Update rescales only when the main camera's orthographic size or viewport
 * rect has changed since the last scaling; force skips that check.
 */
using Assets.Scripts.Helper.Camera;
using UnityEngine;
public class SphereAutoScaler : MonoBehaviour
{
    public float sphereDiameter;

    private void Start()
    {
        ChangeSphereRadius();
    }

    private float SavedCameraOrtographicSize;
    private Rect SavedCameraRect;

    private void Update()
    {
        ChangeSphereRadius();
    }

    public void ChangeSphereRadius(bool force = false)
    {
        if (force || SavedCameraOrtographicSize != Camera.main.orthographicSize || !SavedCameraRect.Equals(Camera.main.rect))
        {
            float newRadius = CameraHelper.GetLineWidthInWorld(sphereDiameter);
            gameObject.transform.localScale = new Vector3(1.5f * newRadius, 1.5f * newRadius, 1.5f * newRadius);
            SavedCameraOrtographicSize = Camera.main.orthographicSize;
            SavedCameraRect = Camera.main.rect;
        }
    }
}
