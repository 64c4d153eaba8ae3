/*
 * Shows one saved stone configuration of a pet. RenewData finds the config with the requested
 * index and the rune suit whose ID matches pet.RuneSuitID. renewRuneAbility then shows the suit's
 * ability icons, and renewStone fills the skill slots. Both cell lists are fixed in the inspector:
 * spare cells are hidden, and data past the last cell is not shown.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Mijing;
using Destiny.Framework;

/// <summary>
/// 物灵上阵配置提示
/// </summary>
public class GodConfigureTipPanel : MonoBehaviour {

    public List<GodSkillItem> ListSkillItem;    //天赋装备展示
    public List<UISprite> ListTraitIcon;        //天赋套装属性展示

    void Awake()
    {
        // Sorting by position lines cell i up with the i-th stone data entry in renewStone.
        ListSkillItem.Sort((x, y) => { return x.position.CompareTo(y.position); });
    }

    /// <summary>
    /// 更新指定 index的物灵配置显示
    /// </summary>
    /// <param name="pet"></param>
    /// <param name="index"></param>
    public void RenewData(Pet pet,int index)
    {
        if (pet == null) return;
        PetStoneConfig config = pet.ConfigList.Find((t) => { return t.Index == index; });
        // An unknown index returns early, so the panel keeps showing whatever it showed before.
        if (config == null) return;
        PetRuneSuit runeSuit = pet.RuneSuitList.Find((t) => { return t.RuneSuitID == pet.RuneSuitID; });

        renewRuneAbility(runeSuit);
        renewStone(pet.Data.StoneDataList, config.StoneList);
    }

    private void renewStone(List<PetStoneData> dataList, List<PetStone> stoneList)
    {
        int i = 0;
        int count = dataList.Count;
        List<PetStone_UI> listArgsData = new List<PetStone_UI>();

        for (; i < count; i++)
        {
            PetStoneData stoneData = dataList[i];

            // Each slot from the pet's data is paired with this config's stone at the same
            // Position. When the slot is empty, the stone is null and the pair is still handed to
            // the cell.
            PetStone stone = stoneList.Find((PetStone s) => { return s.Position == stoneData.Position; });
            PetStone_UI stone_ui = new PetStone_UI()
            {
                PetStoneData = stoneData,
                PetStone = stone
            };

            listArgsData.Add(stone_ui);
        }

        int count2 = ListSkillItem.Count;

        i = 0;
        for (; i < count2; i++)
        {
            GodSkillItem cell = ListSkillItem.Get(i);
            PetStone_UI arg = listArgsData.Get(i);
            // Cells whose entry comes back null are hidden, so the number of visible slots follows
            // the pet's stone data.
            if (arg != null)
            {
                cell.SetData(arg);
                UnityHelper.SetGOActive(cell, true);
            }
            else
            {
                UnityHelper.SetGOActive(cell, false);
            }

        }
    }

    private void renewRuneAbility(PetRuneSuit runeSuit) {
        // A null suit returns early and leaves the trait icons as the last call left them.
        if (runeSuit == null) return;

        int runeCount = runeSuit == null ? 0 : runeSuit.RuneList.Count;
        List<RuneSuitAbility> abilityList = runeSuit.Data.SuitAbilityList;
        int count2 = ListTraitIcon.Count;
        int i = 0;
        for (; i < count2; i++)
        {
            UISprite cell = ListTraitIcon.Get(i);
            // Icons are shown by scaling to one and hidden by scaling to zero, so 2 suit abilities
            // over 4 icons show only the first two.
            if (abilityList.Count > i) {
                RuneSuitAbility suitAbility = abilityList.Get(i);
                UIHelper.SetIcon(cell,suitAbility.Data.Icon);
                cell.transform.localScale = Vector3.one;
            }
            else {
                cell.transform.localScale = Vector3.zero;
            }
        }

    }


}
