/*
 * Builds a square ground grid under a target object. It measures the object's bounds and widens
 * them to include the world origin. It rounds the footprint up to an even count of 400-unit cells,
 * draws the grid as one continuous LineRenderer polyline, scales a ground plane to match, and
 * stretches the main camera's clip planes to cover it. Visibility is recomputed after each draw
 * and whenever IsForceDisabling is set; the floor is activated only in robot-cell-building mode,
 * with the FloorVisibility setting on and no force-disable.
 */
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context;
using System;
using UnityEngine;
using Assets.Scripts.Model.Assembly;

public class Floor : MonoBehaviour
{
    public LineRenderer GridLine;
    public GameObject Ground;
    /// <summary>
    /// Edge length of one grid cell in world units; floor sizes and centre snapping are multiples
    /// of it.
    /// </summary>
    private static readonly int gap = 400;

    /// <summary>
    /// When there is a need to force disable floor visibility, for example in print mode
    /// </summary>
    private bool m_IsForceDisabling { get; set; }

    /// <summary>
    /// Setting this re-evaluates visibility at once, so the floor hides or reappears without a
    /// redraw.
    /// </summary>
    public bool IsForceDisabling
    {
        get
        {
            return m_IsForceDisabling;
        }
        set
        {
            m_IsForceDisabling = value;
            UpdateFloorVisibility();
        }
    }

    /// <summary>
    /// Moves the floor to the given world matrix; ClearPivotTransform puts it back at the identity.
    /// </summary>
    public void SetPivotTransform(Matrix4x4 pivotTransform)
    {
        MathUtils.SetTransformFromWorldMatrix(transform, pivotTransform, true);
    }

    public void ClearPivotTransform()
    {
        MathUtils.SetTransformFromWorldMatrix(transform, Matrix4x4.identity, true);
    }

    public void DrawFloor(GameObject gameObject)
    {
        // Skips when the target is missing or destroyed, or when the floor object is inactive, so
        // a hidden floor keeps its previous layout.
        if (!gameObject || !this.gameObject.activeSelf)
        {
            return;
        }

        var maxBounds = MathUtils.GetMaxBounds(gameObject, true);

        // If GridLine or its LineRenderer is absent this rect is all zero, and the clip distance
        // falls back to the 2000 offset alone.
        var floorRect = DrawFloorLinesAndPlane(maxBounds);
        ChangeCameraClippingPlanes(floorRect);
        UpdateFloorVisibility();
    }

