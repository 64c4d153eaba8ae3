/*
 * Fades a camera-filling quad in from transparent to the color chosen with SetWhite over speed
 * physics steps. It then leaves the quad fully opaque until this component is destroyed, which
 * also destroys the quad. The quad is placed once in Awake and does not follow the camera
 * afterwards.
 */
using UnityEngine;
using Destiny.Game;

public class CameraFadeOut : MonoBehaviour
{
    int i;
    public int speed = 100;
    Camera _camera;
    GameObject quad;
    Renderer r;
    int quadLayer;

    private float cR, cG, cB;

    private void Awake()
    {
        _camera = GetComponent<Camera>();
        quad = GameObject.CreatePrimitive(PrimitiveType.Quad);
        quad.transform.position = _camera.transform.position + _camera.transform.forward.normalized;
        quad.transform.localEulerAngles = new Vector3(90, 0, 0);
        quad.transform.localScale = Vector3.one * 1000;//怕不够大，遮不住camera
        // quadLayer is still 0 here, so the quad sits on the default layer until SetLayer is
        // called.
        quad.layer = quadLayer;
        r = quad.GetComponent<Renderer>();
        r.sharedMaterial = new Material(Shader.Find("Custom/CameraFade"));
        cR = cG = cB = 0;
    }

    public void SetLayer(int layer)
    {
        if (quad != null)
        {
            quadLayer = layer;
            quad.layer = quadLayer;
        }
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
    }

    public void SetUI()
    {
        if (quad != null)
            quad.transform.localEulerAngles = _camera.transform.localEulerAngles;
    }

    private void FixedUpdate()
    {
        i++;
        // Alpha is i / speed, for example 0.5 at step 50 of 100. After step speed the color is no
        // longer updated.
        if (i <= speed)
            r.sharedMaterial.SetColor("_Color", new Color(cR, cG, cB, i <= speed ? i / (speed * 1.0f) : (speed * 2 - i) / (speed * 1.0f)));
    }

    private void OnDestroy()
    {
        DestroyImmediate(quad);
    }
}
