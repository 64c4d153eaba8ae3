/*
 * Plays a real-time animation by name; an empty name finishes the step with nothing played.
 */
using Destiny.Framework;

namespace Destiny.Game
{
	class Global_RealTimeAnimation
	{
		public static void Do(StoryControl story)
		{
			var list = story.curStep.ListData;
			var animName = LinqHelper.GetString(list, 0, string.Empty);
			var bIgnoreStroy = LinqHelper.GetBool(list, 1, false);  // 是否忽略story，直接播放
			if (string.IsNullOrEmpty(animName))
			{
				story.StepFinish(story.curIndex);
				return;
			}

			// With the flag set, the step finishes here; otherwise the story is handed to the
			// animation control and the step is left open.
			if (bIgnoreStroy)
			{
				RealTimeAnimationControl.Instance.SetData(animName);
				story.StepFinish(story.curIndex);
			}
            else
				RealTimeAnimationControl.Instance.SetData(animName, story);
		}
	}
}
