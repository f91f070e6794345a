/*
 * On the first OnGUI after the object is enabled, replaces the dropdown's caption with a localized
 * prompt followed by "..."; OnDisable re-arms this for the next enable.
 */
using UnityEngine;
using TMPro;
using Assets.Scripts.Controller.Context.Localization;
using Object = System.Object;

public class DropdownWithTitle : MonoBehaviour {

	private bool init = true;

	private async void OnGUI () {
		if (init) {
			// The flag is cleared before the await, so OnGUI calls made during the lookup do not
			// start another.
			init = false;

			var dropdown = this.gameObject.GetComponent <TMP_Dropdown>();
			var label = dropdown.captionText;
			var text = await Localization.GetLocalizedString (Localization.StringsKeys.Text.TextSelect);
			label.text = text + "...";
		}
	}

	private void OnDisable()
	{
		init = true;
	}
}
