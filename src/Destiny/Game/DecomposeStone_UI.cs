/*
 * Groups stone fragments of one rarity, starting with an empty list.
 */
using System.Collections.Generic;

namespace Destiny.Game
{
    public class DecomposeStone_UI
    {
        public Rarity rarity;
        public List<StoneFragment> stoneList = new List<StoneFragment>();
    }
}
