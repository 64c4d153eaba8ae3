/*
 * Covers the camera with a large quad using the Custom/CameraFade shader and fades it from opaque
 * black or white to transparent over speed physics steps. When the fade ends, it destroys the quad
 * and this component. Awake already builds a black quad through SetWhite(false), so later
 * SetWhite, SetLayer or SetUI calls only recolor the quad, move it to another layer or re-rotate
 * it. Counting starts only once GameControl reports LoadFinished, or at once when no GameControl
 * exists.
 */
using UnityEngine;
using Destiny.Game;

//场景黑-白闪
public class CameraFadeIn : MonoBehaviour
{
    int i;
    public int speed = 100;
    Camera _camera;
    GameObject quad;
    Renderer r;
    int quadLayer;
    public int type;//0, in world .// 1 inUI.

    private float cR, cG, cB;
    private void Awake()
    {
        if (_camera == null)
        {
            _camera = GetComponent<Camera>();
        }
        cR = cG = cB = 0;
        SetWhite(false);
    }

    public void SetUI()
    {
        if (quad != null)
            quad.transform.localEulerAngles = _camera.transform.localEulerAngles;
    }

    public void SetWhite(bool isWhite)
    {
        if (isWhite)
        {
            cR = cG = cB = 1;
        }
        else
        {
            cR = cG = cB = 0;
        }
        if (_camera == null)
        {
            _camera = GetComponent<Camera>();
        }
        if (quad == null)
        {
            quad = GameObject.CreatePrimitive(PrimitiveType.Quad);
            quad.name = name + "_Quad";
            quad.transform.position = _camera.transform.position + _camera.transform.forward.normalized;
            // Type 0 lays the quad flat and leaves quadLayer at its default 0. Type 1 uses the UI
            // layer and any other value the NGUI layer, both facing along the camera's rotation.
            if (type == 0)
            {
                quad.transform.localEulerAngles = new Vector3(90, 0, 0);
            }
            else if (type == 1)
            {
                quadLayer = Layer.UI;
                quad.transform.localEulerAngles = _camera.transform.localEulerAngles;
            }
            else
            {
                quadLayer = Layer.NGUI;
                quad.transform.localEulerAngles = _camera.transform.localEulerAngles;
            }
            quad.transform.localScale = Vector3.one * 1000;//怕不够大，遮不住camera
            quad.layer = quadLayer;
            r = quad.GetComponent<Renderer>();
            // Each instance gets its own new material, so color changes affect only this quad.
            r.sharedMaterial = new Material(Shader.Find("Custom/CameraFade"));
        }
        r.sharedMaterial.SetColor("_Color", new Color(cR, cR, cR, 1));
    }

    public void SetLayer(int layer)
    {
        quadLayer = layer;
        if (quad != null)
        {
            quad.layer = quadLayer;
        }
    }

    private void FixedUpdate()
    {
        if (GameControl.Instance != null && !GameControl.Instance.LoadFinished)
            return;

        i++;
        if (quad != null)
            quad.transform.position = _camera.transform.position + _camera.transform.forward.normalized;

        if (r != null)
            r.sharedMaterial.SetColor("_Color", new Color(cR, cG, cB, (speed - i)*1.0f / speed));

        if (i >= speed)
        {
            if (quad != null)
                DestroyImmediate(quad);
            DestroyImmediate(this);
        }
    }

    private void OnDestroy()
    {
        if (quad != null)
        {
            DestroyImmediate(quad);
        }
    }
}
