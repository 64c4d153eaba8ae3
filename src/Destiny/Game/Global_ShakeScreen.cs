/*
 * Shakes the camera for the given time and repeat count, with speed defaulting to 0.2, then
 * finishes the step.
 */
using Destiny.Framework;
namespace Destiny.Game
{
	class Global_ShakeScreen
	{
		public static void Do(StoryControl story)
		{
			var list = story.curStep.ListData;
			var time = LinqHelper.GetFloat(list, 0);
			var repeat = LinqHelper.GetInt(list, 1);
			var speed = LinqHelper.GetFloat(list, 2, 0.2f);
			GameControl.Instance.CameraShake(time, repeat, speed);

			story.StepFinish(story.curIndex);
		}
	}
}
