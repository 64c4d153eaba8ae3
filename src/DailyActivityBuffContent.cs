/*
 * Shows the daily-activity buff for the player's current buff level, and offers either an activate
 * button or an upgrade button, each priced from the buff table. RenewData finds the buff row whose
 * Level equals LocalCache's BuffLevel and fills the icon, level background, description and
 * next-level text. It then calls renewStatus, which decides which button or the locked label is
 * visible. Both buttons send the same BuyDailyAcitivityBuff request, with this component as the
 * sender.
 */
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;

public class DailyActivityBuffContent : EffectAnimator
{
    public UISprite spBuffIcon;
    public UISprite spBuffLevelBg;
    public UILabel txtBuffDesc;
    public UILabel txtNextBuff;
    public CostValueButton btnActive;
    public CostValueButton btnUpgrade;    
    public UILabel txtLokced;

    private void Start()
    {
        UIEventListener.Get(btnActive.gameObject).onClick = onActiveClick;
        UIEventListener.Get(btnUpgrade.gameObject).onClick = onUpgradeClick;
    }

    public void RenewData()
    {
        var srcData = LocalCache.Gamer.DailyActivityData.Data;
        // A BuffLevel of 0 means not activated. When no row has the current level, the first row
        // in the list is shown instead, and at level 0 renewStatus prices the activate button from
        // that row.
        DailyActivityBuff buffData = srcData == null ? null : srcData.BuffList.Find(b => b.Level == LocalCache.Gamer.DailyActivityData.BuffLevel);
        if (buffData == null && srcData != null)
        {
            buffData = srcData.BuffList.Get(0);
        }

        // With no source data or no rows, the widgets keep whatever they showed before.
        if (buffData == null)
            return;

        txtBuffDesc.text = buffData.Text;

        UIHelper.ReloadSprite(spBuffIcon, buffData.Icon);
        // The level picks the background sprite, so level 2 asks for "Qust_Middle_2", with
        // "Qust_Middle_0" passed as the fallback name.
        UIHelper.SetIcon(spBuffLevelBg, "Qust_Middle_" + LocalCache.Gamer.DailyActivityData.BuffLevel, "Qust_Middle_0");
        renewStatus(buffData);

        if (LocalCache.Gamer.DailyActivityData.BuffLevel == 0)
        {
            UIHelper.SetTransText(txtNextBuff, "Msg_JHHKHDGZY");
        }
        else
        {
            // srcData is non-null here, because a null source returns early above. At level 3 this
            // looks for Level 4; if there is no such row, a fixed translated message replaces the
            // prefix-plus-text form.
            var next = srcData.BuffList.Find(b => b.Level == LocalCache.Gamer.DailyActivityData.BuffLevel + 1);
            txtNextBuff.text = next == null
                ? TranslationHelper.Translate("Msg_JRZYYTSZZGJ")
                : TranslationHelper.Translate("Msg_XYJZYXG") + next.Text;
        }
    }

    private void renewStatus(DailyActivityBuff buffData)
    {
        // Minute > 30 covers 23:31 to 23:59. This check runs before the level check, so in that
        // window both buttons hide and the locked label shows at every level.
        if (TimeHelper.Now.Hour == 23 && TimeHelper.Now.Minute > 30)
        {
            UnityHelper.SetGOActive(txtLokced, true);
            UnityHelper.SetGOActive(btnUpgrade, false);
            UnityHelper.SetGOActive(btnActive, false);
            return;
        }
        if (LocalCache.Gamer.DailyActivityData.BuffLevel == 0)
        {
            // 没有激活
            UnityHelper.SetGOActive(btnActive, true);
            btnActive.RenewBtn(buffData.CostType, buffData.CostValue);
            UnityHelper.SetGOActive(btnUpgrade, false);
            UnityHelper.SetGOActive(txtLokced, false);
        }
        else
        {
            var src = LocalCache.Gamer.DailyActivityData.Data;
            // The upgrade cost comes from the next level's row, not the current one. At the top
            // level only the upgrade button hides, and the activate button stays hidden too.
            var next = src.BuffList.Find(delegate (DailyActivityBuff b) { return b.Level == LocalCache.Gamer.DailyActivityData.BuffLevel + 1; });
            if (next != null)
            {
                UnityHelper.SetGOActive(btnUpgrade, true);
                btnUpgrade.RenewBtn(next.CostType, next.CostValue);
            }
            else
            {
                UnityHelper.SetGOActive(btnUpgrade, false);
            }

            UnityHelper.SetGOActive(txtLokced, false);
            UnityHelper.SetGOActive(btnActive, false);
        }
    }

    private void onActiveClick(GameObject go)
    {
        ClientHelper.SendRequest(this, GameRequestType.BuyDailyAcitivityBuff);
    }

    private void onUpgradeClick(GameObject go)
    {
        ClientHelper.SendRequest(this, GameRequestType.BuyDailyAcitivityBuff);
    }
}
