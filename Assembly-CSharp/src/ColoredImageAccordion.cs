/*
 * An Accordion that can also tint one extra image through SetColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColoredImageAccordion : Accordion
{
    public Image ColorableImage;

    public void SetColor(Color color)
    {
        ColorableImage.color = color;
    }
}
