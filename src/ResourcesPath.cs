/*
 * Collects the asset paths the game loads at run time as string constants. Comment headings sort
 * them into battle items, head bubbles, battle UI components, result panels, novice assets,
 * secret-land UI, battle startup prefabs and CRI objects. Most values are folder paths with
 * forward slashes and no file extension. A few are bare folder prefixes or name suffixes that only
 * become a path once joined with an asset name. The class holds no state and has no methods, so
 * any constant can be read at any time.
 */
using UnityEngine;

/// <summary>
/// Every member is const, so the compiler copies each string into the code that reads it. After
/// changing a path, any separately compiled assembly that uses the constant must be rebuilt, or it
/// keeps the old string.
/// </summary>
public class ResourcesPath
{
    //战斗预设
    public const string AbilityReady = "Battle/Common/Item/AbilityReady";

    /// <summary>
    /// The red and green range paths and their Alpha counterparts are four separate assets in one
    /// folder, and RangeShowWhite is a fifth. Switching colour or transparency means picking a
    /// different constant, not changing a setting here.
    /// </summary>
    public const string RangeShowRed = "Battle/Common/Item/RedRange";
    public const string RangeShowGreen = "Battle/Common/Item/GreenRange";
    public const string RangeShowRedAlpha = "Battle/Common/Item/RedRangeAlpha";
    public const string RangeShowGreenAlpha = "Battle/Common/Item/GreenRangeAlpha";
    public const string RangeShowWhite = "Battle/Common/Item/WhiteRange";

    public const string MAPTELEPORTER = "Battle/Common/Item/MapTeleporter";

    /// <summary>
    /// The constant name and the asset name differ here (U_O_3), so trace the prefab by its value.
    /// This entry and the next four map items live under Region1/Battle/Unit/MapItem rather than
    /// the shared Battle/Common tree.
    /// </summary>
    public const string STUNTOWERCLICK = "Region1/Battle/Unit/MapItem/U_O_3";
    public const string LIVINGBOMB = "Region1/Battle/Unit/MapItem/LivingBomb";
    public const string ARTILLERY = "Region1/Battle/Unit/MapItem/Artillery";
    public const string STONEFALL = "Region1/Battle/Unit/MapItem/StoneFall";
    public const string CALLBOARD = "Region1/Battle/Unit/MapItem/Callboard";

    /// <summary>
    /// These two are separate paths from RangeShowRed and RangeShowGreen above, though both pairs
    /// sit in Battle/Common/Item.
    /// </summary>
    public const string SKILLRANGE_RED = "Battle/Common/Item/SkillRangeRed";
    public const string SKILLRANGE_GREEN = "Battle/Common/Item/SkillRangeGreen";

    public const string SECRETLAND = "Battle/Common/Item/SecretLandTeleporter";

    public const string ICEWALL = "Battle/Common/Item/IceWall";
    public const string SKILLDIRECTION = "Battle/Common/Item/LineDirection";

	public const string MIJING="Battle/Common/Item/MijingTeleporter";

    //头顶气泡
    public const string BUBBLE_JILIE = "Battle/Common/UI/BubbleJilie";
    /// <summary>
    /// The bubble prefabs differ only in the part after Bubble. NOVICE_BUBBLE further down is a
    /// separate asset in the Novice folder.
    /// </summary>
    public const string BUBBLE_KEAI = "Battle/Common/UI/BubbleKeai";
    public const string BUBBLE_CHANGTAI = "Battle/Common/UI/BubbleChangtai";
    public const string BUBBLE_JIANDING = "Battle/Common/UI/BubbleJianding";
    public const string BUBBLE_XINLI = "Battle/Common/UI/BubbleXinli";

    /// <summary>
    /// HEADIMG, SKILLHEADIMG and STATUSICON are folder prefixes ending in a slash, and
    /// HEADIMGSUFFIX and MOBMODELSUFFIX are name endings, so none is a complete path on its own.
    /// Joining HEADIMG, a name such as 1001 and HEADIMGSUFFIX gives HeadImg/1001_Img. The slash is
    /// already in the prefix, so adding another would double it.
    /// </summary>
    public const string HEADIMG = "HeadImg/";
    public const string SKILLHEADIMG = "SkillHeadImg/";
    public const string HEADIMGSUFFIX = "_Img";

    public const string MOBMODELSUFFIX = "_Model";

    public const string STATUSICON = "StatusIcon/";

    public const string EXPRESSION = "Battle/Common/UI/BubbleExpression/BubbleItem";

    public const string VOICETEXTITEM = "Battle/Common/UI/VoiceTextItem";

    //数值进度条
    public const string UI_BATTLESCREEN = "Battle/Common/UI/Components/CheckpointBar";

    public const string UI_BATTLETEXTPROGRESS = "Battle/Common/UI/BattleTextProgress";

