/*
 * Draws a bent LineRenderer path of up to six points between two joint objects, blue when selected
 * and black otherwise. It redraws whenever either joint's world position or rotation differs from
 * the values cached at the last completed draw. Start fetches the LineRenderer on the same object
 * and draws once. Select, UnSelect and Update all lead to Redraw, which does nothing until the
 * renderer and both joints exist.
 */
using Assets.Scripts.Common;
using System;
using UnityEngine;
using static Assets.Scripts.Common.Utils.MathUtils;

public class KinematicLink : MonoBehaviour
{
    private bool IsSelected { get; set; }
    public GameObject firstJoint;
    public GameObject secondJoint;

    private Vector3 firstJointPositionCached;
    private Quaternion firstJointRotationCached;

    private Vector3 secondJointPositionCached;
    private Quaternion secondJointRotationCached;

    private LineRenderer LineRenderer;

    public void Select()
    {
        IsSelected = true;
        Redraw();
    }

    public void UnSelect()
    {
        IsSelected = false;
        Redraw();
    }

    /// <summary>
    /// Nulling both joints stops Update and Redraw from using them before destruction; deactivating
    /// hides the link at once.
    /// </summary>
    public void PrepareForDestroying()
    {
        firstJoint = null;
        secondJoint = null;
        this.gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    private void Start()
    {
        LineRenderer = this.GetComponent<LineRenderer>();
        Redraw();
    }

    public void Redraw(bool force = false)
    {
        if (LineRenderer != null && firstJoint != null && secondJoint != null)
        {
            if (!force)
            {
                // Coincident joints are skipped unless forced, leaving the old path and the caches
                // unchanged, so Update keeps calling Redraw each frame until the joints separate.
                if (firstJoint.transform.position.Equals(secondJoint.transform.position))
                {
                    return;
                }
            }

            // Bend points come from each joint's local frame: 2 units along the first joint's
            // local y, then 2 further along its local -z, and 2 along the second joint's local z.
            Vector3 abovefirstJointPoint = firstJoint.transform.TransformPoint(new Vector3(0, 2, 0));
            Vector3 middleGroundPoint = firstJoint.transform.TransformPoint(new Vector3(0, 2, -2));
            Vector3 abovesecondJointPoint = secondJoint.transform.TransformPoint(new Vector3(0, 0, 2));

            LineRenderer.material.color = IsSelected ? Color.blue : Color.black;

            LineRenderer.generateLightingData = IsSelected;
            LineRenderer.positionCount = 6;
            LineRenderer.SetPosition(0, firstJoint.transform.position);
            LineRenderer.SetPosition(1, new Vector3(abovefirstJointPoint.x, abovefirstJointPoint.y, abovefirstJointPoint.z));

            // When IsPointInCut holds for the first bend point, the middle point and the corner
            // built from the second joint, point 2 repeats point 1 instead of using the middle
            // point.
            if (IsPointInCut(abovefirstJointPoint, middleGroundPoint, new Vector3(middleGroundPoint.x, abovesecondJointPoint.y, abovesecondJointPoint.z)))
            {
                LineRenderer.SetPosition(2, LineRenderer.GetPosition(1));
            }
            else
            {
                LineRenderer.SetPosition(2, new Vector3(middleGroundPoint.x, middleGroundPoint.y, middleGroundPoint.z));
            }

            // This corner takes the middle point's x with the second bend point's y and z.
            LineRenderer.SetPosition(3, new Vector3(middleGroundPoint.x, abovesecondJointPoint.y, abovesecondJointPoint.z));
            LineRenderer.SetPosition(4, new Vector3(abovesecondJointPoint.x, abovesecondJointPoint.y, abovesecondJointPoint.z));
            LineRenderer.SetPosition(5, secondJoint.transform.position);
            LineRenderer.startWidth = LinesWidthContext.Instance.ScaledKinematicLinkLineWidth;
            LineRenderer.endWidth = LinesWidthContext.Instance.ScaledKinematicLinkLineWidth;

            // Simplify with tolerance 10 removes points that deviate less than that from the line,
            // so the final point count can be below 6.
            LineRenderer.Simplify(10f);

            // Caches are written only after a completed draw; Update compares against them.
            firstJointPositionCached = firstJoint.transform.position;
            firstJointRotationCached = firstJoint.transform.rotation;

            secondJointPositionCached = secondJoint.transform.position;
            secondJointRotationCached = secondJoint.transform.rotation;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The first detected change triggers one redraw and returns, because Redraw refreshes all
        // four caches together.
        if (firstJoint != null && secondJoint != null)
        {
            if (!firstJoint.transform.position.Equals(firstJointPositionCached))
            {
                Redraw();
                return;
            }

            if (!firstJoint.transform.rotation.Equals(firstJointRotationCached))
            {
                Redraw();
                return;
            }
            
            if (!secondJoint.transform.position.Equals(secondJointPositionCached))
            {
                Redraw();
                return;
            }
            
            if (!secondJoint.transform.rotation.Equals(secondJointRotationCached))
            {
                Redraw();
                return;
            }
        }
    }
}
