using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// Unkown is spelled as it stands; it is 0 and is the default.
    /// </summary>
    public enum AbilityEffectType
    {
        Unkown,  //未知
        Summon,  //召唤
        Attack,  //攻击
        Defence, //存活
        Control, //控制
        Matrix,  //阵法
        Special  //技能
    }
}
