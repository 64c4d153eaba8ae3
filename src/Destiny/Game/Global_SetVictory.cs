/*
 * Handler with an empty body: it reads no data and calls nothing.
 */
namespace Destiny.Game
{
    class Global_SetVictory
    {
        public static void Do(StoryControl story)
        {
        }
    }
}
