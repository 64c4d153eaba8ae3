/*
 * Shows or hides a skill camera child together with a tinted mask overlay. The mask's visibility
 * is driven by the alpha of the material's _TintColor: 0.4 when shown and 0 when hidden. Awake
 * caches the material and colour, then starts hidden.
 */
using UnityEngine;

public class CameraSkillControl : MonoBehaviour
{
    public GameObject cameraChild;
    public GameObject mask;

    private Material maskMaterial;

    private Color color;

    private float alphaOriginal;

    private int alphaState;

    /// <summary>
    /// 初始化整个地表的遮挡效果
    /// </summary>
    private void Awake()
    {
        // Renderer.material returns this renderer's own material instance, so tint changes here do
        // not alter other objects using the shared material.
        maskMaterial = mask.GetComponent<MeshRenderer>().material;
        color = maskMaterial.GetColor("_TintColor");
        alphaOriginal = 0.4f;
        color.a = 0;
        maskMaterial.SetColor("_TintColor", color);
        Hide();
    }

    private void OnDestroy()
    {
        maskMaterial = null;
    }

    public void ShowSkillCamera()
    {
        mask.SetActive(true);
        cameraChild.SetActive(true);
        // Only alpha changes; the RGB read in Awake is kept for every later SetColor.
        color.a = alphaOriginal;
        maskMaterial.SetColor("_TintColor", color);
    }

    public void Hide()
    {
        color.a = 0;
        mask.SetActive(false);
        cameraChild.SetActive(false);
        maskMaterial.SetColor("_TintColor", color);
    }
}
