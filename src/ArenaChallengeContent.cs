/*
 * Drives the arena challenge panel. RenewData reads the player's arena records from LocalCache and
 * fills in the group name, rank, fighting power, buff count, coin and daily-win chest labels. It
 * can also lay out opponent items around the player's own marker, and it starts a one-second
 * countdown when the next challenge time is still in the future. While that countdown runs, the
 * box colliders under EnemyListRoot are off so opponents cannot be picked, and _timeTask turns
 * them back on once _secCD drops below zero. Clicks either open other windows, lazily create child
 * panels, or hand server actions to the ArenaWindowController, so SetController must run before
 * those buttons are used.
 */
using System.Linq;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

public class ArenaChallengeContent : MonoBehaviour
{
    public List<Transform> mPoint;
    public UILabel GroupNameLabel;
    public UILabel MyRankLabel;
    public UILabel MyFightingLabel;
    public UILabel txtArenaCoin;
    public Transform EnemyListRoot;
    public UILabel CDLabel;
    public GameObject CDObject;
    public ButtonBase RuleBtn;
    public ButtonBase RankBtn;
    public ButtonBase ArenaShopBtn;
    public ButtonBase AdjustDefenceFormationBtn;
    public ButtonBase RefreshEnemyBtn;
    public ButtonBase BattleFieldBtn;
    public ButtonBase btnReward;
    public ButtonBase CleanCDBtn;
    public ButtonBase btnBuff;
    public ButtonBase btnDailyWinChest;
    public GameObject dailyWinEffect;
    public UISprite spCleanCost;
    public UILabel txtCleanCost;
    public List<Transform> HeroModelList;
    public List<ArenaDefenseHeroInfo> HeroInfoList;
    public GameObject BtnMyInfo;
    public GameObject NormalBG;
    public GameObject KingBG;

    //搜索中
    private bool isSearching = false;

    /// <summary>
    /// Backing list handed to UnityHelper.CreateComponent for opponent items, addressed by slot
    /// index.
    /// </summary>
    private List<ArenaOpponentItem> list_opponent = new List<ArenaOpponentItem>();
    /// <summary>
    /// Holder objects under EnemyListRoot, one per opponent slot; _getOpponItemOuter appends a new
    /// one only when none exists at that index, so holders are reused across layouts.
    /// </summary>
    private List<GameObject> list_opponentOuter = new List<GameObject>();
    private ArenaWindowController _arenaWindowController;
    /// <summary>
    /// Seconds left on the challenge cooldown. renewCDAndTimes sets it, _refreshCDTxt lowers it by
    /// one per tick, and OnTargetClick blocks challenges while it is positive.
    /// </summary>
    private int _secCD = 0;
    private ArenaSelfPosItem arenaSelfItem;
    private ArenaEnemyDetailContent enemyDetail;
    private ArenaSelfDetailContent selfDetail;
    private ArenaBattleFieldContent battleField;
    private ArenaShopContent _shopContent;
    private ArenaRuleContent _ruleContent;
    private ArenaRewardlContent _rewardContent;
    /// <summary>
    /// Opponent items from the latest layout, in ascending rank order; StartShowEnemyItems reveals
    /// them from this list.
    /// </summary>
    private List<ArenaOpponentItem> currentItems = new List<ArenaOpponentItem>();

