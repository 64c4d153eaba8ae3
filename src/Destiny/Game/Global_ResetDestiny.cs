/*
 * Resets the Destiny2 manager, then finishes the current story step.
 */
namespace Destiny.Game
{
	class Global_ResetDestiny
	{
		public static void Do(StoryControl story)
		{
			Destiny2Manager.Reset();
			story.StepFinish(story.curIndex);
		}
	}
}
