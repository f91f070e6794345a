using TMPro;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Busy indicator with an optional status line.
/// </summary>
public class LoadingImagePanel : MonoBehaviour {
    public InfiniteProgressBar InfiniteProgressBar;

    public void Show(string status = "") {
        InfiniteProgressBar.Status = status;
        // An empty or null status is passed as true.
        InfiniteProgressBar.ResetToDefaults(status == null || status.Length == 0);
        gameObject.SetActive(true);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
