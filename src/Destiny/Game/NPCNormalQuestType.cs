/*
 * Names three quest-trigger kinds numbered 0 to 2, with QuestAccept as the default.
 */
namespace Destiny.Game
{
  public enum NPCNormalQuestType
  {
    QuestAccept,
    QuestCompleted,
    TriggerQuestStep
  }
}
