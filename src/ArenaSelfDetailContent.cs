/*
 * Fills the player's own arena panel from LocalCache. Name, level, power and avatar come first,
 * then group, rank, challenge record, win rate, best group and rank, and the guardian of the arena
 * defence formation. ShowDetail activates the panel if needed. When arena data or shadow data is
 * missing, it stops after the basic profile fields.
 */
using UnityEngine;
using Destiny.Core;
using Destiny.Game;
/// <summary>
/// 我的竞技场界面
/// </summary>
public class ArenaSelfDetailContent : EffectAnimator
{
    public GamerAvatarIcon avtarIcon;
    public UILabel TxtGroup;
    public UILabel TxtRank;
    public UILabel TxtChallengeTimes;
    public UILabel TxtTotalWins;
    public UILabel TxtWinRate;
    public UILabel TxtBestGroup;
    public UILabel TxtBestRank;

    //守护神图片
    public UISprite IconGod;
    //守护神等级
    public UILabel TxtGodLevel;

    public UILabel txtGamerName;
    public UILabel txtGamerLevel;
    public UILabel txtPower;

    /// <summary>
    /// 显示详细信息
    /// </summary>
    public void ShowDetail()
    {
        if (!gameObject.activeSelf)
        {
            NGUITools.SetActive(gameObject, true);
        }
        txtGamerLevel.text = string.Format(string.Empty + TranslationHelper.Translate("Msg_DJ") + "：{0}", LocalCache.Gamer.Level);
        txtGamerName.text = LocalCache.Gamer.GamerName;
        txtPower.text = LocalCache.Gamer.Fighting.ToString();


        GamerArenaData myData = LocalCache.Gamer.ArenaData;

        ArenaGamerData myShadowData = LocalCache.Gamer.ArenaShadowData;

        //当前组
        string groupId = LocalCache.Gamer.ExtraData.ArenaGroupName;
        //avatar
        avtarIcon.SetNormal(LocalCache.Gamer.Avatar, LocalCache.Gamer.VIPData.Level);

        if (myData == null || myShadowData == null)
        {
            return;
        }
        //当前组
        TxtGroup.text = ArenaUIHelper.GetGroupName(groupId);

        //当前排名
        TxtRank.text = myShadowData.Rank.ToString();

        //挑战次数
        int timesCount = myData.Win + myData.Lose;

        TxtChallengeTimes.text = timesCount.ToString();

        TxtTotalWins.text = myData.Win.ToString();

        //计算胜率
        if (timesCount != 0)
        {
            // For example, 3 wins out of 4 give 75%, and 2 out of 3 give 66.67%, since "0.##"
            // keeps at most two decimals and drops trailing zeros. With no challenges yet, 100% is
            // shown.
            TxtWinRate.text = (myData.Win * 1f / timesCount * 100f).ToString("0.##") + "%";
        }
        else
        {
            TxtWinRate.text = "100%";
        }

        //最佳组别最佳排名
        TxtBestGroup.text = myShadowData.BestKingGroupRank <= 0 ? ArenaUIHelper.GetGroupName(groupId) : ArenaUIHelper.GetGroupName("1");

        TxtBestRank.text = myShadowData.BestRank.ToString();

        //获取守护神
        Formation defenceFormation = FormationHelper.GetFormation(LocalCache.Gamer, FormationType.ArenaDefence);

        // Without a defence formation, pet ID 1 is looked up. If no pet is found, the level shows
        // 0 and the default banner is used.
        Pet pet = (defenceFormation == null) ? PetHelper.GetPet(LocalCache.Gamer, 1) : PetHelper.GetPet(LocalCache.Gamer, defenceFormation.PetID);

        //设置守护神等级
        TxtGodLevel.text = string.Format(string.Empty + TranslationHelper.Translate("Msg_DJ") + " {0}", pet == null ? 0 : pet.Level);

        //设置守护神图片
        string curIcon = pet == null ? "god_banner_01" : "god_banner_" + pet.Data.Icon;
        UIHelper.SetIcon(IconGod, curIcon, "god_banner_01");
    }
}
