/*
 * Carries one player input: its action type, move direction and click position.
 */
using UnityEngine;

public class OperatorActionModel
{
    // 操作行为类型
    public OperatorActionType ActionType;

    // 移动朝向
    public int MoveDir;

    // 点击位置
    public Vector3 MousePosition;

}
