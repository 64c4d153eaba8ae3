/*
 * Finishes the story step at once without doing anything else.
 */
namespace Destiny.Game
{
	class Global_Talk
	{
		public static void Do(StoryControl story)
		{
			story.StepFinish(story.curIndex);
		}
	}
}
