/*
 * Values run 0 to 11 and then jump to 14 for Repeat, ending at 16; DefaultValue names Unknown,
 * which is the zero default.
 */
namespace Destiny.Game
{
  [System.ComponentModel.DefaultValue(QuestType.Unknown)]
  public enum QuestType
  {
    Unknown,
    Main,
    Daily,
    Adventure,
    Guild,
    Activity,
    Event,
    Drama,
    DramaBranch,
    Hidden,
    DramaKey,
    NewGamerQuest,
    Repeat = 14,
    LevelUp,
    DailyAvailableTwice
  }
}
