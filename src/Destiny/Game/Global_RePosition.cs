/*
 * Stores in the battle cache whether the hero should be repositioned and where, for later use by
 * battle code.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public class Global_RePosition
    {
        public static void Do(StoryControl story)
        {
            var list = story.curStep.ListData;
            BattleCache.GetInstance().HeroReposition = LinqHelper.GetBool(list, 0);      // 是否需要重置
            var tPosition = LinqHelper.GetString(list, 1, string.Empty);        // 位置，可以读取各种数据
            if (tPosition != string.Empty)
            {
                //此处为负责解析出地点数据
                BattleCache.GetInstance().HeroRepositionTransData = UnitContainer.Instance.GetPosition(tPosition);
            }
            else
            {
                // Clearing to null when no key is given keeps an earlier step's position from
                // being reused.
                BattleCache.GetInstance().HeroRepositionTransData = null;
            }
            story.StepFinish(story.curIndex);
        }
    }
}
