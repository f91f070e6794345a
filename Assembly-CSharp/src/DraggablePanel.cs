/*
 * Moves its RectTransform by the pointer delta during a left-button drag. The step is undone when
 * the bottom-left or top-right world corner would leave the screen rectangle, so a step past an
 * edge is dropped rather than clamped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DraggablePanel : MonoBehaviour, IDragHandler
{
    private RectTransform RectTransform;

    private void Awake()
    {
        RectTransform = GetComponent<RectTransform>();
        var canvas = RectTransform.parent.GetComponentInParent<Canvas>();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if(eventData.button != PointerEventData.InputButton.Left) return;
        var prevPos = RectTransform.position;
        RectTransform.position += new Vector3(eventData.delta.x, eventData.delta.y);
        var rectPoints = new Vector3[4];
        RectTransform.GetWorldCorners(rectPoints);

        // out of screen
        if (rectPoints[0].x < 0 || rectPoints[0].y < 0 || rectPoints[2].x > Screen.width || rectPoints[2].y > Screen.height)
        {
            RectTransform.position = prevPos;
            return;
        }
    }
}
