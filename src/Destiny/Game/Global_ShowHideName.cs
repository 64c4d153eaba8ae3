/*
 * Shows or hides the name display on every unit matching a mob ID and tag, then finishes the step.
 */
using Destiny.Framework;
namespace Destiny.Game
{
    public class Global_ShowHideName
    {
        public static void Do(StoryControl story)
        {
            var list = story.curStep.ListData;
            var MobID = LinqHelper.GetInt(list, 0);
            var MobTag = LinqHelper.GetString(list, 1, string.Empty);
            // A missing third value defaults to false, so the names are hidden.
            var bshow = LinqHelper.GetBool(list, 2, false);

            var controllers = UnitContainer.Instance.GetControllerByMobIDTag(MobID, MobTag);
            if (list != null)
            {
                var count = controllers.Count;
                for (var i = 0; i < count; i++)
                {
                    controllers[i].IsShowName = bshow;
                }
            }

            story.StepFinish(story.curIndex);
        }
    }
}
