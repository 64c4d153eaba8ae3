/*
 * Caches, for each ability ID, the icon and rarity of the equipped item that grants that ability.
 * AddHeroEquipAbility creates both dictionaries lazily and fills them from a hero's equipment. The
 * getters fall back to an empty icon or rarity 1 for anything not cached. Clear drops both
 * dictionaries to null, so lookups return the fallbacks until equipment is added again.
 */
using Destiny.Framework;
using System.Collections.Generic;

namespace Destiny.Game
{
    public static class AbilityItemIconManager
    {
        static Dictionary<int, string> dictAbilityToIcon = null; 
        static Dictionary<int, int> dictAbilityToRarity = null;  

        public static void AddHeroEquipAbility(BattleHeroInfo heroInfo)
        {
            if (dictAbilityToIcon == null)
            {
                dictAbilityToIcon = new Dictionary<int, string>();
            }

            if (dictAbilityToRarity == null)
            {
                dictAbilityToRarity = new Dictionary<int, int>();
            }

            // Only equipment that carries an Ability is recorded. The icon and rarity come from
            // the ItemSource of the equipment's ItemID, and the rarity is stored as an int.
            for (int i = 0, cnt = heroInfo.EquipList.Count; i < cnt; i++)
            {
                
                if (heroInfo.EquipList[i].Ability != null)
                {
                    int AbilityID = heroInfo.EquipList[i].Ability.AbilityID;
                    int ItemID = heroInfo.EquipList[i].ItemID;
                    ItemSource source= SourceCache<ItemSource>.GetSource(ItemID);
                    string icon = source.Icon;
                    CollectionHelper.Add<int,string>(dictAbilityToIcon,AbilityID, icon);
                    CollectionHelper.Add(dictAbilityToRarity, AbilityID,(int)(source.Rarity));
                }
            }
        }

        public static string GetAbilityIcon(int abilityID)
        {
            if(dictAbilityToIcon == null)
            {
                return string.Empty;
            }

            // Both dictionaries are created and cleared together, so if either one is null nothing
            // has been cached.
            if (dictAbilityToRarity == null)
            {
                return string.Empty;
            }

            if (dictAbilityToIcon.ContainsKey(abilityID))
            {
                return dictAbilityToIcon[abilityID];
            }
            else
            {
                return string.Empty;
            }
        }

        public static int GetAbilityRarity(int abilityID)
        {
            if (dictAbilityToIcon == null)
            {
                // 1 is the fallback rarity whenever the ability has no cached entry.
                return 1;
            }
            if (dictAbilityToRarity == null)
            {
                return 1;
            }
            if (dictAbilityToRarity.ContainsKey(abilityID))
            {
                return dictAbilityToRarity[abilityID];
            }
            return 1;
        }

        public static void Clear()
        {
            if(dictAbilityToIcon != null)
            {
                dictAbilityToIcon.Clear();
                dictAbilityToIcon = null;
            }

            if (dictAbilityToRarity != null)
            {
                dictAbilityToRarity.Clear();
                dictAbilityToRarity = null;
            }
        }
    }

}
