/*
 * A two-state button that shows ImageStateOne for true and ImageStateTwo for false, and flips its
 * state on click before calling one callback.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour
{
    public Button Button;
    public bool State { get; private set; } = true;
    public bool IsEnabled { get; private set; } = true;
    public GameObject ImageStateOne, ImageStateTwo;

    public void ChangeEnabledParam(bool isEnabled)
    {
        IsEnabled = isEnabled;
    }

    public void ChangeVisibility(bool vis)
    {
        gameObject.SetActive(vis);
    }

    public void SetOnClickCallback(bool state, UnityAction callback)
    {
        ChangeState(state);
        // Existing listeners are removed, so calling this again replaces the callback instead of
        // adding another.
        Button.onClick.RemoveAllListeners();
        Button.onClick.AddListener(() =>
        {
            State = !State;
            ChangeState(State);
            callback?.Invoke();
        });
    }

    public void ExternalClick()
    {
        // This runs the same listeners as a real click, so the state flips and the callback runs.
        Button.onClick?.Invoke();
    }

    public void ChangeState(bool state)
    {
        State = state;

        ImageStateOne.SetActive(state);
        ImageStateTwo.SetActive(!state);
    }
}
