/*
 * Sets the battle's rule-correct count from the step's first value, then finishes the step.
 */
using Destiny.Framework;
namespace Destiny.Game
{
    class Global_RuleCorrectTo
    {
        public static void Do(StoryControl story)
        {
            BattleCache.GetInstance().RuleCorrectCount = LinqHelper.GetInt(story.curStep.ListData, 0);
            story.StepFinish(story.curIndex);
        }
    }
}
