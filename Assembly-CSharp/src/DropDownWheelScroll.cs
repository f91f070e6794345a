/*
 * Lets the mouse wheel step a TMP_Dropdown's selection while the pointer is over it, by adding a
 * Scroll entry to the object's EventTrigger, which is created if absent; without a TMP_Dropdown
 * nothing is added.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class DropDownWheelScroll : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
		var dropDown = GetComponent<TMP_Dropdown> ();
		if (!dropDown)
			return;

		var eventTrigger = GetComponent<EventTrigger> ();
		if (!eventTrigger) {
			eventTrigger = this.gameObject.AddComponent<EventTrigger> ();
		}

		EventTrigger.TriggerEvent trigger = new EventTrigger.TriggerEvent ();
		EventTrigger.Entry entry = new EventTrigger.Entry ();

		trigger.AddListener ((eventData) => {
			float scrollFactor = Input.GetAxis ("Mouse ScrollWheel");
			// Wheel down moves to the next option and wheel up to the previous one; the bounds
			// keep value within 0..Count-1, and a zero scroll changes nothing.
			if (scrollFactor < 0 && dropDown.value < dropDown.options.Count - 1) {
				dropDown.value++;
			} if (scrollFactor > 0 && dropDown.value > 0) {
				dropDown.value--;
			}
		});

		entry.eventID = EventTriggerType.Scroll;
		entry.callback = trigger;

		eventTrigger.triggers.Add (entry);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
