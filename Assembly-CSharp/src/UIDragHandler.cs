/*
 * Reports drags made with one chosen pointer button to subscribers: a start event on the first
 * OnDrag, a drag event on every OnDrag, and a stop event. The stop is found by polling in Update
 * for the matching mouse button to be released, so it can fire on a frame with no drag callback.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// 滑块拖拽处理器
/// </summary>
public class UIDragHandler : MonoBehaviour, IDragHandler
{
    public PointerEventData.InputButton HandleButton = PointerEventData.InputButton.Left;

    private bool IsDragging;

    public event UnityAction<PointerEventData> OnDragEvent;
    public event UnityAction<PointerEventData> OnStartDragEvent;
    public event UnityAction OnStopDragEvent;

    public void OnDrag(PointerEventData eventData)
    {
        // Drags with any other button are ignored, so they never start or feed a drag.
        if (eventData.button != this.HandleButton)
            return;

        if (!this.IsDragging)
        {
            this.IsDragging = true;
            this.OnStartDragEvent?.Invoke(eventData);
        }
        if (this.OnDragEvent != null)
        {
            this.OnDragEvent(eventData);
        }
    }

    private void Update()
    {
        if(this.IsDragging == false)
            return;

        // Maps Left, Right and Middle to Mouse0, Mouse1 and Mouse2; the drag ends on the first
        // frame the matching key is no longer held.
        if ((this.HandleButton == PointerEventData.InputButton.Left) && !Input.GetKey(KeyCode.Mouse0) ||
            (this.HandleButton == PointerEventData.InputButton.Right) && !Input.GetKey(KeyCode.Mouse1) ||
            (this.HandleButton == PointerEventData.InputButton.Middle) && !Input.GetKey(KeyCode.Mouse2))
        {
            this.IsDragging = false;
            this.OnStopDragEvent?.Invoke();
        }
    }
}
