/*
 * Wraps a UILabel that is emptied on Awake and set through SetText.
 */
using UnityEngine;

public class UnlockLabel : MonoBehaviour
{

    public UILabel TxtType;

    void Awake()
    {
        TxtType.text = string.Empty;
    }

    public void SetText(string atext)
    {
        TxtType.text = atext;
    }


}
