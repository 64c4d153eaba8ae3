/*
 * Switches an NPC's renderers between an outline shader and a no-outline shader, and sets the
 * outline colour and width. Start keeps only the child renderers that begin on the outline shader,
 * then turns the outline off. Later calls toggle the outline, and OnDestroy turns it back on.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using Destiny.Framework;

public class NPCShaderControl : MonoBehaviour {
    List<Renderer> listRenderer;
    Shader outlineShader;
    Shader noOutlineShader;
    void Start()
    {
        shineColor = this.CreateColor(206, 206, 206);
        listRenderer = transform.GetComponentsInChildren<Renderer>().ToList();
        outlineShader = Shader.Find("Destiny/DestinyOutline");
        noOutlineShader = Shader.Find("Destiny/DestinyNoOutline");

        // Decrementing i after Remove keeps the loop from skipping the element that shifts into
        // the removed slot.
        for (int i = 0; i < listRenderer.Count; i++)
        {
            if (listRenderer[i].material.shader != outlineShader)
            {
                listRenderer.Remove(listRenderer[i]);
                i--;
            }
        }

        DisplayOutline(false);
    }

    public void DisplayOutline(bool isDisplay)
    {
        if (listRenderer == null)
        {
            return;
        }
        for (int i = 0; i < listRenderer.Count; i++)
        {
            Renderer ren = listRenderer[i];
            
            if(ren == null)
            {
                continue;
            }
            // The outline shows only when both the caller and the LocalCache.EnableOutline setting
            // allow it; otherwise the no-outline shader is used.
            if (isDisplay && LocalCache.EnableOutline)
            {
                ren.material.shader = outlineShader;
            }
            else
            {
                ren.material.shader = noOutlineShader;
            }
        }
    }

    void OnDestroy()
    {
        DisplayOutline(true);
    }

    private Color shineColor;
    /// <summary>
    /// 设置Shader的高亮。
    /// </summary>
    public void SetShaderColor(bool isShine)
    {
        for (int i = 0; i < listRenderer.Count; i++)
        {
            Renderer ren = listRenderer[i];
            if (ren == null)
            {
                continue;
            }
            // When highlighted, the outline is grey (206,206,206) with width 0.05; otherwise it is
            // black with width 0.03.
            ren.material.SetColor("_OutlineColor", isShine ? shineColor : Color.black);
            ren.material.SetFloat("_Outline", isShine ? 0.05f : 0.03f);
        }
    }
}
