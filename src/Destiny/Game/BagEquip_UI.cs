/*
 * Describes one bag item for the equip screen, paired with the hero who would wear it. The
 * constructor computes how much its fighting value differs from a compared item. The level and
 * equip checks read the hero's level against the item's configured required level, so Hero must be
 * set.
 */
using System;

namespace Destiny.Game
{
    public class BagEquip_UI
    {
        public BagEquip_UI(Item item, int compareItemID, Hero hero)
        {
            ItemID = item.ItemID;
            ItemNumber = item.Number;
            Hero = hero;
            // With no item to compare against, the change is the item's full fighting value and
            // the upgrade shows as 100%.
            if (compareItemID <= 0)
            {
                UpgradePercentage = 100;
                int fighting = FightingHelper.GetFighting(item);
                FightingChange = fighting;
            }
            else
            {
                Item equipOwn = new Item();
                equipOwn.ItemID = compareItemID;
                equipOwn.Number = 1;
                int fShow = FightingHelper.GetFighting(equipOwn);
                int fNew = FightingHelper.GetFighting(item);
                
                // A zero base would make the double division infinite or NaN, and Convert.ToInt32
                // throws OverflowException on those.
                if (fShow == 0)
                {
                    UpgradePercentage = 100;
                }
                else
                {
                    // Example: base 200, new 250 gives 25; base 300, new 200 gives -33.33, which
                    // rounds to -33 (Convert rounds halves to even).
                    UpgradePercentage = Convert.ToInt32((fNew - fShow) * 100.0 / fShow);
                }
                FightingChange = fNew - fShow;
            }
        }

        public int ItemID { get; set; }


        public int UpgradePercentage { get; set; }

        public int ItemNumber { get; set; }

        public Hero Hero { get; set; }

        public int FightingChange { get; set; }


        public bool CanEquip
        {
            get
            {
                return ItemNumber > 0 && Hero.Level >= EquipData.RequireLevel;
            }
        }

        /// <summary>
        /// Locked depends only on level, so a zero-count item can be unlocked yet not equippable.
        /// </summary>
        public bool Locked
        {
            get
            {
                return Hero.Level < EquipData.RequireLevel;
            }
        }

        public bool HasEquip
        {
            get
            {
                return ItemNumber > 0;
            }
        }

        public int Fighting
        {
            get
            {
                return FightingHelper.GetFighting(ItemData);
            }
        }

        public ItemSource EquipData
        {
            get
            {
                return Destiny.Framework.SourceCache<ItemSource>.GetSource(ItemID);
            }
        }

        public Item ItemData
        {
            get
            {
                // A new Item is built on each access; changing it does not touch ItemID or
                // ItemNumber.
                return new Item(ItemID, ItemNumber);
            }
        }
    }
}
