/*
 * Shows a single MoJing suit entry when the first two suits in the list share a suit ID or only
 * the first is present. In the second case the second sprite is dimmed to UnActivityAlpha.
 * Clicking the item shows the tip for the first suit, using the stored hero and config type.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class MoJingActiveItem1 : MonoBehaviour
{
    #region 组件
    public UILabel txtSuitName;
    public UITable tableSuit;
    public UISprite spSuit1;
    public UILabel txtSuit1;
    public UISprite spSuit2;
    public UILabel txtSuit2;

    public float UnActivityAlpha = 0.2f;
    #endregion
    #region 数据
    MoJingConfigType _configType;
    List<MoJingSuit_UI> mSuitList;
    Hero mHero;
    #endregion

    private void Start()
    {
        UIEventListener.Get(gameObject).onClick = onTipsClick;
    }

    public void RenewData(List<MoJingSuit_UI> listSuit, Hero hero, MoJingConfigType type)
    {
        mSuitList = listSuit;
        mHero = hero;
        _configType = type;
        MoJingSuit_UI suit1 = listSuit.Get(0);
        MoJingSuit_UI suit2 = listSuit.Get(1);
        // Hides itself when the first entry is missing, or when the first two belong to different
        // suits, which is the case MoJingActiveItem2 displays.
        if (suit1 == null || (suit2 != null && suit2.MoJingSuitID != suit1.MoJingSuitID))
        {
            this.SetGOActive(false);
            return;
        }
        this.SetGOActive(true);
        txtSuitName.text = suit1.Data.Name;
        spSuit2.alpha = suit2 == null ? UnActivityAlpha : 1f;
    }

    void onTipsClick(GameObject go)
    {
        if (mSuitList != null)
        {
            MoJingConfigType type = _configType;
            Tip.ShowMoJingSuitTip(mSuitList.Get(0), mHero, go, TipPosition.Crosswise, false, type);
        }
    }
}
