/*
 * Sets the global Destiny2 show flag from the step's first boolean, then finishes the step.
 */
using Destiny.Framework;

namespace Destiny.Game
{
	class Global_ShowDestiny
	{
		public static void Do(StoryControl story)
		{
			var list = story.curStep.ListData;
			var isShowDestiny = LinqHelper.GetBool(list, 0);
			Destiny2Manager.isShowDestiny = isShowDestiny;
			story.StepFinish(story.curIndex);
		}
	}
}
