/*
 * Shows a rune suit's abilities in a fixed set of TraitDetailItem slots, passing each slot the
 * number of runes the pet holds in the suit and the pet's level.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class GodDetailRuneTraitBoard : MonoBehaviour
{
    public UILabel txtTitle;
    public List<TraitDetailItem> listTraitItem;
    public UITable tableOuter;

    public void RenewData(PetRuneSuit runeSuit, RuneSuitSource runeSuitData, int petLevel)
    { 
        // A null suit counts as zero runes. Slot i shows ability i when one exists and is hidden
        // otherwise; abilities beyond the slot count are not shown.
        int count = runeSuit == null ? 0 : runeSuit.RuneList.Count;
        List<RuneSuitAbility> listAbility = runeSuitData.SuitAbilityList;
        for (int i = 0, length = listTraitItem.Count; i < length; i++)
        {
            TraitDetailItem item = listTraitItem.Get(i);
            
            if (listAbility.Count > i)
            {
                RuneSuitAbility ability = listAbility.Get(i);
                item.SetAbility(ability, count, petLevel);
                item.SetGOActive(true);
            }
            else
            {
                item.SetGOActive(false);
            }
        }
        tableOuter.Reposition();
    }
}
