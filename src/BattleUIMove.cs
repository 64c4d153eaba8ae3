/*
 * Moves this UI object's local position in a straight line toward a target at a fixed speed. It
 * snaps onto the target once it is within one frame's step, then stays there until SetData is
 * called again.
 */
using Destiny.Game;
using UnityEngine;

/// <summary>
/// 条目
/// </summary>
public class BattleUIMove : MonoBehaviour
{
    /// <summary>
    /// 目标
    /// </summary>
    private Vector3 dest;
    /// <summary>
    /// 位置
    /// </summary>
    private Transform myTransform;

    private float speed;

    /// <summary>
    /// 0 means moving; 1 means arrived, and then Update does nothing.
    /// </summary>
    private int state;

    private void Awake()
    {
        myTransform = transform;
    }
    /// <summary>
    /// 设置
    /// </summary>
    /// <param name="pDest"></param>
    /// <param name="pSpeed"></param>
    public void SetData(Vector3 pDest,float pSpeed)
    {
        state = 0;
        this.dest = pDest;
        this.speed = pSpeed;
    }

    private void Update()
    {
        switch (state)
        {
            case 0:// 移动
                float distance = Vector3.Distance(myTransform.localPosition, dest);
                float max = speed * Time.deltaTime;
                // Example: speed 100 and deltaTime 0.02 give a step of 2, so from 1.5 away the
                // object snaps onto dest and stops.
                if (distance > max)
                {
                    Vector3 dir = dest - myTransform.localPosition;
                    myTransform.localPosition += dir.normalized * max;
                }
                else
                {
                    myTransform.localPosition = dest;
                    state = 1;
                }
                break;
        }
    }
}
