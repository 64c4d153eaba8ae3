/*
 * Turns game events into on-screen notices and decides when each may appear. Methods tagged
 * [Observer] take GameEvents; Start binds the component to ClientNotifier and OnDestroy unbinds
 * it. Results go into several queues. Small value and item toasts wait in rewardValueList and
 * rewardItemList, and the repeating ShowReward shows one per tick. Full popups wait in
 * listEffects, and LateUpdate shows them one at a time through showEffectContent. Quest tracker
 * updates wait in listMsg for a timer task, and finished main quests wait for the achievement
 * board. A few popups skip the queues and go straight to Notify.Show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Destiny;
using Destiny.Core;
using Destiny.Game;
using UnityEngine;
using Destiny.Framework;
using System.Diagnostics;
using System.Reflection;
public class MSGNotifyListener : MonoBehaviour
{
    /// <summary>
    /// Seconds between ShowReward calls. It is read only once, by InvokeRepeating in Start, so
    /// changing it later has no effect on the running schedule.
    /// </summary>
    public float duration = 0.2f;
    /// <summary>
    /// Queue of pending full-screen popups. Handlers append to it, showEffectContent sorts it by
    /// Type and shows the head, and some factories reuse an entry that is already queued instead of
    /// adding a second one.
    /// </summary>
    public List<EffectAnimator> listEffects = new List<EffectAnimator>();
    /// <summary>
    /// Levels gained from the last GamerGainExp event. addLevelUpEffect reads it and then resets it
    /// to 0.
    /// </summary>
    private int IncreaseLevel = 0;
    /// <summary>
    /// Energy change that came with the last GamerGainExp event. It is passed to the level-up popup
    /// beside IncreaseLevel.
    /// </summary>
    private int ChangeEnergy = 0;
    /// <summary>
    /// Pending value toasts, drained by ShowReward before any item toast. Entries whose Value is 0
    /// are dropped without being shown.
    /// </summary>
    private List<GameValue> rewardValueList = new List<GameValue>();
    /// <summary>
    /// Pending item toasts, drained by ShowReward only once rewardValueList is empty. Entries whose
    /// Number is 0 are dropped.
    /// </summary>
    private List<Item> rewardItemList = new List<Item>();
    /// <summary>
    /// Fighting value before the last HeroFightingChange or PetFightingChange event, kept for
    /// ShowPowerUp.
    /// </summary>
    private int lastFighting=0;
    /// <summary>
    /// Fighting change still to be shown. ShowPowerUp sets it back to 0 once the change is queued
    /// or merged, so a later call does not show it twice.
    /// </summary>
    private int changeFighting = 0;
    private int heroID = 0;
    /// <summary>
    /// Power-up popup that is currently alive. While it is set, new fighting changes update its
    /// text instead of queueing another popup. OnPowerUpEnd clears it.
    /// </summary>
    FightingUp lastPowerup = null;
    /// <summary>
    /// Reputation data from the last ReputationGainExp event, stored for ShowReputationlUp.
    /// _gainReputationExp is reset to 0 after use.
    /// </summary>
    private Reputation _reputation;
    private int _repIncreaseLevel;
    private int _gainReputationExp;
    List<SecretLandSource> openSecretLandList = new List<SecretLandSource>();
    /// <summary>
    /// Pending quest tracker messages. _displayQuestTask takes them from the end of the list, so
    /// the newest message is shown first.
    /// </summary>
    private List<Message_UI> listMsg = new List<Message_UI>();
    /// <summary>
    /// GainExtraHeroContent that is queued but not yet shown. Fragment conversions that arrive
    /// before it is displayed are merged into it, and showEffectContent sets it back to null when
    /// it opens.
    /// </summary>
    GainExtraHeroContent _extraHeroFramCtx;
    /// <summary>
    /// Finished main quests waiting for the achievement board. displayAchievmentComplete shows the
    /// first one when the board is free.
    /// </summary>
    List<QuestSource> listCompleteAchievQuest = new List<QuestSource>();
    /// <summary>
    /// Effect most recently shown by showEffectContent. Update speeds it up when the mouse button
    /// is released.
    /// </summary>
    private EffectAnimator curPlayEffect;
    /// <summary>
    /// Cached mystic-realm card panel, created on first use by PickCardContent and reused after
    /// that.
    /// </summary>
    private MijingPickCardOutContent _pickCardContent;
    void Start()
    {
        // Passing a component to DontDestroyOnLoad keeps its whole GameObject across scene loads.
        // This lets queued notices survive a scene change.
        DontDestroyOnLoad(this);
        // InvokeRepeating finds the method by its name string, so renaming ShowReward would stop
        // the toasts without any compile error. The first call comes after 1 second.
        this.InvokeRepeating("ShowReward", 1, duration);
        ClientNotifier.GetInstance().Bind<MSGNotifyListener>(this);
        // Static back references let UIManager and FixDataManager reach this listener. Both stay
        // set after destruction, because OnDestroy does not clear them.
        UIManager.msgListener = this;
        FixDataManager.msgListenter = this;
    }
    void OnDestroy()
    {
        // Removes the quest display task as well, so a timer set by showQuestUpdate does not call
        // into a destroyed component.
        ClientNotifier.GetInstance().Unbind<MSGNotifyListener>(this);
        TimerManager.RemoveTask(_displayQuestTask);
    }
    /// <summary>
    /// Args: [5] levels gained and [3] energy change. Several other handlers also observe
    /// GamerGainExp and each reads the same event independently.
    /// </summary>
    [Observer(GameLogType.GamerGainExp)]
    public void OnGamerGainExp(GameEvent evt)
    {
        // Reads event args [5] and [3] as boxed ints. The same indexes are read by OnGamerLevelUp.
        int Increase = (int)evt.getArgs()[5];
        int ChangeValue = (int)evt.getArgs()[3];
        IncreaseLevel = Increase;
        ChangeEnergy = ChangeValue;
        addLevelUpEffect();
    }
    private void addLevelUpEffect()
    {
        // An experience gain that raises no level queues nothing, even when ChangeEnergy is
        // non-zero.
        if (this.IncreaseLevel <= 0)
        {
            return;
        }
        // _getGamerUp reuses a LevelUp pop-up already waiting in the queue. Two quick level-ups
        // therefore update one pop-up instead of stacking two, and the instance is only added
        // when it is not already in the list.
        GamerUpContent info = _getGamerUp();
        // Passes the level already held in LocalCache plus the levels gained. For example, a gamer
        // now at 12 who gained 2 levels gives SetData(12, 2, energy).
        info.SetData(LocalCache.Gamer.Level, IncreaseLevel, ChangeEnergy);
        info.Type = EffectAnimatorType.LevelUp;
        if (!listEffects.Contains(info))
        {
            listEffects.Add(info);
        }
        // Cleared so that a later call without a new level gain does not queue the popup again.
        IncreaseLevel = 0;
    }
    [Observer(GameLogType.DepositGain)]
    public void GainReward(GameEvent evt)
    {
        // Arg layout: [0] value type, [1] amount, [2] item list, [3] deposit source. OnItemRenew
        // and OnDepositRenew read the same layout.
        GameValueType gvt = (GameValueType)(int)evt.getArgs()[0];
        int value = (int)evt.getArgs()[1];
        List<Item> itemList = (List<Item>)evt.getArgs()[2];
        DepositType depositType = (DepositType)(int)evt.getArgs()[3];
        // Nothing to show when there is no value type and no items. itemList.Count is read here,
        // so the handler relies on args[2] being non-null.
        if (gvt == GameValueType.Unknown && itemList.Count == 0)
        {
            return;
        }
        //Exclude types
        List<DepositType> excludeTypeList = new List<DepositType>();
        excludeTypeList.Add(DepositType.LotteryDraw);
        excludeTypeList.Add(DepositType.QuestReward);
        excludeTypeList.Add(DepositType.SecretLandFinish);
        excludeTypeList.Add(DepositType.FinishCampaign);
        excludeTypeList.Add(DepositType.CopyFinish);
        excludeTypeList.Add(DepositType.TreasuremapDig);
        excludeTypeList.Add(DepositType.SmithySellReagent);
        excludeTypeList.Add(DepositType.DailyActivityReward);
        excludeTypeList.Add(DepositType.GetAllReward);
        excludeTypeList.Add(DepositType.CopyChest);
        excludeTypeList.Add(DepositType.MiJingLeave);
        excludeTypeList.Add(DepositType.TreasuremapStop);
        excludeTypeList.Add(DepositType.TreasuremapQuickFinish);
        excludeTypeList.Add(DepositType.GetReward);
        excludeTypeList.Add(DepositType.ExchangeCDKey);
        excludeTypeList.Add(DepositType.GetMailReward);
        excludeTypeList.Add(DepositType.SmithyGetReserve);
        excludeTypeList.Add(DepositType.TownDramaQuestReward);
        excludeTypeList.Add(DepositType.ReputationReward);
        excludeTypeList.Add(DepositType.GetSpecialActivityReward);
        excludeTypeList.Add(DepositType.UseItem);
        excludeTypeList.Add(DepositType.VoidTestOpenChest);
        excludeTypeList.Add(DepositType.VIPReward);
        excludeTypeList.Add(DepositType.WorldQuestGetReward);
        excludeTypeList.Add(DepositType.BuyMonthVIP);
        excludeTypeList.Add(DepositType.GetOnlineReward);
        excludeTypeList.Add(DepositType.GetLevelInvestmentReward);
        excludeTypeList.Add(DepositType.ArenaBestRank);
        excludeTypeList.Add(DepositType.SpecialShopBuy);
        excludeTypeList.Add(DepositType.AchievementReward);
        excludeTypeList.Add(DepositType.VoidTestBattleFinish);
        excludeTypeList.Add(DepositType.VoidTestJump);
        excludeTypeList.Add(DepositType.ArenaFinishChallenge);
        excludeTypeList.Add(DepositType.ArenaDailyWin);
        excludeTypeList.Add(DepositType.LoopReward);
        excludeTypeList.Add(DepositType.OnceRMBGift);
        excludeTypeList.Add(DepositType.AdventureGuideChest);
        excludeTypeList.Add(DepositType.AdventureGuideQuest);
        excludeTypeList.Add(DepositType.RedPacketReward);
        excludeTypeList.Add(DepositType.RMBBuyRMB);
        excludeTypeList.Add(DepositType.MiJingForgeKey);
        excludeTypeList.Add(DepositType.WantedFinish);
        excludeTypeList.Add(DepositType.BindMobile);
        excludeTypeList.Add(DepositType.RankingMatchReward);
        excludeTypeList.Add(DepositType.Equip);
        excludeTypeList.Add(DepositType.MiJingAutoFinish);
        excludeTypeList.Add(DepositType.LotteryExchangeBigReward);
        excludeTypeList.Add(DepositType.ShareReward);
        excludeTypeList.Add(DepositType.GuildPointBuild);
        excludeTypeList.Add(DepositType.GuildPointBattle);
        excludeTypeList.Add(DepositType.ShareCodeBind);
        excludeTypeList.Add(DepositType.ShareCodeBuddyLevelUp);
        excludeTypeList.Add(DepositType.SocialFriendPointChest);
        // Uses a linear IndexOf over the exclusion list, which is enough at this size.
        if (excludeTypeList.IndexOf(depositType) != -1)
        {
            return;
        }
        int len = itemList.Count;
        // The gain sound plays only when items arrived and the current scene is not a battle
        // scene. A value-only deposit is silent.
        if (len > 0 && !LoadManager.IsBattleScene)
        {
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.GainItem);
        }
        GameValue tempGV = new GameValue();
        tempGV.Type = gvt;
        tempGV.Value = value;
        GameValue evtGV = tempGV;
        // Two or more items go into one RewardList popup that also holds the value. Zero or one
        // item goes to the toast queues instead. Example: 100 gold plus 3 items makes one popup;
        // 100 gold plus 1 item makes two toasts, gold first, because ShowReward empties values
        // before items.
        if (len > 1)
        {
            List<GameValue> valueList = new List<GameValue>()
            {
                evtGV
            };
            showRewardList(valueList, itemList);
        }
        else
        {
            ItemHelper.AddItemList(rewardItemList, itemList);
            // A GameValue of Unknown type can be queued here when items came without a value.
            // ShowReward shows it only if its Value is non-zero.
            rewardValueList.Add(evtGV);
        }
    }
    [Observer(GameLogType.CustomMessageShow)]
    public void OnCustomMessage(GameEvent evt)
    {
        // Args are [0] text, [1] source type and [2] source ID. The toast is shown at once through
        // Notify.Show instead of waiting in the toast queue.
        string text = evt.GetString(0);
        int sourceType = evt.GetInt(1);
        int sourceID = evt.GetInt(2);
        GainReward content = _getGainReward();
        content.SetDescription(text);
        content.SetData(new Item(sourceType, sourceID));
        Notify.Show(content);
    }
    private void ShowReward()
    {
        // Toasts pause in battle scenes with BattleMode 0, during loading, during zone drama and
        // while a zone dialog is open. They stay queued and are shown on a later tick.
        if (LoadManager.loadedLevelName.Contains("Battle") && BattleCache.GetInstance().BattleMode == 0)
        {
            return;
        }
        if (LoadManager.IsLoading)
        {
            return;
        }
        if (LocalCache.IsInZoneDrama)
        {
            return;
        }
        if ((ZoneController.Instance != null) && ZoneController.Instance.ZoneContent.IsInDialog)
        {
            return;
        }
        GainReward obj = null;
        // Zero-value entries are removed in the same tick, but only one real toast is shown per
        // call. Example: values [Gold 0, Energy 5] drop Gold and show Energy, and the items wait
        // for the next tick.
        while (rewardValueList.Count > 0)
        {
            if (rewardValueList[0].Value == 0)
            {
                rewardValueList.RemoveAt(0);
            }
            else
            {
                obj = _getGainReward();
                obj.SetData(rewardValueList[0]);
                Notify.Show(obj);
                rewardValueList.RemoveAt(0);
                // Returning here keeps the item loop from also showing a toast in this tick.
                return;
            }
        }
        while (rewardItemList.Count > 0)
        {
            if (rewardItemList[0].Number == 0)
            {
                rewardItemList.RemoveAt(0);
            }
            else
            {
                obj = _getGainReward();
                obj.SetData(rewardItemList[0]);
                Notify.Show(obj);
                rewardItemList.RemoveAt(0);
                return;
            }
        }
    }
    private void showRewardList(List<GameValue> valueList, List<Item> itemList)
    {
        GainRewardList content = _getGainRewardList();
        // DepositType.Unknown means CanShowEffect never holds this list back for the MiJingLeave
        // rule.
        content.SetData(valueList, itemList, DepositType.Unknown);
        content.Type = EffectAnimatorType.RewardList;
        listEffects.Add(content);
    }
    [Observer(GameLogType.GamerChangeEnergy)]
    public void OnEnergyChange(GameEvent evt)
    {
        int value = evt.GetInt(0);
        bool isConsume = evt.GetBool(1);
        // Only gains reach the toast queue. Spent energy and non-positive amounts are ignored.
        if (isConsume)
        {
            return;
        }
        if (value <= 0)
        {
            return;
        }
        GameValue tempGV = new GameValue();
        tempGV.Type = GameValueType.Energy;
        tempGV.Value = value;
        GameValue evtGV = tempGV;
        rewardValueList.Add(evtGV);
    }
    [Observer(GameLogType.HeroFightingChange)]
    [Observer(GameLogType.PetFightingChange)]
    public void HeroFightingChange(GameEvent evt)
    {
        // Args are [0] hero or pet ID, [1] previous fighting value and [2] change. The same
        // handler serves hero and pet events.
        int id = (int)evt.getArgs()[0];
        int lfight = (int)evt.getArgs()[1];
        int cfight = (int)evt.getArgs()[2];
        heroID = id;
        lastFighting = lfight;
        changeFighting = cfight;
        ShowPowerUp();
    }
    private void ShowPowerUp()
    {
        if (changeFighting <= 0)
        {
            return;
        }
        // In a battle scene with BattleMode 0 the change is dropped rather than deferred, except
        // during the novice guide. changeFighting keeps its value until a later call resets it.
        if (!NoviceManager.InNovice() && LoadManager.loadedLevelName.Contains("Battle") && BattleCache.GetInstance().BattleMode == 0)
        {
            return;
        }
        // The popup appears only while the Hero or Pet window is open. Outside these windows the
        // change is not queued.
        if (!WindowManager.IsWindowOpened(WindowType.Hero) && !WindowManager.IsWindowOpened(WindowType.Pet))
        {
            return;
        }
        // A second change that arrives while the popup is alive updates its text with the new
        // numbers instead of stacking another popup.
        if (lastPowerup != null)
        {
            lastPowerup.DisplayText(lastFighting, changeFighting);
            changeFighting = 0;
            return;
        }
        FightingUp newPowerup = _getPowerUp();
        newPowerup.DisplayFighting(heroID, lastFighting, changeFighting);
        lastPowerup = newPowerup;
        // Registers OnPowerUpEnd so that lastPowerup is cleared when the animation ends, which
        // lets the next change create a fresh popup.
        lastPowerup.OnEndAction = OnPowerUpEnd;
        lastPowerup.m_Fighting.Type= EffectAnimatorType.CombatTips;
        changeFighting = 0;
        // The inner m_Fighting animator is what enters the effect queue, not the FightingUp
        // wrapper. OnPowerUpEnd closes that same object.
        listEffects.Add(lastPowerup.m_Fighting);
    }
    private void OnPowerUpEnd()
    {
        if (lastPowerup != null)
        {
            Notify.Close(lastPowerup.m_Fighting.gameObject);
            lastPowerup = null;
        }
    }
    [Observer(GameLogType.HeroAdd)]
    public void GainHero(GameEvent evt)
    {
        Hero hero = (Hero)evt.getArgs()[0];
        // Lottery draws show no popup from this handler.
        DepositType depositType = (DepositType)evt.GetObj<DepositType>(1);
        if (depositType == DepositType.LotteryDraw)
        {
            return;
        }
        if (hero != null)
        {
            addGainHero(hero);
        }
    }
    private void addGainHero(Hero hero)
    {
        // Before the gamer has been created, heroes gained in the "Tower" scene show no popup and
        // fire no novice trigger.
        if (!LocalCache.Gamer.HasCreated && LoadManager.loadedLevelName == "Tower")
        {
            return;
        }
        GainHeroContent content = _getGainHero();
        content.SetData(hero);
        content.Type = EffectAnimatorType.GainHero;
        listEffects.Add(content);
        // Fires the GainNewHero novice trigger with the hero ID as a string, right when the popup
        // is queued.
        NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.GainNewHero, hero.HeroID.ToString());
    }
    [Observer(GameLogType.GamerAddFashion)]
    [Observer(GameLogType.GamerAddFashion_Client)]
    public void GainFashion(GameEvent evt)
    {
        Fashion fashion = (Fashion)evt.getArgs()[0];
        DepositType depositType = (DepositType)evt.GetObj<DepositType>(1);
        if (depositType == DepositType.LotteryDraw)
        {
            // For lottery draws the fashion is only stored in LocalCache.CacheGainFashion, and a
            // later draw overwrites it. No popup is queued here.
            LocalCache.CacheGainFashion = fashion;
            return;
        }
        addGainFashion(fashion.HeroID, fashion.FashionID);
    }
    private void addGainFashion(int heroId, int fashionId)
    {
        GainFashionContent content = _getFashion();
        content.SetData(heroId, fashionId);
        content.Type = EffectAnimatorType.GainFashion;
        listEffects.Add(content);
    }
    [Observer(GameLogType.MealActive)]
    [Observer(GameLogType.MealRenew)]
    public void GainMeal(GameEvent evt)
    {
        Meal meal = (Meal)evt.getArgs()[0];
        if (meal != null)
        {
            addMealEffect(meal);
        }
    }
    private void addMealEffect(Meal meal)
    {
        GainMealContent content = _getGainMeal();
        content.SetData(meal);
        content.Type = EffectAnimatorType.GainMeal;
        listEffects.Add(content);
    }
    [Observer(GameLogType.PetAdd)]
    public void GainPet(GameEvent evt)
    {
        Pet pet = (Pet)evt.getArgs()[0];
        if (pet != null)
        {
        }
    }
    [Observer(GameLogType.PetGainNewStone)]
    public void GainStone(GameEvent evt)
    {
        // Stones gained before the gamer exists show no popup. onGainStone also observes this
        // event, for pet unlocking.
        if (!LocalCache.Gamer.HasCreated)
        {
            return;
        }
        StoneFragment stone = evt.GetObj<StoneFragment>(0);
        if (stone != null)
        {
            addStone(stone);
        }
    }
    /// <summary>
    /// Public, so other code can queue a stone popup without raising an event.
    /// </summary>
    public void addStone(StoneFragment stone)
    {
        GainNewGodSkillContent content = _getGainStone();
        content.SetData(stone);
        content.Type = EffectAnimatorType.GainStone;
        listEffects.Add(content);
    }
    [Observer(GameLogType.ReputationGainExp)]
    public void ReputationGainExp(GameEvent evt)
    {
        // Args are [0] reputation, [1] levels gained and [2] experience gained. They are stored in
        // fields and then consumed at once.
        Reputation reputation = (Reputation)evt.getArgs()[0];
        int repIncreaseLevel = (int)evt.getArgs()[1];
        int gainExp = (int)evt.getArgs()[2];
        _reputation = reputation;
        _repIncreaseLevel = repIncreaseLevel;
        _gainReputationExp = gainExp;
        ShowReputationlUp();
    }
    private void ShowReputationlUp()
    {
        // The popup depends on experience gained, not on levels gained, so an experience gain
        // without a level-up still queues it.
        if (_gainReputationExp <= 0)
        {
            return;
        }
        PrestigeUpgrade info = _getPrestigeLevelup();
        info.SetData(_reputation, _repIncreaseLevel, _gainReputationExp);
        info.Type = EffectAnimatorType.ReputationUp;
        listEffects.Add(info);
        _gainReputationExp = 0;
    }
    [Observer(GameLogType.CampaignRenewHistory)]
    public void OnCamapginComplete(GameEvent evt)
    {
        CampaignHistory _curCompleteCampaignData = (CampaignHistory)evt.getArgs()[0];
        // Only a campaign with at least one win can unlock dungeons. A null history or zero wins
        // stops here.
        if (_curCompleteCampaignData == null || _curCompleteCampaignData.WinTimes <= 0)
        {
            return;
        }
        List<SecretLandSource> unlockDungeonList = DungeonsHelper.GetUnlockDungeonsListByCampaign(_curCompleteCampaignData.CampaignID);
        if (unlockDungeonList.Count <= 0)
        {
            return;
        }
        // The count is captured once in i, and one DungeonOpen popup is queued for each dungeon
        // that the campaign unlocks.
        for (int i = unlockDungeonList.Count, j = 0; j < i; j++)
        {
            SecretLandSource sls = unlockDungeonList.Get(j);
            DungeonOpenContent content = _getDungeonsOpen();
            content.SetData(sls);
            content.Type = EffectAnimatorType.DungeonsOpen;
            listEffects.Add(content);
        }
    }
    [Observer(GameLogType.QuestComplete)]
    public void OnQuestComplete2(GameEvent evt)
    {
        int sourceID = evt.GetInt(0);
        // Arg [0] is the quest ID. The helper returns the dungeons unlocked by finishing that
        // quest, and the list is read without a null check.
        List<SecretLandSource> unlockDungeonList = DungeonsHelper.GetUnlockDungeonsListByQuestComplete(sourceID);
        if (unlockDungeonList.Count <= 0)
        {
            return;
        }
        for (int i = unlockDungeonList.Count, j = 0; j < i; j++)
        {
            SecretLandSource sls = unlockDungeonList.Get(j);
            DungeonOpenContent content = _getDungeonsOpen();
            content.SetData(sls);
            content.Type = EffectAnimatorType.DungeonsOpen;
            listEffects.Add(content);
        }
    }
    [Observer(GameLogType.QuestAccept)]
    public void OnQuestAccept2(GameEvent evt)
    {
        int sourceID = evt.GetInt(0);
        // Same as the completion case, but for dungeons that unlock when the quest is accepted.
        List<SecretLandSource> unlockDungeonList = DungeonsHelper.GetUnlockDungeonsListByQuestAccept(sourceID);
        if (unlockDungeonList.Count <= 0)
        {
            return;
        }
        for (int i = unlockDungeonList.Count, j = 0; j < i; j++)
        {
            SecretLandSource sls = unlockDungeonList.Get(j);
            DungeonOpenContent content = _getDungeonsOpen();
            content.SetData(sls);
            content.Type = EffectAnimatorType.DungeonsOpen;
            listEffects.Add(content);
        }
    }
    [Observer(GameLogType.SecretLandQuery)]
    private void OnSecretLandQuery(GameEvent evt)
    {
        List<SecretLand> slList = LocalCache.ServerSecretLandList;
        for (int i = 0; i < slList.Count; i++)
        {
            // Only a positive result from IsSecretLandWillActive queues a popup. It runs over the
            // whole server list on each SecretLandQuery event.
            int index = DungeonsHelper.IsSecretLandWillActive(slList.Get(i));
            if (index > 0)
            {
                SecretLand secretLandData = slList.Get(i);
                if (secretLandData != null)
                {
                    DungeonOpenContent content = _getDungeonsOpen();
                    content.SetData(secretLandData.Data);
                    content.Type = EffectAnimatorType.DungeonsOpen;
                    listEffects.Add(content);
                }
            }
        }
    }
    [Observer(GameLogType.QuestComplete)]
    public void OnQuestComplete(GameEvent evt)
    {
        int questID = (int)evt.getArgs()[0];
        QuestSource source = SourceCache<QuestSource>.GetSource(questID);
        if (source != null)
        {
            // Main quests get no popup here. OnAchievQuestComplete, which takes only Main quests,
            // sends them to the achievement board instead.
            if (source.Type == QuestType.Main)
            {
                return;
            }
        }
        showQuestComplete(questID);
        // Runs for any quest that is not Main, including quests with no source entry and daily
        // quests.
        DramaQuestHelper.RenewNextQuestNew(questID);
    }
    private void showQuestComplete(int questID)
    {
        QuestSource source = SourceCache<QuestSource>.GetSource(questID);
        // Daily quests and unknown IDs show nothing, and they also skip the novice trigger below.
        if (source == null || source.Type == QuestType.Daily)
        {
            return;
        }
        NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.CompleteQuest, questID.ToString());
        // A quest with no reward values and no reward items fires the novice trigger but queues no
        // popup.
        if (source.RewardValueList.Count == 0 && source.RewardItemList.Count == 0)
        {
            return;
        }
        QuestCompleteContent content = _getQuestCompleteContent();
        content.SetData(questID);
        content.Type = EffectAnimatorType.QuestComplete;
        listEffects.Add(content);
        NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.CompleteQuest, questID.ToString());
    }
    [Observer(GameLogType.HeroUpgradeLifeChart)]
    public void HeroUpgradeLifeChart(GameEvent evt)
    {
        Hero hero = evt.GetObj<Hero>(0);
        bool isUp = evt.GetBool(1);
        // A star upgrade is queued as a HeroStarUp effect. Any other life-chart upgrade shows the
        // attribute popup at once.
        if (isUp)
        {
            HeroStarUpContent info = _getHeroStarUpContent();
            info.RenewData(hero, isUp);
            info.Type = EffectAnimatorType.HeroStarUp;
            listEffects.Add(info);
        }
        else
        {
            HeroAttStrengthUpContent info = _getHeroAttUpContent();
            info.RenewData(hero);
            // The factory creates the object inactive, and this path skips showEffectContent,
            // which would normally activate it. It must therefore be activated by hand before
            // Notify.Show.
            UnityHelper.SetGOActive(info, true);
            Notify.Show(info);
        }
    }
    [Observer(GameLogType.HeroUpgradeRoleLevel)]
    public void OnRoleUpgradeNotify(GameEvent evt)
    {
        // Args are [0] hero ID, [1] previous level, [2] previous star and [3] current star. Both
        // popups are shown at once rather than queued.
        int heroID = (int)evt.getArgs()[0];
        int lastLevel = (int)evt.getArgs()[1];
        int lastStar = (int)evt.getArgs()[2];
        int currentStar = (int)evt.getArgs()[3];
        // When lastLevel differs from currentStar, the advanced popup gets (heroID, currentStar,
        // lastLevel). Otherwise the role-up popup gets lastStar and lastStar - 1; for example
        // lastStar 4 passes 4 and 3.
        if (lastLevel != currentStar)
        {
            HeroAdvancedContent content = _getHeroAdcanceContent();
            content.SetData(heroID, currentStar, lastLevel);
            Notify.Show(content);
        }
        else
        {
            HeroRoleUpContent content = _getHeroRoleUpContent();
            content.SetData(heroID, lastLevel, lastStar, lastStar - 1);
            Notify.Show(content);
        }
    }
    [Observer(GameLogType.ObjectiveRenew)]
    public void OnQuestRenew(GameEvent evt)
    {
        if (!LocalCache.Gamer.HasCreated)
        {
            return;
        }
        // Arg [1] is the progress type and arg [2] the QuestProgress. OnItemRenew builds events
        // with this same layout, and only Quest progress goes on here.
        ProgressType _type = (ProgressType)(int)evt.getArgs()[1];
        if (_type != ProgressType.Quest)
        {
            return;
        }
        QuestProgress quest = (QuestProgress)evt.getArgs()[2];
        if (quest != null)
        {
            // Only the three drama quest types feed the bottom-bar quest tracker.
            if (quest.Data.Type == QuestType.DramaKey || quest.Data.Type == QuestType.Drama || quest.Data.Type == QuestType.DramaBranch)
            {
                int questID = ((QuestProgress)evt.getArgs()[2]).SourceID;
                // Drops any pending ObjectiveRenew entry with the same ID first, so only the
                // latest update per quest waits in the list.
                listMsg.RemoveAll(t => t.type == GameLogType.ObjectiveRenew && t.ID == questID);
                listMsg.Add(new Message_UI()
                {
                    type = GameLogType.ObjectiveRenew,
                    evt = evt
                });
            }
        }
    }
    [Observer(GameLogType.QuestAccept)]
    public void OnQuestAccept(GameEvent evt)
    {
        if (!LocalCache.Gamer.HasCreated)
        {
            return;
        }
        int questID = (int)evt.getArgs()[0];
        QuestProgress quest = evt.GetObj<QuestProgress>(2);
        // Arg [2] is read as the accepted QuestProgress. Non-drama quests are ignored.
        if (quest.Data.Type != QuestType.DramaKey && quest.Data.Type != QuestType.Drama && quest.Data.Type != QuestType.DramaBranch)
        {
            return;
        }
        // Replaces an earlier pending QuestAccept entry with the same ID, so a repeated accept
        // does not queue twice.
        listMsg.RemoveAll(t => t.type == GameLogType.QuestAccept && t.ID == questID);
        listMsg.Add(new Message_UI()
        {
            type = GameLogType.QuestAccept,
            evt = evt
        });
    }
    [Observer(GameLogType.QuestComplete)]
    public void OnQuestCompleteNotify2(GameEvent evt)
    {
        if (!LocalCache.Gamer.HasCreated)
        {
            return;
        }
        int questID = (int)evt.getArgs()[0];
        QuestSource source = SourceCache<QuestSource>.GetSource(questID);
        // Uses the static QuestSource instead of a progress object, because the quest has just
        // finished.
        if (source.Type != QuestType.DramaKey && source.Type != QuestType.Drama && source.Type != QuestType.DramaBranch)
        {
            return;
        }
        // Removes a matching pending QuestAccept entry before the completion is queued.
        // _setQuestTaskData consumes QuestComplete entries without showing anything.
        listMsg.RemoveAll(t => t.type == GameLogType.QuestAccept && t.ID == questID);
        listMsg.Add(new Message_UI()
        {
            type = GameLogType.QuestComplete,
            evt = evt
        });
    }
    [Observer(GameLogType.PetBagStoneRenew)]
    public void OnPetStoneRenew(GameEvent evt)
    {
        if (!LocalCache.Gamer.HasCreated)
        {
            return;
        }
    }
    [Observer(GameLogType.DepositGain)]
    public void OnItemRenew(GameEvent evt)
    {
        if (!LocalCache.Gamer.HasCreated)
        {
            return;
        }
        // Arg [2] is the deposited item list. Deposits without items cannot advance item
        // requirements, so they stop here.
        List<Item> itemList = (List<Item>)evt.getArgs()[2];
        if (itemList == null || itemList.Count <= 0)
        {
            return;
        }
        List<QuestProgress> questList = LocalCache.Gamer.QuestList;
        for (int i = 0; i < questList.Count; i++)
        {
            QuestProgress quest = questList.Get(i);
            if (quest.Data.Type != QuestType.DramaKey && quest.Data.Type != QuestType.Drama && quest.Data.Type != QuestType.DramaBranch)
            {
                continue;
            }
            // Only the first complete requirement of each drama quest is checked against the
            // deposited items.
            if (quest.Data.CompleteRequirement.Count > 0)
            {
                ItemReward requireItem = quest.Data.CompleteRequirement.Get(0);
                if (itemList.Has(t => t.ItemID == requireItem.ItemID))
                {
                    // Builds an event shaped like ObjectiveRenew: [0] an empty placeholder, [1]
                    // ProgressType.Quest, [2] the quest. This lets _setQuestTaskData pass it to
                    // the quest tracker like a real renew.
                    evt = new GameEvent();
                    evt.addArgs(string.Empty);
                    evt.addArgs(ProgressType.Quest);
                    evt.addArgs(quest);
                    listMsg.Add(new Message_UI()
                    {
                        type = GameLogType.ObjectiveRenew,
                        evt = evt
                    });
                    // Stops at the first matching quest, so one deposit queues at most one tracker
                    // update.
                    break;
                }
            }
        }
    }
    void showQuestUpdate()
    {
        if (listMsg.Count <= 0)
        {
            return;
        }
        if (!LocalCache.Gamer.HasCreated)
        {
            return;
        }
        // Updates wait while the bottom button bar is missing or hidden, and stay in listMsg until
        // it shows.
        if (WindowManager.BottomButtonContent == null || !WindowManager.BottomButtonContent.IsBottomShow)
        {
            return;
        }
        // Waits 1 time unit, then registers _displayQuestTask as a repeating task on TimerManager.
        // LateUpdate calls this method on every frame while messages are pending.
        TimerManager.AddTimeOutDo(1, () => { TimerManager.AddTask(1, _displayQuestTask); });
    }
    void _displayQuestTask()
    {
        // The task does nothing while the map quest panel is missing, and it stays registered
        // until the list is empty.
        if (WindowManager.BottomButtonContent == null || WindowManager.BottomButtonContent.MapQuestContent == null)
        {
            return;
        }
        if (listMsg.Count > 0)
        {
            // Takes the last entry, so the most recent message reaches the tracker first.
            Message_UI msgUI = listMsg.Get(listMsg.Count - 1);
            _setQuestTaskData(msgUI);
            listMsg.RemoveAt(listMsg.Count - 1);
        }
        else
        {
            // Unregisters itself once listMsg is empty. The next showQuestUpdate call registers it
            // again.
            TimerManager.RemoveTask(_displayQuestTask);
        }
    }
    void _setQuestTaskData(Message_UI msgUI)
    {
        if (msgUI.type == GameLogType.QuestAccept)
        {
            WindowManager.BottomButtonContent.MapQuestContent.OnQuestAccept(msgUI.evt, msgUI.type);
        }
        else if (msgUI.type == GameLogType.QuestComplete)
        {
            // QuestComplete entries are removed from the list without any tracker call.
            return;
        }
        else if (msgUI.type == GameLogType.ObjectiveRenew)
        {
            WindowManager.BottomButtonContent.MapQuestContent.OnQuestRenew(msgUI.evt, msgUI.type);
        }
    }
    [Observer(GameLogType.HeroEquipUpgrade)]
    public void OnHeroEquipUpgrade(GameEvent evt)
    {
        // Arg [1] is the money refunded by the equip upgrade. The refund panel is shown at once,
        // only when the amount is positive.
        int rufundMoney = evt.GetInt(1);
        if (rufundMoney > 0)
        {
            SmithyRufundPanel smithyRufund = _getEquipRufundPanel();
            smithyRufund.SetData(rufundMoney);
            Notify.Show(smithyRufund);
        }
    }
    [Observer(GameLogType.QuestComplete)]
    public void OnQuestCompleteNotify(GameEvent evt)
    {
        int questID = evt.GetInt(0);
        // Looks up the gamer's pet with ID 1. Without that pet the groove popup is never queued.
        Pet pet = PetHelper.GetPet(LocalCache.Gamer, 1);
        if (pet == null)
        {
            return;
        }
        // A stone entry whose RequireQuestID matches the finished quest means the quest unlocked a
        // new groove slot.
        PetStoneData stoneData = pet.Data.StoneDataList.Find(t => t.RequireQuestID == questID);
        if (stoneData != null)
        {
            //有新石头了
            GainGrooveContent info = _getGainGroove();
            info.Type = EffectAnimatorType.GainGroove;
            listEffects.Add(info);
        }
    }
    [Observer(GameLogType.ArenaFinishChallenge)]
    public void OnArenaFinishChallenge(GameEvent evt)
    {
        // An event with no args is ignored before any index is read.
        if (evt.getArgs().Length == 0)
        {
            return;
        }
        int rankID = evt.GetInt(0);
        int targetID = evt.GetInt(1);
        int score = evt.GetInt(2);
        int kFactor = evt.GetInt(3);
        ArenaGamerData gamerData = evt.GetObj<ArenaGamerData>(4);
        // Queues the best-rank popup only for a positive rank ID.
        if (rankID <= 0)
        {
            return;
        }
        ArenaHistoryRankContent info = _getArenaHistoryMaxRank();
        info.RenewData(rankID, score, targetID, kFactor, gamerData);
        info.Type = EffectAnimatorType.AreanMaxRank;
        listEffects.Add(info);
    }
    [Observer(GameLogType.ItemUseGain)]
    public void OnItemUseGain(GameEvent evt)
    {
        int itemID = evt.GetInt(0);
        int number = evt.GetInt(1);
        List<Item> addItemList = evt.GetObj<List<Item>>(2);
    }
    [Observer(GameLogType.HeroEntanglementRenew)]
    public void OnHeroFetterRenew(GameEvent evt)
    {
        var requestParams = evt.GetObj<List<HeroEntanglement>>(0);
        // Queues one popup for each entanglement that HeroUIHelper reports as new, and none for
        // entries already known.
        for (int i = requestParams.Count, j = 0; j < i; j++)
        {
            HeroEntanglement cls = requestParams.Get(j);
            if (HeroUIHelper.IsFetterNew(cls))
            {
                GainNewFetterContent content = _getGainNewFetterCtx();
                content.SetData(cls);
                content.Type = EffectAnimatorType.NewFetter;
                listEffects.Add(content);
            }
        }
    }
    [Observer(GameLogType.GamerGainReward)]
    public void OnGamerGainReward(GameEvent evt)
    {
        var itemList = evt.GetObj<List<Item>>(0);
        var valueList = evt.GetObj<List<GameValue>>(1);
        var source = (DepositType)evt.GetInt(2);
        if (source == DepositType.CopyChest || source == DepositType.GetOnlineReward || source == DepositType.AdventureGuideChest || source == DepositType.VoidTestBattleFinish
            || source == DepositType.WantedFinish)
        {
            //booty popup by another process
            return;
        }
        // A UseItem reward made only of values goes to the toast queue. Each value then appears as
        // its own toast.
        if (source == DepositType.UseItem && itemList.Count == 0)
        {
            rewardValueList.AddRange(valueList);
            return;
        }
        if (valueList.Count == 0 && itemList.Count == 0)
        {
            return;
        }
        // Equipment rewards go to the payback panel instead of a reward list. That panel is also
        // skipped during the novice guide.
        if (source == DepositType.Equip)
        {
            showEquipChangePayback(itemList, valueList);
            return;
        }
        GainRewardList content = _getGainRewardList();
        content.SetData(valueList, itemList, source);
        content.Type = EffectAnimatorType.RewardList;
        // The source is stored on the effect so that CanShowEffect can hold MiJingLeave reward
        // lists while the mystic-realm scene is loaded.
        content.DepositType = source;
        listEffects.Add(content);
    }
    [Observer(GameLogType.WindowClose)]
    public void OnTestRenew(GameEvent evt)
    {
        GamerUpContent info = _getGamerUp();
        info.Type = EffectAnimatorType.LevelUp;
        if (!listEffects.Contains(info))
        {
            listEffects.Add(info);
        }
        GainHeroContent content = _getGainHero();
        content.Type = EffectAnimatorType.GainHero;
        listEffects.Add(content);
        GainMealContent meal = _getGainMeal();
        meal.Type = EffectAnimatorType.GainMeal;
        listEffects.Add(meal);
        GainNewGodContent pet = _getGainGod();
        pet.Type = EffectAnimatorType.GainPet;
        listEffects.Add(pet);
        GainNewGodSkillContent stone = _getGainStone();
        stone.Type = EffectAnimatorType.GainStone;
        listEffects.Add(stone);
    }
    [Observer(GameLogType.Quest_CompleteTownAllDrama)]
    public void OnTownDramaQuestAllComplete(GameEvent evt)
    {
        var townID = (int)evt.getArgs()[0];
        QuestClearContent townAllDramaComplete = _getTownAllDramaQuestComplete();
        townAllDramaComplete.RenewData(townID);
        townAllDramaComplete.Type = EffectAnimatorType.TownDramaQuestAllComplete;
        listEffects.Add(townAllDramaComplete);
    }
    [Observer(GameLogType.GamerGainExp)]
    public void OnGamerLevelUp(GameEvent evt)
    {
        int lvlIncrease = (int)evt.getArgs()[5];
        int changeValue = (int)evt.getArgs()[3];
        if (lvlIncrease > 0)
        {
            // A gamer level-up raises hero level caps, so the check for heroes that can level up
            // runs again.
            checkHeroCanUpgrade();
        }
    }
    [Observer(GameLogType.HeroGainExp)]
    public void OnHeroGainExp(GameEvent evt)
    {
        int changeValue = evt.GetInt(1);
        if (changeValue > 0)
        {
            // Drops a queued but not yet active upgrade prompt after a hero gains experience, so a
            // prompt computed before the gain is not shown. A prompt that is already showing is
            // left alone.
            EffectAnimator find = listEffects.Find(t => t != null && t.Type == EffectAnimatorType.HeroUpgradePrompt);
            if (find != null && !find.isActiveAndEnabled)
            {
                listEffects.Remove(find);
            }
        }
    }

    void checkHeroCanUpgrade()
    {
        // Takes the Normal formation's heroes and drops the IDs that do not resolve to a hero.
        List<Hero> heroList = FormationHelper.GetFormationHeroList(LocalCache.Gamer, FormationType.Normal).Select(t => HeroHelper.GetHero(LocalCache.Gamer, t)).ToList();
        heroList.RemoveAll(t => t == null);
        heroList = heroList.Select(t => t.NewClone()).ToList();
        // MaxLevel is set on the NewClone results from the gamer's current level before
        // HeroAutoEatFood works out a food list.
        heroList.ForEach(t => t.MaxLevel = t.GetMaxLevel(LocalCache.Gamer.Level));
        List<Item> eatFoodList = HeroHelper.HeroAutoEatFood(heroList);
        if (eatFoodList != null && eatFoodList.Count > 0)
        {
            HeroUpgradePrompt hero = _getHeroUpgradePrompt();
            hero.Type = EffectAnimatorType.HeroUpgradePrompt;
            hero.RenewData(heroList, eatFoodList);
            // _getHeroUpgradePrompt returns a prompt that is already queued, so repeated checks
            // refresh it in place instead of adding duplicates.
            if (!listEffects.Contains(hero))
            {
                listEffects.Add(hero);
            }
        }
    }

    [Observer(GameLogType.ObjectiveRenew)]
    public void OnWorldQuestObjectiveRenew(GameEvent evt)
    {
        var _type = (ProgressType)(int)evt.getArgs()[1];
        if (_type != ProgressType.WorldQuest)
        {
            return;
        }
        // After any world-quest progress change, every completed world quest is claimed in one
        // request.
        var questList = LocalCache.Gamer.WorldQuestData.ProgressList;
        var dbLIst = new List<int>();
        foreach (var item in questList)
        {
            if (item.HasComplete())
            {
                dbLIst.Add(item.QuestID);
            }
        }
        if (dbLIst.Count > 0)
        {
            // IDs are joined with ';'. For example, completed quests 12 and 40 send "12;40".
            string temp = string.Join(";", dbLIst.Select(i => i.ToString()).ToArray());
            ClientHelper.SendRequest(this, GameRequestType.GetWorldQuestReward, new object[] { temp });

        }

    }
    [Observer(GameLogType.WorldQuestGetReward)]
    public void OnWorldQuestGetReward(GameEvent evt)
    {
        var itemList = evt.GetObj<List<Item>>(1);
        var valueList = evt.GetObj<List<GameValue>>(2);
        var quest = evt.GetObj<WorldQuest>(3);

        // The reward popup is skipped when both lists are empty and a quest is present.
        if (valueList.Count == 0 && itemList.Count == 0&&quest!=null)
        {
            return;
        }

        WorldQuestCompleteContent content = _getWorldQuestCompleteCtx();
        content.SetData(quest, valueList, itemList);
        content.Type = EffectAnimatorType.QuestComplete;
        listEffects.Add(content);
    }
    [Observer(GameLogType.SystemOpening)]
    public void OnSystemOpen(GameEvent evt)
    {
        var source = evt.GetObj<SystemLockSource>(0);
        string plusMessage = evt.GetString(1);
        SystemOpenContent content = _getSystemOpenCtx();
        content.Type = EffectAnimatorType.SystemOpening;
        // Arg [0] is the system lock source and arg [1] an extra message, passed together to the
        // popup.
        content.RenewData(source, plusMessage);
        listEffects.Add(content);
    }
    [Observer(GameLogType.TechAdd)]
    public void OnTechnologyAdd(GameEvent evt)
    {
        var tech = evt.GetObj<Technology>(0);
        // A null technology queues nothing.
        if (tech != null)
        {
            LearnNewTechnologyContent content = _getNewTechnologyCtx();
            content.Type = EffectAnimatorType.GainNewTechnology;
            content.RenewData(tech);
            listEffects.Add(content);
        }
    }
    [Observer(GameLogType.MobileBindSuccess)]
    public void OnMobileBindOk(GameEvent evt)
    {
        BindMobileOKContent content = _getBindMobileOKContent();
        content.Type = EffectAnimatorType.BindMobileOk;
        content.RenewData();
        listEffects.Add(content);
    }
    [Observer(GameLogType.LotteryHeroFixtoFragment)]
    public void OnHeroFixtoFrag(GameEvent evt)
    {
        var item = evt.GetObj<Item>(0);
        // While a fragment popup is still queued, a new conversion is merged into it by RenewData
        // and no second popup is added.
        if (_extraHeroFramCtx != null)
        {
            _extraHeroFramCtx.RenewData(item);
            return;
        }
        GainExtraHeroContent content = _getGainExtraHeroContent();
        // Remembered in _extraHeroFramCtx until showEffectContent opens it and clears the field.
        _extraHeroFramCtx = content;
        content.Type = EffectAnimatorType.HeroFixFragment;
        content.RenewData(item);
        // The content came from the cache, so it may already be in the queue. The check stops it
        // from being added twice.
        if (listEffects.Contains(content))
        {
            return;
        }
        listEffects.Add(content);
    }
    [Observer(GameLogType.LevelInvestmentBought)]
    public void OnInvestmentOK(GameEvent evt)
    {
        LevelInvestmentOKContent content = _getLevelInvestmentOKContent();
        content.Type = EffectAnimatorType.InvestmentOk;
        listEffects.Add(content);
    }
    [Observer(GameLogType.SpecialShopHistoryRenew)]
    public void OnSpecialShopHistoryRenew(GameEvent evt)
    {
        var history = evt.GetObj<SpecialShopHistory>(0);
        SpecialShopBuyOkContent content = _getSpecialShopBuyOkContent();
        content.RenewData(history);
        // Queued for every history renew event, with no check on the history value.
        content.Type = EffectAnimatorType.BuySpecialShop;
        listEffects.Add(content);
    }
    [Observer(GameLogType.SpecialShopBuySuccess)]
    public void OnSpecialShopBuySuccess(GameEvent evt)
    {
        var valueList = evt.GetObj<List<GameValue>>(0);
        var itemList = evt.GetObj<List<Item>>(1);
        if (valueList.Count == 0 && itemList.Count == 0)
        {
            return;
        }
        GainRewardList content = _getGainRewardList();
        content.SetData(valueList, itemList, DepositType.Unknown);
        content.Type = EffectAnimatorType.RewardList;
        // SetData receives Unknown, but DepositType is then set to SpecialShopBuy on the effect
        // itself.
        content.DepositType = DepositType.SpecialShopBuy;
        listEffects.Add(content);
    }
    [Observer(GameLogType.QuestComplete)]
    public void OnQuestComplete3(GameEvent evt)
    {
        // One of five handlers with the same shape, one for each unlock mode. Find the pet for the
        // mode, stop if the gamer already owns it, and queue the unlock popup if ValidatePetUnlock
        // passes.
        var source = PetUIHelper.GetPetByUnlockMode(UnlockMode.Quest);
        if (source == null)
        {
            return;
        }
        var pet = PetHelper.GetPet(LocalCache.Gamer, source.PetID);
        if (pet != null)
        {
            return;
        }
        if (PetUIHelper.ValidatePetUnlock(source))
        {
            unlockGod(source);
        }
    }
    [Observer(GameLogType.GamerGainExp)]
    public void OnGamerGainExp2(GameEvent evt)
    {
        var source = PetUIHelper.GetPetByUnlockMode(UnlockMode.Level);
        if (source == null)
        {
            return;
        }
        var pet = PetHelper.GetPet(LocalCache.Gamer, source.PetID);
        if (pet != null)
        {
            return;
        }
        if (PetUIHelper.ValidatePetUnlock(source))
        {
            unlockGod(source);
        }
    }
    [Observer(GameLogType.GamerInfoDataNotify)]
    public void OnLoginCheck(GameEvent evt)
    {
        var source = PetUIHelper.GetPetByUnlockMode(UnlockMode.LoginDays);
        if (source == null)
        {
            return;
        }
        var pet = PetHelper.GetPet(LocalCache.Gamer, source.PetID);
        if (pet != null)
        {
            return;
        }
        if (PetUIHelper.ValidatePetUnlock(source))
        {
            unlockGod(source);
        }
    }
    [Observer(GameLogType.PetGainNewStone)]
    public void onGainStone(GameEvent evt)
    {
        var source = PetUIHelper.GetPetByUnlockMode(UnlockMode.GainStone);
        if (source == null)
        {
            return;
        }
        var pet = PetHelper.GetPet(LocalCache.Gamer, source.PetID);
        if (pet != null)
        {
            return;
        }
        if (PetUIHelper.ValidatePetUnlock(source))
        {
            unlockGod(source);
        }
    }
    [Observer(GameLogType.DepositGain)]
    public void OnAchievmentPointRenew(GameEvent evt)
    {
        var source = PetUIHelper.GetPetByUnlockMode(UnlockMode.AchivementPoint);
        if (source == null)
        {
            return;
        }
        var pet = PetHelper.GetPet(LocalCache.Gamer, source.PetID);
        if (pet != null)
        {
            return;
        }
        if (PetUIHelper.ValidatePetUnlock(source))
        {
            unlockGod(source);
        }
    }

    public void unlockGod(PetSource pet)
    {
        // CacheListUnlockPetID keeps the five unlock handlers from announcing the same pet more
        // than once, even when several events pass validation.
        if (LocalCache.CacheListUnlockPetID.IndexOf(pet.PetID) != -1)
        {
            return;
        }

        GainNewGodContent content = _getGainGod();
        content.SetData(pet);
        content.Type = EffectAnimatorType.GainPet;
        listEffects.Add(content);
        // The ID is recorded only after the popup is queued, so a pet whose popup was queued is
        // never queued again.
        LocalCache.CacheListUnlockPetID.Add(pet.PetID);
    }
    [Observer(GameLogType.ArenaBuffRenew)]
    public void OnArenaBuffRenew(GameEvent evt)
    {
        // Ignores events with no args. Otherwise arg [0] is the buff source passed to the popup.
        if (evt.getArgs().Length == 0)
        {
            return;
        }
        int source = evt.GetInt(0);
        GainNewBuffContent info = _getGainNewBuffContent();
        info.Type = EffectAnimatorType.GainNewBuff;
        info.RenewData(source);
        listEffects.Add(info);
    }
    [Observer(GameLogType.GamerOnlineRewardGet)]
    public void OnGetOnlineReward(GameEvent evt)
    {
        var itemList = evt.GetObj<List<Item>>(0);
        var valueList = evt.GetObj<List<GameValue>>(1);
        // Arg [0] is the item list and arg [1] the value list. CanShowEffect holds this popup
        // while LocalCache.IsOnlineRewardNotify is set.
        displayGetOnlineRewardContent(itemList, valueList);
    }
    void displayGetOnlineRewardContent(List<Item> itemList, List<GameValue> valueList)
    {
        GetOnlineRewardContent content = _getOnlineRewardContent();
        content.Type = EffectAnimatorType.OnlineReward;
        content.RenewData(itemList, valueList);
        listEffects.Add(content);
    }
    [Observer(GameLogType.QuestComplete)]
    public void OnAchievQuestComplete(GameEvent evt)
    {
        var questId = evt.GetInt(0);
        var source = SourceCache<QuestSource>.GetSource(questId);
        // Only Main quests take this path, which complements the Main-quest exclusion in
        // OnQuestComplete.
        if (source == null || source.Type != QuestType.Main)
        {
            return;
        }
        // A quest finished while GamerInfoContent is null is not recorded and is never shown on
        // the board.
        if (WindowManager.GamerInfoContent == null)
        {
            return;
        }
        listCompleteAchievQuest.Add(source);
    }
    void displayAchievmentComplete()
    {
        // Removes null entries, then shows at most one quest per LateUpdate, in the order they
        // finished.
        listCompleteAchievQuest.RemoveAll(t => t == null);
        if (listCompleteAchievQuest.Count <= 0)
        {
            return;
        }
        if (WindowManager.GamerInfoContent == null)
        {
            return;
        }
        // Waits while the board is already showing an achievement, so quests appear one after
        // another.
        if (WindowManager.GamerInfoContent.IsAchieventBoardDisplay)
        {
            return;
        }
        QuestSource source = listCompleteAchievQuest.FirstOrDefault();
        WindowManager.GamerInfoContent.AchievBoard.RenewData(source);
        listCompleteAchievQuest.Remove(source);
    }
    [Observer(GameLogType.VoidTestEnemyWeak)]
    public void OnVoidTestEnemyWeak(GameEvent evt)
    {
        var partScore = evt.GetInt(0);
        var score = evt.GetInt(1);
        var abilitylist = evt.GetObj<List<Ability>>(2);
        var RetinueAbilityList = evt.GetObj<List<Ability>>(3);
        // A popup is queued only when every ability in arg [2] has a non-zero Level.
        if (abilitylist.Has(t => t.Level == 0))
        {
            return;
        }
        VoidTestFailedContent content = _getVoidTestFailedContent();
        content.RenewData(partScore, score, abilitylist, RetinueAbilityList);
        content.Type = EffectAnimatorType.VoidTestFailed;
        listEffects.Add(content);
    }
    [Observer(GameLogType.VoidTestJump)]
    public void OnVoidTestJump(GameEvent evt)
    {
        var partScore = evt.GetInt(0);
        var layerID = evt.GetInt(1);
        var resultType = evt.GetInt(2);
        var itemList = evt.GetObj<List<Item>>(3);
        // Args are [0] part score, [1] layer ID, [2] result type and [3] item list. CanShowEffect
        // holds this popup while VoidTower.IsTryToNext is set.
        VoidTestExcellentContent content = _getVoidTestExcellentContent();
        content.RenewData(partScore, layerID, resultType, itemList);
        content.Type = EffectAnimatorType.VoidTestExcellent;
        listEffects.Add(content);
    }
    [Observer(GameLogType.PetStoneAutoEquip)]
    public void OnStoneAutoEquip(GameEvent evt)
    {
        var petID = evt.GetInt(0);
    }
    [Observer(GameLogType.WantedReward)]
    public void OnWantedReward(GameEvent evt)
    {
        var rank = evt.GetInt(0);
        var itemList = evt.GetObj<List<Item>>(1);
        WantedRewardContent content = _getWantedRewardCtx();
        content.RenewData(rank, itemList);
        content.Type = EffectAnimatorType.WantedReward;
        listEffects.Add(content);
    }
    void showVoidTestRankReward(List<GameValue> valueList, List<Item> itemList)
    {
        VoidTestFirstRewardContent content = _getVoidTestRankRewardCtx();
        content.SetData(valueList, itemList);
        content.Type = EffectAnimatorType.VoidRankReward;
        listEffects.Add(content);
    }
    [Observer(GameLogType.GamerGainNewMoJing)]
    public void OnMoJingForgeGain(GameEvent evt)
    {
        var mojing = evt.GetObj<MoJing>(0);
        GainRewardList content = _getGainRewardList();
        // Reuses the reward-list prefab with SetMoJing and tags it with the GainMoJing type for
        // sorting.
        content.SetMoJing(mojing);
        content.Type = EffectAnimatorType.GainMoJing;
        listEffects.Add(content);
    }
    [Observer(GameLogType.Fail)]
    public void OnFail(GameEvent evt)
    {
        var failType = evt.GetInt(0);
        // Fail codes that are not members of GameExceptionType are ignored, so the cast below only
        // sees defined values.
        if (!Enum.IsDefined(typeof(GameExceptionType), failType))
        {
            return;
        }
        GameExceptionType exceptionType = (GameExceptionType)failType;
        var descr = evt.GetString(1);
        if (exceptionType == GameExceptionType.MoJingBagFull)
        {
            var num = LocalCache.Gamer.HeroData.BuyMoJingBagNum + GlobalVar.MoJingBagNumber;
            // The expansion cost depends on how many times the bag has been bought already.
            int cost = FormulaHelper.GetBuyMoJingBagCost(LocalCache.Gamer.HeroData.BuyMoJingBagTimes);
            // When the gamer cannot pay the RMB cost, or has chosen to ignore the offer, only the
            // failure text is shown.
            if (!GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.RMB, cost))
            {
                UIManager.ShowMessage(descr);
                return;
            }
            if (LocalCache.Gamer.IsIgnoreExpandMojingBag)
            {
                UIManager.ShowMessage(descr);
                return;
            }
            string body = string.Format(TranslationHelper.Translate("Msg_MojingBuyTip1"), GlobalVar.MoJingBagIncreaseNumber);
            // Asks whether to buy more bag space. The two callbacks below receive the state of the
            // dialog's ignore checkbox.
            CheckBoxConfirm.Show(TranslationHelper.Translate("Msg_MojingBuySpace"), body, GameValueType.RMB, cost, false, onBuyMoJingBagConfirm, onBuyMoJingBagCancel);
            return;
        }
    }
    void onBuyMoJingBagConfirm(bool isIgnore)
    {
        // Accepting clears the ignore flag and then sends the purchase request.
        LocalCache.Gamer.IsIgnoreExpandMojingBag = false;
        ClientHelper.SendRequest(this, GameRequestType.BuyMoJingBag);
    }
    void onBuyMoJingBagCancel(bool isIgnore)
    {
        // Cancelling stores the checkbox state. If it was ticked, later bag-full failures show
        // only the message.
        LocalCache.Gamer.IsIgnoreExpandMojingBag = isIgnore;
    }
    [Observer(GameLogType.DepositGain)]
    public void OnDepositRenew(GameEvent evt)
    {
        GameValueType gvt = evt.GetObj<GameValueType>(0);
        int value = evt.GetInt(1);
        DepositType depositType = evt.GetObj<DepositType>(3);
        // This handler reacts only to deposits from MoJingRelearnPrefix that have a non-zero
        // amount.
        if (depositType != DepositType.MoJingRelearnPrefix)
        {
            return;
        }
        if (value == 0)
        {
            return;
        }
        DepositGainContent content = _getDepositContent();
        // _getDepositContent returns null unless the gamer info panel is active, and the gain is
        // then dropped.
        if (content == null)
        {
            return;
        }
        content.RenewGainData(new GameValue(gvt, value));
    }
    void showEquipChangePayback(List<Item> itemList, List<GameValue> valueList)
    {
        if (NoviceManager.InNovice())
        {
            return;
        }
        EquipPaybackPanel content = _getEquipPaybackPanel();
        content.SetData(valueList, itemList);
        content.Type = EffectAnimatorType.EquipPayback;
        listEffects.Add(content);
    }
    [Observer(GameLogType.SecretLandAuto)]
    public void OnSweepSecretLand(GameEvent evt)
    {
        List<CopyAutoDrop> autoSwpDrop = evt.GetObj<List<CopyAutoDrop>>(0);
        if (autoSwpDrop == null)
        {
            return;
        }
        // Args are read as [2] item ID, [3] dam, [4] bag count and [5] required number. A zero
        // item ID or dam shows nothing.
        var bagCount = evt.GetInt(4);
        var itemID = evt.GetInt(2);
        var dam = evt.GetInt(3);
        var need = evt.GetInt(5);
        if (itemID == 0 || dam == 0)
        {
            return;
        }
        var _Count = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, itemID);
        // The sweep prompt appears only when the gamer holds enough of the item. For example,
        // holding 2 when 3 are needed shows nothing.
        if (_Count < need)
        {
            return;
        }
        SweepConfirm con = _getSweepConfirm();
        con.SetData(itemID, _Count, need);
        Alert.Show(TranslationHelper.Translate("Msg_SDTS"), con, null, string.Empty, false);
    }
    [Observer(GameLogType.ClientMessageNotify_Client)]
    public void OnClientMsgNotify(GameEvent evt)
    {
        var str = evt.GetString(0);
        EffectMessageContent msg = _getMessageContent();
        msg.SetData(str);
        msg.Type = EffectAnimatorType.MessageNotfiy;
        listEffects.Add(msg);
    }
    [Observer(GameLogType.GuildPointBattleRepChange)]
    public void OnGuildPointBattleRepChange(GameEvent e)
    {
        var selfGuild = e.getArgs()[0] as GuildPointGuildDisplay;
        var targetGuild = e.getArgs()[1] as GuildPointGuildDisplay;
        // The unboxing cast requires arg [2] to be a boxed double; a boxed int or float would
        // throw.
        var change = (double)e.getArgs()[2];
        // AccountContent builds a new object on every read, so it is read once into a local.
        var content = AccountContent;
        content.RefureshView(selfGuild, targetGuild, change);
        content.Type = EffectAnimatorType.GuildPointAccount;
        listEffects.Add(content);
    }
    [Observer(GameLogType.CollectionAdd)]
    public void OnCollectionAdd(GameEvent e)
    {
        var collection = e.getArgs()[0] as Collection;
        var content = GainNewWikiColletionContent;
        content.RenewData(collection.Data);
        content.Type = EffectAnimatorType.NewCollection;
        listEffects.Add(content);
    }
    public MijingPickCardOutContent PickCardContent
    {
        get
        {
            // Created on first access under WindowParent, then reused for later auto-results.
            if (_pickCardContent == null)
            {
                _pickCardContent = UnityHelper.CreateContent<MijingPickCardOutContent>(this, "UI/Components/MiJing/MijingPickCardOutContent", WindowManager.WindowParent);
            }
            return _pickCardContent;
        }
    }
    [Observer(GameLogType.MiJingAutoResult)]
    public void OnMiJingAutoResult(GameEvent evt)
    {

        // Shown at once by activating the cached panel, outside the effect queue.
        UnityHelper.SetGOActive(PickCardContent, true);
        PickCardContent.SetData(LocalCache.Gamer.MiJingData.AutoMiJingData);
    }
    private GainNewWikiColletionContent GainNewWikiColletionContent
    {
        get
        {
            // Each read of this property instantiates a new, inactive copy of the prefab.
            GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Wiki/GainNewWikiColletionContent");
            UnityHelper.SetGOActive(obj, false);
            return obj.GetComponent<GainNewWikiColletionContent>();
        }
    }
    private GuildPointAccountContent AccountContent
    {
        get
        {
            GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/GuildPoint/GuildPointAccountContent");
            UnityHelper.SetGOActive(obj, false);
            return obj.GetComponent<GuildPointAccountContent>();
        }
    }
    private GamerUpContent _getGamerUp()
    {
        // Reuses a LevelUp popup that is already queued, so that addLevelUpEffect updates it
        // instead of adding another one.
        EffectAnimator temp = listEffects.Find(t => t != null && t.Type == EffectAnimatorType.LevelUp);
        if (temp != null)
        {
            return temp.GetComponent<GamerUpContent>();
        }
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Common/GamerUpContent");
        UnityHelper.SetGOActive(obj, false);
        return obj.GetComponent<GamerUpContent>();
    }
    private GainReward _getGainReward()
    {
        // Left active because callers pass it straight to Notify.Show instead of queueing it.
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Common/GainReward");
        return obj.GetComponent<GainReward>();
    }
    private FightingUp _getPowerUp()
    {
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Common/FightingUp");
        UnityHelper.SetGOActive(obj, false);
        // The root was just deactivated, so includeInactive true is needed to find the FightingUp
        // component on an inactive child.
        return obj.GetComponentsInChildren<FightingUp>(true)[0];
    }
    private GainHeroContent _getGainHero()
    {
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hero/GainHeroContent");
        UnityHelper.SetGOActive(obj, false);
        return obj.GetComponent<GainHeroContent>();
    }
    private GainFashionContent _getFashion()
    {
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hero/Fashion/GainFashionContent");
        UnityHelper.SetGOActive(obj, false);
        return obj.GetComponent<GainFashionContent>();
    }
    private GainMealContent _getGainMeal()
    {
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Canteen/GainMealContent");
        UnityHelper.SetGOActive(obj, false);
        return obj.GetComponent<GainMealContent>();
    }
    private GainNewGodContent _getGainGod()
    {
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/God/GainNewGodContent");
        UnityHelper.SetGOActive(obj, false);
        return obj.GetComponent<GainNewGodContent>();
    }
    private GainNewGodSkillContent _getGainStone()
    {
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/God/GainNewGodSkillContent");
        UnityHelper.SetGOActive(obj, false);
        return obj.GetComponent<GainNewGodSkillContent>();
    }
    private DungeonOpenContent _getDungeonsOpen()
    {
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Dungeon/DungeonOpenContent");
        UnityHelper.SetGOActive(obj, false);
        return obj.GetComponent<DungeonOpenContent>();
    }
    private PrestigeUpgrade _getPrestigeLevelup()
    {
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Window/PrestigeUpgrade");
        UnityHelper.SetGOActive(obj, false);
        return obj.GetComponent<PrestigeUpgrade>();
    }
    private QuestCompleteContent _getQuestCompleteContent()
    {
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Quest/QuestCompleteContent");
        // Deactivated with NGUITools.SetActive instead of UnityHelper; either way it stays hidden
        // until showEffectContent activates it.
        NGUITools.SetActive(obj, false);
        return obj.GetComponent<QuestCompleteContent>();
    }
    private HeroStarUpContent _getHeroStarUpContent()
    {
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hero/HeroStarUpContent");
        NGUITools.SetActive(obj, false);
        return obj.GetComponent<HeroStarUpContent>();
    }
    private HeroAttStrengthUpContent _getHeroAttUpContent()
    {
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hero/HeroAttStrengthUpContent");
        NGUITools.SetActive(obj, false);
        return obj.GetComponent<HeroAttStrengthUpContent>();
    }
    private HeroRoleUpContent _getHeroRoleUpContent()
    {
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hero/HeroRoleUpContent");
        // Not deactivated, because OnRoleUpgradeNotify shows it immediately.
        return obj.GetComponent<HeroRoleUpContent>();
    }
    private HeroAdvancedContent _getHeroAdcanceContent()
    {
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hero/HeroAdvancedContent");
        return obj.GetComponent<HeroAdvancedContent>();
    }
    private SmithyRufundPanel _getEquipRufundPanel()
    {
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Smithy/SmithyRufundPanel");
        return obj.GetComponent<SmithyRufundPanel>();
    }
    private GainGrooveContent _getGainGroove()
    {
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/God/GainGrooveContent");
        UnityHelper.SetGOActive(obj, false);
        return obj.GetComponent<GainGrooveContent>();
    }
    private ArenaHistoryRankContent _getArenaHistoryMaxRank()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Arena/ArenaHistoryRankContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<ArenaHistoryRankContent>();
    }
    private DigGainRewardContent _getGainRewardContent()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Treasure/DigGainRewardContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<DigGainRewardContent>();
    }
    private GainRewardList _getGainRewardList()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Common/GainRewardList");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<GainRewardList>();
    }
    private GainNewFetterContent _getGainNewFetterCtx()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Prompt/GainNewFetterContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<GainNewFetterContent>();
    }
    private QuestClearContent _getTownAllDramaQuestComplete()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Prompt/QuestClearContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<QuestClearContent>();
    }
    private HeroUpgradePrompt _getHeroUpgradePrompt()
    {
        // Returns the prompt that is already queued if there is one, which lets
        // checkHeroCanUpgrade refresh it in place.
        EffectAnimator temp = listEffects.Find(t => t != null && t.Type == EffectAnimatorType.HeroUpgradePrompt);
        if (temp != null)
        {
            return temp.GetComponent<HeroUpgradePrompt>();
        }
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Prompt/HeroUpgradePrompt");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<HeroUpgradePrompt>();
    }
    /// <summary>
    /// Public and static, so code outside this listener can build a system-open popup.
    /// </summary>
    public static SystemOpenContent _getSystemOpenCtx()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Common/SystemOpenContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<SystemOpenContent>();
    }
    public static LearnNewTechnologyContent _getNewTechnologyCtx()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Academy/LearnNewTechnologyContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<LearnNewTechnologyContent>();
    }
    private BindMobileOKContent _getBindMobileOKContent()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Activity/BindMobileOKContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<BindMobileOKContent>();
    }
    private GainExtraHeroContent _getGainExtraHeroContent()
    {
        // Returns the pending fragment popup if one exists, so conversions merge into it.
        if (_extraHeroFramCtx != null)
        {
            return _extraHeroFramCtx;
        }
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Lottery/GainExtraHeroContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<GainExtraHeroContent>();
    }
    private LevelInvestmentOKContent _getLevelInvestmentOKContent()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Activity/LevelInvestmentOKContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<LevelInvestmentOKContent>();
    }
    private SpecialShopBuyOkContent _getSpecialShopBuyOkContent()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Activity/SpecialShopBuyOkContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<SpecialShopBuyOkContent>();
    }
    private WorldQuestCompleteContent _getWorldQuestCompleteCtx()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Quest/WorldQuestCompleteContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<WorldQuestCompleteContent>();
    }
    private GainNewBuffContent _getGainNewBuffContent()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Prompt/GainNewBuffContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<GainNewBuffContent>();
    }
    private GetOnlineRewardContent _getOnlineRewardContent()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Prompt/GetOnlineRewardContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<GetOnlineRewardContent>();
    }
    private VoidTestFailedContent _getVoidTestFailedContent()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Void/VoidTestFailedContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<VoidTestFailedContent>();
    }
    private VoidTestExcellentContent _getVoidTestExcellentContent()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Void/VoidTestExcellentContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<VoidTestExcellentContent>();
    }
    private EffectMessageContent _getMessageContent()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Common/EffectMessageContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<EffectMessageContent>();
    }
    private WantedRewardContent _getWantedRewardCtx()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Wanted/WantedRewardContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<WantedRewardContent>();
    }
    private VoidTestFirstRewardContent _getVoidTestRankRewardCtx()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Void/VoidTestFirstRewardContent");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<VoidTestFirstRewardContent>();
    }
    private DepositGainContent _getDepositContent()
    {
        // The content is created under GamerInfoContent's transform, and only while that panel is
        // active and enabled.
        if (WindowManager.GamerInfoContent != null && WindowManager.GamerInfoContent.isActiveAndEnabled)
        {
            return UnityHelper.CreateContent<DepositGainContent>(this, "UI/Components/Common/DepositGainContent", WindowManager.GamerInfoContent.transform);
        }
        return null;
    }
    private EquipPaybackPanel _getEquipPaybackPanel()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Equip/EquipPaybackPanel");
        UnityHelper.SetGOActive(go, false);
        return go.GetComponent<EquipPaybackPanel>();
    }
    private SweepConfirm _getSweepConfirm()
    {
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Dungeon/SweepConfirm");
        return go.GetComponent<SweepConfirm>();
    }
    /// <summary>
    /// Checks only the current head of the list, which is in sort order only after
    /// showEffectContent has run.
    /// </summary>
    public bool HasEffects { get { return listEffects.Count > 0 && CanShowEffect(listEffects.FirstOrDefault()); } }
    public bool CanShowEffect(EffectAnimator firstEffect)
    {
        // Type-specific holds come first: new fetters and hero fragment popups wait while a
        // lottery effect is displayed.
        if (firstEffect.Type == EffectAnimatorType.NewFetter && LocalCache.IsLotteryEffectDisplay)
        {
            return false;
        }
        if (firstEffect.Type == EffectAnimatorType.OnlineReward && LocalCache.IsOnlineRewardNotify)
        {
            return false;
        }
        if (firstEffect.Type == EffectAnimatorType.VoidTestExcellent && VoidTower.IsTryToNext)
        {
            return false;
        }
        // A mystic-realm leave reward list waits until the game has left the mystic-realm scene.
        if (firstEffect.Type == EffectAnimatorType.RewardList && firstEffect.DepositType == DepositType.MiJingLeave &&
            LoadManager.loadedLevelName == UnityHelper.EnumToString(SceneType.MijingScene))
        {
            return false;
        }
        if (firstEffect.Type == EffectAnimatorType.HeroFixFragment && LocalCache.IsLotteryEffectDisplay)
        {
            return false;
        }
        //BattleMessageControl.IsLoadingScene  出结果后，不可弹出；
        if (BattleMessageControl.IsLoadingScene)
        {
            return false;
        }
        // General holds, which also stop the head effect: battle scenes with BattleMode 0 outside
        // the novice guide, loading, a popup already open, and zone drama.
        if (LoadManager.loadedLevelName.Contains("Battle") && BattleCache.GetInstance().BattleMode == 0 && !NoviceManager.InNovice())
        {
            return false;
        }
        if (LoadManager.IsLoading)
        {
            return false;
        }
        if (LocalCache.IsMsgContentDisplay)
        {
            return false;
        }
        if (LocalCache.IsInZoneDrama)
        {
            return false;
        }
        return true;
    }
    void Update()
    {
        // Releasing the left mouse button speeds up the effect that was last shown.
        if (Input.GetMouseButtonUp(0) && curPlayEffect != null)
        {
            curPlayEffect.SpeedUp();
        }
    }
    public void showEffectContent()
    {
        // Destroyed Unity objects compare equal to null, so effects destroyed while they waited
        // are removed here.
        listEffects.RemoveAll(t => t == null);
        if (listEffects.Count <= 0)
        {
            return;
        }
        // Effects wait while the Formation window is open, and in the mystic-realm and first-load
        // scenes.
        if (WindowManager.IsWindowOpened(WindowType.Formation))
        {
            return;
        }
        if (LoadManager.loadedLevelName == UnityHelper.EnumToString(SceneType.MijingScene) || LoadManager.loadedLevelName == UnityHelper.EnumToString(SceneType.FirstLoad))
        {
            return;
        }
        if (LoadManager.loadedLevelName == UnityHelper.EnumToString(SceneType.VoidScene) && VoidTower.IsTryToNext)
        {
            return;
        }
        // Sorted by the Type enum value, so a lower-valued type goes first whatever the arrival
        // order. OrderBy is stable, so effects of the same Type keep their arrival order.
        listEffects = listEffects.OrderBy(t => t.Type).ToList();
        EffectAnimator effect = listEffects.FirstOrDefault();
        if (!CanShowEffect(effect))
        {
            return;
        }
        // Showing a LevelUp effect fires the LevelUp novice trigger.
        if (effect.Type == EffectAnimatorType.LevelUp)
        {
            NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.LevelUp, string.Empty);
        }
        if (effect.Type == EffectAnimatorType.HeroFixFragment)
        {
            // Clears the pending fragment cache once that popup opens, so the next conversion
            // creates a new popup instead of changing one on screen.
            _extraHeroFramCtx = null;
        }
        curPlayEffect = effect;
        UnityHelper.SetGOActive(effect, true);
        // Setting this flag blocks LateUpdate and CanShowEffect, so no other effect opens until
        // the flag is set back to false.
        LocalCache.IsMsgContentDisplay = true;
        Notify.Show(effect);
        // Removed only after being shown. A held effect stays at the head and is tried again on a
        // later frame.
        listEffects.Remove(effect);
    }
    void LateUpdate()
    {
        // These guards stop all three displays; with no popup open, each display runs once per
        // frame.
        if (LoadManager.IsLoading)
        {
            return;
        }
        if (LocalCache.IsMsgContentDisplay)
        {
            return;
        }
        if (LocalCache.IsInZoneDrama)
        {
            return;
        }
        if (LoadManager.loadedLevelName.Contains("Battle") && BattleCache.GetInstance().BattleMode == 0)
        {
            return;
        }
        // Order on each frame: schedule quest tracker updates, show the next queued effect, then
        // the next achievement.
        showQuestUpdate();
        showEffectContent();
        displayAchievmentComplete();
    }
}
