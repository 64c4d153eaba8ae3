using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// One story (a list of steps) played by StoryManager.
    /// </summary>
    public class StoryControl
    {
    }
}