    /// <summary>
    /// Binds every button to its handler and subscribes to the be-challenged notification;
    /// OnDestroy removes that subscription together with the countdown task, so the two must stay
    /// paired.
    /// </summary>
    private void Awake()
    {

        UIEventListener.Get(RankBtn.gameObject).onClick = OnRankClick;
        UIEventListener.Get(RuleBtn.gameObject).onClick = OnRuleClick;
        UIEventListener.Get(ArenaShopBtn.gameObject).onClick = OnShopBtnClick;
        UIEventListener.Get(AdjustDefenceFormationBtn.gameObject).onClick = OnAdjustClick;
        UIEventListener.Get(RefreshEnemyBtn.gameObject).onClick = OnRefreshTargetClick;
        UIEventListener.Get(CleanCDBtn.gameObject).onClick = OnCleanCDClick;
        UIEventListener.Get(BattleFieldBtn.gameObject).onClick = OnBattleFieldClick;
        UIEventListener.Get(BtnMyInfo).onClick = OnSelfClick;
        UIEventListener.Get(btnBuff.gameObject).onClick = OnBuffClick;
        UIEventListener.Get(btnReward.gameObject).onClick = onRewardClick;

        UIEventListener.Get(btnDailyWinChest.gameObject).onClick = OnDailyWinChestClick;

        NotifyManager.Instance.AddAction(NotifyType.Arena_BeChallenged, onNotifyRenew);
        btnReward.Text = TranslationHelper.Translate("Msg_JLn");
        RankBtn.Text = TranslationHelper.Translate("Msg_PHB");
        BattleFieldBtn.Text = TranslationHelper.Translate("Msg_ZBn");
        ArenaShopBtn.Text = TranslationHelper.Translate("Msg_DH");
    }

    private void OnDestroy()
    {
        TimerManager.RemoveTask(_timeTask);
        NotifyManager.Instance.RemoveAction(NotifyType.Arena_BeChallenged, onNotifyRenew);
    }

    #region Data & UI
    /// <summary>
    /// Returns before touching any label when either the shadow data or the arena data is missing.
    /// The opponent layout is rebuilt only when refreshOpponent is true, so callers that only need
    /// counters, cooldown or coin updates can pass false and keep the current items where they are.
    /// </summary>
    public void RenewData(bool refreshOpponent = false)
    {
        isSearching = false;

        ArenaGamerData pvpCharacter = LocalCache.Gamer.ArenaShadowData;
        GamerArenaData pvp = LocalCache.Gamer.ArenaData;
        List<ArenaGamerDisplay> gamerDisplayDataList = LocalCache.Gamer.ArenaOpponentDisplayList;
        string arenaGroupName = LocalCache.Gamer.ExtraData.ArenaGroupName;
        var myGroup = LocalCache.Gamer.ExtraData.ArenaGroupTheme;
        if (pvpCharacter == null || pvp == null)
            return;

        GroupNameLabel.text = ArenaUIHelper.GetGroupName(arenaGroupName);
        renewRank(pvpCharacter.Rank, pvpCharacter.PreviousRank);
        if (refreshOpponent)
        {
            renewTargetList(gamerDisplayDataList, pvpCharacter.Rank);
        }

        //挑战次数
        SetChallangeTimes(pvp.DailyChallengeTimes);
        renewCDAndTimes(pvp.NextChallengeTime, pvp.DailyChallengeTimes, pvp.DailyBuyTimes);
        MyFightingLabel.text = pvpCharacter.BattleGamer.Fighting.ToString();
        // Group name "1" shows the king background; any other value, including null, shows the
        // normal one.
        if (arenaGroupName == "1")
        {
            NGUITools.SetActive(KingBG, true);
            NGUITools.SetActive(NormalBG, false);
        }
        else
        {
            NGUITools.SetActive(NormalBG, true);
            NGUITools.SetActive(KingBG, false);
        }

        // Sums the group theme's attack and defence abilities with the arena buffs that have not
        // expired, and adds canteen buffs only when the global flag is on. Example: 2 attack, 1
        // defence and 3 arena buffs with 1 expired give 5; with 2 canteen buffs and the flag on
        // the label shows 7.
        int buffCount = myGroup.AttackAbilityList.Count + myGroup.DefenceAbilityList.Count + LocalCache.Gamer.ArenaData.BuffList.Count(t => !t.HasExpired);
        if (GlobalVar.EnableArenaCanteenBuff) buffCount += LocalCache.Gamer.CanteenData.BuffList.Count;
        btnBuff.Label.text = Destiny.Framework.MathHelper.ToDigital(buffCount);

        RenewDailyRewardNum();
        RenewCoin();
        checkRankPoint();
    }

