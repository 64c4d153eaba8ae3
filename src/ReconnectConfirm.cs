/*
 * Keeps one reconnect dialog in a static instance. The first Show builds it from a cached prefab
 * under the UI root, and later calls reuse it until CloseConfirm destroys it. A click closes the
 * dialog, then runs the action last given to Show.
 */
using System;
using UnityEngine;

/// <summary>
/// The dialog shown when the connection to the server is lost for good: its button runs the
/// given action (back to login).
/// </summary>
public class ReconnectConfirm : MonoBehaviour
{
    public GameObject BtnConfirm;

    private static ReconnectConfirm _instance;
    private Action mOkAction;

    public static void Show(Action okAction)
    {
        if (_instance == null)
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("FirstLoad/UI/Components/Common/ReconnectConfirm"));
            obj.transform.parent = UIManager.Root;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.layer = Layer.NGUI;
            _instance = obj.GetComponent<ReconnectConfirm>();
            UIEventListener.Get(_instance.BtnConfirm).onClick = _instance.OnConfirmClick;
        }
        // A second Show before the click replaces the earlier action, so only the latest one runs.
        _instance.mOkAction = okAction;
        _instance.gameObject.SetActive(true);
    }

    public static void CloseConfirm()
    {
        if (_instance != null)
            Destroy(_instance.gameObject);
        _instance = null;
    }

    void OnConfirmClick(GameObject go)
    {
        // Taken before CloseConfirm clears the instance, so any Show called from inside the action
        // builds a new dialog.
        Action action = mOkAction;
        CloseConfirm();
        if (action != null)
            action();
    }
}
