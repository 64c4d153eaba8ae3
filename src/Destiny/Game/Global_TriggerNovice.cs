/*
 * Reports a battle-story trigger with the step's tag to the novice controller, if one exists; the
 * step finishes either way.
 */
using Destiny.Framework;
namespace Destiny.Game
{
    class Global_TriggerNovice
    {
        public static void Do(StoryControl story)
        {
            var list = story.curStep.ListData;
            var storyTag = LinqHelper.GetString(list, 0, string.Empty);
            if (NoviceManager.Controller != null)
            {
                NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.TriggerBattleStory, storyTag); //出发剧情完成
            }

            story.StepFinish(story.curIndex);
        }
    }
}
