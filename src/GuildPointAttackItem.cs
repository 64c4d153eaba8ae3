/*
 * Loop-grid row for one guild point. It shows the rank, the holder's badge, the point name with
 * star level, and the owning guild's name or a translated "None". It also shows prosperity and the
 * own guild's reputation as a percent of the point's InitDominance. Rows with null data or a null
 * config source are left as they were.
 */
using Destiny.Game;
using UnityEngine;

public class GuildPointAttackItem : LoopItem, IDataFill
{
    #region 成员变量
    public UILabel txtRankNum;
    public UISprite spGuildIcon;
    public UILabel txtPointName;
    public UILabel txtGuildName;
    public UILabel txtDominionValue;
    public UILabel txtReputation;

    private GuildPointDisplay display;
    private GuildPointSource source;

    #endregion

    #region 公开方法
    public override void SetData(object obj)
    {
        if (obj == null)
        {
            return;
        }
        display = obj as GuildPointDisplay;
        Init();
    }

    #endregion

    #region 私有方法
    private void Init()
    {
        if (display == null)
        {
            return;
        }
        source = display.Data;
        if (source == null)
        {
            return;
        }

        // MyGuildRank is zero-based and is shown one-based, so 0 displays as "1".
        txtRankNum.text = (display.MyGuildRank + 1).ToString();
        spGuildIcon.SetIcon("GuildBadge_" + display.Icon, "GuildBadge_0");
        txtPointName.text = source.Name + " " + string.Format(TranslationHelper.Translate("Msg_XJCZ"), source.GuildPointLevel);
        txtGuildName.text = TranslationHelper.Translate("Msg_SSGH") + "：" + (!string.IsNullOrEmpty(display.GuildName) ? display.GuildName : TranslationHelper.Translate("None"));
        txtDominionValue.text = TranslationHelper.Translate("Msg_FRD") + "：" + display.Prosperity;
        // Example: MyGuildReputation 300 with InitDominance 1200 gives 300*100/1200 = 25.00%.
        txtReputation.text = ((float)display.MyGuildReputation * 100 / source.InitDominance).ToString("f2") + "%";
    }
    #endregion
}
