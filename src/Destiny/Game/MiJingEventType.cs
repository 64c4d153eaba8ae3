/*
 * Names ten event kinds numbered 0 to 9, with None as the zero default.
 */
namespace Destiny.Game
{
  public enum MiJingEventType
  {
    None,
    Door,
    Chest,
    Mine,
    Monster,
    Gear,
    SequanceSummon,
    NPC,
    Dialog,
    BattleFieldStone
  }
}
