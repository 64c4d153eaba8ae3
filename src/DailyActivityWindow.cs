/*
 * Shows the daily activity panel: a list of quest rows built from the cached progress list, plus a
 * buff summary and a banner taken from the cached activity data. Prepare asks the server for fresh
 * data and draws whatever is cached straight away. The Observer-tagged methods, registered in
 * Start, redraw when query, buff, objective or reward events fire. Row buttons and the two header
 * buttons open lazily created sub-panels or send reward requests, and the window unregisters from
 * notifications when destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class DailyActivityWindow : WindowBase
{
    public UITexture bannerTexture;
    public ButtonBase btnBuffIcon;
    public UISprite spBuffLevelBg;
    public UILabel txtExtraBuff;
    public UILabel txtFixedBuff;

    public UIGrid gridItemOuter;
    public ButtonBase btnTrailer;

    private DailyActivityBuffContent _buffContent;
    private DailyActivityTrailerContent _trailerContent;
    private DailyActivityRewardContent _rewardContent;

    /// <summary>
    /// Row components kept across refreshes and handed to ReShow and CreateComponent together with
    /// each new list of quest models.
    /// </summary>
    private List<DailyActivityItem> listCacheItem = new List<DailyActivityItem>();

    void Start()
    {
        // The return action closes this window through WindowManager, using its own windowType.
        this.OnReturn = o =>
        {
            WindowManager.CloseWindow(windowType, true, true);
        };

        // 事件注册
        UIEventListener.Get(btnBuffIcon.gameObject).onClick = onBuffClick;
        UIEventListener.Get(btnTrailer.gameObject).onClick = onTrailerClick;

        // Registers the Observer-tagged methods below for notifications. OnDestroy undoes this so
        // that a destroyed window is no longer called.
        ClientNotifier.GetInstance().Bind<DailyActivityWindow>(this);
    }

    public override IEnumerator Prepare(params object[] vars)
    {
        // 请求数据
        ClientHelper.SendRequest(this, GameRequestType.QueryDailyActivity);

        renewData();
        return base.Prepare(vars);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<DailyActivityWindow>(this);
    }

    void OnEnable()
    {
        // Lays out the grid again whenever this object becomes active.
        gridItemOuter.Reposition();
    }

    // 刷新数据
    private void renewData()
    {
        // Each cached progress entry becomes one row model, kept in list order. An empty progress
        // list gives no rows.
        var datas = LocalCache.Gamer.DailyActivityData.ProgressList.Select(t => new DailyActivityQuest_UI(t)).ToList();

        UnityHelper.ReShow(listCacheItem, datas, _getItem);

        // Repositioning after ReShow lets the grid arrange the rows that were just created or
        // reused.
        gridItemOuter.Reposition();

        // 刷新buff
        renewBuff();
    }

    // 刷新 buff & icon & bannerTexture
    private void renewBuff()
    {
        var source = LocalCache.Gamer.DailyActivityData.Data;
        // Without activity data there is nothing to show, so the buff area keeps its previous
        // contents.
        if (source == null)
        {
            return;
        }

        var level = LocalCache.Gamer.DailyActivityData.BuffLevel;
        // Picks the buff entry whose Level equals the current buff level. If none matches, it
        // falls back to the first entry, and if that is null too, the buff area is left as it was.
        // For example, level 2 with entries at -1, 1 and 2 picks the level-2 entry.
        var buffdata = source.BuffList.Find(b => b.Level == level);
        if (buffdata == null)
        {
            buffdata = source.BuffList.Get(0);
        }
        if (buffdata == null)
        {
            return;
        }

        // A level of zero or below uses one translation key and gray text; a positive level uses
        // the other key and green text. In both cases the buff's Text is appended.
        txtExtraBuff.text = TranslationHelper.Translate(level <= 0 ? "Msg_KJHZY" : "Msg_YJHZY") + buffdata.Text;
        txtExtraBuff.color = level <= 0
            ? UIHelper.GrayColor
            : UIHelper.GreenColor;
        // The background sprite name carries the level, so level 3 gives Qust_Middle_3.
        // Qust_Middle_0 is the fallback icon.
        UIHelper.SetIcon(spBuffLevelBg, "Qust_Middle_" + LocalCache.Gamer.DailyActivityData.BuffLevel, defaultIcon: "Qust_Middle_0");
        btnBuffIcon.ReLoadSprite(buffdata.Icon);

        var tex = TextureLoadManager.GetTexture("UI/Texture/ThemeActivity/" + source.Icon);
        bannerTexture.mainTexture = tex;

        // With a positive level the button shows its Label and hides txtNum; otherwise it does the
        // reverse.
        var has = LocalCache.Gamer.DailyActivityData.BuffLevel > 0;
        UnityHelper.SetGOActive(btnBuffIcon.Label, has);
        UnityHelper.SetGOActive(btnBuffIcon.txtNum, !has);

        // The entry at Level -1 is the fixed buff. If there is no such entry, the fixed line is
        // left blank.
        var fixedbuff = source.BuffList.Find(t => t.Level == -1);
        txtFixedBuff.text = fixedbuff == null ? string.Empty : TranslationHelper.Translate("Msg_JRZY") + fixedbuff.Text;
    }

    private void onItemTransportHandler(DailyActivityQuest_UI progressUIData)
    {
        // A row without an objective has nothing to guide to.
        if (progressUIData.Objective == null)
        {
            return;
        }

        ObjectiveTriggerHelper.Guide(progressUIData.Objective.TriggerType, progressUIData.Objective.TriggerValue);
    }
    private void onItemRewardHandler(DailyActivityQuest_UI progressUIData)
    {
        if (progressUIData == null || progressUIData.Objective == null || progressUIData.Group == null)
        {
            return;
        }

        // Requests the reward by the row's RewardID. The list is redrawn when a
        // DailyActivityRewardRenew event fires.
        ClientHelper.SendRequest(this, GameRequestType.GetDailyActivityReward, progressUIData.RewardData.RewardID);
    }
    private void onItemRewardDisplayHandler(DailyActivityQuest_UI progressUIData)
    {
        // The panel is activated before RenewData, so the lazy getter has created it and it is
        // visible before it is filled.
        UnityHelper.SetGOActive(RewardContent, true);
        RewardContent.RenewData(progressUIData);
    }

    private void onBuffClick(GameObject go)
    {
        UnityHelper.SetGOActive(BuffContent, true);
        BuffContent.RenewData();
    }
    private void onTrailerClick(GameObject go)
    {
        UnityHelper.SetGOActive(TrailerContent, true);
        TrailerContent.RenewData();
    }

    [Observer(GameLogType.DailyActivityQuery)]
    public void OnDailyActivityQuery(GameEvent evt)
    {
        renewData();
    }

    [Observer(GameLogType.DailyActivityDailyBuffRenew)]
    public void OnDailyActivityDailyBuffRenew(GameEvent evt)
    {
        renewBuff();

        // Uses the field rather than the BuffContent property, so a buff panel that was never
        // opened is not created just to refresh it.
        if (_buffContent != null)
        {
            _buffContent.RenewData();
        }
    }

    [Observer(GameLogType.ObjectiveRenew)]
    public void OnObjectiveRenew(GameEvent evt)
    {
        renewData();

        // 刷新数据,如果有已完成的目标则重新请求数据
        var progress = LocalCache.Gamer.DailyActivityData.ProgressList;

        // After redrawing, looks for any quest whose first objective is complete, skipping quests
        // with no objectives. The break keeps it to at most one query per event; for example,
        // three completed quests still send a single request.
        for (int i = 0, count = progress.Count; i < count; i++)
        {
            var p = progress.Get(i);
            if (p.ObjectiveList.Count <= 0)
            {
                continue;
            }

            var o = p.ObjectiveList.Get(0);
            if (!o.IsComplete)
            {
                continue;
            }

            ClientHelper.SendRequest(this, GameRequestType.QueryDailyActivity);
            break;
        }
    }

    [Observer(GameLogType.DailyActivityRewardRenew)]
    public void OnDailyActivityRewardRenew(GameEvent evt)
    {
        renewData();
    }

    /// <summary>
    /// Factory passed to ReShow. It creates or fetches the row at the given index under the grid
    /// and wires that row's three callbacks to this window's handlers.
    /// </summary>
    private DailyActivityItem _getItem(int index)
    {
        var item = UnityHelper.CreateComponent(listCacheItem, index,
            "UI/Components/ThemeActivity/DailyActivityItem", gridItemOuter.transform
        );

        item.OnTransportAction = onItemTransportHandler;
        item.OnRewardAction = onItemRewardHandler;
        item.OnRewardDisplayAction = onItemRewardDisplayHandler;

        return item;
    }

    /// <summary>
    /// Built on first use under this window's transform and then kept in _buffContent. The trailer
    /// and reward panel properties below follow the same pattern.
    /// </summary>
    private DailyActivityBuffContent BuffContent
    {
        get
        {
            if (_buffContent == null)
            {
                _buffContent = UnityHelper.CreateContent<DailyActivityBuffContent>(this,
                    "UI/Components/ThemeActivity/DailyActivityBuffContent", transform);
            }

            return _buffContent;
        }
    }
    private DailyActivityTrailerContent TrailerContent
    {
        get
        {
            if (_trailerContent == null)
            {
                _trailerContent = UnityHelper.CreateContent<DailyActivityTrailerContent>(this,
                    "UI/Components/ThemeActivity/DailyActivityTrailerContent", transform);
            }

            return _trailerContent;
        }
    }
    private DailyActivityRewardContent RewardContent
    {
        get
        {
            if (_rewardContent == null)
            {
                _rewardContent = UnityHelper.CreateContent<DailyActivityRewardContent>(this,
                    "UI/Components/ThemeActivity/DailyActivityRewardContent", transform);
            }

            return _rewardContent;
        }
    }
}
