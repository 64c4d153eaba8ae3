/*
 * Records left-button drags: the press position is kept until release, then both points and a left
 * or right direction go to ClientLogManager.AddOperator under this object's name.
 */
using UnityEngine;

/// <summary>
/// 客户端日志Unity端 挂载组件 父类无UI日志对象
/// </summary>
public class ClientLogControl : MonoBehaviour
{
    /// <summary>
    ///  是否启用日志记录
    /// </summary>
    public bool EnableLog = new bool();

    /// <summary>
    ///  操作方向
    /// </summary>
    private int direction = new int();

    private Vector2 first = Vector2.zero;

    private Vector2 second = Vector2.zero;

    void Start()
    {
    }

    void OnGUI()
    {
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            first = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            second = Input.mousePosition;
            if (second == first)
            {
                return;
            }
            // 1 means the release lies left of the press and 2 means right; an equal x leaves
            // direction at its previous value, which is 0 before any drag.
            if (second.x < first.x)
            {
                direction = 1;
            }
            if (second.x > first.x)
            {
                direction = 2;
            }
            ClientLogManager.AddOperator(name, first, second, direction);
        }
    }

}
