/*
 * Each frame, sets its RectTransform height to the child TMP text's preferred height plus
 * TopBottonSpacing.x and .y, keeping the width.
 */
using UnityEngine;
using TMPro;

public class DynamicCheckBoxHeight : MonoBehaviour {
	public Vector2 TopBottonSpacing;

	private RectTransform ToggleTransform;
	private TMP_Text Text;
	private float LastHeight;

	void Awake()
	{
		ToggleTransform = GetComponent<RectTransform>();
		Text = GetComponentInChildren<TMP_Text>();
	}

	void Update()
	{
		var currentHeight = Text.preferredHeight;
		// The size is written only when the text height changes; a preferred height of 40 with
		// spacing (5, 5) gives 50.
		if (currentHeight != LastHeight)
		{
			LastHeight = currentHeight;
			ToggleTransform.sizeDelta = new Vector2(ToggleTransform.sizeDelta.x, LastHeight + TopBottonSpacing.x + TopBottonSpacing.y);
		}
	}
}
