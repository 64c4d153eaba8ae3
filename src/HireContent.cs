/*
 * Hire and lend overview: RenewData shows the daily hire count and the heroes currently lent for
 * the attack and defense roles. The hire button opens a hire list and either lend slot opens the
 * lend panel. Those panels and the two hero items are created on first use under their own
 * transforms.
 */
using UnityEngine;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;

public class HireContent : MonoBehaviour {

    public UILabel txtHireTimes;
    public GameObject btnHire;

    public Transform transLendAtk;
    public Transform transLendDef;

    #region 字段

    private HireListContent _hireList;
    /// <summary>
    /// 雇佣界面
    /// </summary>
    public HireListContent HireListCtx
    {
        get
        {
            if (_hireList == null)
            {
                _hireList = UnityHelper.CreateContent<HireListContent>(this, "UI/Components/Association/HireListContent", this.transform);
            }
            return _hireList;
        }
    }

    private LendHeroContent _lendHeroCtx;
    /// <summary>
    /// 借用界面
    /// </summary>
    public LendHeroContent LendHeroCtx
    {
        get
        {
            if (_lendHeroCtx == null)
            {
                _lendHeroCtx = UnityHelper.CreateContent<LendHeroContent>(this, "UI/Components/Association/LendHeroContent", this.transform);
            }
            return _lendHeroCtx;
        }
    }

    private HeroContentItem _atkHero;
    private HeroContentItem AtkHeroItem
    {
        get
        {
            // Created under the attack slot transform so it appears inside that slot.
            if (_atkHero == null)
                _atkHero = UnityHelper.CreateContent<HeroContentItem>(this, "UI/Components/Hero/HeroContentItem", transLendAtk);
            return _atkHero;
        }
    }

    private HeroContentItem _defHero;
    private HeroContentItem DefHeroItem
    {
        get
        {
            if (_defHero == null)
                _defHero = UnityHelper.CreateContent<HeroContentItem>(this, "UI/Components/Hero/HeroContentItem", transLendDef);
            return _defHero;
        }
    }

    #endregion

    void Start()
    {
        UIEventListener.Get(btnHire).onClick = onHireClick;
        // Both slots share one handler, so either opens the same lend panel.
        UIEventListener.Get(transLendAtk.gameObject).onClick = onLendClick;
        UIEventListener.Get(transLendDef.gameObject).onClick = onLendClick;
    }

    public void RenewData()
    {
        renewHire();
        renewLend();
    }


    #region 显示
    /// <summary>
    /// 雇佣信息
    /// </summary>
    void renewHire()
    {
        int hireTimes = LocalCache.Gamer.ShadowHeroData.HireTimes;
        // For example, 2 hires of a daily maximum of 5 shows 2/5 with the button enabled; at 5/5
        // the button is disabled.
        txtHireTimes.text = string.Format(""+TranslationHelper.Translate("Msg_GYCS")+" {0}/{1}", hireTimes, GlobalVar.MaxHireShadowHeroDailyTimes);
        UIHelper.SetButtonEnable(btnHire, hireTimes < GlobalVar.MaxHireShadowHeroDailyTimes);
    }

    /// <summary>
    /// 借用信息
    /// </summary>
    void renewLend()
    {
        ShadowHero atkLend = ShadowHeroHelper.GetLendedHero(Destiny.Game.BasicRoleType.Attack);
        ShadowHero defLend = ShadowHeroHelper.GetLendedHero(Destiny.Game.BasicRoleType.Defense);
        // Reading AtkHeroItem creates the item even when no hero is lent; it is then hidden.
        UnityHelper.SetGOActive(AtkHeroItem, atkLend != null);
        if(atkLend != null)
        {
            AtkHeroItem.SetData(atkLend.Hero.ToUIData() as Hero_UI);
        }

        UnityHelper.SetGOActive(DefHeroItem, defLend != null);
        if(defLend != null)
        {
            DefHeroItem.SetData(defLend.Hero.ToUIData() as Hero_UI);
        }
    }
    #endregion
    #region 事件处理
    void onHireClick(GameObject go)
    {
        // The count is checked again on click because the button state reflects only the last
        // RenewData; at the limit a message is shown and the list stays closed.
        if(LocalCache.Gamer.ShadowHeroData.HireTimes >= GlobalVar.MaxHireShadowHeroDailyTimes)
        {
            UIManager.ShowMessage(this, TranslationHelper.Translate("GameExceptionType_ShadowHeroHireOverDailyMaxTimes"));
            return;
        }
        UnityHelper.SetGOActive(HireListCtx, true);
        // RenewData runs after activation, so the list refreshes each time it is opened.
        HireListCtx.RenewData();
    }

    void onLendClick(GameObject go)
    {
        UnityHelper.SetGOActive(LendHeroCtx, true);
        // Refreshed on every open, like the hire list.
        LendHeroCtx.RenewData();
    }
    #endregion
}
