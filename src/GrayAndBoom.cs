/*
 * Pushes two inspector values, gray and bloom, into the dynamic material of the UITexture on the
 * same object as the shader properties _gray and _uvOffset. ExecuteInEditMode makes it run in the
 * editor as well. Update writes a property only when its value differs from the last one written,
 * and rewrites both whenever the texture's DynamicMat becomes a different material.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GrayAndBoom : MonoBehaviour
{
    private bool lastGray;
    private float lastBloom;
    private UITexture _uiTex;

    public bool gray;
    public float bloom;

    private Material _lastMat;
	// Use this for initialization
	void Start () {
        _uiTex = GetComponent<UITexture>();
    }
	
	// Update is called once per frame
	void Update () {
        if (lastGray != gray)
        {
            // lastGray changes only once the value is written, so a change made while there is no
            // material is retried on every later frame.
            if (_uiTex.DynamicMat != null)
            {
                lastGray = gray;
                // gray set to true writes 0 to _gray, and false writes 1.
                if (gray)
                    _uiTex.DynamicMat.SetFloat("_gray", 0f);
                else _uiTex.DynamicMat.SetFloat("_gray", 1f);
            }
        }
        if (bloom != lastBloom)
        {
            if (_uiTex.DynamicMat != null)
            {
                lastBloom = bloom;
                _uiTex.DynamicMat.SetFloat("_uvOffset", bloom);
            }
        }

        // Earlier writes went to the previous material, so a new DynamicMat gets both values
        // written again.
        if (_uiTex.DynamicMat != _lastMat && _uiTex.DynamicMat != null)
        {
            _lastMat = _uiTex.DynamicMat;
            if (gray)
                _uiTex.DynamicMat.SetFloat("_gray", 0f);
            else _uiTex.DynamicMat.SetFloat("_gray", 1f);
            _uiTex.DynamicMat.SetFloat("_uvOffset", bloom);
        }
	}
}
