/*
 * Battle variable keys in numbered groups: 1 to 3, 10 to 11, 20 to 24, 30 to 34, 200 to 201, and
 * 300. Unknown is 0, so an unset key reads as Unknown.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum BattleVar
    {
        Unknown = 0,
        Power = 1,
        Ability = 2,
        SelectAreaID = 3,

        PowerLevelValue = 10, //英雄属性等级
        CastTime = 11, //施法时间

        TakingDamage = 20,//普通伤害
        TakingDamageType = 21,//伤害类型
        TakingHealing = 22,//吸收伤害
        TotalDamage = 23,//截止目前总伤害

        RageBonus = 24,//终伤加成
        IncreaseDamage = 30,//增伤
        StatusInitialValue = 31,
        IncreaseHealing = 32,//治疗加成
        StatusAttributeList = 33,  //状态属性列表
        UnitNameList = 34, //单位名称列表

        IsCritical = 200,
        IsBlocked = 201,

        PosRecord = 300//位置缓存
    }
}
