/*
 * Names three kinds numbered 0 to 2, with QuestAccept as the default.
 */
namespace Destiny.Game
{
  public enum TownNameQuestType
  {
    QuestAccept,
    QuestCompleted,
    TriggerQuestStep
  }
}
