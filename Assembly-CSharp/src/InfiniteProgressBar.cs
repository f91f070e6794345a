/*
 * Drives a Slider either as an endless back-and-forth sweep or as a plain progress value, chosen
 * each frame by Infinite. In sweep mode the value is lerped from minimum to maximum. When t passes
 * 1, the bounds swap and the fill direction flips, so the bar alternately fills and empties from
 * opposite ends. Otherwise Progress is shown left to right.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Assets.Scripts.Controller.Context.Localization;

public class InfiniteProgressBar : MonoBehaviour
{
    public Slider Slider;
    public TMP_Text StatusText;

    public bool Infinite { get; set; } = true;
    public int Progress { get; set; }

    private string status = "Loading";
    public string Status
    {
        get { return status; }
        set 
        { 
            status = value;
            if (StatusText != null)
                StatusText.text = value;
        }
    }
    

    private float t;
    private float maximum = 100;
    private float minimum = 0;

    /// <summary>
    /// Resets the attributes back to their defaults.
    /// </summary>
    public async void ResetToDefaults(bool resetStatus = true)
    {
        // Progress and Infinite reset at once, while the status text changes only after the
        // localized string arrives; being async void, the call cannot be awaited.
        Progress = 0;
        Infinite = true;
        if(resetStatus)
            Status = await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextLoading);
    }

    void Start()
    {
        
    }

    void Update()
    {
        if (Slider != null)
        {
            if (Infinite)
            {
                Slider.value = Mathf.Lerp(minimum, maximum, t);
                // At 1.5 per second, each sweep between 0 and 100 lasts about 0.67 seconds.
                t += 1.5f * Time.deltaTime;

                if (t > 1.0f)
                {
                    float swapTarget = maximum;
                    maximum = minimum;
                    minimum = swapTarget;
                    t = 0.0f;

                    if (Slider.direction == Slider.Direction.LeftToRight)
                    {
                        Slider.direction = Slider.Direction.RightToLeft;
                    }
                    else
                    {
                        Slider.direction = Slider.Direction.LeftToRight;
                    }
                }
            }
            else
            {
                if (Slider.direction != Slider.Direction.LeftToRight)
                {
                    Slider.direction = Slider.Direction.LeftToRight;
                }
                // Progress is not scaled here, so the slider's own min and max clamp it.
                Slider.value = Progress;
            }
        }
    }
}
