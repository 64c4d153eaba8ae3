/*
 * Main stronghold window. Prepare takes a GuildPointDisplay from its arguments, or falls back to
 * LocalCache.CurrentGuildPointDisplay and also sends a fresh GuildPointQuery. SetData then chooses
 * one of three layouts: unowned, owned by the gamer's guild, or owned by another guild. The
 * unowned layout lists visiting guilds. The owned layouts show rank, dominion, prosperity and
 * supply, with action buttons that depend on ownership, guild membership, the level minimum and
 * the attacks left. Server events drive the rest: GuildPointQuery redraws the window,
 * GuildPointAttack opens the defender view, and GuildPointTimesRenew re-queries. The build and
 * full-ranking panels are created on first use.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class GuildPointWindow : WindowBase
{
    public UILabel txtStrongholdName;//据点名称
    public UILabel txtStrongholdLevel;//据点LV
    public UISprite spBelongGuildIcon;//隶属战团图标
    public UILabel txtBelongGuildName;//隶属战团名称
    public GameObject goBelongInfo;//属于自己或别人战团的信息
    public UILabel txtDominionRank;//战团排名
    public UILabel txtDominionValue;//占领值
    public UILabel txtProsperityDegree;//繁荣度
    public UILabel txtSupplyValue;//供应值
    public GameObject goBelongNone;//未属于任何战团的信息
    public ProgressBar barProsperityDegree;//繁荣度进条
    public UILabel txtPDBarValue;//繁荣度值
    public ButtonBase btnTopTip;//顶部说明按钮
    public ButtonBase btnRankDetail;//详情按钮
    public UILabel txtBottomTitle;//底部说明
    public UILabel txtNotGuildTip;//说明没战团
    public UILabel txtNotAttackTip;//说明没次数或时间不匹配
    public GameObject goDominionRank;//战团详情
    public GameObject goDifBG;//本战团背景
    public DominionSimpleItem selfDominionItem;//本战团简单信息
    public List<DominionSimpleItem> listDominionRank;//简单排名
    public UIGrid gridButtons;
    public LoopGrid finderLoopGrid;//访问列表
    public ButtonBase btnGreen;//绿色Btn
    public ButtonBase btnYellow;//橙色Btn
    public GameObject goEnattack;//进攻
    public ButtonBase btnAttack;//进攻按钮
    public ButtonBase btnBuyAttNum;//购买次数
    public UILabel txtAttNum;//进攻次数
    public GameObject goFinders;//访问
    public GuildPointAttackTargetView attackView;
    private GuildPointBuildContent _buildContent;
    private GuildPointRankListContent _rankListContent;//据点排名列表Content

    
    private GuildPointDisplay pointDisplay;
    private GuildPointSource pointSource;
    /// <summary>
    /// Start of the next local day; the countdown shown once daily attacks are spent runs until
    /// this time.
    /// </summary>
    private System.DateTime targetTime;
    /// <summary>
    /// Cleared by the first Prepare; until then, GuildPointQuery events do not redraw the window.
    /// </summary>
    private bool bFirst = true;
    /// <summary>
    /// Set when an attack request is sent, and cleared by the next GuildPointQuery event or by a
    /// non-empty GuildPointAttack result.
    /// </summary>
    private bool bAttack = false;

    void Start()
    {
        ClientNotifier.GetInstance().Bind(this);
        UIEventListener.Get(btnTopTip.gameObject).onClick = OnTipBtn;
        UIEventListener.Get(btnRankDetail.gameObject).onClick = OnRankDetailBtn;
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
        TimerManager.RemoveTask(SetRefreshRemainTime);
    }

    void OnDisable()
    {
        // Stops the midnight countdown while the window is hidden; SetData starts it again when
        // needed.
        TimerManager.RemoveTask(SetRefreshRemainTime);
    }

    public override IEnumerator Prepare(params object[] vars)
    {
        // Only vars[0] is inspected, and a value of any other type is treated as missing.
        object data = vars != null && vars.Length > 0 ? vars[0] : null;
        GuildPointDisplay tmpData = data != null ? data as GuildPointDisplay : null;
        if (tmpData == null)
        {
            if (LocalCache.CurrentGuildPointDisplay != null)
            {
                tmpData = LocalCache.CurrentGuildPointDisplay;
                // The cached data is drawn now, and the GuildPointQuery observer redraws the
                // window when the query's event arrives.
                ClientHelper.SendRequest(this, GameRequestType.GuildPointQuery, new object[] { tmpData.PointID });
            }
            else
            {
                // With neither an argument nor a cache entry, the window hides itself, and SetData
                // below returns on null.
                this.gameObject.SetActive(false);
            }
        }
        // Cleared before SetData, so they stay null when there is nothing to show.
        pointDisplay = null;
        pointSource = null;
        this.SetData(tmpData);
        if (bFirst)
        {
            bFirst = false;
        }

        // Prepare contains no yield, so its body runs as soon as it is called, and only the base
        // enumerator is returned for iteration.
        return base.Prepare(vars);
    }

    public override void Initialize(params object[] vars)
    {
        base.Initialize(vars);
    }

    void SetData(GuildPointDisplay pointData)
    {
        if (pointData == null)
        {
            return;
        }
        pointDisplay = pointData;
        pointSource = SourceCache<GuildPointSource>.GetSource(pointDisplay.PointID);
        // If the point ID is missing from the source table, the widgets are left as they were,
        // even though pointDisplay has already been replaced.
        if (pointSource == null)
        {
            return;
        }
        txtStrongholdName.text = pointSource.Name;
        txtStrongholdLevel.text = string.Format(TranslationHelper.Translate("Msg_XJCZ"), pointSource.GuildPointLevel);
        // An empty icon falls back to badge 0.
        string icon = "GuildBadge_" + (string.IsNullOrEmpty(pointDisplay.Icon) ? "0" : pointDisplay.Icon);
        spBelongGuildIcon.spriteName = icon;
        // An empty owner GUID means the stronghold is unowned; otherwise a match with the gamer's
        // guild ID selects the own-stronghold layout.
        if (pointDisplay.OwnGuildID == System.Guid.Empty)
        {
            SetNotBelongInfo();
        }
        else if (LocalCache.Gamer.GuildData.GuildID == pointDisplay.OwnGuildID)
        {
            SetSelfStrongholdInfo();
        }
        else
        {
            SetOtherStrongholdInfo();
        }
    }

    void SetNotBelongInfo()
    {
        // Prosperity is shown as a fraction of the configured maximum; for example, 45 of 90 gives
        // 0.5.
        barProsperityDegree.SetValue(pointDisplay.Prosperity * 1f / pointSource.MaxProsperity);
        txtPDBarValue.text = pointDisplay.Prosperity.ToString();
        txtBelongGuildName.text = "???";
        goBelongInfo.SetActive(false);
        goBelongNone.SetActive(true);
        goDominionRank.SetActive(false);
        goFinders.SetActive(true);
        // The attack block stays hidden; an unowned stronghold shows only its list of visitors.
        goEnattack.SetActive(false);
        txtBottomTitle.text = TranslationHelper.Translate("Msg_ZDFXZGH");
        SetFindersList();
    }

    void SetOtherStrongholdInfo()
    {
        txtBelongGuildName.text = pointDisplay.GuildName;
        goBelongInfo.SetActive(true);
        goBelongNone.SetActive(false);
        goDominionRank.SetActive(true);
        goFinders.SetActive(false);
        goEnattack.SetActive(false);
        SetStrongholdInfo();
        SetSelfDominionInfo();
        SetDominionList();
        txtBottomTitle.text = TranslationHelper.Translate("Msg_ZDTZDPM");
        // Buttons for another guild's stronghold: with no guild the gamer is offered to join one,
        // too low a level shows a tip, and otherwise attacks are offered, or a countdown is shown
        // when none are left.
        if (LocalCache.Gamer.GuildData.GuildID == System.Guid.Empty)
        {
            UnityHelper.SetGOActive(gridButtons, true);
            UnityHelper.SetGOActive(txtNotAttackTip, false);
            btnGreen.Text = TranslationHelper.Translate("Msg_JRGH");
            // Scaling the parent of the count label to zero hides the number on the button without
            // deactivating it.
            btnGreen.txtNum.transform.parent.localScale = Vector3.zero;
            UIEventListener.Get(btnGreen.gameObject).onClick = OnAddGuild;
            btnGreen.SetButtonEnable(true, false, false);
            UnityHelper.SetGOActive(btnGreen, true);
            UnityHelper.SetGOActive(btnYellow, false);
        }
        else if (LocalCache.Gamer.Level < GlobalVar.GuildPointMinGamerLevel)
        {
            UnityHelper.SetGOActive(gridButtons, false);
            UnityHelper.SetGOActive(txtNotAttackTip, true);
            // The tip text is filled with the minimum level required.
            txtNotAttackTip.text = string.Format(TranslationHelper.Translate("Msg_XYLTDDXJCKGJGZD"), GlobalVar.GuildPointMinGamerLevel);
        }
        else
        {
            // The cap adds the full daily buy allowance to the base count, not only the purchases
            // actually made; for example, a base of 3 plus 2 buyable gives a cap of 5 attacks
            // used.
            if (LocalCache.Gamer.GuildData.DailyPointAttackNumber >= GlobalVar.GuildPointAttackDailyMaxNumber + GlobalVar.GuildPointAttackDailyBuyTimes)
            {
                UnityHelper.SetGOActive(gridButtons, false);
                UnityHelper.SetGOActive(txtNotAttackTip, true);
                // Formatting to midnight and adding a day gives the start of the following day;
                // for example, 14:30 becomes 00:00 on the next date.
                targetTime = System.DateTime.Parse(TimeHelper.Now.ToString("yyyy-MM-dd 00:00:00"));
                targetTime = targetTime.AddDays(1);
                // SetRefreshRemainTime writes the countdown into txtNotAttackTip on each call
                // until targetTime passes.
                TimerManager.AddTask(1, SetRefreshRemainTime);
            }
            else
            {
                // The button grid is hidden in favour of the separate attack block.
                UnityHelper.SetGOActive(gridButtons, false);
                goEnattack.SetActive(true);
                UnityHelper.SetGOActive(txtNotAttackTip, false);
                // Remaining attacks count only the purchases made; for example, a base of 3, with
                // 1 bought and 2 used, gives 2.
                int remainAttackNum = GlobalVar.GuildPointAttackDailyMaxNumber + LocalCache.Gamer.GuildData.DailyPointAttackBuyNumber - LocalCache.Gamer.GuildData.DailyPointAttackNumber;
                txtAttNum.text = TranslationHelper.Translate("Msg_KGJCS") + "：" + remainAttackNum;
                // With no attacks left, the attack button opens the purchase flow instead of
                // attacking.
                if (remainAttackNum > 0)
                {
                    UIEventListener.Get(btnAttack.gameObject).onClick = OnAttack;
                }
                else
                {
                    UIEventListener.Get(btnAttack.gameObject).onClick = OnBuyAttackNum;
                }
                UIEventListener.Get(btnBuyAttNum.gameObject).onClick = OnBuyAttackNum;
            }
        }
        // Lays out the grid again after its buttons were toggled.
        gridButtons.Reposition();
    }

    void SetSelfStrongholdInfo()
    {
        txtBelongGuildName.text = pointDisplay.GuildName;
        goBelongInfo.SetActive(true);
        goBelongNone.SetActive(false);
        goDominionRank.SetActive(true);
        goFinders.SetActive(false);
        goEnattack.SetActive(false);
        UnityHelper.SetGOActive(gridButtons, true);
        SetStrongholdInfo();
        SetSelfDominionInfo();
        SetDominionList();
        txtBottomTitle.text = TranslationHelper.Translate("Msg_ZDTZDPM");
        btnGreen.Text = TranslationHelper.Translate("Msg_JSZD");
        btnGreen.txtNum.transform.parent.localScale = Vector3.zero;
        btnGreen.SetButtonEnable(true, false, false);
        btnYellow.Text = TranslationHelper.Translate("Msg_FSPZ");
        btnYellow.txtNum.transform.parent.localScale = Vector3.zero;
        btnYellow.SetButtonEnable(true, false, false);
        UIEventListener.Get(btnGreen.gameObject).onClick = OnBuildStronghold;
        UIEventListener.Get(btnYellow.gameObject).onClick = OnSetDefense;
        UnityHelper.SetGOActive(btnGreen, true);
        UnityHelper.SetGOActive(btnYellow, true);
        gridButtons.Reposition();
    }

    void SetStrongholdInfo()
    {
        var rankList = pointDisplay.GuildDisplayList;
        GuildPointGuildDisplay display = rankList.Find(t => t.GuildID == pointDisplay.OwnGuildID);
        if (display == null)
        {
            return;
        }
        // rankNum is shifted by one for display, so 0 shows as No.1.
        int rank = display.rankNum + 1;
        // Dominion is reputation as a percentage of the source's initial dominance; for example,
        // 250 of 1000 shows 25.00%.
        double dominionValue = ((float)display.Reputation * 100f / pointSource.InitDominance);
        int prosperity = pointDisplay.Prosperity;
        int supplyValue = FormulaHelper.GetGuildPointSupplyValue(pointDisplay.Prosperity);
        txtDominionRank.text = "No." + rank;
        txtDominionValue.text = dominionValue.ToString("f2") + "%";
        txtProsperityDegree.text = prosperity.ToString();
        txtSupplyValue.text = supplyValue.ToString("f0");
    }

    void SetSelfDominionInfo()
    {
        goDifBG.SetActive(false);
        // The last rank slot is scaled to zero by default. It is shown again, together with
        // goDifBG, only when the gamer has a guild that is missing from this stronghold's list.
        // Scale is used rather than active state, so SetDominionList does not undo it.
        DominionSimpleItem lastItem = listDominionRank.Get(listDominionRank.Count - 1);
        lastItem.transform.localScale = Vector3.zero;
        if (LocalCache.Gamer.GuildData.GuildID == System.Guid.Empty)
        {
            selfDominionItem.transform.localScale = Vector3.zero;
            UnityHelper.SetGOActive(txtNotGuildTip, true);
        }
        else
        {
            UnityHelper.SetGOActive(txtNotGuildTip, false);
            // The gamer's own guild row is looked up by GUID in the stronghold's guild list.
            GuildPointGuildDisplay display = pointDisplay.GuildDisplayList.Find(t => t.GuildID == LocalCache.Gamer.GuildData.GuildID);
            if (display != null)
            {
                selfDominionItem.transform.localScale = Vector3.one;
                GuildPointDominionSimple_UI ui = new GuildPointDominionSimple_UI();
                ui.pointData = pointDisplay;
                ui.display = display;
                selfDominionItem.SetData(ui);
            }
            else
            {
                selfDominionItem.transform.localScale = Vector3.zero;
                lastItem.transform.localScale = Vector3.one;
                goDifBG.SetActive(true);
            }
        }
    }

    void SetDominionList()
    {
        var list = pointDisplay.GuildDisplayList;
        for (int i = 0; i < listDominionRank.Count; i++)
        {
            DominionSimpleItem item = listDominionRank.Get(i);
            // Slots beyond the guild list are deactivated; entries are used in list order, without
            // sorting here.
            GuildPointGuildDisplay display = i < list.Count ? list.Get(i) : null;
            if (display != null)
            {
                GuildPointDominionSimple_UI ui = new GuildPointDominionSimple_UI();
                ui.pointData = pointDisplay;
                ui.display = display;
                item.SetData(ui);
                UnityHelper.SetGOActive(item, true);
            }
            else
            {
                UnityHelper.SetGOActive(item, false);
            }
        }
    }

    void SetRefreshRemainTime()
    {
        // Whole seconds until targetTime. Once the value is no longer positive, the task stops and
        // SetData redraws the window, which chooses the button layout again.
        int time = (int)(targetTime - TimeHelper.Now).TotalSeconds;
        if (time > 0)
        {
            txtNotAttackTip.text = string.Format(TranslationHelper.Translate("Msg_GJCSHJXHCZ"), TimeHelper.GetRemainTimeStr3(time));
        }
        else
        {
            TimerManager.RemoveTask(SetRefreshRemainTime);
            SetData(pointDisplay);
        }
    }

    void SetFindersList()
    {
        // Visitors are shown in the order of VisitGuildList.
        finderLoopGrid.UpdateListItem<GuildPointGuildDisplay>(pointDisplay.VisitGuildList, null);
    }

    void OnAttack(GameObject go)
    {
        var display = pointDisplay.GuildDisplayList.Find(t => t.GuildID == pointDisplay.OwnGuildID);
        if (display == null)
        {
            return;
        }
        // When the owning guild's entry has a reputation of zero or less, a confirmation dialog is
        // shown first, and the request is sent only if the player confirms.
        if (display.Reputation <= 0)
        {
            Confirm.Show(TranslationHelper.Translate("Msg_ZDTZDBZ"), TranslationHelper.Translate("Msg_ZDTZDWL"), () =>
            {
                ClientHelper.SendRequest(this, GameRequestType.GuildPointAttack, new object[] { pointDisplay.PointID, false });
                bAttack = true;
            }, null);
        }
        else
        {
            ClientHelper.SendRequest(this, GameRequestType.GuildPointAttack, new object[] { pointDisplay.PointID, false });
            bAttack = true;
        }
    }

    void OnBuyAttackNum(GameObject go)
    {
        // Purchases are capped per day; at the cap, only a message is shown.
        if (LocalCache.Gamer.GuildData.DailyPointAttackBuyNumber >= GlobalVar.GuildPointAttackDailyBuyTimes)
        {
            UIManager.ShowMessage(this, TranslationHelper.Translate("GameExceptionType_GuildPointAttackBuyTimesOverMax"));
            return;
        }

        // The price is computed from the number of purchases already made today.
        int price = FormulaHelper.GetBuyAttackGuildPointRMB(LocalCache.Gamer.GuildData.DailyPointAttackBuyNumber);
        // Example: with 2 buyable per day and none bought, the text shows 2/2.
        var remainBuyTimes = (GlobalVar.GuildPointAttackDailyBuyTimes - LocalCache.Gamer.GuildData.DailyPointAttackBuyNumber) + "/" + GlobalVar.GuildPointAttackDailyBuyTimes;
        Confirm.Show(TranslationHelper.Translate("Msg_GMGJCS"), TranslationHelper.Translate("Msg_GMGJCS_CONTENT") + remainBuyTimes, GameValueType.RMB, price, () =>
        {
            ClientHelper.SendRequest(this, GameRequestType.GuildPointBuyAttackTimes, new object[] { LocalCache.Gamer.GamerID });
        });
    }

    void OnBuildStronghold(GameObject go)
    {
        // The build panel is created on first use and shown again later; its OnEnable redraws it
        // from the cache.
        UnityHelper.SetGOActive(BuildContent, true);
    }

    void OnSetDefense(GameObject go)
    {
        // Opens the defender formation for this stronghold's point ID, while the attack view
        // passes a defender's GamerID instead.
        WindowManager.OpenWindow(WindowType.Formation, false, new object[] { Destiny.Game.FormationType.GuildPointDefender, 0, pointDisplay.PointID });
    }

    void OnAddGuild(GameObject go)
    {
        WindowManager.OpenWindow(WindowType.Association, false, new object[] { 6 });
    }

    void OnTipBtn(UnityEngine.GameObject go)
    {
        string mianContent = TranslationHelper.Translate("Msg_ZDXXSM_CONTENT");
        Tip.ShowNormalTip(TranslationHelper.Translate("Msg_ZDXXSM"), mianContent, go, TipPosition.LeftTop);
    }

    void OnRankDetailBtn(GameObject go)
    {
        UnityHelper.SetGOActive(RankListContent, true);
    }

    #region 消息通知

    [Observer(GameLogType.GuildPointQuery)]
    public void GuildPointQuery(GameEvent e)
    {
        // Redraws only after the first Prepare and while the window is active, using the cached
        // display rather than the event arguments.
        if (!bFirst && this.gameObject.activeSelf)
        {
            SetData(LocalCache.CurrentGuildPointDisplay);
        }
        if (bAttack)
        {
            bAttack = false;
        }
    }

    [Observer(GameLogType.GuildPointAttack)]
    public void OnGuildPointAttack(GameEvent e)
    {
        // The defender list is read from the second event argument; a null or empty list leaves
        // the window unchanged.
        List<GuildPointDefenderDisplay> displayList = e.getArgs()[1] as List<GuildPointDefenderDisplay>;
        if (displayList != null && displayList.Count > 0)
        {
            bAttack = false;
            UnityHelper.SetGOActive(attackView, true);
            attackView.SetData(displayList);
        }
    }
    
    [Observer(GameLogType.GuildPointTimesRenew)]
    public void OnGuildPointTimesRenew(GameEvent e)
    {
        // Re-queries the current stronghold so that the attack counts and buttons are redrawn by
        // the GuildPointQuery observer.
        ClientHelper.SendRequest(this, GameRequestType.GuildPointQuery, new object[] { pointDisplay.PointID });
    }

    private GuildPointBuildContent BuildContent
    {
        get
        {
            if (this._buildContent == null)
            {
                // Created once under WindowManager.WindowRoot and reused on later clicks.
                this._buildContent = UnityHelper.CreateContent<GuildPointBuildContent>(this, "UI/Components/GuildPoint/GuildPointBuildContent", WindowManager.WindowRoot);
            }
            return this._buildContent;
        }
    }

    private GuildPointRankListContent RankListContent
    {
        get
        {
            if (this._rankListContent == null)
            {
                // Created once in the same way as the build panel; its OnEnable reloads the
                // ranking each time it is shown.
                this._rankListContent = UnityHelper.CreateContent<GuildPointRankListContent>(this, "UI/Components/GuildPoint/GuildPointRankListContent", WindowManager.WindowRoot);
            }
            return this._rankListContent;
        }
    }

    #endregion
}
