/*
 * Links render textures and the UITextures that display them with camera settings. The NextFrame
 * coroutine has two branches. On show it redraws the UITextures and, outside full screen, turns
 * this camera off at low effect level or ramps a blur up at high level. On hide it re-enables zone
 * and tower interaction after half a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraTexture : MonoBehaviour
{
    public RenderTexture Texture1;
    public RenderTexture Texture2;
    public UITexture TargetTexture1;
    public UITexture TargetTexture2;
    public Camera Camera1;
    public float OffsetX = -950;
    public float Scale = 1.432f;
    Camera curCamera;
    void Awake()
    {
        curCamera = GetComponent<Camera>();
    }

    public void ShowTexture(bool show, bool isFullScreen = false)
    {
    }

    IEnumerator NextFrame(bool show, bool isFullScreen)
    {
        if (show)
        {
            // Skips one frame, then ImmediatelyCreateDrawCalls rebuilds both textures' draw calls
            // without waiting for NGUI's regular update.
            yield return null;

            NGUITools.ImmediatelyCreateDrawCalls(TargetTexture1.gameObject);
            NGUITools.ImmediatelyCreateDrawCalls(TargetTexture2.gameObject);

            if (!isFullScreen)
            {
                if (EffectManager.GetEffectLevel() == EffectLevelType.Low)
                {
                    curCamera.targetTexture = null;
                    curCamera.enabled = false;
                }

                if (EffectManager.GetEffectLevel() == EffectLevelType.High)
                {
                    // i runs 0, 1.3, … 19.5 (16 steps), so blur rises from 0 to 1.95, one step per
                    // fixed update.
                    for (float i = 0f; i < 20f; i += 1.3f)
                    {
                        SetBlur(TargetTexture1, i * 2f / 20);
                        SetBlur(TargetTexture2, i * 2f / 20);

                        NGUITools.ImmediatelyCreateDrawCalls(TargetTexture1.gameObject);
                        NGUITools.ImmediatelyCreateDrawCalls(TargetTexture2.gameObject);
                        yield return new WaitForFixedUpdate();
                    }
                }
            }
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            ZoneOperator.isEnable = true;
            TowerManager.SetTowerEnabled(true);
        }
    }

    void SetBlur(UITexture tex, float blur)
    {
        var m = tex.material;
        m.SetFloat("_Blur", blur);

        // Clearing and then reassigning the material makes the setter see a change, so the new
        // _Blur value is applied.
        tex.material = null;
        tex.material = m;
    }
}
