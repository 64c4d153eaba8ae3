/*
 * Lets the player step through guild levels from 1 up to the maximum and compare each level's
 * member, shop and daily request caps with those of the current level. InitData records the
 * current level's caps and draws it; the left and right buttons change CurLevel within bounds and
 * redraw. The experience bar appears only on the guild's actual level.
 */
using Destiny;
using Destiny.Core;
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;

public class GuildLevelContent : EffectAnimator
{
    public UILabel txtGuildLevel;
    public UILabel txtMemberCount;
    public UILabel txtShopCount;
    public UILabel txtIWantCount;
    public UILabel txtUnlockMiJing;
    public Transform transNeedExp;
    public UILabel txtNeedExp;
    public Transform transNow;
    public GameObject BtnLeft;
    public GameObject BtnRight;
    public GameObject pbLevelObj;
    public ProgressBar pbLevelExp;

    public UIGrid gridOuter;

    /// <summary>
    /// Level currently displayed, kept between 1 and GlobalVar.MaxGuildLevel by the button
    /// handlers.
    /// </summary>
    private int CurLevel;
    /// <summary>
    /// These hold the caps of the guild's real level from InitData; they stay 0 until then, which
    /// turns off the green highlighting.
    /// </summary>
    private int curMember;
    private int curWant;
    private int curShop;

    #region Method
    void Start()
    {
        UIEventListener.Get(BtnLeft).onClick = OnLeftClick;
        UIEventListener.Get(BtnRight).onClick = OnRightClick;
    }
    #endregion

    #region Public Method
    protected override void OnEnable()
    {
        txtMemberCount.text = "0";
        txtIWantCount.text = "0";
        txtShopCount.text = "0";
    }

    public void InitData()
    {
        // Nothing opens without a cached guild detail, because every value here derives from its
        // level.
        if (GuildCache.Instance.MyGuildDetail == null)
        {
            return;
        }
        if (!isActiveAndEnabled)
        {
            NGUITools.SetActive(gameObject, true);
        }
        CurLevel = GuildCache.Instance.MyGuildDetail.Level;
        curMember = GuildUIHelper.GetMaxMemberNumber(CurLevel);
        curWant = GuildUIHelper.GetMaxDailyWantTimes(CurLevel);
        curShop = GuildUIHelper.GetMaxShopNumber(CurLevel);
        renewData(CurLevel);
    }
    #endregion

    #region Private Method
    private void renewData(int level)
    {
        bool isCur = level == GuildCache.Instance.MyGuildDetail.Level;
        // The current-level marker is shown at full scale only on the guild's real level; the
        // level name is white there and tan (C09B6C) elsewhere, using NGUI's [color]…[-] markup.
        transNow.localScale = !isCur ? Vector3.zero : Vector3.one;
        string txtColor = !isCur ? "C09B6C" : "FFFFFF";
        txtGuildLevel.text = string.Format("[{1}]{0}[-]", (level + TranslationHelper.Translate("Msg_J") + "" + TranslationHelper.Translate("Msg_GH")), txtColor);
        int memberCount = GuildUIHelper.GetMaxMemberNumber(level);
        int shopCount = GuildUIHelper.GetMaxShopNumber(level);
        int wantCount = GuildUIHelper.GetMaxDailyWantTimes(level);
        txtMemberCount.text = memberCount.ToString();
        txtIWantCount.text = wantCount.ToString();
        txtShopCount.text = shopCount.ToString();
        // A cap is green only when it exceeds the real level's cap; for example, with 30 members
        // now, a level allowing 35 shows green, while equal or lower caps stay white.
        if (curMember != 0 && curMember < memberCount)
        {
            txtMemberCount.color = Color.green;
        }
        else
        {
            txtMemberCount.color = Color.white;
        }
        if (curWant != 0 && curWant < wantCount)
        {
            txtIWantCount.color = Color.green;
        }
        else
        {
            txtIWantCount.color = Color.white;
        }
        if (curShop != 0 && curShop < shopCount)
        {
            txtShopCount.color = Color.green;
       }
        else
        {
            txtShopCount.color = Color.white;
        }

        LevelExpData expData = new LevelExpData(level, ExpType.Guild, 0);
        // A LevelExpMax of -1 marks the top level, and the translated max-level text is shown
        // instead of a number.
        if (expData.LevelExpMax == -1)
            UIHelper.SetTransText(txtNeedExp, "Msg_MaxLevel");
        else
            txtNeedExp.text = expData.LevelExpMax.ToString();

        if (level == GuildCache.Instance.MyGuildDetail.Level)
        {
            // Progress is computed with the guild's actual experience, so the bar is shown only
            // for the real level.
            LevelExpData data = new LevelExpData(level, ExpType.Guild, GuildCache.Instance.MyGuildDetail.Exp);
            UnityHelper.SetGOActive(pbLevelObj, true);
            bool isMax = data.LevelExp < 0;
            if (isMax)
            {
                pbLevelExp.SetText("MAX", 1f);
            }
            else
            {
                pbLevelExp.SetValue(data.LevelExp, data.LevelExpMax);
            }
        }
        else
        {
            UnityHelper.SetGOActive(pbLevelObj, false);
        }

        // The unlock note appears on levels that meet the guild boss level requirement.
        UnityHelper.SetGOActive(txtUnlockMiJing, level >= GlobalVar.GuildBossRequireGuildLevel);

        gridOuter.Reposition();
    }
    #endregion

    #region Event Handler
    private void OnLeftClick(GameObject go)
    {
        CurLevel -= 1;
        // Clamped at 1, so pressing left on level 1 redraws level 1.
        CurLevel = Mathf.Max(1, CurLevel);
        renewData(CurLevel);
    }
    private void OnRightClick(GameObject go)
    {
        CurLevel += 1;
        // Clamped at the maximum guild level in the same way.
        CurLevel = Mathf.Min(GlobalVar.MaxGuildLevel, CurLevel);
        renewData(CurLevel);
    }
    #endregion
}
