/*
 * A title, two descriptions and a list of item IDs that starts empty.
 */
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    public class OnlyShowItem_UI
    {
        public string Title;
        public string Description1;
        public string Description2;
        public List<int> ItemIDList = new List<int>();
    }
}
