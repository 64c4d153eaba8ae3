/*
 * Shows a magic crystal's details in two tabs: detail with the suit board, and relearn with the
 * change board. RenewData stores the hero, crystal and config type. It decides tab visibility from
 * the relearn open flag and player level, picks the active tab, and then refreshes both boards.
 * While a non-material crystal has pending temporary prefixes, closing is blocked and the detail
 * tab is locked. Game-log observers are bound only while the content is enabled, and they re-run
 * RenewData when the crystal or bag changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Destiny;
using Destiny.Core;
using Destiny.Game;
using Destiny.Framework;

public class MoJingDetailContent : EffectAnimator
{
    private const int TAB_DETAIL = 1;
    private const int TAB_RELEARN = 2;

    public UILabel txtTitle; //名称
    public MojingItem moJingItem; //魔晶展示
    public List<MoJingAttLabel> listAttLabel;  
    public UIGrid gridAttOuter;
    public ButtonClose btnBGClose; //空白区域
    public ButtonBase btnDetail; //按钮-说明

    public List<TabButtonBase> listTabs; //标签：魔晶详情、魔晶替换
    public UIGrid gridTabOuter;

    public UILabel txtUnlockText; //魔晶替换功能未解锁文字

    public MoJingDetailSuitBoard suitBoard;
    public MoJingDetailChangeBoard changeBoard;

    private Hero myHero;
    private MoJing myMoJing;
    private MoJingConfigType _curConfigType;
    

    [HideInInspector]
    public MoJingTabContent DetailContent;

    /// <summary>
    /// Reset to the detail tab in OnDisable, so each reopening starts from detail unless RenewData
    /// picks relearn.
    /// </summary>
    private int mTab = TAB_DETAIL;

    void Start()
    {
        suitBoard.OnCloseAction = onCloseHandler;

        UIEventListener.Get(btnBGClose.gameObject).onClick = onCloseClick;
        UIEventListener.Get(btnDetail.gameObject).onClick = delegate(GameObject gameObject)
        {
            Tip.ShowNormalTip(TranslationHelper.Translate("Msg_MJSXBGSM"), TranslationHelper.Translate("Msg_MJSXBGSMTIPS"), gameObject, TipPosition.Crosswise);
        };

        // The unlock text is formatted once with the level at which relearn becomes available.
        UIHelper.SetTransFormat(txtUnlockText, "Msg_LTDJJSSXBG", GlobalVar.MoJingRelearnPrefixLevel);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ClientNotifier.GetInstance().Bind(this);
        gridTabOuter.Reposition();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ClientNotifier.GetInstance().Unbind(this);
        mTab = TAB_DETAIL;
    }

    /// <summary>
    /// Re-runs the full refresh with the stored hero, config type and crystal, and with tab
    /// switching on.
    /// </summary>
    public void RenewData()
    {
        RenewData(myHero, _curConfigType, myMoJing);
    }

    public void RenewData(Hero hero, MoJingConfigType type, MoJing moJing = null, bool bChangeTab = true)
    {
        myHero = hero;
        // A null crystal keeps the previous one, so callers can refresh the hero or type alone.
        myMoJing = moJing != null ? moJing : myMoJing;
        _curConfigType = type;

        if (GlobalVar.IsMoJingRelearnOpen)
        {
            UnityHelper.SetGOActive(btnDetail, true);
            UnityHelper.SetGOActive(listTabs.Get(1), true);
            gridTabOuter.Reposition();

            // Below the unlock level, the relearn tab activates the unlock text instead of the
            // change board.
            if (LocalCache.Gamer.Level < GlobalVar.MoJingRelearnPrefixLevel)
            {
                listTabs.Get(1).RemoveActivateObject(changeBoard.gameObject);
                listTabs.Get(1).SetActivateObject(txtUnlockText.gameObject);

                UnityHelper.SetGOActive(changeBoard, false);
            }
            else
            {
                listTabs.Get(1).RemoveActivateObject(txtUnlockText.gameObject);
                listTabs.Get(1).SetActivateObject(changeBoard.gameObject);

                UnityHelper.SetGOActive(txtUnlockText, false);
            }

            if (bChangeTab)
            {
                // Uses the passed crystal, so the relearn tab shows only for a non-material
                // crystal given in this call.
                UnityHelper.SetGOActive(listTabs.Get(1), moJing != null && !moJing.IsMaterial);
                gridTabOuter.Reposition();

                if (myMoJing != null && !myMoJing.IsMaterial)
                {
                    // All tabs are unchecked so that the check set below is the only active tab.
                    listTabs.ForEach(t =>
                    {
                        t.Checked = false;
                    });
                }
                else
                {
                    UnityHelper.SetGOActive(changeBoard, false);
                }

                // A material crystal forces detail, and pending temporary prefixes force relearn.
                // Otherwise the previous tab is kept.
                if (moJing != null && moJing.IsMaterial)
                {
                    mTab = TAB_DETAIL;
                }
                else if (moJing != null && moJing.TempPrefixList.Count > 0)
                {
                    mTab = TAB_RELEARN;
                }

                listTabs.Find(t => t.Value == mTab).Checked = true;
            }
        }
        else
        {
            UnityHelper.SetGOActive(btnDetail, false);
            UnityHelper.SetGOActive(listTabs.Get(1), false);
            gridTabOuter.Reposition();

            mTab = TAB_DETAIL;

            UnityHelper.SetGOActive(txtUnlockText, false);
            UnityHelper.SetGOActive(changeBoard, false);
            listTabs.Find(t => t.Value == mTab).Checked = true;
        }

        renewDetail(myMoJing, hero);

        suitBoard.RenewData(myHero, myMoJing, _curConfigType);
        // bChangeTab doubles as the change board's reActive flag.
        changeBoard.RenewData(myHero, myMoJing, bChangeTab);

        btnBGClose.IsEnable = myMoJing != null && myMoJing.TempPrefixList.Count == 0;
        listTabs.Get(0).Locked = myMoJing != null && myMoJing.TempPrefixList.Count != 0;

        // The close button works and the detail tab stays unlocked only when the crystal exists
        // and is material or has no temporary prefixes. Example: a non-material crystal with 3
        // pending sets disables closing and locks detail, so the player must choose on the relearn
        // tab.
        var isEnable = myMoJing != null && (myMoJing.TempPrefixList.Count == 0 || myMoJing.IsMaterial);
        btnBGClose.IsEnable = isEnable;
        listTabs.Get(0).Locked = !isEnable;
    }

    #region private methods

    void renewDetail(MoJing moJing, Hero hero)
    {
        if (moJing == null) return;
        txtTitle.text = moJing.Name;
        txtTitle.color = UIHelper.GetColorByRarity(moJing.Data.Rarity);
        moJingItem.SetData(moJing, false);
        moJingItem.SetBorder(moJing.Data.Type);

        if (!moJing.IsMaterial)
        {
            // Attribute rows come from a one-item source list paired with the crystal's maximum
            // values. Label i gets row i.
            var listSource = new List<MoJing>() { moJing };
            var att = HeroUIHelper.GetMoJingAttList(listSource);
            var maxatt = HeroUIHelper.GetMaxMoJingAttList(moJing);
            var tmpList = att.GetAttributeLabelListByIndex(null, maxatt);

            int attCnt = listAttLabel.Count;
            for (int i = 0; i < attCnt; i++)
            {
                MoJingAttLabel attLabel = listAttLabel.Get(i);
                attLabel.txtNone.color = new Color32(190, 147, 102, 255);
                attLabel.SetData(tmpList.Get(i));
                UnityHelper.SetGOActive(attLabel, true);
            }
        }
        else
        {
            int attCnt = listAttLabel.Count;
            for (int i = 0; i < attCnt; i++)
            {
                MoJingAttLabel attLabel = listAttLabel.Get(i);
                UnityHelper.SetGOActive(attLabel, true);
                attLabel.SetData(null);
                attLabel.txtNone.color = Color.white;
                // Material crystals show indexed description keys instead: label 0 uses
                // Msg_PSMJSM0, label 1 uses Msg_PSMJSM1, and so on.
                UIHelper.SetTransText(attLabel.txtNone, "Msg_PSMJSM" + i);
            }
        }
        gridAttOuter.Reposition();
    }

    #endregion

    #region public events

    public void OnTabChange(TabButtonBase tab)
    {
        // Tab controls report both check and uncheck. Only the newly checked tab is acted on.
        if (!tab.Checked) return;
        mTab = tab.Value;
        switch (tab.Value)
        {
            case TAB_DETAIL:
                suitBoard.RenewData(myHero, myMoJing, _curConfigType);
                break;
            case TAB_RELEARN:
                // Below the unlock level, the change board is not refreshed and the unlock text
                // stands in its place.
                if (GlobalVar.MoJingRelearnPrefixLevel <= LocalCache.Gamer.Level)
                {
                    changeBoard.RenewData(myHero, myMoJing);
                }
                break;
        }
    }

    private void onCloseHandler()
    {
        Close();
    }

    void onCloseClick(GameObject go)
    {
        // Closing is refused with a message while temporary prefixes wait to be chosen.
        if (myMoJing != null && myMoJing.TempPrefixList.Count > 0)
        {
            UIManager.ShowTransMessage(this, "GameExceptionType_MoJingTempPrefixNotSelect", false);
            return;
        }

        Close();
    }

    #endregion

    #region gameLog event

    [Observer(GameLogType.MoJingRenew)]
    public void OnMoJingRenew(GameEvent evt)
    {
        // Event arguments are the operation type at 0, the crystal at 1 and the config type at 2.
        int opType = evt.GetInt(0);
        var configType = evt.GetObj<MoJingConfigType>(2);
        var moJing = evt.GetObj<MoJing>(1);

        if (moJing == null || myMoJing == null) return;

        // A change to the shown crystal triggers a full refresh with the event's config type. A
        // change to another crystal refreshes only the change board on the relearn tab, since its
        // list of spendable crystals may differ.
        if(myMoJing.UniqueID == moJing.UniqueID)
        {
            RenewData(myHero, configType, moJing);
        }
        else if(mTab == TAB_RELEARN)
        {
            changeBoard.RenewData(myHero, myMoJing);
        }
    }

    [Observer(GameLogType.MoJingBagChange)]
    public void OnMoJingBagChange(GameEvent evt)
    {
        // Any bag change re-runs the full refresh with the stored state.
        RenewData();
    }

    #endregion
}
