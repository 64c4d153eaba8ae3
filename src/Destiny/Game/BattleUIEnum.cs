using UnityEngine;
namespace Destiny.Game
{
    /// <summary>
    /// Values follow list order (AnchorPoint = 0). Adding a member in the middle shifts every later
    /// value.
    /// </summary>
    public enum BattleUIEnum
    {
        AnchorPoint,
        TextProgress,
        UIProgress,
        HP,
        ScreenCount,
        Victory_title,
        Victory_completed,
        Victory_nocompleted,
        Lose_title,
        Lose_condition,
        ItemTable,
        ItemIcon,
        PagePoint,
        NPCIconTag_GiveQuest,
        NPCIconTag_Quest,
        Direction,
        GamerInfoContent,
        SystemButtonContent,
        UIInfo,
        UIQuest,
        UIChooseDialogue,
        UIChooseItem,
        UIBossWarning,
        UIRectangle,
        UIClickHere,
        UIItemShow,
        UIAbilityName,
        UIRewardInfo,
        UITrack,
        UIUseDestinyInfo,
        UITeammate,
        UIRangeControl,
        UITalkPanel,
        UITalkItem,
        UIProgressBar,
        CreateInStory,
        UITalkDesc,
        UIBattleSceneBuffPanel,
        UIBattleDialogueHistoryItem,
        BossHP,
        Signal, // 信号
        StatisticDetailItem, // 战报详情
        Tip_LabelAbility,       //immediately, unit- immediately, position - immediately, unit -waitting for release
        Tip_Damage,             //show effect damage type: AttributeHurtType. cast skill, destiny卡牌
        Tip_Heal,               //show effect hp auto gain. cast skill, destiny卡牌
        Tip_BeHurt,
        Tip_Destiny,            //the process of destiny take effect
        TempDestinyItem,        //TempDestinyItem
        Report,       //战报
        Tip_ItemAbility //卡牌-展示状态/buff/debuff 名称 描述 持续回合数
    }
}
