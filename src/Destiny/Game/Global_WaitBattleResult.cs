/*
 * Hands the whole step to the wait-battle-result control; nothing is finished here.
 */
namespace Destiny.Game
{
    class Global_WaitBattleResult
    {
        public static void Do(StoryControl story)
        {
            BattleStory_WaitBattleResultControl.Instance.Do(story);
        }
    }
}
