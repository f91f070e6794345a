/*
 * Holds references to one VisualModePanel and one ViewModePanel.
 */
using Assets.Scripts.Helper.Material;
using Assets.Scripts.Model.Presenters;
using UnityEngine;

public class VisualPanelsList : MonoBehaviour
{
    public VisualModePanel VisualModePanel;
    public ViewModePanel ViewModePanel;
}
