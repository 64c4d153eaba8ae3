/*
 * Sets the battle's rule-error count from the step's first value, then finishes the step.
 */
using Destiny.Framework;
namespace Destiny.Game
{
    class Global_RuleErrorTo
    {
        public static void Do(StoryControl story)
        {
            BattleCache.GetInstance().RuleErrorCount = LinqHelper.GetInt(story.curStep.ListData, 0);
            story.StepFinish(story.curIndex);
        }
    }
}
