/*
 * When Enabled, Awake sets the Outline offset to one canvas-scaled unit.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Controller.Context.UI;

public class ScalableOutline : MonoBehaviour
{
    public bool Enabled = false;

    public Outline Outline;

    void Awake()
    {
        if (!Enabled)
        {
            return;
        }

        if (!Outline)
        {
            Outline = GetComponent<Outline>();
        }

        SetOutlineScalableEffectDistance();
    }

    private void SetOutlineScalableEffectDistance()
    {
        if (!Outline)
        {
            return;
        }

        // For example, a scale factor of 2 gives 0.5, which is offset to (0.5, -0.5).
        var s = 1f / UIContext.MainCanvas.scaleFactor;

        Outline.effectDistance = new Vector2(s, -s);
    }
}
