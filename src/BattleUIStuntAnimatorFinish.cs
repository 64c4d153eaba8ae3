/*
 * Holds a flag that the private AnimatorFinish message sets; nothing here clears it.
 */
using Destiny.Game;
using UnityEngine;

public class BattleUIStuntAnimatorFinish : MonoBehaviour
{
    /// <summary>
    /// 动画结束
    /// </summary>
    public bool IsFinish;

    private void AnimatorFinish()
    {
        this.IsFinish = true;
    }
}
