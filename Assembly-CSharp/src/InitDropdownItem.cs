/*
 * Styles one dropdown list item when it starts. An entry whose label lacks DropDownNodePrefix is
 * shown in bold and made non-selectable. An entry that CollisionPanel reports for another dropdown
 * is greyed out and also locked.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Context.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InitDropdownItem : MonoBehaviour
{
    public CollisionPanel CollisionPanel;
    public TMP_Dropdown DropDown;

    private void Start()
    {
        var toggle = gameObject.GetComponent<Toggle>();
        // The item is expected to hold its overlay at child 1 and its TMP label at child 2.
        var layer = gameObject.transform.GetChild(1);
        var text = gameObject.transform.GetChild(2).gameObject.GetComponent<TMP_Text>();
        if (toggle != null && (text != null))
        {
            // The sibling index minus one is the index passed to CollisionPanel.
            var itemIndex = gameObject.transform.GetSiblingIndex() - 1;
            var isDropDownNode = !text.text.StartsWith(PublicConstants.DropDownNodePrefix);
            var isDropDownAdjacentNode = CollisionPanel && DropDown
                ? CollisionPanel.IsSelectedOrIsNeighbourAtAnotherDropDown(DropDown, itemIndex) && itemIndex != 0
                : false;
            // The overlay layer is shown only while the toggle can be clicked.
            toggle.interactable = !isDropDownNode && !(isDropDownAdjacentNode);
            layer.gameObject.SetActive(toggle.interactable);
            text.fontStyle = isDropDownNode
                ? FontStyles.Bold
                : FontStyles.Normal;
            if (isDropDownAdjacentNode && !isDropDownNode)
            {
                text.color = new Color(140.0f / 255, 140.0f / 255, 140.0f / 255);
            }
        }
    }
}