    public bool UpdateFloorVisibility()
    {
        // This ignores the FloorVisibility setting, which Show checks again. A true return
        // therefore means only that Show was called, not that the floor became active.
        var showFloor = AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.RobotCellBuilding && !IsForceDisabling;

        if (showFloor)
        {
            Show();
            return true;
        }
        else
        {
            Hide();
            return false;
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        // If any check fails, Show returns without hiding, so the object keeps whatever active
        // state it had.
        var showFloor = SettingsContext.Instance.Settings.FloorVisibility && AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.RobotCellBuilding && !IsForceDisabling;

        if (!showFloor)
        {
            return;
        }

        gameObject.SetActive(true);
    }

    private Rect DrawFloorLinesAndPlane(Bounds bounds)
    {
        Rect floorRect = new Rect();

        if (GridLine != null)
        {
            var LineRenderer = GridLine.GetComponent<LineRenderer>();

            if (LineRenderer != null)
            {
                floorRect = GetFloorRect(bounds);

                DrawFloorLines(LineRenderer, floorRect);
                DrawFloorPlane(floorRect);
            }
        }

        return floorRect;
    }


    /// <summary>
    /// Worked example: bounds spanning x -100..900 and z 0..500 give a largest side of 1000,
    /// ceil(1000/400)=3 cells, plus a two-cell margin makes 5, rounded up to 6. The result is a
    /// 2400 x 2400 square centred at (400, 0).
    /// </summary>
    private Rect GetFloorRect(Bounds bounds)
    {
        //Point of origin for robot too - we need to ensure it is being draw on floor
        bounds.Encapsulate(new Bounds(Vector3.zero, Vector3.zero));
        int defaultQuanitityInEachY = 2;
        var boundsAsRect = new Rect(bounds.min.x, bounds.min.z, bounds.size.x, bounds.size.z);

        float topPointAbs = Math.Abs(boundsAsRect.height);
        float leftPointAbs = Math.Abs(boundsAsRect.width);

        float maxPoint = Math.Max(topPointAbs, leftPointAbs);

        int coefficientX = (int)Math.Ceiling(maxPoint / gap);
        int coefficientZ = (int)Math.Ceiling(maxPoint / gap);

        // Both counts come from the same largest side, so the floor is always square; forcing them
        // even lets the snake path in DrawFloorLines end on the expected corners.
        int quantityInEachZ = defaultQuanitityInEachY + coefficientZ;
        int quantityInEachX = defaultQuanitityInEachY + coefficientX;

        if (quantityInEachZ % 2 != 0)
        {
            quantityInEachZ += 1;
        }
        if (quantityInEachX % 2 != 0)
        {
            quantityInEachX += 1;
        }

        var floorWidth = quantityInEachX * gap;
        var floorHeight = quantityInEachZ * gap;

        // Integer division truncates toward zero, so centres snap to the grid toward the origin,
        // e.g. -650 becomes -400 and 250 becomes 0.
        float centerX = ((int)(boundsAsRect.center.x) / gap) * gap;
        float centerZ = ((int)(boundsAsRect.center.y) / gap) * gap;

        return new Rect()
        {
            height = floorHeight,
            width = floorWidth,
            center = new Vector2(centerX, centerZ),
        };
    }



    /// <summary>
    /// Draws the whole grid as one polyline. Starting at the bottom-left corner, it runs up and
    /// down each column while stepping right by one cell along the top or bottom edge. It then
    /// closes the right edge and runs left and right across each row while stepping down the left
    /// or right edge. Finally it closes the bottom edge. The point count is 1 + 2·columns + 1 +
    /// 2·rows + 1.
    /// </summary>
    private void DrawFloorLines(LineRenderer LineRenderer, Rect floorRect)
    {
        LineRenderer.material.color = Color.blue;

        int rightPoint = (int)floorRect.max.x;
        int leftPoint = (int)floorRect.min.x;
        int topPoint = (int)floorRect.max.y;
        int bottomPoint = (int)floorRect.min.y;

        float quantityInEachZ = floorRect.height / gap;

        float quantityInEachX = floorRect.width / gap;

        // draw x-axis lines
        LineRenderer.positionCount = 1;

        LineRenderer.SetPosition(0, new Vector3(leftPoint, 0, bottomPoint));

        bool isPreviousLowerPoint = true;
        int currentX = leftPoint;
        int sequenceIndexer = 0;

        for (int i = 0; i < quantityInEachX; i++)
        {
            LineRenderer.positionCount += 2;

            int currentY;
            if (isPreviousLowerPoint)
            {
                currentY = topPoint;
            }
            else
            {
                currentY = bottomPoint;
            }
            LineRenderer.SetPosition(++sequenceIndexer, new Vector3(currentX, 0, currentY));
            currentX += gap;
            LineRenderer.SetPosition(++sequenceIndexer, new Vector3(currentX, 0, currentY));

            isPreviousLowerPoint = !isPreviousLowerPoint;
        }

        // With an even column count the last step lands on the bottom-right corner, so this point
        // draws the rightmost vertical line.
        LineRenderer.positionCount += 1;
        int currentYFinal = topPoint;
        LineRenderer.SetPosition(++sequenceIndexer, new Vector3(currentX, 0, currentYFinal));

        // draw z-axis lines
        isPreviousLowerPoint = false;

        for (int i = 0; i < quantityInEachZ; i++)
        {
            LineRenderer.positionCount += 2;

            if (isPreviousLowerPoint)
            {
                currentX = rightPoint;
            }
            else
            {
                currentX = leftPoint;
            }

            LineRenderer.SetPosition(++sequenceIndexer, new Vector3(currentX, 0, currentYFinal));
            currentYFinal -= gap;
            LineRenderer.SetPosition(++sequenceIndexer, new Vector3(currentX, 0, currentYFinal));

            isPreviousLowerPoint = !isPreviousLowerPoint;
        }

        // With an even row count the last step lands on the bottom-right corner, so this point
        // draws the bottom edge back to the left.
        LineRenderer.positionCount += 1;
        currentX = leftPoint;
        LineRenderer.SetPosition(++sequenceIndexer, new Vector3(currentX, 0, currentYFinal));
    }


    private void DrawFloorPlane(Rect floorRect)
    {
        if (Ground != null)
        {
            // Scale is the rect size divided by 10, e.g. a 2400-wide rect gives a local scale of
            // 240 on x and z.
            Ground.transform.localScale = new Vector3(floorRect.width / 10, 1, floorRect.height / 10);
            Ground.transform.localPosition = new Vector3(floorRect.center.x, 0, floorRect.center.y);
        }
    }

    /// <summary>
    /// The near plane mirrors the far plane at a negative distance. The distance is twice the rect
    /// diagonal plus 2000, e.g. 2400 x 2400 gives about 8788.
    /// </summary>
    private void ChangeCameraClippingPlanes(Rect rect)
    {
        float clippingPlanesOffset = 2000;
        float clippingPlanes = new Vector2(rect.width, rect.height).magnitude * 2 + clippingPlanesOffset;
        Camera.main.nearClipPlane = -clippingPlanes;
        Camera.main.farClipPlane = clippingPlanes;
    }
}
