/*
 * Sets the static CameraOrbit.IsCustomUIOver flag while the pointer is over this object and clears
 * it when the pointer leaves. It uses the GameObject's EventTrigger, reusing an existing one or
 * adding it. The entries are appended, so triggers already configured there keep working.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DisableCameraScrollOnUIHelper : MonoBehaviour
{
    void Start()
    {
        var eventTrigger = gameObject.GetComponent<EventTrigger>();
        if(!eventTrigger) eventTrigger = gameObject.AddComponent<EventTrigger>();
        
        EventTrigger.TriggerEvent trigger1 = new EventTrigger.TriggerEvent();
        EventTrigger.Entry entry1 = new EventTrigger.Entry();
        trigger1.AddListener((eventData) =>
        {
            DisableCameraScroll();
        });
        entry1.eventID = EventTriggerType.PointerEnter;
        entry1.callback = trigger1;
        
        EventTrigger.TriggerEvent trigger2 = new EventTrigger.TriggerEvent();
        EventTrigger.Entry entry2 = new EventTrigger.Entry();
        trigger2.AddListener((eventData) => 
        {
            EnableCameraScroll();
        });
        entry2.eventID = EventTriggerType.PointerExit;
        entry2.callback = trigger2;

        eventTrigger.triggers.Add(entry1);
        eventTrigger.triggers.Add(entry2);
    }

    void DisableCameraScroll()
    {
        CameraOrbit.IsCustomUIOver = true;
    }
    
    void EnableCameraScroll()
    {
        CameraOrbit.IsCustomUIOver = false;
    }
}
