/*
 * Fills a loop grid with the enchantment sources for an equip: the sources from its potential
 * list, followed by all weapon-enchant abilities. The scroll view is then switched off and on
 * again after the grid is updated.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class EquipEnchantListContent : EffectAnimator
{
    public LoopGrid         gridOuter;
    public UIScrollView     mScroller;

    private List<AbilitySource> weaponAbilityList;

    public void RenewData(Equip equip)
    {
        List<AbilitySource> listData = getEnchantAbilityList(equip);

        gridOuter.UpdateListItem<AbilitySource>(listData);

        UnityHelper.SetGOActive(mScroller, false);
        UnityHelper.SetGOActive(mScroller, true);
    }

    private List<AbilitySource> getEnchantAbilityList(Equip equip)
    {
        var list = new List<AbilitySource>();

        var pList = equip.Data.PotentialList;
        list.AddRange(pList.Select(t => SourceCache<AbilitySource>.GetSource(t.AbilityID)).ToList());

        // The weapon-enchant list is read from the source cache only once and reused on later
        // calls, so it reflects the cache as it was at the first RenewData.
        if (weaponAbilityList == null)
        {
            weaponAbilityList =
                SourceCache<AbilitySource>.GetSourceList().Where(t => t.Type == AbilityType.WeaponEnchant).ToList();
        }

        list.AddRange(weaponAbilityList);

        return list;
    }
}
