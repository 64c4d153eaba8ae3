/*
 * Attaches this object to the return button, 50 units to the right, and destroys it on a return
 * click made while no window is open, removing its click handler first.
 */
using UnityEngine;
using Destiny.Core;

public class NoviceExitDoor : MonoBehaviour
{
    void Start()
    {
        this.transform.parent = WindowManager.ReturnButton.transform;
        this.transform.localPosition = new Vector3(50, 0, 0);
        this.transform.localScale = Vector3.one;
        gameObject.SetActive(false);
        // Turning the object off and on again runs its components' disable and enable callbacks
        // after the reparent.
        gameObject.SetActive(true);
        UIEventListener.Get(WindowManager.ReturnButton.gameObject).onClick += OnClickReturn;
    }

    void Update()
    {
    }


    void OnClickReturn(GameObject go)
    {
        if (WindowManager.HasOpenedWindow)
            return;
        UIEventListener.Get(WindowManager.ReturnButton.gameObject).onClick -= OnClickReturn;
        Destroy(gameObject);
    }
}
