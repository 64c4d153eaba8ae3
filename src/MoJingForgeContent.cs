/*
 * Runs the MoJing forge panel. The player picks items from a list, filtered by rarity tab, into
 * formation slots. Once four slots are filled the forge request is sent, and the server reply
 * drives an effect followed by a delayed reward notice. List clicks and slot clicks both go
 * through renewFormationItem, which, unless it rejects the pick, ends by refreshing the preview,
 * the forge button and the lock marks. A selection is held in the slots, in mListChoosedItem and,
 * per tab while another tab is shown, in mChoosedMojingList, and these must agree.
 */
using Destiny.Core;
using Destiny.Game;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Destiny.Framework;
using UnityEngine;
using System;

public class MoJingForgeContent : EffectAnimator
{
    /// <summary>
    /// Formation slots. A slot counts as empty when its MoJingUnique is the empty string, and its
    /// index is where a cached pick is restored.
    /// </summary>
    public List<MoJingForgeFormationItem> listFormationItem;

    /// <summary>
    /// Preview of the forge result, fed the rarity and data of the filled slots.
    /// </summary>
    public MoJingForgeFormationNewItem newFormationItem;

    /// <summary>
    /// Rarity tabs; each tab's Value is cast to Rarity to choose the list that is shown.
    /// </summary>
    public List<TabButtonBase> listTabs;

    public UIGrid gridItemOuter;

    public UIScrollView mScroller;

    public CostValueButton btnForge;

    public ButtonBase btnDetail;

    /// <summary>
    /// The pending two-second reward delay; OnDisable uses it to deliver the reward at once instead
    /// of dropping it.
    /// </summary>
    Coroutine mRewardCoroutine;

    /// <summary>
    /// Forge result from the server, held until sendNewReward announces it and sets it back to
    /// null.
    /// </summary>
    Destiny.Game.MoJing mNewMoJing;

    /// <summary>
    /// Value of the selected tab, also used as the key for cached picks.
    /// </summary>
    int mTab = 1;

    void Start()
    {
        UIEventListener.Get(btnForge.gameObject).onClick = onForgeBtnClick;
        UIEventListener.Get(btnDetail.gameObject).onClick = (go) =>
            {
                Tip.ShowNormalTip(TranslationHelper.Translate("Msg_MJHCSM"), TranslationHelper.Translate("Msg_MJHCTIPS"), go, TipPosition.Crosswise);
            };

        // Each slot's OnItemAction sends a slot click to onFormationItemClick, which takes that
        // pick back out.
        int i = 0, cnt = listFormationItem.Count;
        for (; i < cnt; i++)
        {
            listFormationItem.Get(i).OnItemAction = onFormationItemClick;
        }
    }

    /// <summary>
    /// List items currently placed in a slot. The first entry supplies the rarity, rank and PvP
    /// flag that cost, locks and click checks compare against.
    /// </summary>
    List<MoJingForgeListItem> mListChoosedItem = new List<MoJingForgeListItem>();

    /// <summary>
    /// Pooled list items, reused by UnityHelper.ReShow through _getListItem.
    /// </summary>
    List<MoJingForgeListItem> listCacheItems = new List<MoJingForgeListItem>();

    /// <summary>
    /// Slot data saved per tab value when the player switches away, and restored by renewList.
    /// </summary>
    Dictionary<int, List<Destiny.Game.MoJing_UI>> mChoosedMojingList = new Dictionary<int, List<Destiny.Game.MoJing_UI>>();

    protected override void OnEnable()
    {
        base.OnEnable();

        ClientNotifier.GetInstance().Bind(this);

    }

    protected override void OnDisable()
    {
        base.OnDisable();

        ClientNotifier.GetInstance().Unbind(this);
		
		// If the reward delay is still running, the coroutine is stopped and the reward is sent
		// now. sendNewReward does nothing once mNewMoJing is null, so a handle left over from an
		// earlier forge only leads to a no-op.
		if (mRewardCoroutine != null)
        {
            StopCoroutine(mRewardCoroutine);
            sendNewReward();
        }

        // With the cache emptied, the next renewList finds no saved data and clears every slot.
        mChoosedMojingList.Clear();
        mListChoosedItem.Clear();
    }

