/*
 * Names voice triggers numbered 1 to 27, so the zero default has no name.
 */
namespace Destiny.Game
{
  public enum VoiceTriggerType
  {
    /// <summary>
    /// Starting at 1 makes each later member's value equal to its position in the list, so
    /// Voice_TempDestinyReplace is 27.
    /// </summary>
    Voice_SpecailSkill = 1,
    Voice_Appearance,
    Voice_SetToCaptain,
    Voice_SetToFormation,
    Voice_ChangeWeapon,
    Voice_LevelUpVoice,
    Voice_WinCaptainVoice,
    Voice_LoseCaptainVoice,
    Voice_TakeFood,
    Voice_Leisure,
    Voice_Attack,
    Voice_Hurt,
    Voice_Die,
    Voice_BattleAppearance,
    Voice_HpPercent,
    Voice_RemainintTime,
    Voice_KillEnemy,
    Voice_BossStep,
    Voice_NPC_Notify,
    Voice_NPC_First,
    Voice_NPC_Work,
    Voice_NPC_Idle,
    Voice_NPC_Leave,
    Voice_God_Detail,
    Voice_God_Formation,
    Voice_God_LevelUp,
    Voice_TempDestinyReplace
  }
}
