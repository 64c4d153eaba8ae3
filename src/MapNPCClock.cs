/*
 * Exposes a sprite, a label and a percent value; its Unity lifecycle methods do nothing.
 */
using UnityEngine;

public class MapNPCClock : MonoBehaviour
{
    public UISprite Spr;
    public UILabel Lbl;
    public float Percent;

    void Start()
    {
    }

    void Update()
    {
    }

    void OnDestroy()
    {
    }
}
