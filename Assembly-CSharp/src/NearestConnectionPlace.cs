/*
 * Draws an arrow from a base connection point to a free one: a head pivot sits at the free point
 * and a stretched shaft pivot sits behind it. Every frame, both points are projected to the screen
 * and back at depth 0, so the arrow lies in the plane through the camera whatever the points'
 * depth. The geometry is recomputed only when those projected points change. ChangeConnections
 * resets the cache to force a redraw, and Clear hides everything and drops both connections so
 * Update returns early.
 */
using UnityEngine;

public class NearestConnectionPlace : MonoBehaviour
{
    public GameObject ArrowPivot;
    public GameObject ArrowBasePivot;
    public Transform BaseConnectionPlace;
    public Transform FreeConnectionPlace;

    private Vector3 cachedFirstPoint;
    private Vector3 cachedSecondPoint;

    float _arrowHeight;
    /// <summary>
    /// Length of the arrow head, read lazily from the Z size of the world bounds of the BoxCollider
    /// on ArrowPivot's first child. When that size is zero, it falls back to 60 and keeps that
    /// value.
    /// </summary>
    float ArrowHeight
    {
        get
        {
            if (_arrowHeight == 0)
            {
                BoxCollider arrowCollider = ArrowPivot.transform.GetChild(0).GetComponent<BoxCollider>();
                _arrowHeight = arrowCollider.bounds.size.z;
            }
            if (_arrowHeight == 0)
            {
                _arrowHeight = 60;
            }
            return _arrowHeight;
        }
    }

    public void Clear()
    {
        ArrowPivot.SetActive(false);
        ArrowBasePivot.SetActive(false);
        gameObject.SetActive(false);
        BaseConnectionPlace = null;
        FreeConnectionPlace = null;

        cachedFirstPoint = Vector3.zero;
        cachedSecondPoint = Vector3.zero;
    }

    public void ChangeConnections(Transform baseConnectionPlace, Transform freeConnectionPlace)
    {
        BaseConnectionPlace = baseConnectionPlace;
        FreeConnectionPlace = freeConnectionPlace;

        cachedFirstPoint = Vector3.zero;
        cachedSecondPoint = Vector3.zero;

        gameObject.SetActive(true);
    }

    private void Update()
    {
        if (!BaseConnectionPlace || !FreeConnectionPlace)
        {
            return;
        }
        var cameraPrimitiveScreenPos = Camera.main.WorldToScreenPoint(BaseConnectionPlace.transform.position);
        var cameraBuildingScreenPos = Camera.main.WorldToScreenPoint(FreeConnectionPlace.transform.position);

        var firstPoint = Camera.main.ScreenToWorldPoint(new Vector3(cameraPrimitiveScreenPos.x, cameraPrimitiveScreenPos.y, 0));
        var secondPoint = Camera.main.ScreenToWorldPoint(new Vector3(cameraBuildingScreenPos.x, cameraBuildingScreenPos.y, 0));

        // Coincident points are skipped, because a zero direction cannot define the arrow's
        // forward.
        if (firstPoint != secondPoint)
        {
            if (firstPoint != cachedFirstPoint || secondPoint != cachedSecondPoint)
            {
                cachedFirstPoint = firstPoint; cachedSecondPoint = secondPoint;
                var lookDir = cachedSecondPoint - cachedFirstPoint;

                ArrowPivot.transform.forward = lookDir;
                ArrowPivot.transform.position = cachedSecondPoint;

                // Example: with points 200 units apart and a head of 60, the shaft pivot sits 140
                // from the first point and its Z scale becomes 70, half that distance.
                var arrowBasePoint = cachedSecondPoint - lookDir.normalized * ArrowHeight;

                ArrowBasePivot.transform.forward = lookDir;
                ArrowBasePivot.transform.position = arrowBasePoint;
                var arrowBaseScale = ArrowBasePivot.transform.localScale;
                arrowBaseScale.z = (arrowBasePoint - cachedFirstPoint).magnitude / 2;
                ArrowBasePivot.transform.localScale = arrowBaseScale;

                // The arrows stay hidden until the first frame with distinct projected points.
                if (!ArrowPivot.activeSelf)
                    ArrowPivot.SetActive(true);
                if (!ArrowBasePivot.activeSelf)
                    ArrowBasePivot.SetActive(true);
            }
        }
    }
}
