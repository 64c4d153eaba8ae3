/*
 * Collects the materials of all child renderers once, then sets each one's render queue to
 * rendererQOffset on every frame.
 */
using System.Linq;
using UnityEngine;

public class SetShaderLayer : MonoBehaviour
{
    public int rendererQOffset = 3000;

    public bool runOnlyOnce = true;

    public bool hasRun;

    private Material[] materials;

    void Awake()
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>();

        // Renderer.material returns per-renderer material instances, so the queue change leaves
        // shared materials untouched.
        materials = renderers.Select(r => r.material).ToArray();
    }

    void Update()
    {
        for (int i = 0, count = materials.Length; i < count; i++)
        {
            materials[i].renderQueue = rendererQOffset;
        }

        hasRun = true;
    }
}
