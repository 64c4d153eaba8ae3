/*
 * Lays out a pet's stone slots into groups and handles taps on them. SetData pairs each slot
 * definition with the pet's stone at the same position and hands the resulting groups to the
 * GodSkillListItem entries in StoneGroupList. Awake routes the callbacks of those entries to
 * OnStoneClick and OnSpecialStonePress. A click checks the slot's requirement and any special
 * stone in it before asking the controller given to SetController to open the change panel. A
 * press on a special stone shows its tip, and a release hides it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GodListTabContent : MonoBehaviour
{
    public UIScrollView Scroller;
    public Pet Pet;

    private GodWindowController _godWindowController;

    public List<GodSkillListItem> StoneGroupList = new List<GodSkillListItem>();

    public void SetController(GodWindowController controller)
    {
        _godWindowController = controller;
    }

    void Awake()
    {
        for (int i = 0, count = StoneGroupList.Count; i < count; i++)
        {
            StoneGroupList[i].OnStonePress = OnSpecialStonePress;
            StoneGroupList[i].OnStoneClick = OnStoneClick;
        }
    }

    public void SetData(Pet pet)
	{
		Pet = pet;
		renewStoneList(pet.Data.StoneDataList , pet.StoneList);
	}

    private void renewStoneList(List<PetStoneData> dataList , List<PetStone> stoneList )
    {
        int i = 0;
        int count = dataList.Count;
        List<PetStone_UI> stone_datas = new List<PetStone_UI>();
        for (; i < count; i++)
        {
            PetStoneData stoneData = dataList[i];
            // A slot with no stone at that position gets a null PetStone.
            PetStone petStone = stoneList.Find(s => s.Position == stoneData.Position);
            PetStone_UI newData = new PetStone_UI{PetStoneData = stoneData , PetStone = petStone };
            stone_datas.Add(newData);
        }
        // Entries are sorted by position, then grouped by RequireQuestID; groups come out in the
        // order their first member appears. Example: positions 1, 2 and 3 with RequireQuestID 10,
        // 10 and 20 send group 10 (positions 1 and 2) to list item 0 and group 20 (position 3) to
        // item 1.
        var resultList = (from d in stone_datas orderby d.PetStoneData.Position group d by d.PetStoneData.RequireQuestID into g select g);
        int index = 0;
        foreach (var item in resultList)
        {
            GodSkillListItem skillItem = StoneGroupList.Get(index);
            if (skillItem != null)
            {
                // A group is applied only when Get returns an item; index advances either way.
                skillItem.SetListData(Pet, item.Key, item.ToList());
            }
            index++;
        }
    }

    private void OnStoneClick(int stoneID , int position, bool hasNew)
    {
        StoneSource stone = SourceCache<StoneSource>.GetSource(stoneID);
        if (stone == null)
        {
            return;
        }
        PetStoneData stoneData = Pet.Data.StoneDataList.Find(s => s.Position == position);
        // The slot's RequireQuestID is compared with the pet's Level. When it is higher, a message
        // formatted with that RequireQuestID is shown and nothing opens.
        if (stoneData.RequireQuestID > Pet.Level)
        {
            UIManager.ShowMessage(this, string.Format(TranslationHelper.Translate("Msg_GodLevelToUnLock"), stoneData.RequireQuestID));
            return;
        }

        PetStone petStone = Pet.StoneList.Find(s => s.Position == position);
        if (petStone != null)
        {
            // A special stone already in the slot cannot be replaced.
            if (petStone.Data.Type == StoneType.Special)
            {
                UIManager.ShowTransMessage(this, "Msg_DestinyCannotReplace");
                return;
            }
        }

        _godWindowController.OpenChangeContent(true, Pet, stoneID, position);
    }

    private void OnSpecialStonePress(int stoneID, int position, GameObject go, bool isPress)
    {
        StoneSource stone = SourceCache<StoneSource>.GetSource(stoneID);
        if (stone == null ||  stone.Type != StoneType.Special)
        {
            return;
        }
        // A release hides the tip. A press shows it with an unlocked flag that is true when
        // RequireQuestID is at most the pet's Level.
        if (!isPress)
        {
            Tip.Hide();
            return;
        }
        
        PetStoneData stoneData = Pet.Data.StoneDataList.Find(s => s.Position == position);
        StoneSource curStone = SourceCache<StoneSource>.GetSource(stoneID);
        
        Tip.ShowStoneTip(curStone, stoneData.RequireQuestID <= Pet.Level, stoneData.RequireQuestID, go);
    }

    public void Initialize()
    {
    }
}
