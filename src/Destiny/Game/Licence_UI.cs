/*
 * An item definition paired with a locked flag.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public class Licence_UI
    {
        public bool Locked;
        public ItemSource Item;
    }
}
