/*
 * Swaps an Image's sprite between a low-DPI and a high-DPI variant according to Screen.dpi. Start
 * picks the sprite once, and Update re-reads the DPI about once a second after that. Both paths
 * use GetSpriteByDPI to choose the variant and SetSprite to apply it.
 */
using Assets.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;

public class IconDefiner : MonoBehaviour
{
    public Image Image;
    public Sprite ImageLowDPI;
    public Sprite ImageHighDPI;

    private long LastCheckTime;
    private float CurrentDPI;
    private Sprite CurrentSprite;

    /// <summary>
    /// A DPI equal to the threshold still counts as low, so it gets ImageLowDPI.
    /// </summary>
    private Sprite GetSpriteByDPI(float dpi)
    {
        Sprite sprite = null;

        if (dpi <= PublicConstants.LowToHighDPIThreshold)
        {
            sprite = ImageLowDPI;
        }
        else
        {
            sprite = ImageHighDPI;
        }

        return sprite;
    }

    private void SetSprite(Sprite sprite)
    {
        // A missing sprite or Image leaves the current sprite in place.
        if (!sprite || !Image)
        {
            return;
        }

        Image.sprite = sprite;
    }

    private void Start()
    {
        LastCheckTime = System.DateTimeOffset.Now.ToUnixTimeMilliseconds();
        CurrentDPI = Screen.dpi;
        CurrentSprite = GetSpriteByDPI(CurrentDPI);

        if (CurrentSprite)
        {
            SetSprite(CurrentSprite);
        }
    }

    private void Update()
    {
        // Checking DPI every 1 second
        if (System.DateTimeOffset.Now.ToUnixTimeMilliseconds() - LastCheckTime > 1000)
        {
            LastCheckTime = System.DateTimeOffset.Now.ToUnixTimeMilliseconds();
            float newDPI = Screen.dpi;

            // CurrentDPI only advances when the sprite actually changes, so a DPI move within the
            // same band keeps getting re-checked.
            if (newDPI != CurrentDPI)
            {
                Sprite newSprite = GetSpriteByDPI(newDPI);

                if (newSprite && newSprite != CurrentSprite)
                {
                    SetSprite(newSprite);
                    CurrentSprite = newSprite;
                    CurrentDPI = newDPI;
                }
            }
        }
    }
}
