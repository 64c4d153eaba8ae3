/*
 * Pairs a collection definition with whether it is active.
 */
namespace Destiny.Game
{

    public class Collection_UI
    {
        public bool active;
        public CollectionSource source;
    }

}
