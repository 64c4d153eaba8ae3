/*
 * Finishes the story step at once and does nothing else.
 */
namespace Destiny.Game
{
    internal class Mob_ClickNPCBubble
    {
        public static void Do(StoryControl story)
        {
            story.StepFinish(story.curIndex);
        }

    }
}
