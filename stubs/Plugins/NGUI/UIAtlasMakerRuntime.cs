// Stand-in for the runtime atlas maker add-on (UIAtlasMakerRuntime) and the HUD-text add-on's UIFollowTarget.
using UnityEngine;

public static class UIAtlasMakerRuntime
{
    public static bool atlasTrimming = true;
    public static bool atlasPMA;
    public static bool unityPacking;
    public static int atlasPadding = 1;
    public static bool allow4096 = true;

    public static class UITexturePacker
    {
        public static bool forceSquareAtlas;
    }

    /// <summary>Puts the texture into the atlas as a sprite of its name, after the last sprite in the row.</summary>
    public static void AddOrUpdate(UIAtlas atlas, Texture2D tex)
    {
        if (atlas == null || tex == null) return;
        UISpriteData sprite = atlas.GetSprite(tex.name);
        if (sprite == null)
        {
            sprite = new UISpriteData { name = tex.name };
            foreach (UISpriteData placed in atlas.spriteList) sprite.x = Mathf.Max(sprite.x, placed.x + placed.width + atlasPadding);
            atlas.spriteList.Add(sprite);
        }
        sprite.width = tex.width;
        sprite.height = tex.height;
        atlas.premultipliedAlpha = atlasPMA;
    }
}

/// <summary>Keeps a UI object over a target in the game world.</summary>
public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
    public Camera gameCamera;
    public Camera uiCamera;
    public bool disableIfInvisible = true;

    void Start()
    {
        if (target == null) return;
        if (gameCamera == null) gameCamera = NGUITools.FindCameraForLayer(target.gameObject.layer);
        if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
    }

    void LateUpdate()
    {
        if (target == null || gameCamera == null || uiCamera == null) return;
        Vector3 viewport = gameCamera.WorldToViewportPoint(target.position);
        bool visible = viewport.z > 0f && viewport.x > 0f && viewport.x < 1f && viewport.y > 0f && viewport.y < 1f;
        if (disableIfInvisible)
            for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.SetActive(visible);
        if (!visible) return;
        Vector3 position = uiCamera.ViewportToWorldPoint(viewport);
        position.z = 0f;
        transform.position = position;
    }
}