    /// <summary>
    /// In this block several names do not echo their assets: UI_BATTLESCREEN points to
    /// CheckpointBar, UI_BATTLENPCHP to ProtectBar and UI_CHECKPOINTBOSSITEM to BossBar, so search
    /// by value when locating a prefab.
    /// </summary>
    public const string UI_BATTLENPCHP = "Battle/Common/UI/Components/ProtectBar";

    public const string UI_BATTLEUIPROGRESS = "Battle/Common/UI/BattleUIProgress";

    public const string UI_CHECKPOINTBOSSITEM = "Battle/Common/UI/Components/BossBar";

    public const string UI_ANCHORPOINT = "Battle/Common/UI/AnchorPoint";

    /// <summary>
    /// Points to LabelBar, not to an asset named after quests.
    /// </summary>
    public const string BATTLE_UI_QUEST = "Battle/Common/UI/Components/LabelBar";

    public const string BATTLE_UI_Track = "Battle/Common/UI/Components/TrackBar";
    public const string BATTLE_UI_ChooseDialogue = "Battle/Common/UI/ChooseDialogue";
    public const string BATTLE_UI_ChooseItem = "Battle/Common/UI/Components/ChooseItem";

    public const string BATTLE_UI_BossWarning = "Battle/Common/UI/BossTips";

    /// <summary>
    /// The value ends in ExitDoor, whatever the Rectangle in the constant name suggests.
    /// </summary>
    public const string BATTLE_UI_Rectangle = "Battle/Common/UI/ExitDoor";

    /// <summary>
    /// Points to an asset named C_Z_1 in Battle/Common/UI. GOLD further down uses a similar name
    /// under Battle/Common/Item, and the two are different paths.
    /// </summary>
    public const string BATTLE_UI_ClickHere = "Battle/Common/UI/C_Z_1";

    public const string BATTLE_UI_ItemShow = "Battle/Common/UI/Components/BattlePrompt";

    //Ability
    public const string BATTLE_UI_AbilityNameShow = "Battle/Common/UI/Components/BattleSkillName";
    public const string BATTLE_UI_SummonShow = "Battle/Common/UI/Components/BattleSkillNameSummon";
    public const string BATTLE_UI_RewardInfo = "Battle/Common/UI/Components/RewardLabelItem";

    //Destiny
    public const string BATTLE_UI_DestinyUseInfoEnemy = "Battle/Common/UI/Components/BattleSkillEnemy";
    public const string BATTLE_UI_DestinyUseInfoFriend = "Battle/Common/UI/Components/BattleSkillSelf";

    public const string BATTLE_UI_Teammate = "Battle/Common/UI/Components/TeammateItem";

    //获取战斗范围（球体、立方体）
    public const string BATTLE_UI_RangeControl = "Battle/Common/UI/Components/RangeControl";

    public const string BATTLE_UI_TalkPanel = "Battle/Common/UI/BattleTalkContent";
    public const string BATTLE_UI_TalkItem = "Battle/Common/UI/Components/BattleTalkItem";
    public const string BATTLE_UI_TalkDesc = "Battle/Common/UI/Components/BattleTalkDesc";
    /// <summary>
    /// Unlike its talk-panel neighbours, this path sits under UI/Components/Map, outside the Battle
    /// tree.
    /// </summary>
    public const string BATTLE_UI_ProgressBar = "UI/Components/Map/MapProgressBar";

    /// <summary>
    /// Both head health sliders live under Region1/Battle/UI rather than Battle/Common.
    /// </summary>
    public const string Head_HP_Slider_Normal = "Region1/Battle/UI/HpSlider";
    public const string Head_HP_Slider_Boss = "Region1/Battle/UI/BossSlider";

    public const string BATTLE_UI_SceneBuff = "Battle/Common/UI/Components/BattleHelpPanel";

    public const string DialogueHistoryItem = "UI/Components/Dialogue/DialogueHistoryItem";

    public const string Destiny_Choose_Green = "Battle/Common/Effect/DestinyChooseGreen";
    public const string Destiny_Choose_Red = "Battle/Common/Effect/DestinyChooseRed";

    public const string Destiny_Line_Green = "Battle/Common/Effect/DestinyLineGreen";
    public const string Destiny_Line_Red = "Battle/Common/Effect/DestinyLineRed";
    /// <summary>
    /// The five blood label paths sit directly under UI with no Battle prefix. Each My variant is
    /// its own asset, so editing one label leaves its counterpart as it was.
    /// </summary>
    public const string Battle_AddBlood = "UI/AddBloodLabel";
    public const string Battle_CritBloodLabel = "UI/CritBloodLabel";
    public const string Battle_MyCritBloodLabel = "UI/MyCritBloodLabel";
    public const string Battle_MyReduceBloodLabel = "UI/MyReduceBloodLabel";
    public const string Battle_ReduceBloodLabel = "UI/ReduceBloodLabel";

