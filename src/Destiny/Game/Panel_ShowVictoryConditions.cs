/*
 * Story step handler whose Do takes a StoryControl and has an empty body.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    class Panel_ShowVictoryConditions
    {
        public static void Do(StoryControl story)
        {
        }

    }
}
