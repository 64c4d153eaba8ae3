/*
 * Shows two different MoJing suits side by side, each with its name and its level followed by a
 * translated suffix. Clicking a suit's sprite opens the tip for that suit. RenewData needs exactly
 * two entries with different suit IDs; otherwise the object is hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class MoJingActiveItem2 : MonoBehaviour
{
    #region 组件
    public UISprite spSuit1;
    public UILabel txtSuitName1;
    public UILabel txtSuitNum1;

    public UISprite spSuit2;
    public UILabel txtSuitName2;
    public UILabel txtSuitNum2;
    #endregion
    #region 数据
    MoJingSuit_UI mSuit1;
    MoJingSuit_UI mSuit2;
    MoJingConfigType _configType;
    Hero mHero;
    #endregion

    void Start()
    {
        UIEventListener.Get(spSuit1.gameObject).onClick = onSuit1Click;
        UIEventListener.Get(spSuit2.gameObject).onClick = onSuit2Click;
    }

    public void RenewData(List<MoJingSuit_UI> listSuit, Hero hero, MoJingConfigType type)
    {
        // Any count other than two hides the item and returns before any field is written, so the
        // click handlers keep the earlier suits and hero.
        if (listSuit.Count != 2)
        {
            this.SetGOActive(false);
            return;
        }
        mHero = hero;
        MoJingSuit_UI suit1 = listSuit.Get(0);
        MoJingSuit_UI suit2 = listSuit.Get(1);
        // The fields are stored before the same-ID check, so a hidden item still holds the latest
        // pair and config type.
        mSuit1 = suit1;
        mSuit2 = suit2;
        _configType = type;

        if (suit1.MoJingSuitID == suit2.MoJingSuitID)
        {
            this.SetGOActive(false);
            return;
        }
        this.SetGOActive(true);
        txtSuitName1.text = suit1.Data.Name;
        // Example: Level 3 gives "3" followed by the translated Msg_JT text.
        txtSuitNum1.text = suit1.Level + string.Empty + TranslationHelper.Translate("Msg_JT") + string.Empty;
        txtSuitName2.text = suit2.Data.Name;
        txtSuitNum2.text = suit2.Level + string.Empty + TranslationHelper.Translate("Msg_JT") + string.Empty;
    }

    void onSuit1Click(GameObject go)
    {
        if (mSuit1 != null)
        {
            MoJingConfigType type = _configType;
            Tip.ShowMoJingSuitTip(mSuit1, mHero, go, TipPosition.Crosswise, false, type);
        }
    }

    void onSuit2Click(GameObject go)
    {
        if (mSuit2 != null)
        {
            MoJingConfigType type = _configType;
            Tip.ShowMoJingSuitTip(mSuit2, mHero, go, TipPosition.Crosswise, false, type);
        }
    }
}