    public void RenewData()
    {
        var t = listTabs.Find(tabItem => tabItem.Value == mTab);
        t.Checked = true;

        renewList(mTab);
    }

    void renewList(int tab)
    {
        var l = HeroUIHelper.GetMoJingListByRarity((Rarity)tab, 8, 4);

        UnityHelper.ReShow(listCacheItems, l, _getListItem);
        gridItemOuter.Reposition();
        mScroller.ResetPosition();

        // Saved entry i goes back into slot i, and its list item is marked chosen. An entry whose
        // item is no longer listed is removed from the saved data. Example: if slots 0 and 2 were
        // filled when leaving the tab, they were saved as two entries and return in slots 0 and 1.
        List<Destiny.Game.MoJing_UI> mySavedData = mChoosedMojingList.Get(mTab, null);
        if (mySavedData != null)
        {
            int len = mySavedData.Count;
            for (int i = 0; i < len; i++)
            {
                var mjData = mySavedData.Get(i);
                if (mjData == null) continue;
                var litem = listCacheItems.Find(t => t.MoJingUniqueID == mjData.UniqueID.ToString());
                if (litem != null)
                {
                    listFormationItem.Get(i).SetData(mjData);
                    litem.IsSelected = true;
                    mListChoosedItem.Add(litem);
                }
                else
                {
                    mySavedData.Remove(mjData);
                }
            }
        }
        else
        {
            // No saved picks exist for this tab, so every slot starts empty.
            listFormationItem.ForEach(t => t.Clear());
        }

        renewNewMJItem();
        renewForgeCost();
        renewMoJingLockedRank();
    }

    /// <summary>
    /// Toggles a list item: a chosen item is removed from its slot, otherwise the item goes into
    /// the first empty slot.
    /// </summary>
    void renewFormationItem(MoJingForgeListItem item)
    {
        if (mListChoosedItem.Has(t => t.MoJingUniqueID == item.MoJingUniqueID))
        {
            item.IsSelected = false;

            mListChoosedItem.RemoveAll(t => t.MoJingUniqueID == item.MoJingUniqueID);

            var formation = listFormationItem.Find(t => t.MoJingUnique == item.MoJingUniqueID);
            if (formation != null)
                formation.Clear();

            // When the last filled slot is emptied, every tab's Locked flag is cleared.
            if (!listFormationItem.Has(t => t.MoJingUnique != string.Empty))
            {
                int tabCount = listTabs.Count;
                for (int i = 0; i < tabCount; i++)
                {
                    var t = listTabs.Get(i);
                    t.Locked = false;
                }
            }
        }
        else
        {
            // Any filled slot fixes the rarity. A pick of another rarity is ignored and skips the
            // refresh calls below.
            var locketFormation = listFormationItem.Find(t => t.MoJingUnique != string.Empty);

            if (locketFormation != null && locketFormation.mMoJingData.Data.Rarity != item.myMojing.Data.Rarity)
            {
                return;
            }

            // When every slot is full, no slot is found and nothing is placed, but the refresh
            // still runs.
            var f = listFormationItem.Find(t => t.MoJingUnique == string.Empty);
            if (f != null)
            {
                f.SetData(item.myMojing);
                mListChoosedItem.Add(item);
                item.IsSelected = true;
            }
        }

        renewNewMJItem();
        renewForgeCost();
        renewMoJingLockedRank();
    }

    /// <summary>
    /// Removes the pick held by a clicked slot. An empty slot matches no chosen item and only
    /// triggers the refresh.
    /// </summary>
    void renewFormationItem(MoJingForgeFormationItem item)
    {
        var choosedItem = mListChoosedItem.Find(t => t.MoJingUniqueID == item.MoJingUnique);

        if (choosedItem != null)
        {
            choosedItem.IsSelected = false;

            mListChoosedItem.RemoveAll(t => t.MoJingUniqueID == item.MoJingUnique);
            item.Clear();
        }

        renewNewMJItem();
        renewForgeCost();
        renewMoJingLockedRank();
    }