    /// <summary>
    /// Only refreshes the fighting power label from the shadow data, leaving rank, opponents and
    /// cooldown as they are.
    /// </summary>
    public void RenewDefence()
    {
        ArenaGamerData pvpCharacter = LocalCache.Gamer.ArenaShadowData;
        MyFightingLabel.text = pvpCharacter.BattleGamer.Fighting.ToString();
    }

    public void SetController(ArenaWindowController controller)
    {
        _arenaWindowController = controller;
    }

    public void OpenShop()
    {
        // ShopContent is created hidden on first access, so it is activated here before its data
        // is filled.
        UnityHelper.SetGOActive(ShopContent, true);
        ShopContent.RenewData();
    }

    /// <summary>
    /// On resume (isPause false) the cooldown is recomputed from NextChallengeTime, so the
    /// countdown reflects the time spent in the background instead of only the ticks that ran.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (!isPause)
        {
            GamerArenaData pvp = LocalCache.Gamer.ArenaData;
            if(pvp == null)
            {
                return;
            }
            renewCDAndTimes(pvp.NextChallengeTime, pvp.DailyChallengeTimes, pvp.DailyBuyTimes);
        }
    }

    public void RenewCoin()
    {
        txtArenaCoin.text = Destiny.Framework.MathHelper.ToDigital(LocalCache.Gamer.PvPToken);
    }

    public void RenewDailyRewardNum()
    {
        int num = ArenaHelper.GetArenaDailyWinRewardNum();
        btnDailyWinChest.Label.text = num.ToString();
        // With no reward count the label is scaled to zero rather than deactivated, and the glow
        // effect appears only for a positive count.
        btnDailyWinChest.Label.transform.localScale = num <= 0 ? Vector3.zero : Vector3.one;
        NGUITools.SetActive(dailyWinEffect.gameObject, num > 0);
    }

    public void RenewCurRank()
    {
        var arenaGamer = LocalCache.Gamer.ArenaShadowData;
        if (arenaGamer == null)
        {
            return;
        }
        renewRank(arenaGamer.Rank, arenaGamer.PreviousRank);
    }
    #endregion

    #region 成员列表排序
    /// <summary>
    /// Sorts opponents by ascending rank and asks ArenaUIHelper for one layout point per opponent,
    /// so the results must hold at least as many entries as the list. Each holder is placed at (x -
    /// 375, 700 - y), which flips y so larger layout values sit lower. For example, point (500,
    /// 100) becomes local (125, 600). Items are created hidden and wait for StartShowEnemyItems.
    /// The player's marker is placed with the same transform.
    /// </summary>
    private void renewTargetList(List<ArenaGamerDisplay> targetList, int myRank)
    {
        // The sort builds a new list, so the caller's list keeps its order.
        targetList = targetList.OrderBy(t => t.Rank).ToList();
        var results = ArenaUIHelper.GetOpponentPosition(targetList, myRank);
        currentItems.Clear();
        for (int i = 0, count = targetList.Count; i < count; i++)
        {

            Transform itemOuter = _getOpponItemOuter(i);
            ArenaOpponentItem aitem = _getArenaOpponentItem(i, itemOuter);
            aitem.Outer = itemOuter;
            Vector2 position = results[i];
            itemOuter.localPosition = new Vector2(position.x - arenaItemMoveX,
            startMoveY - position.y);

            isPosLimit(mPoint, itemOuter);//随机位置让其不重叠

            aitem.SetData(targetList[i]);
            currentItems.Add(aitem);
        }
        //自己的名次位置
        Vector2 sPosition = ArenaUIHelper.GetSelfPosition(myRank, results);
        // Reading ArenaSelfItem activates it, so the own marker is shown after each layout.
        ArenaSelfItem.transform.localPosition = new Vector2(sPosition.x - arenaItemMoveX,
            startMoveY - sPosition.y);
    }

    //私有常量控制对手排名UI坐标
    const int arenaItemMoveX = 375;
    const int startMoveY = 700;

    /// <summary>
    /// Checks the item against each reference point in turn. When it lies closer than 120 units,
    /// the item is shifted left by a random 200 to 299 units, since Next excludes its upper bound;
    /// y and z stay unchanged. Later points are tested against the already shifted position, so one
    /// item can be moved more than once.
    /// </summary>
    private void isPosLimit(List<Transform> mPointList, Transform itemTran)
    {
        foreach (Transform point in mPointList)
        {
            float dis = Vector3.Distance(itemTran.localPosition, point.localPosition);
            if (dis < 120)
            {
                itemTran.localPosition = new Vector3(itemTran.localPosition.x - (new System.Random()).Next(200,300),//-一个随机距离
                    itemTran.localPosition.y, itemTran.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Coroutine, to be run through StartCoroutine: activates the items one at a time with 0.2
    /// seconds between them, so five opponents take about one second to appear. The count is read
    /// once at the start.
    /// </summary>
    public IEnumerator StartShowEnemyItems()
    {
        int count = currentItems.Count;
        for (int i = 0; i < count; i++)
        {
            UnityHelper.SetGOActive(CollectionHelper.Get(currentItems, i), true);
            yield return new WaitForSeconds(.2f);
        }
    }
    #endregion

    private void SetChallangeTimes(int challengeTimes)
    {
    }

    private void renewRank(int rank, int previousRank)
    {
        
        MyRankLabel.text = rank.ToString();
    }

    /// <summary>
    /// For each model slot, clears the slot's children and gives the info widget the hero at the
    /// same index, or null when the lineup is shorter. A model is built from the hero source's
    /// MobID, with its outline off, only for non-null heroes. HeroInfoList is read by the same
    /// index as HeroModelList, so it needs at least as many entries.
    /// </summary>
    private void renewDefence(BattleGamer battleGamer)
    {
        List<BattleHeroInfo> list = battleGamer.HeroInfoList;
        for (int i = 0, count = HeroModelList.Count; i < count; i++)
        {
            Transform modelTransform = HeroModelList[i];
            ArenaDefenseHeroInfo heroInfo = HeroInfoList[i];
            BattleHeroInfo battleHeroInfo = CollectionHelper.Get(list, i);
            UnityHelper.RemoveAllChildren(modelTransform);
            heroInfo.SetData(battleHeroInfo);
            if (battleHeroInfo == null)
                continue;
            //英雄模型
            var hero = SourceCache<HeroSource>.GetSource(battleHeroInfo.HeroID);
            var modelObj = Destiny.Game.ModelHelper.CreateModel(hero.MobID, Vector3.zero, modelTransform,
                Layer.HeroSkill);
            Destiny.Game.ModelHelper.SetModelOutline(modelObj, false);
        }
    }

    /// <summary>
    /// Turns NextChallengeTime into whole remaining seconds, treating DateTime.MinValue as no
    /// cooldown (0). A positive value shows the countdown, starts the one-second task and disables
    /// opponent colliders; otherwise the task is removed and the colliders enabled. The
    /// clear-cooldown cost label and button are refreshed on every call, and the button is enabled
    /// only when the player can cover the RMB cost.
    /// </summary>
    private void renewCDAndTimes(DateTime nextChallengeTime, int challengeTimes, int buyTimes)
    {
        int cd = nextChallengeTime != DateTime.MinValue ? Convert.ToInt32(TimeHelper.GetRemainTime(nextChallengeTime)) : 0;
        bool inCD = cd > 0;
        _secCD = cd;
        int arenaMaxChallengeTimes = ArenaHelper.GetArenaMaxChallengeTimes();

        SetChallangeTimes(challengeTimes);

        bool showCD = inCD;
        if (showCD)
        {
            // Drawing once before the task starts shows the time immediately instead of after the
            // first tick; with cd 125 the label reads "02:05" and _secCD becomes 124.
            _refreshCDTxt();
            TimerManager.AddTask(1, _timeTask);
        }
        else
        {
            TimerManager.RemoveTask(_timeTask);
        }
        NGUITools.SetActive(CDObject, showCD);
        SetOppopentListEnable(!showCD);

        int cleanCDCost = ArenaHelper.GetArenaCleanCDCost();
        spCleanCost.spriteName = Destiny.Game.UIHelper.GetCostTypeSpriteName(GameValueType.RMB);
        txtCleanCost.text = Destiny.Framework.MathHelper.ToDigital(cleanCDCost);
        UnityHelper.CheckValue(txtCleanCost, cleanCDCost, LocalCache.Gamer.RMB, true, true);
        Destiny.Game.UIHelper.SetButtonEnable(CleanCDBtn.gameObject, Destiny.Game.GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.RMB, cleanCDCost), false);
    }

    /// <summary>
    /// Toggles box colliders anywhere under EnemyListRoot, which includes the player's marker
    /// because it is parented there too. GetComponentsInChildren without includeInactive skips
    /// colliders on inactive objects, such as opponent items not yet revealed.
    /// </summary>
    private void SetOppopentListEnable(bool isEnable)
    {
        var boxList = EnemyListRoot.GetComponentsInChildren<BoxCollider>().ToList();
        for (int i = 0; i < boxList.Count; i++)
        {
            boxList[i].enabled = isEnable;
        }
    }

    /// <summary>
    /// 搜索刷新的信息
    /// </summary>
    void playSearchEffect()
    {
        // While isSearching is true, this plays the marker's particle effect and schedules itself
        // again in 5 seconds. Once RenewData clears the flag, the next call removes the pending
        // timeout, which ends the loop.
        if (!isSearching) //搜索完毕刷新
        {
            TimerManager.RemoveTimeOutDo(playSearchEffect);
        }
        else
        {
            ArenaSelfItem.psEffect.Play();
            TimerManager.AddTimeOutDo(5, playSearchEffect);//5秒产生一次
        }
    }

    /// <summary>
    /// Runs every second while a cooldown is shown. Because _refreshCDTxt decrements after drawing,
    /// _secCD 1 shows "00:01", then "00:00" with _secCD at -1, and the following tick hides the
    /// countdown and re-enables the opponents.
    /// </summary>
    private void _timeTask()
    {
        if (_secCD < 0)
        {
            TimerManager.RemoveTask(_timeTask);
            NGUITools.SetActive(CDObject, false);
            SetOppopentListEnable(true);
        }
        else
        {
            _refreshCDTxt();
        }
    }

    /// <summary>
    /// Pads minutes and seconds to two digits: 125 seconds gives 2 and 5, shown as "02:05". Minutes
    /// are not wrapped into hours, so 3600 seconds shows "60:00".
    /// </summary>
    private void _refreshCDTxt()
    {
        int min = _secCD / 60;
        int sec = _secCD % 60;
        string cdTime = string.Format("{0}:{1}", min >= 10 ? min.ToString() : "0" + min, sec >= 10 ? sec.ToString() : "0" + sec);
        CDLabel.text = cdTime;
        _secCD--;
    }

    private void OnRankClick(GameObject go)
    {
        WindowManager.OpenWindow(WindowType.Rank, false, LadderType.Arena);
    }

    private void OnRuleClick(GameObject go)
    {
        NGUITools.SetActive(RuleContent.gameObject, true);
    }

    private void OnAdjustClick(GameObject go)
    {  
        WindowManager.OpenWindow(WindowType.Formation,false,FormationType.ArenaDefence);
    }

    /// <summary>
    /// Asks the controller for new opponents and starts the search effect loop; the flag stays set
    /// until the next RenewData call.
    /// </summary>
    private void OnRefreshTargetClick(GameObject go)
    {
        _arenaWindowController.RefreshList();
        isSearching = true;
        playSearchEffect();
        RefreshEnemyBtn.mSetDuration(6); //设置刷新时间为6S
    }

    private void OnCleanCDClick(GameObject go)
    {
        int cost = ArenaHelper.GetArenaCleanCDCost();
        // RMB is checked again inside the confirm callback, so the balance at the moment of
        // confirming decides whether the controller is asked to clear the cooldown.
        Action onYes = () =>
        {
            if (LocalCache.Gamer.RMB < cost)
            {
                UIManager.ShowTransMessage(this, "Msg_GamerRMBNotEnough");
            }
            else
            {
                _arenaWindowController.CleanCooldown();
            }
          
        };
        Confirm.Show(TranslationHelper.Translate("Msg_ChallengeNow"), TranslationHelper.Translate("Msg_CostRMBChallenge"), GameValueType.RMB, cost, onYes);
    }

    /// <summary>
    /// Proceeds only when today's challenges are used up and the buy limit is not reached. With a
    /// maximum of 5 and 3 used, it shows the no-need-to-reset message. Otherwise it asks for
    /// confirmation at the reset cost and, if RMB still suffices, asks the controller to reset.
    /// </summary>
    private void OnResetTimesClick()
    {
        if (LocalCache.Gamer.ArenaData.DailyChallengeTimes < ArenaHelper.GetArenaMaxChallengeTimes())
        {
            UIManager.ShowTransMessage(this, "Msg_NoNeedReset");
            return;
        }
        if (LocalCache.Gamer.ArenaData.DailyBuyTimes >= ArenaHelper.GetArenaMaxBuyTimes())
        {
            UIManager.ShowTransMessage(this, "Msg_ResetTimesMax");
            return;
        }
        var cost = ArenaHelper.GetArenaResetCost();
        Action onYes = () =>
        {
            if (LocalCache.Gamer.RMB < cost)
            {
                UIManager.ShowTransMessage(this, "Msg_GamerRMBNotEnough");
            }
            else
            {
                _arenaWindowController.ResetTimes();
            }
        };
        Confirm.Show(TranslationHelper.Translate("Msg_ResetChallengeTimes"), TranslationHelper.Translate("Msg_CostRMBRestChallengeTimes"), GameValueType.RMB, cost, onYes);
    }

    private void OnShopBtnClick(GameObject go)
    {
        OpenShop();
    }

    /// <summary>
    /// Reached through each opponent item's OnChallangeClick, so go must carry an
    /// ArenaOpponentItem. While cooldown seconds remain it only shows a message; otherwise it opens
    /// the enemy detail with the item's display data, index, target id and the player's group name.
    /// </summary>
    private void OnTargetClick(GameObject go)
    {
        GamerArenaData pvp = LocalCache.Gamer.ArenaData;
        if (_secCD > 0)
        {
            UIManager.ShowTransMessage(this, "Msg_ChanllengeInCD");
            return;
        }
        ArenaOpponentItem opponentItem = go.GetComponent<ArenaOpponentItem>();
        int index = opponentItem.Index;
        string targetID = opponentItem.TargetID;
        string arenaGroupName = LocalCache.Gamer.ExtraData.ArenaGroupName;
        EnemyDetailContent.ShowDetail(opponentItem.GamerDisplayData, index, targetID, arenaGroupName);
    }

    private void OnSelfClick(GameObject go)
    {
        SelfDetailContent.ShowDetail();
    }

    private void OnBattleFieldClick(GameObject go)
    {
        BattleFieldContent.ShowDetail();
        // Opening the battlefield dispatches the be-challenged notification with false and clears
        // the button's red point.
        NotifyManager.Instance.DispatchAction(NotifyType.Arena_BeChallenged, false);
        BattleFieldBtn.RefreshPoint(false, false);
    }

    /// <summary>
    /// Builds the tip in the same order as the count in RenewData: group attack abilities, group
    /// defence abilities, then unexpired arena buffs with their remaining time. Each entry is one
    /// colour-tagged line. When nothing qualifies, a single placeholder line is shown instead.
    /// </summary>
    private void OnBuffClick(GameObject go)
    {
        if (LocalCache.Gamer.ArenaData == null)
            return;
        string bftips = string.Empty;//buff信息

        string arenaGroupName = LocalCache.Gamer.ExtraData.ArenaGroupName;
        var myGroup = LocalCache.Gamer.ExtraData.ArenaGroupTheme;
        //进攻
        int i = myGroup.AttackAbilityList.Count;
        for (int j = 0; j < i; j++)
        {
            Ability ability = CollectionHelper.Get(myGroup.AttackAbilityList, j);
            string buffTitle = string.Format(TranslationHelper.Translate("Msg_SPBUFFTIPS"), ArenaUIHelper.GetGroupName(arenaGroupName),
                TranslationHelper.Translate("Msg_BUFFGJ"));
            bftips += string.Format("[F8F9C9]◆{0}({1})[-]\\n", Destiny.Game.UIHelper.GetAbilityDescription(ability.Data.Description), buffTitle);
        }
        i = myGroup.DefenceAbilityList.Count;
        //防御
        for (int j = 0; j < i; j++)
        {
            Ability ability = CollectionHelper.Get(myGroup.DefenceAbilityList, j);
            string buffTitle = string.Format(TranslationHelper.Translate("Msg_SPBUFFTIPS"), ArenaUIHelper.GetGroupName(arenaGroupName),
                TranslationHelper.Translate("Msg_BUFFFY"));
            bftips += string.Format("[F8F9C9]◆{0}({1})[-]\\n", Destiny.Game.UIHelper.GetAbilityDescription(ability.Data.Description), buffTitle);
        }
        //道具或净化
        var buffList = LocalCache.Gamer.ArenaData.BuffList;
        i = buffList.Count;
        for (int j = 0; j < i; j++)
        {
            var buff = CollectionHelper.Get(buffList, j);
            if (buff.HasExpired)
            {
                continue;
            }
            int secondes = (int)TimeHelper.GetRemainTime(buff.ExpiredTime);
            var lastTimeText = TranslationHelper.Translate("Msg_SY") + TimeHelper.GetTimeText2(secondes);
            bftips += string.Format("[F8F9C9]◆{0}({1})[-]\\n", Destiny.Game.UIHelper.GetAbilityDescription(buff.Data.Description), lastTimeText);
        }

        if (string.IsNullOrEmpty(bftips))
        {
            bftips = "◆" + TranslationHelper.Translate("Msg_ZWZYXG") + string.Empty;
        }
        Tip.ShowBuffTip(TranslationHelper.Translate("Msg_ARENABUFF"), bftips, go, TipPosition.Crosswise, GlobalVar.EnableArenaCanteenBuff);
    }

    private void OnDailyWinChestClick(GameObject go)
    {
        _arenaWindowController.OpenDailyWinChestContent(true);
    }

    private void onRewardClick(GameObject go)
    {
        UnityHelper.SetGOActive(RewardContent, true);
        RewardContent.RenewData();
    }

    #region 创建&生成

    /// <summary>
    /// Takes the item for this slot under the given holder, wires its challenge click and index,
    /// and hides it so the layout happens unseen until StartShowEnemyItems reveals it.
    /// </summary>
    private ArenaOpponentItem _getArenaOpponentItem(int index, Transform outer)
    {
        var aitem = UnityHelper.CreateComponent<ArenaOpponentItem>(list_opponent, index, "UI/Components/Arena/ArenaOpponentItem", outer);
        aitem.OnChallangeClick = OnTargetClick;
        aitem.Index = index;
        UnityHelper.SetGOActive(aitem, false);
        return aitem;
    }

    /// <summary>
    /// Layouts request indices in order from 0, so appending a new holder keeps its list position
    /// equal to its slot index. New holders sit at the origin of EnemyListRoot with unit scale.
    /// </summary>
    private Transform _getOpponItemOuter(int index)
    {
        var outer = CollectionHelper.Get(list_opponentOuter, index);
        if (outer == null)
        {
            outer = new GameObject("ArenaOpponOuter");
            outer.transform.parent = EnemyListRoot;
            outer.transform.localPosition = Vector3.zero;
            outer.transform.localScale = Vector3.one;
            list_opponentOuter.Add(outer);
        }
        return outer.transform;
    }
    #endregion
    #region 属性

    /// <summary>
    /// Created once under EnemyListRoot; every read also activates it.
    /// </summary>
    private ArenaSelfPosItem ArenaSelfItem
    {
        get
        {
            if (arenaSelfItem == null)
            {
                GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Arena/ArenaSelfPosItem", 0f, 0f, 0f);
                go.transform.parent = EnemyListRoot;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                arenaSelfItem = go.GetComponent<ArenaSelfPosItem>();

                // Clicking the marker opens the self detail panel, the same as BtnMyInfo.
                UIEventListener.Get(go).onClick = OnSelfClick;
            }
            NGUITools.SetActive(arenaSelfItem.gameObject, true);
            return arenaSelfItem;
        }
    }

    /// <summary>
    /// The enemy detail, self detail and battlefield panels follow one pattern: the first read
    /// loads the prefab from the asset bundle under this panel at the origin, and later reads reuse
    /// it.
    /// </summary>
    public ArenaEnemyDetailContent EnemyDetailContent
    {
        get
        {
            if (enemyDetail == null)
            {
                GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Arena/ArenaEnemyDetailContent", 0f, 0f, 0f);
                go.transform.parent = transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                enemyDetail = go.GetComponent<ArenaEnemyDetailContent>();
            }
            return enemyDetail;
        }
    }

    public ArenaSelfDetailContent SelfDetailContent
    {
        get
        {
            if (selfDetail == null)
            {
                GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Arena/ArenaSelfDetailContent", 0f, 0f, 0f);
                go.transform.parent = transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                selfDetail = go.GetComponent<ArenaSelfDetailContent>();
            }
            return selfDetail;
        }
    }

    public ArenaBattleFieldContent BattleFieldContent
    {
        get
        {
            if (battleField == null)
            {
                GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Arena/ArenaBattleFieldContent", 0f, 0f, 0f);
                go.transform.parent = transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                battleField = go.GetComponent<ArenaBattleFieldContent>();
            }
            return battleField;
        }
    }

    public ArenaShopContent ShopContent
    {
        get
        {
            if (_shopContent == null)
            {
                // Created hidden, so it stays invisible until OpenShop activates it.
                _shopContent = UnityHelper.CreateContent<ArenaShopContent>(this, "UI/Components/Arena/ArenaShopContent", transform);
                NGUITools.SetActive(_shopContent.gameObject, false);
            }
            return _shopContent;
        }
    }

    public ArenaRuleContent RuleContent
    {
        get
        {
            if (_ruleContent == null)
            {
                // Not hidden on creation; OnRuleClick activates it right after the first read.
                _ruleContent = UnityHelper.CreateContent<ArenaRuleContent>(this, "UI/Components/Arena/ArenaRuleContent", transform);
            }
            return _ruleContent;
        }
    }

    public ArenaRewardlContent RewardContent
    {
        get
        {
            if (_rewardContent == null)
            {
                // Created hidden; onRewardClick activates it and then fills it.
                _rewardContent = UnityHelper.CreateContent<ArenaRewardlContent>(this, "UI/Components/Arena/ArenaRewardlContent", transform);
                UnityHelper.SetGOActive(_rewardContent, false);
            }
            return _rewardContent;
        }
    }
    #endregion
    private void onNotifyRenew(NotifyType type, object arg)
    {
        checkRankPoint();
    }

    /// <summary>
    /// Asks BubbleManager whether the be-challenged notice is pending and sets the battlefield
    /// button's red point to match. It runs after every RenewData and on each notification.
    /// </summary>
    private void checkRankPoint()
    {
        var showPoint = BubbleManager.Instance.CheckNotify(NotifyType.Arena_BeChallenged);
        if (BattleFieldBtn != null)
        {
            BattleFieldBtn.RefreshPoint(showPoint, false);
        }
    }
}
