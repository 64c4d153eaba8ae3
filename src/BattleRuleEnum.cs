/*
 * Lists the conditions a battle can be judged by, such as enemy, hero or NPC death counts,
 * escapes, time-outs, story completion and scripted events.
 */
using Destiny.Game;

public enum BattleRuleEnum
{
    EnemyDeadCount,
    HeroDeadCount,
    EnemyRunCount,
    NPCDeadCount,
    EnemyRunDeadCount,
    EnemyAllDead,
    EnemyDeadCountByMobID,
    TimeOut,
    EnemyRunTopCount,
    StoryFinish,
    PasswordImg,
    InputPasswordImg,
    MagicCircle,
    ChargeScepter,
    UseScepter,
    SpecialRuleCount,
    HpUI,
    CJ4,
    CJ4_2,
    NPCDialogue,
    DropItem,
    NPCRunTopCount,
    HeroNPCAllDead,
    MultiScreen,
    BothEnter,
    TeleporterScreen,
}
