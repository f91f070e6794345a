/*
 * Switches the player to windowed mode and writes 0 to a stored preference, then maximizes the
 * native window 0.2 seconds later; it does nothing in the editor.
 */
using Assets.Scripts.Controller.NativeConnectors;
using UnityEngine;

public class FullScreenForce : MonoBehaviour
{
    public void Awake()
    {
    }

    public void ForceFullScreen()
    {
        if (!Application.isEditor)
        {
            PlayerPrefs.SetInt("Fullscreen mode_h3981298716", 0);
            Screen.fullScreen = false;
            Screen.fullScreenMode = FullScreenMode.Windowed;
            Invoke(nameof(MaximizeAppWindow), 0.2f);
        }
    }

    public static void MaximizeAppWindow()
    {
        if (!Application.isEditor)
        {
            AbstractNativeConnector.MaximizeUnityWindow();
        }
    }
}