    public const string BATTLE_UI_Signal = "Battle/Common/UI/UIMessageSignal";

    public const string BATTLE_UI_StatisticDetailItem = "Battle/Common/UI/Components/StatisticDetailItem";

    public const string BATTLE_UI_TempDestinyItem = "Battle/Common/UI/Components/TempDestinyItem";

    // UI
    public const string BATTLE_UI_Report = "UI/Components/Report/ReportBattleWindow";

    // Tip
    public const string BATTLE_TIP_LabelAbility = "Battle/Common/UI/Tips/Components/Tip_LabelAbility";
    public const string BATTLE_TIP_Damage = "Battle/Common/UI/Tips/TipPanel_StatisticDamage";
    public const string BATTLE_TIP_Heal = "Battle/Common/UI/Tips/TipPanel_StatisticHeal";
    public const string BATTLE_TIP_BeHurt = "Battle/Common/UI/Tips/TipPanel_StatisticBeHurt";
    public const string BATTLE_TIP_Destiny = "Battle/Common/UI/Tips/TipPanel_Destiny";
    public const string BATTLE_TIP_ItemAbility = "Battle/Common/UI/Tips/TipPanel_StatisticItem";

    /// <summary>
    /// npc_choose is lower case with an underscore, while the next three use capitalised words.
    /// Each value has to match its asset's spelling exactly.
    /// </summary>
    public const string NPC_CHOOSE = "Battle/Common/Effect/npc_choose";
    public const string SUMMON_CHOOSE = "Battle/Common/Effect/SummonChoose";
    public const string FRIEND_CHOOSE = "Battle/Common/Effect/FriendChoose";
    public const string ENEMY_CHOOSE = "Battle/Common/Effect/EnemyChoose";

    public const string UI_DIRECTION = "Battle/Common/UI/DirectionPoint";
    public const string UI_HEADQUESTIONMARK = "Battle/Common/UI/NpcBubbleIcon";
    public const string UI_HEADQUESTMARK = "UI/Components/Map/OfferBoard";
    public const string UI_HEADGETQUEST = "Battle/Common/UI/GetQuest";
    public const string UI_BATTLEUIINFO = "Battle/Common/UI/BattleUIInfo";

    public const string VICTORY_TITLE = "Battle/Common/UI/PausePanel/VictoryLabel";
    public const string VICTORY_COMPLETED = "Battle/Common/UI/PausePanel/CompletedCondition";
    public const string VICTORY_NOCOMPLETED = "Battle/Common/UI/PausePanel/NoCompletedCondition";

    public const string LOSE_TITLE = "Battle/Common/UI/PausePanel/LoseLabel";
    public const string LOSE_CONDITION = "Battle/Common/UI/PausePanel/LoseContainer";

    /// <summary>
    /// ArenaWin, WIN and LOSE are three separate prefabs in Battle/Common/UI/Result, not one screen
    /// with a mode.
    /// </summary>
    public const string ArenaWin = "Battle/Common/UI/Result/ArenaWin";
    public const string WIN = "Battle/Common/UI/Result/Win";
    public const string LOSE = "Battle/Common/UI/Result/Lose";

    public const string MJ_WIN = "Battle/Common/UI/Result/MijingResultWin";
    public const string MJ_FINISH = "Battle/Common/UI/Result/MijingResultFinish";

    public const string MJ_FINISH_GUILD = "Battle/Common/UI/Result/GuildMijingResultFinish";

    public const string GP_FINISH = "Battle/Common/UI/Result/GuildPointBattleFinish";

    public const string RankingMatchWin = "Battle/Common/UI/Result/RankingMatchWin";
    public const string RankingMatchLose = "Battle/Common/UI/Result/RankingMatchLose";

    public const string ITEM_TABLE = "Battle/Common/UI/Result/ItemTable";
    public const string PAGE_POINT = "Battle/Common/UI/Result/PagePoint";
    public const string ITEM_ICON = "UI/Components/ItemIcon";
    public const string REWARD_ITEM_ICON = "UI/Components/RewardItemIcon";

    public const string ENEMY_ITEM = "UI/Components/Copy/EnemyItem";
    public const string DROP_ITEM_ICON = "UI/Components/Copy/DropItemIcon";

    public const string NGUI_ROOT = "UI/NGUIRoot";

    public const string GAMERINFOCONTENT = "UI/Components/Common/GamerInfoContent";

    public const string SYSTEMBUTTONCONTENT = "UI/Components/Common/SystemButtonContent";

    public const string GAMER_CHAT_CONTENT = "UI/Components/Common/GamerChatContent";

