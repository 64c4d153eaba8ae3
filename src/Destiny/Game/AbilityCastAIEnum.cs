namespace Destiny.Game
{
    /// <summary>
    /// Members have no explicit values, so order matters if these are stored as integers.
    /// </summary>
    public enum AbilityCastAIEnum
    {
        CompareHP,//比较指定棋子血量
        BeforeBossCastSkill,//boss施放大招3回合前
        HaveEmenyCount,//当前敌方棋子数量
        LowPriority,
        HighPriority,
        OwnStatusCount,//棋子拥有状态的数量
        OwnOrUnownStatus,//是否拥有或不拥有某状态
        CurrentTarget,//设定当前目标，并选中该目标
        OnlyBoss,//只剩boss杀自己
        NoAuto,//不参与自动施放
    }
}
