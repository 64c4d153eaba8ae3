/*
 * Shows or hides one badge by scaling its transform to one or zero, with the Type field choosing
 * which game condition drives it. Start runs each group refresh once, and each group returns at
 * once unless Type belongs to it. Sub-checks return a bool that their parent ORs together, and
 * each sub-check also writes the scale when Type equals its own value, so one component can act as
 * a summary badge or a detail badge. Awake and OnDestroy register and unregister the control with
 * RedPointListener. OnDestroy also drops the NotifyManager actions and TimerManager shop tasks
 * that Start and the shop checks add.
 */
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RedPointControl : MonoBehaviour
{
	/// <summary>
	/// Chooses which check writes the scale; every refresh method compares against this value
	/// before touching mTrans.
	/// </summary>
	public RedPointTye Type;

	/// <summary>
	/// Optional; when set, clicking it hides this badge until some refresh sets the scale again.
	/// </summary>
	public GameObject ClickObj;
	/// <summary>
	/// Cache behind mTrans, filled on first access.
	/// </summary>
	private Transform _trans;

	/// <summary>
	/// Filled lazily by the IsYellow setter.
	/// </summary>
	private UISprite _spPoint;

    /// <summary>
    /// Shop found by the last CheckArenaShopRefresh call; the timer callback _refreshArenaShop
    /// reads its NextRefreshTime later.
    /// </summary>
    private Shop ArenaShop;
    /// <summary>
    /// Shop found by the last CheckVoidTestShopRefresh call, read later by the timer callback
    /// _refreshVoidShop.
    /// </summary>
    private Shop voidTestShop;

    void Awake()
	{
		// Registering in Awake puts this control in the listener before Start runs the first
		// refresh.
		RedPointListener.Instance.AddControl(this);
	}

    void Start()
    {
		if (ClickObj != null)
		{
			UIEventListener.Get(ClickObj).onClick += OnTargetClick;
		}
        // Runs ahead of the hero checks, which read the same LocalCache.Gamer.
        HeroHelper.RenewAbilityPoint(LocalCache.Gamer);
        // Each call below returns early unless Type belongs to its group, so only the matching
        // group writes the scale.
        RefreshHero();
        RefreshQuest();
        RefreshPet();
        CheckTowerNotify();
        RefreshExtraBtns();
        RefeshAssociation();
        RefreshFightBtn();
        AddTowerBubbleNotify();

        // Subscribed for every Type, but onLotteryNotify only re-runs RefeshAssociation, which
        // returns unless Type is Association.
        NotifyManager.Instance.AddAction(NotifyType.Shop_NormalLottery, onLotteryNotify);
        NotifyManager.Instance.AddAction(NotifyType.Shop_RMBlLottery, onLotteryNotify);
    }

    void OnDestroy()
    {
        // Undoes AddTowerBubbleNotify; it returns early for the same Types, so both sides cover
        // the same notifications.
        RemoveBubbleNotify();

        // The removal runs even when no shop task was ever added; the delegates match the ones
        // passed to AddTask.
        TimerManager.RemoveTask(_refreshArenaShop);
        TimerManager.RemoveTask(_refreshVoidShop);

        NotifyManager.Instance.RemoveAction(NotifyType.Shop_NormalLottery, onLotteryNotify);
        NotifyManager.Instance.RemoveAction(NotifyType.Shop_RMBlLottery, onLotteryNotify);

		if (RedPointListener.Instance != null)
		{
			RedPointListener.Instance.RemoveControle(this);
		}
    }

	void OnTargetClick(GameObject go)
	{
		// Hides the badge without changing any game state, so the next refresh can show it again.
		mTrans.localScale = Vector3.zero;
	}

    #region UI_左侧红点

    /// <summary>
    /// Lights when some unowned hero source is obtainable or when any owned hero has a per-hero red
    /// point. For example, no obtainable sources but one hero with an equip red point still gives
    /// true.
    /// </summary>
    public void RefreshHero()
    {
        if (Type != RedPointTye.HeroWhole)
        {
            return;
        }

        bool showRedPoint = false;

        // Tab tag 0 selects the source list; the result then goes through the not-owned or
        // obtainable filter.
        List<HeroSource> heroSourceList = HeroUIHelper.GetUnGetHeroSourcesByTabTag(LocalCache.Gamer.HeroList, 0);
        List<HeroSource> unHaveHeroSources = HeroUIHelper.GetUnGetOrCanGetFromHeroSource(heroSourceList, true);
        showRedPoint = unHaveHeroSources != null && unHaveHeroSources.Count > 0;

        List<Hero> gamerHeroList = LocalCache.Gamer.HeroList;
        // Every hero is checked with no early break. Type is HeroWhole here, so the per-hero scale
        // writes inside RefreshSingleHero do not fire.
        for (int i = 0; i < gamerHeroList.Count; i++)
        {
            showRedPoint = RefreshSingleHero(gamerHeroList[i]) ? true : showRedPoint;
        }

        if (Type == RedPointTye.HeroWhole)
        {
            mTrans.localScale = showRedPoint ? Vector3.one : Vector3.zero;
        }
    }

    /// <summary>
    /// ORs the equip, summary and ability checks for one hero, then forces false when the hero has
    /// IgnoreNotice. A null hero returns false before any scale write.
    /// </summary>
    public bool RefreshSingleHero(Hero hero)
    {
        bool a = false;
        if (hero == null)
        {
            return a;
        }
        bool heroEquip = SmithyUIHelper.IsHeroHasEquipRedPoint(hero); 
        a = heroEquip ? true : a;
        // Called even when equip is already true, so the summary and ability badges of a matching
        // Type are still updated.
        a = RefreshHeroSummary(hero) ? true : a;
        a = RefreshHeroAbility(hero) ? true : a;

        // Applied after the OR, so IgnoreNotice wins over every sub-check.
        if (hero.IgnoreNotice) a = false;

        if (Type == RedPointTye.HeroSingle)
        {
            mTrans.localScale = a ? Vector3.one : Vector3.zero;
        }
        return a;
    }

    /// <summary>
    /// ORs the role and life checks. Both sub-calls always run, so a HeroLife badge is refreshed
    /// through this path.
    /// </summary>
    public bool RefreshHeroSummary(Hero hero)
    {
        bool a = false;
        bool role = RefreshHeroRole(hero);
        a = role ? true : a;
        bool life = RefreshHeroLife(hero);
        a = life ? true : a;

        if (hero.IgnoreNotice) a = false;

        if (Type == RedPointTye.HeroSummary)
        {
            mTrans.localScale = a ? Vector3.one : Vector3.zero;
        }
        return a;
    }

    public bool RefreshHeroRole(Hero hero)
    {
        return false;
    }

    public bool RefreshHeroLife(Hero hero)
    {
        bool a = false;
        // Replaces the false initial value outright; only the life-chart lookup decides the result
        // before IgnoreNotice.
        a = HeroHelper.HeroHasNewLifeChartToLearn(hero.HeroID);

        if (hero.IgnoreNotice) a = false;

        if (Type == RedPointTye.HeroLife)
        {
            mTrans.localScale = a ? Vector3.one : Vector3.zero;
        }
        return a;
    }

    /// <summary>
    /// True when any ability in either the hero's own list or the role list can be upgraded. The
    /// HeroAbility system lock and IgnoreNotice then force false.
    /// </summary>
    public bool RefreshHeroAbility(Hero hero)
    {
        bool a = false;

        List<Ability_UI> abilityUiList = HeroUIHelper.ToAbilityUIList(hero);
        // Both loops scan every entry with no break, so the result is an OR over both lists.
        for (int i = 0; i < abilityUiList.Count; i++)
        {
            a = IsAbilityCanUpgrade(abilityUiList.Get(i)) ? true : a;
        }

        List<Ability_UI> roleAbilityUiList = HeroUIHelper.GetHeroRoleAbilityList(hero);
        for (int i = 0; i < roleAbilityUiList.Count; i++)
        {
            a = IsAbilityCanUpgrade(roleAbilityUiList.Get(i)) ? true : a;
        }

        if (SystemLockHelper.IsSystemLock(SystemType.HeroAbility))
        {
            a = false;
        }
        if (hero.IgnoreNotice) a = false;

        if (Type == RedPointTye.HeroAbility)
        {
            mTrans.localScale = a ? Vector3.one : Vector3.zero;
        }
        return a;
    }

    /// <summary>
    /// Returns false for null input or a missing hero or ability, and also for learn types other
    /// than Born and Book. Born abilities need an affordable next-level cost and must not be at
    /// max. Book abilities need enough money, the required items and a HeroBookAbilityTable entry.
    /// </summary>
    private bool IsAbilityCanUpgrade(Ability_UI abilityUi)
    {
        if (abilityUi == null || abilityUi.Hero == null || abilityUi.Ability == null)
        {
            return false;
        }

        bool flag = false;
        if (abilityUi.LearnType == AbilityLearnType.Born)
        {
            GameValue cost;
            // The cost covers one level step; an ability at level 3 is priced from 3 to 4.
            cost = FormulaHelper.GetAbilityUpgradeCost(abilityUi.Hero, abilityUi.AbilityID, abilityUi.Level, abilityUi.Level + 1);

            flag = GamerValidateHelper.ValidateCost(LocalCache.Gamer, cost);
            // Checked after the cost so a maxed ability is false even when the cost would
            // validate.
            flag = !abilityUi.IsMax && flag;
        }
        else if (abilityUi.LearnType == AbilityLearnType.Book)
        {
            List<Item> itemList;
            itemList = FormulaHelper.GetUpgradeAdvanceAbilityItem(abilityUi.Ability, abilityUi.Hero);

            int upgradeCost;
            upgradeCost = FormulaHelper.GetUpgradeAdvanceAbilityCost(abilityUi.Ability);

            // Money and items are both required; the && keeps one shortage enough to clear the
            // flag.
            flag = GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.Money, upgradeCost);

            flag = flag && ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, itemList);

            AbilitySource abilitySource;
            abilitySource = LocalCache.HeroBookAbilityTable.Get(abilityUi.AbilityID);

            // A missing table entry clears the flag no matter what the cost checks found.
            if (abilitySource == null)
            {
                flag = false;
            }
        }

        return flag;
    }

    public bool RefreshHeroFood(Hero hero)
    {
        return false;
    }
	
    public void RefreshUnGetHero(bool hasAction)
    {
        // Writes the scale from the caller's value without checking Type.
        mTrans.localScale = hasAction ? Vector3.one : Vector3.zero;
          }

    /// <summary>
    /// Accepts three quest Types but computes only the region result. Only QuestWhole is written
    /// here, because RefreshRegionQuest writes the QuestRegion badge itself before the QuestWindow
    /// lock below is applied.
    /// </summary>
    public void RefreshQuest()
    {
        if (Type != RedPointTye.QuestWhole && Type != RedPointTye.QuestDaily && Type != RedPointTye.QuestRegion)
        {
            return;
        }
        bool a = false;
        bool region = RefreshRegionQuest();
        a = region ? true : a;
        if (SystemLockHelper.IsSystemLock(SystemType.QuestWindow))
        {
            a = false;
        }
        if (Type == RedPointTye.QuestWhole)
        {
            mTrans.localScale = a ? Vector3.one : Vector3.zero;
        }
    }

    /// <summary>
    /// True at the first completed quest under the tag that is inside its time window. A quest
    /// whose StartTime is not before EndTime counts as having no window. Example: completed, Start
    /// 10:00, End 12:00, server time 13:00 gives false for that quest and the scan continues.
    /// </summary>
    private bool RefreshQuestComplete(int tag)
    {
        List<QuestProgress> showDataList = QuestHelper.GetQuestListByTag(tag);
        DateTime now = TimeHelper.GetServerTime();

        bool flag = false;

        for (int i = 0; i < showDataList.Count; i++)
        {
            QuestProgress item = showDataList[i];

            if (item.HasComplete)
            {
                // The window is only enforced when StartTime < EndTime; otherwise the else branch
                // accepts the quest.
                if (item.Data.StartTime < item.Data.EndTime && !now.IsBetween(item.Data.StartTime, item.Data.EndTime))
                {
                    //不在时间内
                    flag = false;
                }
                else
                {
                    flag = true;
                    break;
                }
            }
        }
        return flag;
    }

    /// <summary>
    /// True when any quest listed under the tag has its SourceID in LocalCache.NewQuestList; stops
    /// at the first hit.
    /// </summary>
    private bool RefreshQuestHasNew(int tag)
    {
        List<QuestProgress> list = QuestHelper.GetQuestListByTag(tag);
        bool flag = false;

        for (int i = 0; i < list.Count; i++)
        {
            QuestProgress item = list[i];

            if (LocalCache.NewQuestList.IndexOf(item.SourceID) != -1)
            {
                flag = true;
                break;
            }
        }

        return flag;
    }

    /// <summary>
    /// Keeps Drama and DramaBranch quests that are not yet rewarded, can be accepted and are not
    /// hidden in the panel; any survivor lights the badge.
    /// </summary>
    public bool RefreshRegionQuest()
    {
        // Null entries are filtered out here, so the RemoveAll lambdas below can read q's members
        // directly.
        List<QuestSource> regionQuests = SourceCache<QuestSource>.GetSourceList().Where(q => q != null && (q.Type == QuestType.Drama || q.Type == QuestType.DramaBranch)).ToList();
        regionQuests.RemoveAll(q => QuestHelper.HasRewardedQuest(q.QuestID));
        regionQuests.RemoveAll(q => !QuestHelper.CanAccept(q));
        regionQuests.RemoveAll(q => q.IsHideInPanel);
        bool hasNewQuest = regionQuests.Count > 0;

        if (Type == RedPointTye.QuestRegion)
        {
            mTrans.localScale = hasNewQuest ? Vector3.one : Vector3.zero;
        }

        return hasNewQuest;
    }

    /// <summary>
    /// True when any daily activity group reports a reward. Null activity data leaves it false.
    /// </summary>
    public bool RefreshQuestDaily()
    {
        bool flag = false;
        if (LocalCache.Gamer.DailyActivityData.Data != null)
        {
            flag = LocalCache.Gamer.DailyActivityData.Data.GroupList.Has(t => t.IsDailyActivityReward());
        }
        
        if (Type == RedPointTye.QuestDaily)
        {
            mTrans.localScale = flag ? Vector3.one : Vector3.zero;
        }
       
        return flag;
    }

    public bool RefreshQuestPrestige()
    {
        return false;
    }

    public bool RefreshAchievement()
    {
        // Tag 2 is scanned for a completed, in-window quest, and the QuestTabAchievement lock then
        // clears the result.
        bool flag = RefreshQuestComplete(2);
        flag = flag && !SystemLockHelper.IsSystemLock(SystemType.QuestTabAchievement);
        if (Type == RedPointTye.QuestAchievement)
        {
            mTrans.localScale = flag ? Vector3.one : Vector3.zero;
        }
        return flag;
    }

    /// <summary>
    /// Checks destiny, level-up and rune state for the pet in the Normal formation. All three calls
    /// run, so their own-Type badges update too, before the PetWindow lock can clear the Pet badge.
    /// </summary>
    public void RefreshPet()
    {
        if (Type != RedPointTye.Pet)
        {
            return;
        }
        bool a = false;
        int petID = FormationHelper.GetFormationPet(LocalCache.Gamer, FormationType.Normal);
        // A formation without a pet reports 0; pet 1 is checked instead. For example,
        // GetFormationPet returning 0 gives petID 1, while 7 stays 7.
        petID = petID == 0 ? 1 : petID;
        bool destiny = RefreshPetDestiny(petID);
        a = destiny ? true : a;
        bool levelUp = RefreshPetLevelUp(petID);
        a = levelUp ? true : a;
        bool rune = RefreshPetRune(petID);
        a = rune ? true : a;
        if (SystemLockHelper.IsSystemLock(SystemType.PetWindow))
        {
            a = false;
        }
        if (Type == RedPointTye.Pet)
        {
            mTrans.localScale = a ? Vector3.one : Vector3.zero;
        }
    }

    /// <summary>
    /// Writes no scale; it only feeds RefreshPet. The default -1 is passed through to PetHelper as
    /// is.
    /// </summary>
    public bool RefreshPetLevelUp(int petID = -1)
    {
        bool flag = false;

        // Keeps false when GodLevelUp is locked or items are short; true only when both pass.
        flag = SystemLockHelper.IsSystemLock(SystemType.GodLevelUp) || !PetHelper.HasEnoughItemToLevelUp(petID) ? flag : true;

        return flag;
    }

    /// <summary>
    /// True when PetHelper reports a new stone to equip for the pet; it also sets the PetDestiny
    /// badge.
    /// </summary>
    public bool RefreshPetDestiny(int petID = -1)
    {
        bool flag = false;
        flag = PetHelper.HasNewStoneToEquip(petID)? true: flag;

        if (Type == RedPointTye.PetDestiny)
        {
            mTrans.localScale = flag ? Vector3.one : Vector3.zero;
        }
        return flag;
    }

    /// <summary>
    /// True when PetHelper reports a new rune to learn; it also sets the PetRune badge.
    /// </summary>
    public bool RefreshPetRune(int petID = -1)
    {
        bool flag = false;
        flag = PetHelper.HasNewRuneToLearn(petID)? true: flag;

        if (Type == RedPointTye.PetRune)
        {
            mTrans.localScale = flag ? Vector3.one : Vector3.zero;
        }
        return flag;
    }
    #endregion

    #region UI_右侧红点

    /// <summary>
    /// Tower badges subscribe OnNotifyAction to every NotifyType except Unkown and Remove_Bubble.
    /// Remove_Bubble goes to onRemoveNotify instead, so one notification can light the badge while
    /// only a full recheck can clear it.
    /// </summary>
    private void AddTowerBubbleNotify()
    {
        if (Type != RedPointTye.Tower)
        {
            return;
        }
        // Enum.GetValues lists the declared values, so a new NotifyType member is subscribed
        // without editing this loop.
        Array nTypeValues = Enum.GetValues(typeof(NotifyType));
        for (int i = 0; i < nTypeValues.Length; i++)
        {
            NotifyType nType = (NotifyType)nTypeValues.GetValue(i);
            if (nType == NotifyType.Unkown || nType == NotifyType.Remove_Bubble)
            {
                continue;
            }
            NotifyManager.Instance.AddAction(nType, OnNotifyAction);
        }
        NotifyManager.Instance.AddAction(NotifyType.Remove_Bubble, onRemoveNotify);
    }

    /// <summary>
    /// Must skip exactly the same values as AddTowerBubbleNotify so each added action is removed.
    /// </summary>
    private void RemoveBubbleNotify()
    {
        if (Type != RedPointTye.Tower)
        {
            return;
        }
        Array nTypeValues = Enum.GetValues(typeof(NotifyType));
        for (int i = 0; i < nTypeValues.Length; i++)
        {
            NotifyType nType = (NotifyType)nTypeValues.GetValue(i);
            if (nType == NotifyType.Unkown || nType == NotifyType.Remove_Bubble)
            {
                continue;
            }
            NotifyManager.Instance.RemoveAction(nType, OnNotifyAction);
        }
        NotifyManager.Instance.RemoveAction(NotifyType.Remove_Bubble, onRemoveNotify);
    }

    /// <summary>
    /// Lights the Tower badge at once for any incoming notification, except lottery and prestige
    /// ones or while the Tower system is locked. It never hides the badge; that happens in
    /// CheckTowerNotify.
    /// </summary>
    private void OnNotifyAction(NotifyType nType, object obj)
    {
        if (nType == NotifyType.Remove_Bubble)
        {
            return;
        }
        //UI上有冒泡, 说明可以弹出,真的删除应该是onRemoveNotify()里面

        if (!isActiveAndEnabled) return;

        renewLottery();

        if (Type != RedPointTye.Tower)
        {
            return;
        }
        // These are the same types CheckTowerNotify skips, so they can neither light nor keep the
        // Tower badge.
        if (nType == NotifyType.Shop_NormalLottery
            || nType == NotifyType.Shop_RMBlLottery
            || nType == NotifyType.Prestige_Reward)
        {
            return;
        }
        if (SystemLockHelper.IsSystemLock(SystemType.Tower))
        {
            return;
        }
        mTrans.localScale = Vector3.one;
    }

    private void onRemoveNotify(NotifyType nType, object arg)
    {
        //都消失了才消失
        CheckTowerNotify();
    }

    /// <summary>
    /// 刷新RedPointTye.Tower红点
    /// </summary>
    private void CheckTowerNotify()
    {
        // Scans every BubbleSource with a known type and ORs BubbleManager's state for each one.
        // Excluded types and rooms that are not open are skipped.
        if (Type != RedPointTye.Tower)
        {
            return;
        }

        bool hasAction = false;
        // The Unkown filter here matches the type skipped when subscribing.
        List<BubbleSource> bubbleSourcesList = SourceCache<BubbleSource>.GetSourceList().Where(t => t.Type != NotifyType.Unkown).ToList();
        int btnCount = bubbleSourcesList.Count;
        for (int i = 0; i < btnCount; i++)
        {
            BubbleSource bubbleSource = bubbleSourcesList.Get(i);
            

            //不显示设置的遗忘通知
            if (bubbleSource.Type == NotifyType.Smithy_Forgin
                //不显示设置的铸造通知
                || bubbleSource.Type == NotifyType.Smithy_Refine
                //不显示设置的抽卡通知
                || bubbleSource.Type == NotifyType.Shop_RMBlLottery
                || bubbleSource.Type == NotifyType.Shop_NormalLottery
                //不显示设置的声望领取通知,不然红点不会消失
                || bubbleSource.Type == NotifyType.Prestige_Reward)
            {
                continue;
            }

            // A bubble for a room that is not open cannot light the badge even if BubbleManager
            // still reports it.
            if (!TowerManager.IsRoomOpened(bubbleSource.RoomTyp))
            {
                //功能未开启,bubble无效
                continue;
            }

            // No break, so every remaining source is queried; one active bubble is enough.
            hasAction = BubbleManager.Instance.CheckNotify(bubbleSource.Type) ? true : hasAction;
        }

        // Uses Unity's object truth test, so a destroyed transform is skipped instead of written.
        if (mTrans)
        {
            mTrans.localScale = hasAction ? Vector3.one : Vector3.zero;
        }
    }


    #endregion

    #region UI_好友
    /// <summary>
    /// 刷新好友系统其他按钮(信息,奖励,成就,防守)
    /// </summary>
    public void RefreshExtraBtns()
    {
        // Only the social apply check feeds the ExtraButton badge; the SocialApply badge is
        // written inside RefreshSocialApply.
        if (Type != RedPointTye.ExtraButton && Type != RedPointTye.SocialApply)
        {
            return;
        }
        bool contactRed = RefreshSocialApply();

        if (Type == RedPointTye.ExtraButton)
        {
            mTrans.localScale = contactRed ? Vector3.one : Vector3.zero;
        }
    }

    /// <summary>
    /// 好友申请
    /// </summary>
    private bool RefreshSocialApply()
    {
        // Returns false while Social is locked. Without loaded social data it falls back to the
        // cached RedPointTable flag. With data it lights for pending applications, and, while
        // chest reward times are below the limit, for any gift not yet accepted or for friend
        // points at the maximum.
        bool showRedPoint = false;
        if (SystemLockHelper.IsSystemLock(SystemType.Social))
        {
            return showRedPoint;
        }
        if (!LocalCache.Gamer.SocialData.HasData)
        {
            bool hasRed = LocalCache.Gamer.RedPointTable.Get(RedPointSystemType.Social, false);
            showRedPoint = hasRed;
        }
        else
        {
            List<SocialGamer> socialGamers = LocalCache.Gamer.SocialData.FriendApplyList;
            showRedPoint = socialGamers.Count > 0;

			GamerSocialData socialData = LocalCache.Gamer.SocialData;
			// Example: limit 3 and 2 chests taken, so gifts and points are checked; at 3 taken
			// this block is skipped and only applications count.
			if(socialData.RewardFriendPointChestTimes < GlobalVar.SocialFriendPointChestRewardTimes)
			{
				List<Guid> giftList = socialData.GiftList;
				List<Guid> acceptedGiftList = socialData.AcceptGiftList;
				// Scans received gifts and stops at the first one missing from the accepted list.
				for(int i=0;i<giftList.Count;i++)
				{
					Guid id = giftList.Get(i);
					if(!acceptedGiftList.Contains(id))
					{
						showRedPoint = true;
						break;
					}
				}
                if (socialData.RewardFriendPoint >= GlobalVar.SocialFriendPointMax)
                {
                    showRedPoint = true;
                }
			}
        }
        if (Type == RedPointTye.SocialApply)
        {
            mTrans.localScale = showRedPoint ? Vector3.one : Vector3.zero;
        }
        return showRedPoint;
    }
    #endregion

    #region UI_协会
    /// <summary>
    /// 刷新协会
    /// </summary>
    public void RefeshAssociation()
    {
        if (Type != RedPointTye.Association)
        {
            return;
        }
        // The || short-circuits, so the guild checks run only while nothing earlier has lit the
        // badge.
        bool canShow = renewLottery();
        canShow = canShow || RefreshGuildHelp();
        canShow = canShow || RefreshGuildDonate();
        mTrans.localScale = canShow ? Vector3.one : Vector3.zero;
    }

    private bool renewLottery()
    {
        // True when either lottery bubble is active in BubbleManager.
        bool canShow = BubbleManager.Instance.CheckNotify(NotifyType.Shop_NormalLottery) || BubbleManager.Instance.CheckNotify(NotifyType.Shop_RMBlLottery);
        return canShow;
    }

    private void onLotteryNotify(NotifyType nType, object obj)
    {
        RefeshAssociation();
    }

    /// <summary>
    /// 公会红心
    /// </summary>
    public bool RefreshGuildHelp()
    {
        bool showRedPoint = false;
        if (GuildCache.Instance.HasGuild)
        {
            DateTime nextTime = LocalCache.Gamer.GuildData.NextWantDate;
            if (nextTime <= TimeHelper.Now)
            {
                bool isCanHelp = false;
                List<ItemSource> sourceList = TreasuremapCache.Instance.ListTreasuremaps;
                // A null map list gives zero iterations instead of a null dereference.
                for (int i = 0, iMax = sourceList != null ? sourceList.Count : 0; i < iMax; i++)
                {
                    // Builds item records carrying the owned count of each non-null material, so
                    // the check below asks whether any material is held at all.
                    List<Item> itemList = sourceList.Get(i).MaterialList.Where(t => t != null).Select(t => new Item(t.ItemID, ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, t.ItemID))).ToList();
                    isCanHelp = !itemList.Has(t => t.Number > 0) ? isCanHelp : true;
                }
                // With no guild detail loaded, level 1 is used to look up the daily maximum.
                int max = GuildUIHelper.GetMaxDailyWantTimes(GuildCache.Instance.MyGuildDetail == null ? 1 : GuildCache.Instance.MyGuildDetail.Level);
                int remain = max - LocalCache.Gamer.GuildData.DailyWantTimes;
                showRedPoint = isCanHelp && remain > 0;
            }
        }
        if (Type == RedPointTye.GuildWant)
        {
            mTrans.localScale = showRedPoint ? Vector3.one : Vector3.zero;
        }

        return showRedPoint;
    }

    /// <summary>
    /// 公会捐献
    /// </summary>
    public bool RefreshGuildDonate()
    {
        // True when the gamer has a guild and DonateDate is not in the future.
        bool showRedPoint = false;
        if (GuildCache.Instance.HasGuild)
        {
            DateTime donateData = LocalCache.Gamer.GuildData.DonateDate;
            if (donateData <= TimeHelper.Now)
            {
                showRedPoint = true;
            }
        }
        if (Type == RedPointTye.GuildWant && mTrans != null)
        {
            mTrans.localScale = showRedPoint ? Vector3.one : Vector3.zero;
        }
        return showRedPoint;
    }
	#endregion

    #region UI_竞技场
    /// <summary>
    /// 刷新竞技场商店,竞技场
    /// </summary>
    public void RefreshFightBtn()
    {
        if (Type != RedPointTye.FightBtn && Type != RedPointTye.TreasureMap && Type != RedPointTye.Arena && Type != RedPointTye.VoidTest && Type != RedPointTye.VoidTestShop && Type != RedPointTye.ArenaShop && Type != RedPointTye.ArenaReward && Type!=RedPointTye.ArenaWinBoxReward)
        {
            return;
        }
        bool fightBtnRed = RefreshArena();
        fightBtnRed = RefreshTreasureMap() ? true : fightBtnRed;
        fightBtnRed = RefreshVoidTest() ? true : fightBtnRed;
        // One unlocked system among Copy, Arena, Treasuremap and VoidTest keeps the combined
        // result.
        bool isFightActive = !SystemLockHelper.IsSystemLock(SystemType.Copy) || !SystemLockHelper.IsSystemLock(SystemType.Arena) || !SystemLockHelper.IsSystemLock(SystemType.Treasuremap) || !SystemLockHelper.IsSystemLock(SystemType.VoidTest);
        if (!isFightActive)
        {
            fightBtnRed = false;
        }
        if (Type == RedPointTye.FightBtn)
        {
            // Written last, so it replaces any FightBtn scale written by the sub-checks above.
            mTrans.localScale = fightBtnRed ? Vector3.one : Vector3.zero;
        }
    }

    /// <summary>
    /// Returns false while Treasuremap is locked. Without loaded map data it uses the cached
    /// RedPointTable flag; otherwise any finished map or any treasure with enough fragments lights
    /// it.
    /// </summary>
    public bool RefreshTreasureMap()
    {
        bool flag = false;
        if (SystemLockHelper.IsSystemLock(SystemType.Treasuremap))
        {
            return flag;
        }
        if (!LocalCache.Gamer.TreasuremapData.HasData)
        {
            bool hasRed = LocalCache.Gamer.RedPointTable.Get(RedPointSystemType.TreasureMap, false);
            flag = hasRed;
        }
        else
        {
            List<TreasuremapDisplay> items = LocalCache.Gamer.TreasuremapData.MapDisplayList.Where(t => t.Status == TreasuremapGamerStatus.Done).ToList();
            flag = items.Count > 0;

            List<ItemSource> fragmentSources = TreasuremapCache.Instance.ListTreasuremaps.Where(t => TreasureHelper.IsTreasureFragEnough(t)).ToList();
            flag = fragmentSources.Count > 0 ? true : flag;
        }

        if (Type == RedPointTye.TreasureMap || Type == RedPointTye.FightBtn)
        {
            mTrans.localScale = flag ? Vector3.one : Vector3.zero;
        }
        return flag;
    }

    /// <summary>
    /// 同竞技场商店
    /// </summary>
    /// <returns></returns>
    public bool RefreshArena()
    {
        bool flag = false;
        if (SystemLockHelper.IsSystemLock(SystemType.Arena))
        {
            return flag;
        }
        GamerArenaData data = LocalCache.Gamer.ArenaData;
        if (data == null)
        {
            ClientHelper.SendRequest(this, GameRequestType.ArenaQuery);
        }
        else
        {
            // Example: DailyChallengeTimes 0 gives true at once; 2 falls through to the win-reward
            // count.
            flag = data.DailyChallengeTimes <= 0;
            if (!flag)
            {
                int winRewardNum = ArenaHelper.GetArenaDailyWinRewardNum();
                flag = winRewardNum > 0;
            }
            // Both helpers are always called, so the ArenaReward and ArenaWinBoxReward badges stay
            // current even when the flag is already true.
            flag = _refreshAreanReward()?true:flag;
            flag = _refreshArenaWinBoxReward() ? true : flag;
		}
		
        if (Type == RedPointTye.Arena)
        {
            mTrans.localScale = flag ? Vector3.one : Vector3.zero;
        }
        if (!flag)
        {
            // The shop state is checked only when nothing else lit the badge, and it is not part
            // of the returned value.
            CheckArenaShopRefresh();
        }
        return flag;
    }

    /// <summary>
    /// Looks up the Arena ShopSource, with shop ID 0 when none exists. A missing shop falls back to
    /// the cached RedPointTable flag. Time left schedules _refreshArenaShop; no time left lights
    /// the badge.
    /// </summary>
    public void CheckArenaShopRefresh()
    {
        if (Type != RedPointTye.Arena && Type != RedPointTye.FightBtn && Type != RedPointTye.ArenaShop)
        {
            return;
        }
        ShopSource arenaSource = SourceCache<ShopSource>.GetSourceList().Find(s => s.Type == ShopType.Arena);
        int shopId = arenaSource != null ? arenaSource.ShopID : 0;
        Shop shop = ShopHelper.GetShop(shopId);
        ArenaShop = shop;

        if (shop == null)
        {
            bool hasRed = LocalCache.Gamer.RedPointTable.Get(RedPointSystemType.ArenaShop, false);
            mTrans.localScale = hasRed ? Vector3.one : Vector3.zero;
            return;
        }
        if (shop != null)
        {
            // The int cast drops any fraction, so a remainder below one unit counts as already
            // due.
            int remain = (int)TimeHelper.GetRemainTime(shop.NextRefreshTime);
            if (remain > 0)
            {
                // The callback only lights the ArenaShop Type, so Arena and FightBtn badges are
                // not changed by the timer.
                TimerManager.AddTask(remain, _refreshArenaShop);
            }
            else
            {
                mTrans.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Timer callback for the arena shop. It can only show the badge, and only for the ArenaShop
    /// Type, once the stored shop's refresh time has passed.
    /// </summary>
    private void _refreshArenaShop()
    {
        if (ArenaShop != null)
        {
            int remain = (int)TimeHelper.GetRemainTime(ArenaShop.NextRefreshTime);
            if (remain <= 0 && Type == RedPointTye.ArenaShop)
            {
                mTrans.localScale = Vector3.one; 
            }
        }
    }

    /// <summary>
    /// Looks at ArenaBestRank rewards with a non-negative SourceVersion. True when any of them is
    /// not yet taken and the best rank is not above its CompareValue. Example: best rank 5
    /// qualifies for CompareValue 10 but not for CompareValue 3.
    /// </summary>
    private bool _refreshAreanReward()
    {
        ArenaGamerData shadowData = LocalCache.Gamer.ArenaShadowData;
        GamerArenaData data = LocalCache.Gamer.ArenaData;
        if (data == null || shadowData == null)
        {
            return false;
        }
        // The OrderBy does not change the Has result, which checks every entry.
        List<RewardSource> bestList = SourceCache<RewardSource>.GetSourceList().Where(t => t.SourceVersion >= 0 && t.Type == RewardType.ArenaBestRank).OrderBy(t=>RewardHelper.IsRewardGetted(t.RewardID)).ToList();
        int mBestRank = data != null ? data.BestNormalGroupRank : 0;
        bool flag = bestList.Has(t => !RewardHelper.IsRewardGetted(t.RewardID) && !(mBestRank > t.CompareValue));

        if (Type == RedPointTye.ArenaReward)
        {
            mTrans.localScale = flag ? Vector3.one : Vector3.zero;
        }
        return flag;
    }

    /// <summary>
    /// Needs both arena data objects loaded; true when ArenaHelper reports at least one daily win
    /// reward.
    /// </summary>
    private bool _refreshArenaWinBoxReward()
    {
        bool flag = false;
        ArenaGamerData shadowData = LocalCache.Gamer.ArenaShadowData;
        GamerArenaData data = LocalCache.Gamer.ArenaData;
        if (data == null || shadowData == null)
        {
            return flag;
        }
        int num = ArenaHelper.GetArenaDailyWinRewardNum();
        flag = num > 0;
        if (Type == RedPointTye.ArenaWinBoxReward)
        {
            mTrans.localScale = flag ? Vector3.one : Vector3.zero;
        }
        return flag;
    }
    #endregion

    #region 虚空秘境
    /// <summary>
    /// 刷新魔塔试炼入口,鬼王秘境进入虚空秘境商店
    /// </summary>
    /// <returns></returns>
    public bool RefreshVoidTest()
    {
        bool flag = false;
        if (SystemLockHelper.IsSystemLock(SystemType.VoidTest))
        {
            return flag;
        }
        GamerVoidTestData data = LocalCache.Gamer.VoidTestData;
        if (data == null)
        {
            bool hasRed = LocalCache.Gamer.RedPointTable.Get(RedPointSystemType.VoidTest, false);
            flag = hasRed;
        }
        else
        {
            flag = data.CompleteFloor == 0;
        }
        // The || skips the shop check when the flag is already true, so no shop timer is scheduled
        // in that case.
        flag = flag || CheckVoidTestShopRefresh();

        if (Type == RedPointTye.VoidTest)
        {
            mTrans.localScale = flag ? Vector3.one : Vector3.zero;
        }
        return flag;
    }

    /// <summary>
    /// Does nothing for Types other than VoidTest and VoidTestShop. A due shop lights the badge for
    /// either Type; a pending shop schedules _refreshVoidShop and returns false. A missing shop
    /// uses the cached flag, which can light the badge but never hides it.
    /// </summary>
    public bool CheckVoidTestShopRefresh()
    {
        if (Type != RedPointTye.VoidTest && Type != RedPointTye.VoidTestShop)
        {
            return false;
        }
        ShopSource voidSource = SourceCache<ShopSource>.GetSourceList().Find(s => s.Type == ShopType.VoidTest);
        int shopId = voidSource != null ? voidSource.ShopID : 0;
        Shop shop = ShopHelper.GetShop(shopId);
        voidTestShop = shop;
        if (shop != null)
        {
            int remain = (int)TimeHelper.GetRemainTime(shop.NextRefreshTime);
            if (remain > 0)
            {
                TimerManager.AddTask(remain, _refreshVoidShop);
                return false;
            }
            // Writes for both accepted Types, unlike the timer callback, which only writes for
            // VoidTestShop.
            mTrans.localScale = Vector3.one;
            return true;
        }
        else
        {
            bool hasRed = LocalCache.Gamer.RedPointTable.Get(RedPointSystemType.VoidTestShop, false);

            if (hasRed)
            {
                mTrans.localScale = Vector3.one;
            }
            return hasRed;
        }
    }

    /// <summary>
    /// Timer callback for the void-test shop. It can only show the badge, and only for the
    /// VoidTestShop Type, once the stored shop's refresh time has passed.
    /// </summary>
    private void _refreshVoidShop()
    {
        if (voidTestShop != null)
        {
            int remain = (int)TimeHelper.GetRemainTime(voidTestShop.NextRefreshTime);
            if (remain <= 0 && Type == RedPointTye.VoidTestShop)
            {
                mTrans.localScale = Vector3.one;
            }
        }
    }
    #endregion


    /// <summary>
    /// Lazily caches the component's transform; Unity's null check also refetches it if the cached
    /// reference is destroyed.
    /// </summary>
    public Transform mTrans
    {
        get
        {
            if (_trans == null)
            {
                _trans = transform;
            }
            return _trans;
        }
    }



    /// <summary>
    /// Write-only switch between the yellow and red sprite names. It fetches the UISprite on first
    /// use and does nothing when the object has none.
    /// </summary>
    public bool IsYellow
    {
        set
        {
            if (_spPoint == null)
            {
                _spPoint = GetComponent<UISprite>();
            }
            if (_spPoint != null)
            {
                _spPoint.spriteName = value ? "point_yellow" : "point_red";
            }
        }
    }
}
