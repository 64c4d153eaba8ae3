/*
 * Describes a stone for display with its fragment count and slot; a Position above 0 means the
 * stone is in use.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public class Stone_UI
    {
        public StoneSource StoneSource;

        public Stone Stone;

        public int FragmentNum;
        
        public bool IsSameRarity;
        
        public int Position;

        public bool HideBar;

        public bool IsUsing
        {
            get
            {
                return this.Position > 0;
            }
        }
    }
}
