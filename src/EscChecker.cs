/*
 * While needChecker is set, each Escape key press calls delegateEvent with null.
 */
using UnityEngine;
using UnityEngine;
using System;
using System;
/// <summary>
/// 类描述：监听esc键 处理一些UI的关闭操作等
/// </summary>
public class EscChecker : MonoBehaviour
{
    public bool needChecker = false;
    public Action<object> delegateEvent;

    void Start()
    {

    }

    void Update()
    {
        if (!needChecker)
            return;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // delegateEvent must be assigned whenever needChecker is true, because it is called
            // without a null check.
            delegateEvent(null);
        }
    }
}
