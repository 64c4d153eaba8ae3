/*
 * A guild-hub window: it shows the player's guild panel or a create-guild button, plus buttons for
 * donating, asking for help, the guild shop, lottery, hiring and guild activities, each shown,
 * hidden or locked by system-lock checks. Awake sets the cooldown tint, Start wires click handlers
 * and notifications, Prepare renders cached data and then sends server queries, and Initialize may
 * open one sub-panel chosen by an int argument. Server answers come back through the
 * Observer-tagged methods, which mostly call renewGuild again. Sub-panels are created lazily on
 * first use. Help and donate cooldowns count down in whole seconds through one-second timer tasks.
 * BubbleText shows a truncated label for a set time and then hides itself.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Core;
using Destiny.Game;
using Destiny.Framework;


public class AssociationWindow : WindowBase
{
    #region fields

    public GameObject objBtnGroup;  //btn组，用于大小界面切换

    public ButtonBase btnGuild;
    public GameObject objGuild;
    public UISprite spGuildIcon;
    public ButtonBase btnGuildDetail;
    public ProgressBar pbGuildExp;
    public UILabel txtGuildLevel;

    public ButtonBase btnTribute;               //捐献
    public ButtonBase btnHelp;                  //求助
    public ButtonBase btnGuildShop;            //公会商店
    public ButtonBase btnLottery;               //抽奖
    public ButtonBase btnHire;                  //雇佣
    public ButtonBase btnActivity;              //活动（公会BOSS）
    public UIGrid GridBtnOuter;

    /// <summary>
    /// Tint for the help and donate button sprites while a cooldown runs. It is set in Awake, so it
    /// must exist before renewWant or renewDonate tint anything.
    /// </summary>
    private Color grayColor;

    #endregion


    #region extensions

    private List<MiJingDisplay> multipleList;
    /// <summary>
    /// Setting the list also refreshes the activity red point, which lights only when the list is
    /// non-null and has at least one GuildBoss entry. For example, two entries with one GuildBoss
    /// light the point, and null turns it off.
    /// </summary>
    private List<MiJingDisplay> MultipleList
    {
        get { return multipleList; }
        set
        {
            multipleList = value;
            btnActivity.RefreshPoint(multipleList != null && multipleList.Where(t => t.Mode == MiJingMode.GuildBoss).ToList().Count > 0);
        }
    }

    #endregion
    #region system methods


    public AssociationWindow()
    {
    }

    public override void Awake()
    {
        base.Awake();
        grayColor = UIHelper.CreateColor(this, 80, 80, 80, 255);

    }

    void Start()
    {
        // Paired with Unbind in OnDestroy, as are the two notify actions and the two timer tasks,
        // so nothing calls back into a destroyed window.
        ClientNotifier.GetInstance().Bind<AssociationWindow>(this);
        OnReturn = onReturnHandler;
        UIEventListener.Get(btnHire.gameObject).onClick = onLendHeroClick;
        UIEventListener.Get(btnGuild.gameObject).onClick = onGuildClick;
        UIEventListener.Get(btnTribute.gameObject).onClick = onDonateClick;
        UIEventListener.Get(btnHelp.gameObject).onClick = onIWantClick;
        UIEventListener.Get(btnGuildShop.gameObject).onClick = onShopClick;
        UIEventListener.Get(btnGuildDetail.gameObject).onClick = onGuildDetailClick;
        UIEventListener.Get(btnLottery.gameObject).onClick = onLotteryClick;
        UIEventListener.Get(btnActivity.gameObject).onClick = onActivityClick;
        // Both lottery notify types go to onNotifyHandler, which only recomputes the lottery red
        // point.
        NotifyManager.Instance.AddAction(NotifyType.Shop_NormalLottery, onNotifyHandler);
        NotifyManager.Instance.AddAction(NotifyType.Shop_RMBlLottery, onNotifyHandler);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<AssociationWindow>(this);
        TimerManager.RemoveTask(refreshWantTime);
        TimerManager.RemoveTask(refreshDonateTime);
        NotifyManager.Instance.RemoveAction(NotifyType.Shop_NormalLottery, onNotifyHandler);
        NotifyManager.Instance.RemoveAction(NotifyType.Shop_RMBlLottery, onNotifyHandler);
    }

    /// <summary>
    /// Renders from cached data first, then sends the lottery, activity and guild queries. This way
    /// the buttons, guild panel and activity red point show something before any server answer
    /// arrives.
    /// </summary>
    public override IEnumerator Prepare(params object[] vars)
    {
        renewBtnStatus();
        renewGuild();
        refreshLotteryPoint();
        MultipleList = LocalCache.Gamer.MiJingDisplayList; //预先显示缓存中的活动信息
        ClientHelper.SendRequest(this, GameRequestType.QueryLottery);

        // The activity list is only requested while the Wanted system is not locked.
        if (!SystemLockHelper.IsSystemLock(SystemType.Wanted, false))
            ClientHelper.SendRequest(this, GameRequestType.QueryMultipleMiJingList);

        // Guid.Empty means no guild, so no guild queries are sent for a player without one.
        if (LocalCache.Gamer.GuildData.GuildID != Guid.Empty)
        {
            ClientHelper.SendRequest(this, GameRequestType.GuildQuery, LocalCache.Gamer.GuildData.GuildID);
            ClientHelper.SendRequest(this, GameRequestType.QueryGuildPointsOwnedByMyGuild, LocalCache.Gamer.GuildData.GuildID);
            var display = GuildCache.Instance.GetGuildDetail(LocalCache.Gamer.GuildData.GuildID);
        }
        // Yields once before opening the chat. Chat.param decides between reopening chat as-is or
        // defaulting to the world channel.
        yield return 0;

        if (Chat.param != null)
        {
            UIManager.OpenChat(transform);
        }
        else
        {
            UIManager.OpenChat(transform, GlobalVar.ChannelWorld, false);
        }
    }

    /// <summary>
    /// The first argument, if it is an int, picks a sub-panel. 1 is help request (needs a guild and
    /// no running cooldown), 2 is lottery (unless locked), 3 and 6 are guild creation (6 also
    /// checks the Guild lock), 4 is chat and 5 is the guild shop (needs a guild). Zero, negative,
    /// non-int, missing or unlisted values open nothing. For example, Initialize(5) for a player
    /// without a guild returns without opening the shop.
    /// </summary>
    public override void Initialize(params object[] vars)
    {
        base.Initialize(vars);
        int param = 0;
        if (vars.Length > 0 && CollectionHelper.Get(vars, 0) is int)
            param = (int)CollectionHelper.Get(vars, 0);

        if (param > 0)
        {
            if (param == 1)
            {
                if (!LocalCache.Gamer.GuildData.HasGuild) return;
                if (nextWantTime <= 0)
                    IWantContent.Show();
            }
            else if (param == 2)
            {
                if (SystemLockHelper.IsSystemLock(SystemType.Lottery, false)) return;
                UnityHelper.SetGOActive(LotteryCtx, true);
                LotteryCtx.RenewData();
            }
            else if (param == 3)
            {
                UnityHelper.SetGOActive(GuildCreate, true);
            }
            else if (param == 4)
            {
                if (Chat.param != null)
                {
                    UIManager.OpenChat(transform);
                }
                else
                {
                    UIManager.OpenChat(transform, GlobalVar.ChannelWorld, false);
                }
            }
            else if (param == 5)
            {
                if (!LocalCache.Gamer.GuildData.HasGuild) return;

                UnityHelper.SetGOActive(ShopContent, true);
                ShopContent.InitData();
            }

            else if (param == 6)
            {
                if (SystemLockHelper.IsSystemLock(SystemType.Guild, true)) return;

                UnityHelper.SetGOActive(GuildCreate, true);
            }
        }
    }

    /// <summary>
    /// Copies Source[StartIndex..EndIndex], both ends inclusive. For example, (src, 1, 3) returns
    /// {src[1], src[2], src[3]}, and EndIndex == StartIndex - 1 gives an empty array. An index past
    /// the source's end is rethrown as a plain Exception with the same message.
    /// </summary>
    public object[] SplitArray(object[] Source, int StartIndex, int EndIndex)
    {
        try
        {
            object[] objNewValues = new object[EndIndex - StartIndex + 1];

            for (int i = 0; i <= EndIndex - StartIndex; i++)
                objNewValues[i] = Source[i + StartIndex];

            return objNewValues;
        }
        catch (IndexOutOfRangeException ex)
        {
            throw new Exception(ex.Message);
        }
    }
    #endregion

    /// <summary>
    /// The hire button hides when Assistance is locked. The shop and guild buttons hide when Guild
    /// is locked. The activity button needs both the global guild-activity switch and a cached
    /// guild detail. renewGuild then overrides the guild and shop buttons by membership.
    /// </summary>
    private void renewBtnStatus()
    {
        bool isServerLock = SystemLockHelper.IsSystemLock(SystemType.Assistance, false);
        UnityHelper.SetGOActive(btnHire, !isServerLock);

        bool guildIsServerLock = SystemLockHelper.IsSystemLock(SystemType.Guild, false);
        UnityHelper.SetGOActive(btnGuildShop, !guildIsServerLock);

        UnityHelper.SetGOActive(btnActivity, GlobalVar.IsGuildMiJingOpen && GuildCache.Instance.MyGuildDetail != null);
        // Re-lays out the button grid after visibility changes so hidden buttons leave no gaps.
        GridBtnOuter.Reposition();

        UnityHelper.SetGOActive(btnGuild, !guildIsServerLock);
    }

    /// <summary>
    /// With a guild, a cached detail fills the icon, level, experience and both cooldowns. Without
    /// a cached detail, it requests the guild and the player's own display instead. A GuildQuery
    /// answer for this guild reaches OnGuildQuery, which calls renewGuild again to fill the panel.
    /// </summary>
    private void renewGuild()
    {
        renewBtnStatus();

        if (GuildCache.Instance.HasGuild)
        {
            UnityHelper.SetGOActive(objGuild, true);
            UnityHelper.SetGOActive(btnGuild, false);

            GuildDetailDisplay display = GuildCache.Instance.GetGuildDetail(LocalCache.Gamer.GuildData.GuildID);
            if (display != null)
            {
                // The badge sprite name is "GuildBadge_" plus the icon number, e.g. 3 gives
                // "GuildBadge_3", with "GuildBadge_1" as the fallback sprite.
                UIHelper.SetIcon(spGuildIcon, "GuildBadge_" + display.Icon, "GuildBadge_1", 0, 0);
                txtGuildLevel.text = display.Level.ToString();
                renewGuildExp(display);
                renewWant();
                renewDonate();
            }
            else
            {
                ClientHelper.SendRequest(this, GameRequestType.GuildQuery, LocalCache.Gamer.GuildData.GuildID);//获取公会本身信息
                // Gamer IDs are joined with ";". With only the current gamer in the list, the
                // result is that single ID with no separator.
                string guid = ";";
                List<string> lstGuid = new List<string>();
                lstGuid.Add(LocalCache.Gamer.GamerID);
                string gamerIDs = string.Join(guid, lstGuid.ToArray());
                ClientHelper.SendRequest(this, GameRequestType.GuildQueryGamerDisplay, LocalCache.Gamer.GuildData.GuildID, gamerIDs);
            }

            // Shows the shop for members whatever Guild-lock state renewBtnStatus set just before.
            UnityHelper.SetGOActive(btnGuildShop, true);
            GridBtnOuter.Reposition();


            if (_lotteryContent != null && _lotteryContent.isActiveAndEnabled)
                return;
        }
        else
        {
            UnityHelper.SetGOActive(objGuild, false);
            UnityHelper.SetGOActive(btnGuild, true);
            // Without a guild, the create button shows the lock's ConditionParam (or the fallback
            // literal) with a translated suffix. That label is visible and the button is disabled
            // only while the Guild system is locked.
            bool isServerLock = SystemLockHelper.IsSystemLock(SystemType.Guild, false);
            var lockSource = SourceCache<SystemLockSource>.GetSourceList().Find(s => s.Type == SystemType.Guild);
            var playerLv = lockSource == null ? "27" : lockSource.ConditionParam;
            btnGuild.txtNum.text = string.Format("{0}" + TranslationHelper.Translate("Msg_JJS") + "", playerLv);
            UnityHelper.SetGOActive(btnGuild.txtNum, isServerLock);
            btnGuild.SetButtonEnable(!isServerLock, false, true);

            UnityHelper.SetGOActive(btnGuildShop, false);
            GridBtnOuter.Reposition();
        }

    }

    /// <summary>
    /// A negative LevelExp is treated as the top level and shows "MAX". Otherwise the bar is a
    /// percentage of LevelExp over LevelExpMax, e.g. 300 of 1200 fills a quarter.
    /// </summary>
    private void renewGuildExp(GuildDetailDisplay display)
    {
        LevelExpData expData = new LevelExpData(display.Level, ExpType.Guild, display.Exp, 0);

        bool diff = expData.LevelExp < 0;
        if (!diff)
        {
            pbGuildExp.isPercent = true;
            pbGuildExp.SetValue(expData.LevelExp * 1f, expData.LevelExpMax);
        }
        else
        {
            pbGuildExp.SetText("MAX", 1);
        }

        txtGuildLevel.text = display.Level.ToString();
    }



    #region want

    /// <summary>
    /// Seconds left on the help-request cooldown. refreshWantTime lowers it by one each tick, and
    /// Initialize, onIWantClick and refreshHelpPoint all treat a value above zero as cooling down.
    /// </summary>
    private int nextWantTime;

    /// <summary>
    /// A due date at or before server time resets the button at once. Otherwise the remaining
    /// seconds start a one-second timer task. For example, 90 seconds left greys and disables the
    /// button, shows 90 as the countdown text and turns its red point off.
    /// </summary>
    private void renewWant(bool needMsg = false)
    {
        var date = LocalCache.Gamer.GuildData.NextWantDate;
        if (date <= TimeHelper.GetServerTime())
        {
            resetWantCD();
            return;
        }
        // Cast to whole seconds. A result of 0 or less takes the reset branch instead of starting
        // the timer.
        nextWantTime = (int)TimeHelper.GetRemainTime(date);
        if (nextWantTime > 0)
        {
            btnHelp.txtNum.text = TimeHelper.GetRemainTimeStr3(nextWantTime);
            TimerManager.AddTask(1, refreshWantTime);
            btnHelp.SetButtonEnable(false, false, false);
            btnHelp.GetComponent<UISprite>().color = grayColor;
            btnHelp.RefreshPoint(false);
        }
        else
        {
            resetWantCD();
        }
    }

    /// <summary>
    /// Each tick lowers the count and redraws the text. At zero the task removes itself and the
    /// button is re-enabled.
    /// </summary>
    private void refreshWantTime()
    {
        nextWantTime--;
        btnHelp.txtNum.text = TimeHelper.GetRemainTimeStr3(nextWantTime);

        if (nextWantTime <= 0)
        {
            TimerManager.RemoveTask(refreshWantTime);
            resetWantCD();
        }
    }

    /// <summary>
    /// refreshHelpPoint runs here, after the cooldown has ended, because it keeps the point off
    /// while nextWantTime is above zero.
    /// </summary>
    private void resetWantCD()
    {
        btnHelp.SetButtonEnable(true, false, false);
        btnHelp.txtNum.text = string.Empty;
        refreshHelpPoint();
        btnHelp.GetComponent<UISprite>().color = Color.white;
    }

    #endregion

    #region Donate

    private int nextDonateTime;

    /// <summary>
    /// Mirrors renewWant for the donate button, using DonateDate and nextDonateTime.
    /// </summary>
    private void renewDonate(bool needMsg = false)
    {
        var date = LocalCache.Gamer.GuildData.DonateDate;
        if (date <= TimeHelper.GetServerTime())
        {
            resetDonateCD();
            return;
        }
        nextDonateTime = (int)TimeHelper.GetRemainTime(date);
        if (nextDonateTime > 0)
        {
            btnTribute.txtNum.text = TimeHelper.GetRemainTimeStr3(nextDonateTime);
            TimerManager.AddTask(1, refreshDonateTime);
            btnTribute.SetButtonEnable(false, false, false);
            btnTribute.GetComponent<UISprite>().color = grayColor;
            btnTribute.RefreshPoint(false);
        }
        else
        {
            resetDonateCD();
        }
    }


    private void refreshDonateTime()
    {
        nextDonateTime--;
        btnTribute.txtNum.text = TimeHelper.GetRemainTimeStr3(nextDonateTime);

        if (nextDonateTime <= 0)
        {
            TimerManager.RemoveTask(refreshDonateTime);
            resetDonateCD();
        }
    }

    /// <summary>
    /// Unlike the help button, the donate red point is turned on unconditionally once its cooldown
    /// ends.
    /// </summary>
    private void resetDonateCD()
    {
        btnTribute.SetButtonEnable(true, false, false);
        btnTribute.txtNum.text = string.Empty;
        btnTribute.RefreshPoint(true);
        btnTribute.GetComponent<UISprite>().color = Color.white;
    }

    #endregion

    #region btnhandler

    /// <summary>
    /// Back closes the innermost open panel first: the activity panel, then the lottery panel, and
    /// only then the window itself.
    /// </summary>
    private void onReturnHandler(GameObject go)
    {
        if (_guildActivityContent != null && _guildActivityContent.isActiveAndEnabled)
        {
            _guildActivityContent.onReturnHandler();
            return;
        }

        if (_lotteryContent != null && _lotteryContent.isActiveAndEnabled)
        {
            _lotteryContent.Close();
            return;
        }

        WindowManager.CloseWindow(windowType, true);
    }

    private void onLendHeroClick(GameObject go)
    {
        bool isServerLock = SystemLockHelper.IsSystemLock(SystemType.Assistance, true);
        if (!isServerLock)
        {
            UnityHelper.SetGOActive(LendHeroCtx, true);
            LendHeroCtx.RenewData();
        }
    }

    /// <summary>
    /// A large message board hides the button group; a small one shows it again.
    /// </summary>
    private void onChangeMsgBoard(bool isLarge)
    {
        UnityHelper.SetGOActive(objBtnGroup, !isLarge);
    }

    private void onGuildClick(GameObject go)
    {
        if (SystemLockHelper.IsSystemLock(SystemType.Guild, true))
            return;

        UnityHelper.SetGOActive(GuildCreate, true);
    }

    private void onDonateClick(GameObject go)
    {
        UIManager.OpenDonateContent();
    }

    /// <summary>
    /// During the cooldown, shows the translated message whose key is "GameExceptionType_" followed
    /// by the GuildWantInCD enum name, instead of opening the panel.
    /// </summary>
    private void onIWantClick(GameObject go)
    {
        if (nextWantTime > 0)
        {
            string text = TranslationHelper.Translate(string.Concat("GameExceptionType_", UnityHelper.EnumToString(GameExceptionType.GuildWantInCD)));
            UIManager.ShowMessage(this, text);
            return;
        }
        IWantContent.Show();
    }

    private void onShopClick(GameObject go)
    {
        UnityHelper.SetGOActive(ShopContent, true);
        ShopContent.InitData();
    }

    private void onGuildDetailClick(GameObject go)
    {
        UnityHelper.SetGOActive(GuildDetail, true);
        GuildDetail.InitData();
    }

    private void onLotteryClick(GameObject go)
    {
        UnityHelper.SetGOActive(LotteryCtx, true);
        LotteryCtx.RenewData();
    }

    /// <summary>
    /// The enter handler is set before RenewData so choosing an activity opens the detail view
    /// through onActivityEnterHandler.
    /// </summary>
    private void onActivityClick(GameObject go)
    {
        UnityHelper.SetGOActive(GuildActivityCtx, true);
        GuildActivityCtx.SetActivityEnterHandler(onActivityEnterHandler);
        GuildActivityCtx.RenewData(MultipleList);
    }

    private void onActivityEnterHandler(MiJingDisplay_UI data, int time = -1)
    {
        UnityHelper.SetGOActive(DetailContent, true);
        DetailContent.RenewData(data, time);
    }

    #endregion

    #region ruleHandler


    /// <summary>
    /// Re-renders the activity panel only if it already exists and is active. Reading the field
    /// rather than the lazy getter avoids creating it.
    /// </summary>
    [Observer(GameLogType.MiJingMultipleQuery)]
    [Observer(GameLogType.MiJingGuildDisplayRenew)]
    public void OnMijingMultiple(GameEvent e)
    {
        MultipleList = LocalCache.Gamer.MiJingDisplayList;
        if (_guildActivityContent && _guildActivityContent.isActiveAndEnabled)
        {
            GuildActivityCtx.RenewData(MultipleList);
        }
    }
    [Observer(GameLogType.Guild_BossRenew)]
    [Observer(GameLogType.MiJingGuildOpen)]
    public void OnGuild_BossRenew(GameEvent e)
    {
        // Re-requests the activity list rather than changing the cached one.
        ClientHelper.SendRequest(this, GameRequestType.QueryMultipleMiJingList);
    }

    [Observer(GameLogType.GuildCreate)]
    public void OnCreateNotify(GameEvent evt)
    {
        renewGuild();

        UnityHelper.SetGOActive(GuildDetail, true);
        GuildDetail.InitData();

        // Checking the backing field first keeps the lazy getter from creating a panel only to
        // close it. The same applies in OnGuildDissolve.
        if (_createGuild != null && GuildCreate.isActiveAndEnabled)
            GuildCreate.Close();
    }

    [Observer(GameLogType.GuildWant)]
    public void OnGuildWant(GameEvent evt)
    {
        renewWant(needMsg: true);

        if (_iwantContent != null && _iwantContent.isActiveAndEnabled)
            IWantContent.Close();
    }

    [Observer(GameLogType.GuildGive)]
    public void OnGaveNotify(GameEvent evt)
    {
        // Argument 0 says whether this client sent the donation, and argument 1 is the donate
        // message. CheckComplete runs before HasComplete is read, and the alert appears only when
        // both are true, with the message's GamerName in the {0} slot.
        bool hasSend = evt.GetBool(0);
        GuildTreasuremapDonateMessage message = evt.GetObj<GuildTreasuremapDonateMessage>(1);
        GuildUIHelper.CheckComplete(message);

        if (hasSend && message.HasComplete)
        {
            string text = string.Format("" + TranslationHelper.Translate("Msg_NCYY") + "“{0}”" + TranslationHelper.Translate("Msg_FQDCBTPHYWC") + "\n\n" + TranslationHelper.Translate("Msg_JLYJFSDNDYX") + "。", message.GamerName);
            Alert.Show("" + TranslationHelper.Translate("Msg_CBTPHWC") + "", text, null, "", false);
        }
    }

    /// <summary>
    /// GamerGuildDataUpdate is also observed by OnGuildDataUpdate, so that event both re-renders
    /// here and sends a fresh GuildQuery there.
    /// </summary>
    [Observer(GameLogType.GamerGuildDataUpdate)]
    [Observer(GameLogType.GuildGamerQuit)]
    [Observer(GameLogType.GuildDissolve)]
    public void OnGuildDissolve(GameEvent evt)
    {
        renewGuild();

        if (_detailContent != null && GuildDetail.isActiveAndEnabled)
            GuildDetail.Close();

        if (_createGuild != null && GuildCreate.isActiveAndEnabled)
            GuildCreate.Close();
    }

    /// <summary>
    /// Deposit changes and lottery draws all recompute the lottery red point.
    /// </summary>
    [Observer(GameLogType.DepositGain)]
    [Observer(GameLogType.DepositPay)]
    [Observer(GameLogType.LotteryDraw)]
    public void OnLotteryDraw(GameEvent evt)
    {
        refreshLotteryPoint();
    }

    [Observer(GameLogType.ShadowHeroSet)]
    public void OnLendHero(GameEvent evt)
    {
    }

    [Observer(GameLogType.ShadowHeroHire)]
    public void OnShadowHeroHire(GameEvent evt)
    {
    }

    [Observer(GameLogType.GuildGamerDonate)]
    public void OnGuildDonate(GameEvent evt)
    {
        renewDonate(needMsg: false);
    }

    [Observer(GameLogType.Guild_Want)]
    public void OnGuildGive(GameEvent evt)
    {
    }

    [Observer(GameLogType.Guild_GainExp)]
    public void OnGuild_GainExp(GameEvent evt)
    {
        // Only updates experience when a guild detail is cached.
        var detail = GuildCache.Instance.MyGuildDetail;
        if (detail != null)
            renewGuildExp(detail);
    }

    [Observer(GameLogType.GuildKick)]
    public void OnGuildKick(GameEvent evt)
    {
        renewGuild();
    }

    [Observer(GameLogType.GamerGuildDataUpdate)]
    public void OnGuildDataUpdate(GameEvent evt)
    {
        ClientHelper.SendRequest(this, GameRequestType.GuildQuery, LocalCache.Gamer.GuildData.GuildID);
    }

    [Observer(GameLogType.GuildApplyRemove)]
    public void OnApplyRemove(GameEvent evt)
    {
        ClientHelper.SendRequest(this, GameRequestType.GuildQuery, LocalCache.Gamer.GuildData.GuildID);
    }

    [Observer(GameLogType.GuildQuery)]
    public void OnGuildQuery(GameEvent evt)
    {
        // A null display maps to Guid.Empty, so it only triggers a re-render when the player's own
        // guild ID is also empty. A display for any other guild is ignored.
        GuildDetailDisplay display = evt.GetObj<GuildDetailDisplay>(0);
        Guid guildId = display == null ? Guid.Empty : display.GuildID;
        if (guildId == LocalCache.Gamer.GuildData.GuildID)
        {
            renewGuild();
        }
    }

    [Observer(GameLogType.GuildDataChange)]
    public void OnGuildDataChange(GameEvent evt)
    {
        renewGuild();
    }

    /// <summary>
    /// Off during the cooldown. Otherwise the flag becomes true if any treasure map lists a
    /// material the player holds at least one of. The point lights only if daily help requests also
    /// remain, e.g. a limit of 3 with 3 used leaves 0 and keeps it off.
    /// </summary>
    private void refreshHelpPoint()
    {
        if (nextWantTime > 0)
        {
            btnHelp.RefreshPoint(false);
            return;
        }

        var flag = false;
        var list = TreasuremapCache.Instance.ListTreasuremaps;
        var count = list.Count;
        for (int i = 0; i < count; i++)
        {
            List<Item> items = CollectionHelper.Get(list, i).MaterialList.Select(t => new Item(t.ItemID, ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, t.ItemID))).ToList();
            // OR-ing with the previous flag keeps a hit from an earlier map from being overwritten
            // by later maps.
            flag = CollectionHelper.Has(items, t => t.Number > 0) || flag;
        }
        // Without a guild detail there is no daily limit to read, so the red point stays off.
        var myDetail = GuildCache.Instance.MyGuildDetail;
        if (myDetail == null)
        {
            btnHelp.RefreshPoint(false);
            return;
        }
        int maxTimes = GuildUIHelper.GetMaxDailyWantTimes(myDetail.Level);
        int remainTimes = maxTimes - LocalCache.Gamer.GuildData.DailyWantTimes;
        btnHelp.RefreshPoint(flag && remainTimes > 0);

    }

    private void refreshLotteryPoint()
    {
        // Either lottery notification is enough to light the lottery point.
        bool flag = BubbleManager.Instance.CheckNotify(NotifyType.Shop_NormalLottery)
            || BubbleManager.Instance.CheckNotify(NotifyType.Shop_RMBlLottery);
        btnLottery.RefreshPoint(flag);
    }


    #endregion


    private GuildCreateContent _createGuild;
    /// <summary>
    /// Like the getters below, this creates the panel from its prefab path under this window on
    /// first access and reuses it afterwards.
    /// </summary>
    public GuildCreateContent GuildCreate
    {
        get
        {
            if (_createGuild == null)
            {
                _createGuild = UnityHelper.CreateContent<GuildCreateContent>(this, "UI/Components/Guild/GuildCreateContent", transform);
            }
            return _createGuild;
        }
    }

    private GuildDetailContent _detailContent;
    public GuildDetailContent GuildDetail
    {
        get
        {
            if (_detailContent == null)
            {
                _detailContent = UnityHelper.CreateContent<GuildDetailContent>(this, "UI/Components/Guild/GuildDetailContent", transform);
            }

            return _detailContent;
        }
    }

    private LendHeroContent _lendHeroCtx;
    public LendHeroContent LendHeroCtx
    {
        get
        {
            if (_lendHeroCtx == null)
            {
                _lendHeroCtx = UnityHelper.CreateContent<LendHeroContent>(this, "UI/Components/Association/LendHeroContent", transform);
            }
            return _lendHeroCtx;
        }
    }

    private GuildShopContent _shopContent;
    public GuildShopContent ShopContent
    {
        get
        {
            if (_shopContent == null)
            {
                _shopContent = UnityHelper.CreateContent<GuildShopContent>(this, "UI/Components/Guild/GuildShopContent", transform);
            }
            return _shopContent;
        }
    }

    private GuildIWantContent _iwantContent;
    public GuildIWantContent IWantContent
    {
        get
        {
            if (_iwantContent == null)
            {
                _iwantContent = UnityHelper.CreateContent<GuildIWantContent>(this, "UI/Components/Guild/GuildIWantContent", transform);
                // Created inactive, so the panel only appears when Show is called.
                NGUITools.SetActive(_iwantContent.gameObject, false);
            }
            return _iwantContent;
        }
    }

    private LotteryContent _lotteryContent;
    public LotteryContent LotteryCtx
    {
        get
        {
            if (_lotteryContent == null)
            {
                _lotteryContent = UnityHelper.CreateContent<LotteryContent>(this, "UI/Components/Lottery/LotteryContent", transform);
                // Clearing the field on close makes the next access build a fresh panel, and lets
                // the null checks in onReturnHandler and renewGuild see the panel as gone.
                _lotteryContent.AtCloseAction = () =>
                {
                    _lotteryContent = null;
                };
            }
            return _lotteryContent;
        }
    }

    private GuildActivityContent _guildActivityContent;
    public GuildActivityContent GuildActivityCtx
    {
        get
        {
            if (_guildActivityContent == null)
            {
                _guildActivityContent = UnityHelper.CreateContent<GuildActivityContent>(this, "UI/Components/Association/GuildActivityContent", transform);
            }
            return _guildActivityContent;
        }
    }
    private SecretLandDetailWindowController _detailEnterContent;
    public SecretLandDetailWindowController DetailContent
    {
        get
        {
            if (_detailEnterContent == null)
            {
                _detailEnterContent = UnityHelper.CreateContent<SecretLandDetailWindowController>(this, "UI/Window/SecretLandDetailWindowNew", transform);
            }
            return _detailEnterContent;
        }
    }

    /// <summary>
    /// Ignores the notify type and payload; any lottery notification just recomputes the point.
    /// </summary>
    private void onNotifyHandler(NotifyType type, object obj)
    {
        refreshLotteryPoint();
    }

}


public class BubbleText : MonoBehaviour
{
    public Animator mAnimator;

    public UILabel Label;

    public Action OnBubbleEnd;

    private void OnDestroy()
    {
        // Cancels a pending hide so the timeout cannot run on a destroyed object.
        TimerManager.RemoveTimeOutDo(hideBubble);
    }

    /// <summary>
    /// Null or empty text is replaced by a translated default, and text is cut at 32 with "...".
    /// Turning the object off and on again, and cancelling any earlier hide, restarts the bubble on
    /// each call. For example, ShowText("hi", 3) called twice a second apart hides three seconds
    /// after the second call. A duration of -1 leaves it shown with no timeout.
    /// </summary>
    public void ShowText(string txt, int duration = 2)
    {
        if (string.IsNullOrEmpty(txt))
        {
            txt = ("" + TranslationHelper.Translate("Msg_HYJRMXZXH") + "~~");
        }
        UnityHelper.SetGOActive(this, false);
        UnityHelper.SetGOActive(this, true);
        TimerManager.RemoveTimeOutDo(hideBubble);
        Label.text = UIHelper.ToTruncat(txt, 32, "...");
        if (duration != -1)
            TimerManager.AddTimeOutDo(duration, hideBubble);
    }

    /// <summary>
    /// Hides the bubble first, then invokes OnBubbleEnd if one is set.
    /// </summary>
    private void hideBubble()
    {
        UnityHelper.SetGOActive(this, false);
        if (OnBubbleEnd != null)
            OnBubbleEnd();
    }
}
