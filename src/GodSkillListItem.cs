/*
 * One row of god stones tied to a required pet level. SetListData shows the stones once the pet's
 * level reaches the requirement, or otherwise shows a label naming that level. It then passes each
 * slot its stone data, the reached flag and the pet ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class GodSkillListItem : MonoBehaviour
{
    public List<GodStoneItem> StoneList = new List<GodStoneItem>();
    public UILabel LockedLabel;
    public Action<int, int, GameObject, bool> OnStonePress;
    public Action<int, int, bool> OnStoneClick;
    public GameObject StoneOuterObj;

    void Awake()
    {
        // The callbacks are copied as they stand at Awake, so assigning OnStonePress or
        // OnStoneClick later does not reach the stones.
        for (int i = 0, count = StoneList.Count; i < count; i++)
        {
            StoneList[i].OnStonePress = OnStonePress;
            StoneList[i].OnStoneClick = OnStoneClick;
        }
    }

    public void SetListData(Pet pet, int requirePetLevel, List<PetStone_UI> stoneList)
    {
        // isLocked is true when the level is reached. In that case the stones show and the level
        // label hides, so level 5 against a requirement of 5 shows the stones.
        bool isLocked = pet.Level >= requirePetLevel;
        if (!isLocked)
            LockedLabel.text = string.Empty + TranslationHelper.Translate("Msg_TSDD") + string.Empty + requirePetLevel + string.Empty + TranslationHelper.Translate("Msg_J") + string.Empty + TranslationHelper.Translate("Msg_JSn") + string.Empty;
        NGUITools.SetActive(LockedLabel.gameObject, !isLocked);
        NGUITools.SetActive(StoneOuterObj, isLocked);

        for (int i = 0, count = StoneList.Count; i < count; i++)
        {
            GodStoneItem item = StoneList[i];
            // Slot i takes entry i of stoneList, so a shorter data list leaves trailing slots with
            // whatever Get returns.
            PetStone_UI data = CollectionHelper.Get(stoneList, i);
            item.SetData(data, pet.Level >= requirePetLevel, pet.PetID);
        }
    }
}