    void renewNewMJItem()
    {
        var f = listFormationItem.Find(t => t.MoJingUnique != string.Empty);
        if (f != null)
            newFormationItem.SetRarity(f.mMoJingData.Data.Rarity);
        else
            newFormationItem.SetRarity(Rarity.Unknown);

        // Only slots holding data feed the preview, in slot order.
        var moJingSource = listFormationItem.Where(t => t.mMoJingData != null).Select(t => t.mMoJingData).ToList();
        newFormationItem.SetMoJingSource(moJingSource);
    }

    /// <summary>
    /// The cost comes from the first chosen item's rarity and rank, and only the first entry of the
    /// cost list is shown.
    /// </summary>
    void renewForgeCost()
    {
        var firstChoosedMoJing = mListChoosedItem.Find(t => t.MoJingUniqueID != string.Empty);
        if (firstChoosedMoJing != null)
        {
            var cost = FormulaHelper.GetMoJingForgeCost(firstChoosedMoJing.myMojing.Data.Rarity,
                firstChoosedMoJing.myMojing.Data.Rank);
            btnForge.RenewBtn(cost.Get(0), 0, true);
        }
        else
        {
            btnForge.RenewBtn(GameValueType.Money, 0, 0);
            btnForge.SetButtonEnable(false, false);
        }

        // The final enable keeps whatever state RenewBtn just left and also requires exactly four
        // chosen items, so three picks leave the button off.
        var isFull = mListChoosedItem.Count(t => t.MoJingUniqueID != string.Empty) == 4;
        btnForge.SetButtonEnable((btnForge.BtnBase.GetEnable && isFull), false);
    }

    /// <summary>
    /// Each list item gets the first pick's rank and PvP flag so it can mark itself locked; with
    /// nothing chosen, all items are unlocked.
    /// </summary>
    void renewMoJingLockedRank()
    {
        var firstChoosedMoJing = mListChoosedItem.Find(t => t.MoJingUniqueID != string.Empty);
        if (firstChoosedMoJing == null || firstChoosedMoJing.myMojing == null)
        {
            listCacheItems.ForEach(t => t.IsLocked = false);
            return;
        }

        var rank = firstChoosedMoJing.myMojing.Data.Rank;
        var isPVP = firstChoosedMoJing.myMojing.Data.IsPvP;
        int count = listCacheItems.Count;
        for (int i = 0; i < count; i++)
        {
            var t = listCacheItems.Get(i);
            t.RenewLockedRank(rank, isPVP);
        }
    }

    /// <summary>
    /// Saves only the filled slots, compacted in slot order, under the current mTab, then empties
    /// the slots and the picks. It must run before mTab changes, or the picks are stored under the
    /// new tab.
    /// </summary>
    void cacheChooseMoJing()
    {
        var fList = listFormationItem.Where(t => t.MoJingUnique != string.Empty).Select(t => t.mMoJingData).ToList();
        mChoosedMojingList.Renew(mTab, fList);

        listFormationItem.ForEach(t => t.Clear());
        mListChoosedItem.Clear();
    }

    public void OnTabChange(TabButtonBase tab)
    {
        // Calls for a tab that is not checked are ignored.
        if (!tab.Checked) return;

        cacheChooseMoJing();
        mTab = tab.Value;

        renewList(tab.Value);
    }


    void onMJItemClick(GameObject go)
    {
        MoJingForgeListItem t = go.GetComponent<MoJingForgeListItem>();

        if (t.myMojing == null)
            return;

        // Every pick after the first must match the first pick's rank and PvP flag; otherwise a
        // message is shown and nothing changes. The PvP message names the first pick's type.
        MoJingForgeListItem firstChoosedMoJing = mListChoosedItem.Find(f => f.MoJingUniqueID != string.Empty);
        if (firstChoosedMoJing != null && t.myMojing.Data.Rank != firstChoosedMoJing.myMojing.Data.Rank)
        {
            UIManager.ShowTransMessage(this, "Msg_MJHCBTTS1");
            return;
        }
        if (firstChoosedMoJing != null && t.myMojing.Data.IsPvP != firstChoosedMoJing.myMojing.Data.IsPvP)
        {
            UIManager.ShowMessage(this, string.Format(TranslationHelper.Translate("Msg_MJHCBTTS2"), !firstChoosedMoJing.myMojing.Data.IsPvP ? "PvE" : "PvP"));

            return;
        }

        renewFormationItem(t);
    }

