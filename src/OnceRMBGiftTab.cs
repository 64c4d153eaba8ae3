/*
 * Shows one-time purchase gift packs as tabs, with the selected pack's name, bought status, price
 * and rewards split across two grids. RenewData marks each tab as bought or not and checks one
 * tab. The tab's change action calls renewCurrentData, which records the previous and current gift
 * ids and updates the reward panels. Left and right grid pairs each have their own icon lists.
 * PlayRewardAnim points curGrid1, curGrid2 and the current lists at one side before each
 * SetReward, so the _getIcon methods build icons under whichever side is current. Buying sends
 * CurrentGiftID to the controller.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;
using Destiny.Game;


	public class OnceRMBGiftTab : MonoBehaviour
	{
	    public List<OnceRMBGiftBtn> GiftBtnList;

	    public UILabel NameLabel;
	    public UILabel StatusLabel;
	    public ButtonBase BuyBtn;

	    public UIGrid L_Grid1;
	    public UIGrid L_Grid2;
	    public UIGrid R_Grid1;
	    public UIGrid R_Grid2;
	    public Animation rewardAnim;
	    /// <summary>
	    /// Set by PlayRewardAnim before each SetReward call; _getIcon1 and _getIcon2 parent new
	    /// icons under these.
	    /// </summary>
	    private UIGrid curGrid1;
	    private UIGrid curGrid2;

	    /// <summary>
	    /// Id shown before the latest change. 0 means nothing has been shown yet.
	    /// </summary>
	    private int lastGiftID;
	    public int CurrentGiftID;

	    private ActivityHallContent _controller;
	    private List<ItemIcon> l_list_reward1 = new List<ItemIcon>();
	    private List<ItemIcon> l_list_reward2 = new List<ItemIcon>();
	    private List<ItemIcon> r_list_reward1 = new List<ItemIcon>();
	    private List<ItemIcon> r_list_reward2 = new List<ItemIcon>();
	    /// <summary>
	    /// These point at either the left or the right lists, matching curGrid1 and curGrid2.
	    /// </summary>
	    private List<ItemIcon> cur_list_reward1 = new List<ItemIcon>();
	    private List<ItemIcon> cur_list_reward2 = new List<ItemIcon>();

	    public void SetController(ActivityHallContent controller)
	    {
	        _controller = controller;
	    }

	    void Start()
	    {
	        for (int i = 0, max = GiftBtnList.Count; i < max; i++)
	        {
	            TabButtonBase tb = GiftBtnList[i].GetComponent<TabButtonBase>();
	            tb.TabChangeAction = OnTabChange;
	        }
	        UIEventListener.Get(BuyBtn.gameObject).onClick = OnBuyClick;
	    }

	    private void ResetTabState()
	    {
	        for (int i = 0, max = GiftBtnList.Count; i < max; i++)
	        {
	            OnceRMBGiftBtn gBtn = GiftBtnList[i];
	            UIToggle t = gBtn.GetComponent<UIToggle>();

	            // Syncs each tab's toggled objects with its toggle's current value after RenewData
	            // has changed the Checked flags.
	            gBtn.GetComponent<UIToggledObjects>().Set(t.value);
	        }
	    }

	    public void RenewData(int openTab = -1)
	    {
	        OnceRMBGiftBtn firstNotBuyOne = null; // 第一个玩家还没有购买的礼包
	        for (int i = 0, max = GiftBtnList.Count; i < max; i++)
	        {
	            OnceRMBGiftBtn gBtn = GiftBtnList[i];
	            bool bought = LocalCache.Gamer.VIPData.OnceGiftList.IndexOf(gBtn.GiftID) >= 0;
	            OnceRMBGiftSource s = SourceCache<OnceRMBGiftSource>.GetSource(gBtn.GiftID);
	            gBtn.SetSource(s);
	            gBtn.SetBought(bought);
	            // The default is the first unbought pack in list order.
	            if (!bought && firstNotBuyOne == null)
	            {
	                firstNotBuyOne = gBtn;
	            }
	            gBtn.GetComponent<TabButtonBase>().Checked = false;
	        }

	        if (openTab >= 0)
	        {
	            // An explicit tab index overrides the default choice.
	            firstNotBuyOne = GiftBtnList.Get(openTab);
	        }

	        if (firstNotBuyOne == null)
	        {
	            // If every pack is bought, the first tab is chosen.
	            firstNotBuyOne = GiftBtnList[0];
	        }
	        // The loop above unchecked every tab, so this one ends up as the only checked tab.
	        firstNotBuyOne.GetComponent<TabButtonBase>().Checked = true;
	        ResetTabState();
	    }

	    private void renewCurrentData(int giftID)
	    {
	        // The previous id is kept so PlayRewardAnim can tell which way to slide.
	        lastGiftID = CurrentGiftID;
	        CurrentGiftID = giftID;
	        OnceRMBGiftSource s = SourceCache<OnceRMBGiftSource>.GetSource(giftID);
	        NameLabel.text = s.Name;
	        bool bought = LocalCache.Gamer.VIPData.OnceGiftList.IndexOf(giftID) >= 0;
	        StatusLabel.text = !bought ? TranslationHelper.Translate("Msg_GMGLBKHDYXWP") : TranslationHelper.Translate("Msg_NYGMGLB");
	        PlayRewardAnim();

	        // The ".00" format gives two decimals without a forced leading zero: 12 becomes
	        // "12.00" and 0.5 becomes ".50".
	        BuyBtn.Label.text = s.Cash.ToString(".00");
	        // A zero scale hides the buy button for bought packs without deactivating it.
	        BuyBtn.transform.localScale = !bought ? Vector3.one : Vector3.zero;
	    }

	    private void PlayRewardAnim()
	    {
	        // Reselecting the same gift leaves the panels as they are.
	        if (lastGiftID == CurrentGiftID)
	        {
	            return;
	        }
	        // On the first display, only the left side is filled and no animation plays.
	        if (lastGiftID == 0)
	        {
	            curGrid1 = L_Grid1;
	            curGrid2 = L_Grid2;
	            cur_list_reward1 = l_list_reward1;
	            cur_list_reward2 = l_list_reward2;
	            SetReward(CurrentGiftID);
	            return;
	        }

	        // A higher id puts the old rewards on the left and the new ones on the right before
	        // playing L2R. For example, going from 2 to 5 slides left to right, and the else
	        // branch mirrors this for a lower id.
	        if (CurrentGiftID > lastGiftID)
	        {
	            curGrid1 = L_Grid1;
	            curGrid2 = L_Grid2;
	            cur_list_reward1 = l_list_reward1;
	            cur_list_reward2 = l_list_reward2;
	            SetReward(lastGiftID);
	            curGrid1 = R_Grid1;
	            curGrid2 = R_Grid2;
	            cur_list_reward1 = r_list_reward1;
	            cur_list_reward2 = r_list_reward2;
	            SetReward(CurrentGiftID);
	            rewardAnim.Play("OnceRMBGiftTab_Reward_L2R");

	        }
	        else
	        {
	            curGrid1 = R_Grid1;
	            curGrid2 = R_Grid2;
	            cur_list_reward1 = r_list_reward1;
	            cur_list_reward2 = r_list_reward2;
	            SetReward(lastGiftID);
	            curGrid1 = L_Grid1;
	            curGrid2 = L_Grid2;
	            cur_list_reward1 = l_list_reward1;
	            cur_list_reward2 = l_list_reward2;
	            SetReward(CurrentGiftID);
	            rewardAnim.Play("OnceRMBGiftTab_Reward_R2L");
	        }
	    }

	    private void SetReward(int giftID)
	    {
	        OnceRMBGiftSource s = SourceCache<OnceRMBGiftSource>.GetSource(giftID);
	        List<ItemReward> rewardList = s.RewardList;
	        List<ItemReward> reward1 = new List<ItemReward>();
	        List<ItemReward> reward2 = new List<ItemReward>();
	        // The first grid gets the extra item when the count is odd: 5 rewards split 3 and 2, 4
	        // split 2 and 2, and 0 gives two empty lists.
	        if (rewardList.Count % 2 == 0)
	        {
	            reward1 = rewardList.GetRange(0, rewardList.Count / 2);
	            reward2 = rewardList.GetRange(rewardList.Count / 2, rewardList.Count / 2);
	        }
	        else
	        {
	            reward1 = rewardList.GetRange(0, rewardList.Count / 2 + 1);
	            reward2 = rewardList.GetRange(rewardList.Count / 2 + 1, rewardList.Count / 2);
	        }

	        // ReShow gets or creates icons through _getIcon1 and _getIcon2, which read the current
	        // lists and grids set just before.
	        UnityHelper.ReShow(cur_list_reward1, reward1, _getIcon1);
	        UnityHelper.ReShow(cur_list_reward2, reward2, _getIcon2);
	        curGrid1.Reposition();
	        curGrid2.Reposition();
	    }

	    private void OnTabChange(TabButtonBase tab)
	    {
	        int tabVal = tab.Value;
	        // Only a tab becoming checked is handled; unchecking is ignored.
	        if (tab.Checked)
	        {
	            renewCurrentData(tabVal);
	        }
	    }

	    private ItemIcon _getIcon1(int index)
	    {
	        // A new icon is created under curGrid1 at the local origin with unit scale and tips
	        // on. Scroller drag is turned off for reused icons as well.
	        ItemIcon iconCpn = UnityHelper.GetOrCreateNewComponent(cur_list_reward1, index, delegate
	        {
	            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/ItemIcon", 0f, 0f, 0f);
	            go.transform.parent = curGrid1.transform;
	            go.transform.localPosition = Vector3.zero;
	            go.transform.localScale = Vector3.one;

	            ItemIcon cpn = go.GetComponent<ItemIcon>();
	            cpn.ShowTip = true;
	            return cpn;
	        });
	        iconCpn.EnableScrollerDrag = false;
	        return iconCpn;
	    }

	    private ItemIcon _getIcon2(int index)
	    {
	        ItemIcon iconCpn = UnityHelper.GetOrCreateNewComponent(cur_list_reward2, index, delegate
	        {
	            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/ItemIcon", 0f, 0f, 0f);
	            go.transform.parent = curGrid2.transform;
	            go.transform.localPosition = Vector3.zero;
	            go.transform.localScale = Vector3.one;

	            ItemIcon cpn = go.GetComponent<ItemIcon>();
	            cpn.ShowTip = true;
	            return cpn;
	        });
	        iconCpn.EnableScrollerDrag = false;
	        return iconCpn;
	    }

	    private void OnBuyClick(GameObject go)
	    {
	        _controller.BuyOnceGiftReward(CurrentGiftID);
	    }
	}
