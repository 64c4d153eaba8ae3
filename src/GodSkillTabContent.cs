/*
 * Shows a pet's stones in three columns of items, one column per gear type, and lets the player
 * reorder them by dragging. SetData sorts each column by position, pairs each stone slot
 * definition with the stone the pet holds at that position, and fills the columns. Drag-and-drop
 * is turned on only when no slot in any column is quest-locked. The Change button enters an edit
 * mode, held in IsChangeing, that enables dragging. Confirm leaves edit mode, has each item
 * recheck its position and sends the pet's stone list to the server. Clicks and presses on items
 * either open detail content through the controller given to SetController or show a tip.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GodSkillTabContent : MonoBehaviour
{
    /// <summary>
    /// Column lists of stone items. SetData re-sorts them by Position, and renewStoneList fills
    /// them by index, so item j of a column shows the j-th slot of that gear type in ascending
    /// position order.
    /// </summary>
    public List<GodStoneItem> ListSkillItem1;
    public List<GodStoneItem> ListSkillItem2;
    public List<GodStoneItem> ListSkillItem3;
    /// <summary>
    /// Indexed by item.Column - 1, so columns are numbered from 1 and this list must be ordered to
    /// match.
    /// </summary>
    public List<BoxCollider> ListGridCollider;
    public List<UIGrid> ListGrid;

    public ButtonBase BtnChange;
    public ButtonBase BtnConfirm;
    public ButtonBase btnLevelReset;

    public GameObject dragAndDropRoot;

    public Pet Pet;

    /// <summary>
    /// Edit-mode flag shared by the Change, Confirm and refresh handlers. While it is true, items
    /// accept dragging.
    /// </summary>
    private bool IsChangeing = false;
    private GodWindowController _godWindowController;

    /// <summary>
    /// True only when the last renewStoneData found no locked slot in any of the three columns.
    /// </summary>
    private bool hasAllUnlocked = false;

    /// <summary>
    /// Must be called before any stone click or reset click, since those handlers forward to the
    /// controller.
    /// </summary>
    public void SetController(GodWindowController controller)
    {
        _godWindowController = controller;
    }

    private void Start()
    {
        addListener(ListSkillItem1);
        addListener(ListSkillItem2);
        addListener(ListSkillItem3);

        UIEventListener.Get(BtnChange.gameObject).onClick = OnChangeClick;
        UIEventListener.Get(BtnConfirm.gameObject).onClick = OnConfirmClick;

        UIEventListener.Get(btnLevelReset.gameObject).onClick = OnLevelResetClick;

        // Colliders start enabled. The first drag release disables all of them, and after that
        // only a press re-enables the dragged item's column.
        ListGridCollider.ForEach(t => NGUITools.SetActive(t.gameObject, true));
    }

    private void addListener(List<GodStoneItem> listItem)
    {
        for (int i = 0, size = listItem.Count; i < size; i++)
        {
            listItem.Get(i).OnStonePress = OnSpecialStonePress;
            listItem.Get(i).OnStoneClick = OnStoneClick;
            listItem.Get(i).OnDragChange = OnDragChangeHandler;
            listItem.Get(i).OnDragAction = OnDragActionHandler;
        }
    }

    public void SetData(Pet pet)
    {
        // A null pet is still stored, and the method returns before touching the columns, so items
        // keep their previous display.
        Pet = pet;

        if (pet == null)
            return;
        {
            // Same rule as in OnConfirmClick. The player's level must be at least PetResetMinLevel
            // and the pet's level strictly above PetResetEnableMinLevel.
            UnityHelper.SetGOActive(btnLevelReset, LocalCache.Gamer.Level >= GlobalVar.PetResetMinLevel
                && Pet.Level > GlobalVar.PetResetEnableMinLevel);
        }

        ListSkillItem1 = (ListSkillItem1.OrderBy(t => t.Position)).ToList();
        ListSkillItem2 = (ListSkillItem2.OrderBy(t => t.Position)).ToList();
        ListSkillItem3 = (ListSkillItem3.OrderBy(t => t.Position)).ToList();

        renewStoneData(pet.Data.StoneDataList, pet.StoneList);


        RenewBtnStatus();
        renewGodItemStatus();
    }

    /// <summary>
    /// Builds one entry per slot definition. When the pet holds no stone at a position, Find yields
    /// the default value, so that entry's PetStone is empty.
    /// </summary>
    private void renewStoneData(List<PetStoneData> dataList, List<PetStone> stoneList)
    {
        List<PetStone_UI> listPetStone_UI = new List<PetStone_UI>();
        for (int i = 0, size = dataList.Count; i < size; i++)
        {
            PetStoneData stoneData = dataList[i];//仙石部位定义数据
            PetStone stone = stoneList.Find(s => s.Position == stoneData.Position);

            PetStone_UI petStoneUI = new PetStone_UI
            {
                PetStoneData = stoneData,//仙石部位定义数据
                PetStone = stone
            };
            listPetStone_UI.Add(petStoneUI);
        }
        bool hasLocked1 = renewStoneList(listPetStone_UI, StoneGearType.One, ListSkillItem1);
        bool hasLocked2 = renewStoneList(listPetStone_UI, StoneGearType.Two, ListSkillItem2);
        bool hasLocked3 = renewStoneList(listPetStone_UI, StoneGearType.Three, ListSkillItem3);

        // One locked slot anywhere, say in column 2, makes this false. That hides the drag root
        // and turns off smooth animation and inactive hiding on every grid.
        hasAllUnlocked = !(hasLocked1 || hasLocked2 || hasLocked3);

        UnityHelper.SetGOActive(dragAndDropRoot, hasAllUnlocked);

        ListGrid.ForEach(t => t.animateSmoothly = hasAllUnlocked);
        ListGrid.ForEach(t => t.hideInactive = hasAllUnlocked);
    }

    /// <summary>
    /// Filters the slots to one gear type, sorts them by position and hands the j-th to the j-th
    /// item. Returns true if any of those slots is locked.
    /// </summary>
    private bool renewStoneList(List<PetStone_UI> listStone, StoneGearType type, List<GodStoneItem> listItem)
    {
        bool hasLocked = false;
        List<PetStone_UI> currentListSort = (listStone.FindAll(t => t.PetStoneData.RequireGearType == type)).OrderBy(t => t.PetStoneData.Position).ToList();

        for (int j = 0, size = currentListSort.Count; j < size; j++)
        {
            PetStone_UI petStone_UI = currentListSort.Get(j);
            // A slot is locked when it names a nonzero quest and HasRewardedQuest is false for it.
            // A quest ID of 0 means no requirement.
            bool locked = petStone_UI.PetStoneData.RequireQuestID != 0 && (!QuestHelper.HasRewardedQuest(petStone_UI.PetStoneData.RequireQuestID));
            // With an empty column the items are not updated, but lock state is still counted.
            if (listItem.Count > 0)
                listItem.Get(j).SetData(petStone_UI, locked, Pet.PetID);

            hasLocked = locked ? true : hasLocked;
        }
        return hasLocked;
    }

    public void RenewBtnStatus()
    {
        bool isSystemLocked = SystemLockHelper.IsSystemLock(SystemType.GodChangeDestinyOrder, false);
        UnityHelper.SetGOActive(BtnChange, !isSystemLocked);
    }

    /// <summary>
    /// If edit mode was on when new data arrived, it is cancelled without sending anything.
    /// IsChangeing is already false when the items are told, so dragging is disabled.
    /// </summary>
    private void renewGodItemStatus()
    {
        if (IsChangeing)
        {

            IsChangeing = false;

            UnityHelper.SetGOActive(BtnChange, true);

            UnityHelper.SetGOActive(BtnConfirm, false);

            ListSkillItem1.ForEach(t => t.SetDragEnable(IsChangeing));
            ListSkillItem2.ForEach(t => t.SetDragEnable(IsChangeing));
            ListSkillItem3.ForEach(t => t.SetDragEnable(IsChangeing));
        }
    }

    /// <summary>
    /// Unknown stone IDs are ignored. A locked slot shows the required quest's name instead of
    /// opening the change panel.
    /// </summary>
    private void OnStoneClick(int stoneID,int position, bool hasNew)
    {
        StoneSource stoneSrc = SourceCache<StoneSource>.GetSource(stoneID);

        if (stoneSrc == null)
            return;

        PetStoneData stoneData = Pet.Data.StoneDataList.Find(s => s.Position == position);
        bool locked = stoneData.RequireQuestID != 0 && (!QuestHelper.HasRewardedQuest(stoneData.RequireQuestID));
        if (locked)
        {
            QuestSource questSrc = SourceCache<QuestSource>.GetSource(stoneData.RequireQuestID);
            UIManager.ShowMessage(this, string.Format(TranslationHelper.Translate("Msg_GodFinishQuestToUnlock"), questSrc.Name), false);
            return;
        }

        _godWindowController.OpenChangeContent(true, Pet, stoneID, position);
    }

    /// <summary>
    /// Releasing the press hides the tip. Pressing shows it with the slot's lock state and required
    /// quest.
    /// </summary>
    private void OnSpecialStonePress(int stoneID, int position, GameObject go, bool isPress)
    {
        StoneSource stoneSrc = SourceCache<StoneSource>.GetSource(stoneID);

        if (stoneSrc == null)
            return;

        if (!isPress)
        {
            Tip.Hide();
            return;
        }

        PetStoneData stoneData = Pet.Data.StoneDataList.Find(s => s.Position == position);
        StoneSource stoneLv1Src = SourceCache<StoneSource>.GetSource(stoneID);
        bool locked = stoneData.RequireQuestID != 0 && (!QuestHelper.HasRewardedQuest(stoneData.RequireQuestID));
        Tip.ShowStoneTip(stoneLv1Src, locked, stoneData.RequireQuestID, go, TipPosition.Crosswise);
    }

    private void OnChangeClick(GameObject go)
    {
        // Only the first click switches buttons and sets the flag. Repeated clicks just re-enable
        // dragging.
        if (!IsChangeing)
        {
            UnityHelper.SetGOActive(BtnChange, false);
            UnityHelper.SetGOActive(btnLevelReset, false);
            UnityHelper.SetGOActive(BtnConfirm, true);
            IsChangeing = true;
        }

        ListSkillItem1.ForEach(t => t.SetDragEnable(IsChangeing));
        ListSkillItem2.ForEach(t => t.SetDragEnable(IsChangeing));
        ListSkillItem3.ForEach(t => t.SetDragEnable(IsChangeing));
    }

    private void OnConfirmClick(GameObject go)
    {
        // The request is sent only when leaving edit mode. Dragging is disabled afterwards whether
        // or not the mode was on.
        if (IsChangeing)
        {
            IsChangeing = false;

            sendChangePosMsg();

            UnityHelper.SetGOActive(BtnChange, true);
            UnityHelper.SetGOActive(btnLevelReset, LocalCache.Gamer.Level >= GlobalVar.PetResetMinLevel 
               && Pet.Level > GlobalVar.PetResetEnableMinLevel);
            UnityHelper.SetGOActive(BtnConfirm, false);
        }

        ListSkillItem1.ForEach(t => t.SetDragEnable(IsChangeing));
        ListSkillItem2.ForEach(t => t.SetDragEnable(IsChangeing));
        ListSkillItem3.ForEach(t => t.SetDragEnable(IsChangeing));
    }

    private void OnLevelResetClick(GameObject go)
    {
        _godWindowController.OpenLevelResetContent(Pet);
    }


    private void OnDragChangeHandler(int petID, int targetPos, int fromPos, int stoneID)
    {
        if (hasAllUnlocked)
        {
            return;
        }
    }

    /// <summary>
    /// RecheckPosition runs on every item before Pet.StoneList is serialized, so the request
    /// carries the list as it stands after those checks. The server's answer arrives as the
    /// PetApplyStoneConfig event handled by GodWindowController.OnApplyStoneConfig.
    /// </summary>
    private void sendChangePosMsg()
    {
        if (Pet == null)
            return;

        ListSkillItem1.ForEach(t => t.RecheckPosition());
        ListSkillItem2.ForEach(t => t.RecheckPosition());
        ListSkillItem3.ForEach(t => t.RecheckPosition());

        List<string> paramList = new List<string>() { LocalCache.Gamer.GamerID.ToString(), Pet.PetID.ToString() };
        List<byte[]> data = new List<byte[]>
        {
            SerializationHelper.Serialize(LocalCache.Gamer.Passport),//验证码
            SerializationHelper.Serialize(Pet.StoneList),//当前的所有仙石信息
        };

        ClientHelper.SendRequestData((int)GameRequestType.PetApplyStoneConfig, paramList, data);
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.GodStoneSort);
    }

    /// <summary>
    /// On press, the dragged item's column collider is enabled and drop is disabled on the other
    /// two columns. For example, a Column 2 item enables collider 1 and blocks columns 1 and 3, so
    /// stones can only move within their own column. On release, all colliders are disabled and
    /// drop is re-enabled everywhere.
    /// </summary>
    private void OnDragActionHandler(GodStoneItem item, bool isPress)
    {
        if (isPress)
        {
            ListGridCollider.Get(item.Column - 1).enabled = true;
            if (item.Column == 1)
            {
                ListSkillItem2.ForEach(t => t.SetDragReleaseEnable(false));
                ListSkillItem3.ForEach(t => t.SetDragReleaseEnable(false));
            }
            else if (item.Column == 2)
            {
                ListSkillItem1.ForEach(t => t.SetDragReleaseEnable(false));
                ListSkillItem3.ForEach(t => t.SetDragReleaseEnable(false));
            }
            else if (item.Column == 3)
            {
                ListSkillItem1.ForEach(t => t.SetDragReleaseEnable(false));
                ListSkillItem2.ForEach(t => t.SetDragReleaseEnable(false));
            }
        }
        else
        {
            ListGridCollider.ForEach(t => t.enabled = false);

            ListSkillItem1.ForEach(t => t.SetDragReleaseEnable(true));
            ListSkillItem2.ForEach(t => t.SetDragReleaseEnable(true));
            ListSkillItem3.ForEach(t => t.SetDragReleaseEnable(true));
        }
    }


}
