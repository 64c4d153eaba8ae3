/*
 * Guild activity panel with two internal views, the activity list and a GuildBossView, plus
 * description and guild point subpanels created on first use. Each enable raises the gamer info
 * and bottom button bars above it and resets to the activity view. When guild point battle is
 * enabled, it also fills the point, zone and prosperity labels from the cached point data.
 * RenewData stores the secret-realm list, which a later boss click hands to the boss view together
 * with the enter handler set through SetActivityEnterHandler. onReturnHandler steps back from the
 * boss view first and hides the panel only when already on the activity view.
 */
using UnityEngine;
using Destiny.Core;
using Destiny.Framework;

using Destiny.Game;
using System.Collections.Generic;
using System;
using System.Linq;

public class GuildActivityContent : EffectAnimator
{
    #region 字段

    public ButtonBase btnMJTips;//tips
    public ButtonBase btnBoss;//boss
    public ButtonBase btnGuildPoint;//据点
    public GuildBossView bossView;
    public GameObject activeView;
    public UILabel txtBossNumber;
    public UILabel txtPoint;
    public UILabel txtPointName;
    public UILabel txtBoom;
    public GameObject goGuildPointEnter;

    /// <summary>
    /// Stored here and copied onto the boss view at each boss click, so it must be set before the
    /// boss view is opened to take effect there.
    /// </summary>
    private Action<MiJingDisplay_UI, int> OnActivityEnterHandler;
    
    /// <summary>
    /// Last list passed to RenewData, forwarded to the boss view on each boss click.
    /// </summary>
    List<MiJingDisplay> MultipleList;
    #endregion


    #region 委托

    private MiJingDescriptionContent _descriptionContent;
    /// <summary>
    /// 迷境描述
    /// </summary>
    public MiJingDescriptionContent DescriptionContent
    {
        get
        {
            // Created once on first access under this panel's transform and reused afterwards.
            if (_descriptionContent == null)
                _descriptionContent = UnityHelper.CreateContent<MiJingDescriptionContent>(this, "UI/Components/MiJing/MiJingDescriptionContent", transform);
            return _descriptionContent;
        }
    }

    
    private GuildPointAssociationContent _guildPointContent;
    public GuildPointAssociationContent GuildPointContent
    {
        get
        {
            if (_guildPointContent == null)
                _guildPointContent = UnityHelper.CreateContent<GuildPointAssociationContent>(this, "UI/Components/GuildPoint/GuildPointAssociationContent", transform);
            return _guildPointContent;
        }
    }
    #endregion


