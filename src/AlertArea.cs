/*
 * Pulses this object's X and Z scale by up to 0.1 around their start values, and each frame sets
 * an optional inner transform to its start scale times SingPercent.
 */
using UnityEngine;

public class AlertArea : MonoBehaviour
{
    float scaleX, scaleY, scaleZ;
    int i;
    public Transform inside;
    Vector3 insideScale;
    public float SingPercent;

    void Start()
    {
        scaleX = this.transform.localScale.x;
        scaleY = this.transform.localScale.y;
        scaleZ = this.transform.localScale.z;
        if (inside != null)
        {
            insideScale = inside.localScale;
        }
    }

    void Update()
    {
        i++;
        // Driven by frame count, not time: one full swing takes about 126 frames.
        float a = Mathf.Sin(i * 0.05f);
        this.transform.localScale = new Vector3(scaleX + a * 0.1f, scaleY, scaleZ + a * 0.1f);
        if (inside != null)
        {
            inside.localScale = insideScale * SingPercent;
        }
    }
}
