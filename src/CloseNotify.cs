/*
 * On click, closes gameObj through Notify if CloseSelf is set and gameObj exists, otherwise calls
 * Notify.Close with no argument.
 */
using UnityEngine;

public class CloseNotify : MonoBehaviour
{
    public GameObject gameObj;
    public bool CloseSelf = true;
    public bool EnableClick = true;

    void Start()
    {

    }

    void OnClick()
    {
        if (!EnableClick)
        {
            return;
        }
        if (CloseSelf && gameObj != null)
        {
            Notify.Close(gameObj);
        }
        else
        {
            Notify.Close();
        }
    }
}
