/*
 * Talk kinds numbered implicitly from QuestCannotGet (0) to Chat (14); the default is
 * QuestCannotGet, not Talk.
 */
using UnityEngine;
namespace Destiny.Game
{
    public enum BattleTalkType
    {
        QuestCannotGet,
        QuestCanGet,
        QuestDailyGet,
        QuestNoFinish,
        QuestFinish,
        QuestDailyFinish,
        Battle,
        Talk,
        QuestTalk,
        JustOnceTalk,
        Explore,
        ChooseDialogue,
        Gear,
        QuestRepeatFinish,
        Chat,
    }
}
