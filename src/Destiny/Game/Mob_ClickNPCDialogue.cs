/*
 * Finishes the step, or moves the story on with Next when StepFinish returns false.
 */
namespace Destiny.Game
{
	class Mob_ClickNPCDialogue
	{
		public static void Do(StoryControl story)
		{
            if(!story.StepFinish(story.curIndex))
            {
                //如果调用stepfinish失败，那么调用next
                story.Next();
            }
		}
	}
}
