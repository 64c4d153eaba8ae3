/*
 * DirectlyJoin is 0, so an unset status reads as DirectlyJoin.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum GuildApplyStatus
    {
        DirectlyJoin,  //直接加入
        OnlyApply,  //申请加入
        Forbidden  //禁止加入
    }
}