    public const string HERO_CONTENT_ITEM = "UI/Components/Hero/HeroContentItem";

    public const string HERO_CHOOSE_CONTENT = "UI/Components/Common/HeroChooseContent";

    public const string CHAT_MSG_LEFT_ITEM = "UI/Components/Chat/ChatMsgLeftItem";
    public const string CHAT_MSG_RIGHT_ITEM = "UI/Components/Chat/ChatMsgRightItem";

    /// <summary>
    /// The file name differs from the constant name, so search by value.
    /// </summary>
    public const string CHEST = "Battle/Common/Item/baoxiang";

    public const string LIFE_BALL = "Battle/Common/Effect/life_ball";
    public const string ENERGY_BALL = "Battle/Common/Effect/energy_ball";
    public const string GOLD = "Battle/Common/Item/C_Z_6_ef";

    /// <summary>
    /// The novice assets sit under a top-level Novice folder, outside both Battle and UI.
    /// </summary>
    public const string NOVICE_CG3 = "Novice/CG/CG3";
    public const string NOVICE_UICOVER = "Novice/NoviceCameraForUI1";
    public const string NOVICE_COVER = "Novice/NoviceCamera";
    public const string NOVICE_TALK = "Novice/NoviceTips";

    public const string NOVICE_BUBBLE = "Novice/BubbleChangtaiMedium";
    public const string NOVICE_TOWERBUBBLE = "Novice/NoviceTowerBubble";

    public const string ZONE_TRANSPORT = "UI/Components/Map/MapTransport";

    public const string Touch_Point = "UI/Components/Map/MapInputPosition";

    //#region MiJing
    public const string MIJING_ITEMICON = "UI/Components/SecretLand/SecretLandItemIcon";
    public const string MIJING_RewardInfo = "UI/Components/SecretLand/SecretLandRewardItem";
    public const string MIJING_ProgressBar = "UI/Components/SecretLand/SecretLandProgressBar";
    public const string MIJING_RequireItem = "UI/Components/SecretLand/SecretLandRequireItem";
    public const string MIJING_RequirePanel = "UI/Components/SecretLand/SecretLandInquiryContent";
    public const string MIJING_DeadPanel = "UI/Components/SecretLand/SecretLandDeadPanel";
    /// <summary>
    /// This region mixes folders, so the MIJING prefix does not fix a single location. The revive
    /// panels use UI/Components/MiJing, while the entries above use SecretLand. The tomb sits under
    /// Region2/Mijing/Event and the monster score under Battle/Common/UI.
    /// </summary>
    public const string MIJING_RevivePanel = "UI/Components/MiJing/MijingReviveContent";
    public const string MIJING_Tomb = "Region2/Mijing/Event/Tomb";
    public const string MIJING_ReviveConfirmPanel = "UI/Components/MiJing/MijingRevivePanel";
    /// <summary>
    /// Points to the general gamer avatar icon under UI/Components/Gamer rather than to a
    /// secret-land asset.
    /// </summary>
    public const string MIJING_ReviveConfirmHero = "UI/Components/Gamer/GamerAvatarIcon";
    public const string MIJING_MonsterScore = "Battle/Common/UI/MobScore";
    //#endregion

    //#region Battle_Init
    public const string Battle_Init_Camera = "Battle/Common/InitPrefab/Main Camera_p";
    /// <summary>
    /// The startup prefabs share Battle/Common/InitPrefab. The camera entry above keeps a space and
    /// a _p ending in Main Camera_p, which must stay in the string for the value to match the asset
    /// name.
    /// </summary>
    public const string Battle_Init_Spawn = "Battle/Common/InitPrefab/BattleSpawn";
    public const string Battle_Init_SpawnParent = "Battle/Common/InitPrefab/BattleSpawnParent";
    public const string Battle_Init_UI = "Battle/Common/InitPrefab/BattleUIRoot";
    public const string Battle_Init_HeroAnchor = "Battle/Common/InitPrefab/HeroAnchor";
    public const string Battle_Init_OperationUnit = "Battle/Common/InitPrefab/OperationUnitAnchor";
    public const string Battle_Init_Plane = "Battle/Common/InitPrefab/Plane";
    public const string Battle_Init_Position = "Battle/Common/InitPrefab/Position";
    public const string Battle_Init_Wall = "Battle/Common/InitPrefab/Wall";
    //#endregion

    //#region Town_OtherPlayer
    public const string TownOtherPlayer = "UI/Components/OtherPlayer/OtherPlayerPanel";
    //#endregion

    //#region CRI
    public const string CRIWARE = "CRI/CRIWARE";
    public const string CriWareErrorHandler = "CRI/CriWareErrorHandler";
    public const string CriWareLibraryInitializer = "CRI/CriWareLibraryInitializer";
    //#endregion
}
