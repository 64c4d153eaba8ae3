/*
 * Item kinds, all implicitly numbered from None (0), the default, to Probability (39). Inserting a
 * member shifts every later value, e.g. Collection is 37 and GameValueItem 38.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum ItemType
    {
        None,
        Equip,
        Reagent,
        RuneFragment,
        HeroFragment,
        Scroll,
        ScrollFragment,
        Token,
        Gift,
        HeroUseItem,
        EquipGift,
        ThreadItem,
        PetFood,
        Stone,
        ReputationCrown,
        Meal,
        Hero,
        Wiki,
        Pet,
        Quest,
        Ore,
        StoneFragment,
        Food,
        Avatar,
        Aura,
        MiJingItem,
        TreasureMapFragment,
        MoJing,
        AbilityBook,
        MiJingKey,
        WeaponEnchantDash,
        ArenaBuff,
        Fashion,
        Chest,
        GameValue,
        PetFragment,
        GuildPointBuildMaterial,
        Collection,
		GameValueItem,//货币类型道具
        Probability,
    }
}
