using UnityEngine;

/// <summary>
/// Places UI over the battle world.
/// </summary>
public static class BattleUIHelper
{
    /// <summary>
    /// The UI-space position over a world position: the main camera's view of it, seen through the
    /// UI camera (the battle UI's own one when none is given, else NGUI's main one).
    /// </summary>
    public static Vector3 GetUIPosByWorld(Vector3 worldPos, Camera uiCamera = null)
    {
        if (uiCamera == null)
        {
            uiCamera = UIContainer.Instance != null && UIContainer.Instance.uiCamera != null ? UIContainer.Instance.uiCamera : UICamera.mainCamera;
        }
        Vector3 pos = uiCamera.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(worldPos));
        pos.z = 0f;
        return pos;
    }
}