    void onFormationItemClick(MoJingForgeFormationItem item)
    {
        renewFormationItem(item);
    }

    /// <summary>
    /// Pressing a list item shows its tip, and releasing it hides the tip.
    /// </summary>
    void onMJItemToopTip(GameObject go, bool isPress)
    {
        if (isPress)
        {
            MoJingForgeListItem item = go.GetComponent<MoJingForgeListItem>();
            if (item == null || item.myMojing == null)
                return;

            Tip.ShowMoJingTip(item.myMojing, null, item.gameObject, TipPosition.Crosswise);
        }
        else
        {
            Tip.Hide();
        }
    }

    void onForgeBtnClick(GameObject go)
    {
        var count = listFormationItem.Count(t => t.MoJingUnique != string.Empty);
        // Joins every slot's ID in slot order with semicolons, for example "a;b;c;d".
        // renewForgeCost enables the button only when four items are chosen.
        var mingjShor = string.Join(";", listFormationItem.Select(t => t.MoJingUnique).ToArray());

        ClientHelper.SendRequest(this, GameRequestType.ForgeMoJing, new object[] { mingjShor });
    }

    /// <summary>
    /// Plays the slot forge effect and the preview update, then holds the result for two seconds
    /// before announcing it.
    /// </summary>
    void executeForgeKeyEffect(Destiny.Game.MoJing moJing)
    {
        listFormationItem.ForEach(t => t.ExecuteForge());
        newFormationItem.RenewData();

        mNewMoJing = moJing;
        mRewardCoroutine = StartCoroutine(onEffectEnd());
    }

    IEnumerator onEffectEnd()
    {
        yield return new WaitForSeconds(2f);
        sendNewReward();
    }

    /// <summary>
    /// Announces the new item, clears the cached and live picks and the preview, then rebuilds the
    /// current tab through RenewData.
    /// </summary>
    void sendNewReward()
    {
        if (mNewMoJing != null)
        {
            var evt = new GameEvent();
            evt.addArgs(mNewMoJing);
            ClientNotifier.GetInstance().NotifyAll(GameLogType.GamerGainNewMoJing, evt);
            mNewMoJing = null;

            var CurList = mChoosedMojingList.Get(mTab, null);
            if (CurList != null)
            {
                CurList.Clear();
            }
            listFormationItem.ForEach(t => t.Clear());
            mListChoosedItem.Clear();
            newFormationItem.SetMoJingSource(new List<Destiny.Game.MoJing_UI>());

            RenewData();
        }
    }

    /// <summary>
    /// Reply to the forge request; argument 0 carries the new item.
    /// </summary>
    [Observer(GameLogType.MoJingForge)]
    public void OnForgeKeyReturn(GameEvent evt)
    {
        Destiny.Game.MoJing moJing = evt.GetObj<Destiny.Game.MoJing>(0);
        executeForgeKeyEffect(moJing);
    }

    /// <summary>
    /// Factory for ReShow. It reuses or creates the list item at index under the grid, wires the
    /// click and press-tooltip handlers, and resets the rotation.
    /// </summary>
    MoJingForgeListItem _getListItem(int index)
    {
        var item = UnityHelper.CreateComponent(listCacheItems, index, "UI/Components/Hero/MoJing/MoJingForgeListItem", gridItemOuter.transform);
        UIEventListener.Get(item.gameObject).onClick = onMJItemClick;
        UIEventListener.Get(item.gameObject).onTooltip = onMJItemToopTip;
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);

        return item;
    }
}
