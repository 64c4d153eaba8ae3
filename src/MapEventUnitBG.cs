/*
 * Tracks whether the renderer is on screen, reporting that it left only after 0.5 s and cancelling
 * that if it reappears.
 */
using UnityEngine;

public class MapEventUnitBG : MonoBehaviour {
    public bool IsInScreen;

    void OnBecameVisible() {
        IsInScreen = true;
        CancelInvoke("Hide");
    }

    void OnBecameInvisible() {
        if (WindowManager.HasOpenedWindow) return;
        Invoke("Hide", 0.5f);
    }

    void Hide() {
        IsInScreen = false;
    }
}
