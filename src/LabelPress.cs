/*
 * Shows Tip while this NGUI widget is pressed and hides it on release.
 */
using UnityEngine;

public class LabelPress : MonoBehaviour {
    public GameObject Tip;

    void OnPress(bool isPress)
    {
        if (isPress)
        {
            NGUITools.SetActive(Tip, true);
        }
        else
        {
            NGUITools.SetActive(Tip, false);
        }
    }
}