    #region 事件
    void Start()
    {
        // Registers for client notifications; OnDestroy unbinds the same instance so it is not
        // notified after destruction.
        ClientNotifier.GetInstance().Bind<GuildActivityContent>(this);

        UIEventListener.Get(btnMJTips.gameObject).onClick = OnMJTipsClick;
        UIEventListener.Get(btnBoss.gameObject).onClick = OnBossClick;
        UIEventListener.Get(btnGuildPoint.gameObject).onClick = OnGuildPointClick;
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<GuildActivityContent>(this);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (WindowManager.GamerInfoContent && WindowManager.BottomButtonContent)
        {
            // Depths 999 and 650 lift both bars over this panel while it is open; OnDisable resets
            // their depths.
            WindowManager.GamerInfoContent.RenewToTop(999);
            WindowManager.BottomButtonContent.RenewToTop(650);
        }

        Init();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (WindowManager.GamerInfoContent && WindowManager.BottomButtonContent)
        {
            WindowManager.GamerInfoContent.ResetDepth();
            WindowManager.BottomButtonContent.ResetDepth();
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        // Opening always starts on the activity view, even if the boss view was showing when the
        // panel was last closed.
        UnityHelper.SetGOActive(bossView, false);
        activeView.SetActive(true);

        if (GlobalVar.EnableGuildPointBattle)
        {
            goGuildPointEnter.SetActive(true);
            SetPointData();
        }
        else
        {
            goGuildPointEnter.SetActive(false);
        }
    }

    void SetPointData()
    {
        GuildPointDisplay pointData = LocalCache.Gamer.GuildPointData;
        GuildPointSource pointSource = null;
        TownSource townSource = null;
        string pointName = TranslationHelper.Translate("None");
        string zoneName = string.Empty;
        // With no point data, pointSource stays null and the labels fall back to the translated
        // "None" name, an empty zone and a prosperity of 0.
        if (pointData != null)
        {
            pointSource = SourceCache<GuildPointSource>.GetSource(pointData.PointID);
        }
        if(pointSource != null)
        {
            pointName = pointSource.Name;
            // Prosperity is shown as current over maximum, for example 350/1000; pointData is
            // non-null here because pointSource can only be loaded from it.
            txtBoom.text = string.Format(TranslationHelper.Translate("Msg_FRD") + "：{0}/{1}", pointData.Prosperity, pointSource.MaxProsperity);
            townSource = SourceCache<TownSource>.GetSource(pointSource.TownID);
            if (townSource != null)
            {
                zoneName = townSource.ZoneName;
            }
        }
        else
        {
            txtBoom.text = TranslationHelper.Translate("Msg_FRD") + "：0";
        }
        txtPoint.text = TranslationHelper.Translate("Msg_DQZD") + ":" + pointName;
        txtPointName.text = zoneName;

    }
    #endregion


    #region RenewData

    public void RenewData(List<MiJingDisplay> multipleList)
    {
        MultipleList = multipleList;
        if (multipleList != null)
        {
            // Only entries in GuildBoss mode are counted; a null list shows 0.
            txtBossNumber.text = string.Format(TranslationHelper.Translate("Msg_DQKQGHMJXG"), multipleList.Where(t => t.Mode == MiJingMode.GuildBoss).ToList().Count);
        }
        else
        {
            txtBossNumber.text = string.Format(TranslationHelper.Translate("Msg_DQKQGHMJXG"), 0);
        }
    }

    #endregion

    public void SetActivityEnterHandler(Action<MiJingDisplay_UI, int> func)
    {
        OnActivityEnterHandler = func;
    }

    public void onReturnHandler()
    {
        // Back from the boss view returns to the activity view; back from the activity view hides
        // the whole panel.
        if (bossView.isActiveAndEnabled)
        {
            UnityHelper.SetGOActive(bossView, false);
            activeView.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    #region 事件处理

    void OnMJTipsClick(GameObject go)
    {
        UnityHelper.SetGOActive(DescriptionContent, true);
        DescriptionContent.Init(MiJingMode.GuildBoss);
    }

    void OnBossClick(GameObject go)
    {
        GuildDetailDisplay guildData = GuildCache.Instance.GetGuildDetail(LocalCache.Gamer.GuildData.GuildID);
        // The boss view opens only if the guild detail is cached and its level reaches
        // GuildBossRequireGuildLevel; otherwise a message names the required level.
        if (guildData != null && guildData.Level >= GlobalVar.GuildBossRequireGuildLevel)
        {
            activeView.SetActive(false);
            UnityHelper.SetGOActive(bossView, true);
            bossView.OnActivityEnterHandler = OnActivityEnterHandler;
            bossView.RenewData(MultipleList);
        }
        else
        {
            UIManager.ShowMessage(this, string.Format(TranslationHelper.Translate("Msg_OpenNeedGuildLevel"), GlobalVar.GuildBossRequireGuildLevel));
        }
    }

    void OnGuildPointClick(GameObject go)
    {
        UnityHelper.SetGOActive(GuildPointContent, true);

        if(LocalCache.Gamer.GuildPointData != null)
        {
            // The query is sent only when the gamer has point data; the subpanel is shown either
            // way.
            ClientHelper.SendRequest(this, GameRequestType.GuildPointQuery, LocalCache.Gamer.GuildPointData.PointID);
        }
    }
    #endregion
}
