/*
 * Fills one avatar widget from several kinds of player record. Each Set method sends the head id
 * to UIHelper.SetGamerHead and the aura to UIHelper.SetGamerAvtarLua, then writes name, level and
 * fighting power into whichever labels are assigned. The methods share no state beyond the
 * serialized widget fields, and any of them may be called at any time. Each call overwrites what
 * it writes, and labels a method skips keep their earlier text. Awake hides the VIP block by
 * scaling it to zero.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using UnityEngine;

public class GamerAvatarIcon : MonoBehaviour {

	public UISprite AvatarIcon;
    public UISprite AvatarAuraIcon;
	public UILabel VIPLevelLabel;
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public UILabel FightingLabel;

    /// <summary>
    /// Taken from the VIP label's parent in Awake when that parent exists; otherwise any value
    /// assigned to the field stays. Scaling it to zero hides it while the object stays active.
    /// </summary>
    public Transform vipParent;

    private void Awake() {
        // Both null checks let the icon work when no VIP label or parent is wired up.
        if (VIPLevelLabel != null && VIPLevelLabel.parent != null) {
            vipParent = VIPLevelLabel.parent.transform;
        }
        if (vipParent != null) {
            vipParent.localScale = Vector3.zero;
        }
    }

    public void SetMiJingInviteGamer(GamerMiJingInviteDisplay gamer)
    {
        // This record's Avatar and AvatarAura go straight to UIHelper, with no string parsing,
        // unlike SetSimpleGamer, SetSocialGamer, SetGuildGamer and SetBattleGamer.
        UIHelper.SetGamerHead(AvatarIcon, gamer.Avatar);
        UIHelper.SetGamerAvtarLua(AvatarAuraIcon, gamer.AvatarAura);
        if (NameLabel != null) NameLabel.text = gamer.Name;
        if (LevelLabel != null) LevelLabel.text = gamer.Level.ToString();
        if (FightingLabel != null) FightingLabel.text = gamer.Fighting.ToString();
    }

	/// <summary>
    /// 显示陌生陌玩家头像
    /// </summary>
    /// <param name="simpleGamer"></param>
	public void SetSimpleGamer(GamerSimpleDisplay simpleGamer)
	{
        // int.Parse throws if Avatar is not a plain integer string, so on such input none of the
        // labels below are written.
        UIHelper.SetGamerHead(AvatarIcon, int.Parse(simpleGamer.Avatar));
        UIHelper.SetGamerAvtarLua(AvatarAuraIcon, simpleGamer.AvatarAura);

        if (NameLabel != null) NameLabel.text = simpleGamer.Name;
        if (LevelLabel != null) LevelLabel.text = simpleGamer.Level.ToString();
        if (FightingLabel != null) FightingLabel.text = simpleGamer.Fighting.ToString();
	}

    /// <summary>
    /// 显示好友
    /// </summary>
    /// <param name="socialGamer"></param>
    public void SetSocialGamer(SocialGamer socialGamer)
    {
        UIHelper.SetGamerHead(AvatarIcon, int.Parse(socialGamer.Avatar));
        UIHelper.SetGamerAvtarLua(AvatarAuraIcon, socialGamer.AvatarAura);

        if (NameLabel != null) NameLabel.text = socialGamer.GamerName;
        if (LevelLabel != null) LevelLabel.text = socialGamer.Level.ToString();
        if (FightingLabel != null) FightingLabel.text = socialGamer.Fighting.ToString();
    }

    /// <summary>
    /// 显示公会玩家
    /// </summary>
    /// <param name="gamer"></param>
    public void SetGuildGamer(GuildGamerDisplay gamer)
    {
        UIHelper.SetGamerHead(AvatarIcon, int.Parse(gamer.Avatar));
        UIHelper.SetGamerAvtarLua(AvatarAuraIcon, gamer.AvatarAura);

        if (NameLabel != null) NameLabel.text = gamer.GamerName;
        if (LevelLabel != null) LevelLabel.text = gamer.Level.ToString();
        if (FightingLabel != null) FightingLabel.text = gamer.Fighting.ToString();
    }

    public void SetMijingGamer(MiJingGamer gamer) {
        UIHelper.SetGamerHead(AvatarIcon, gamer.Avatar);
        UIHelper.SetGamerAvtarLua(AvatarAuraIcon, gamer.AvatarAura);
        // Level gets a "Lv." prefix here, so 12 shows as "Lv.12", and FightingLabel is not
        // touched.
        if (LevelLabel != null) LevelLabel.text = string.Format("Lv.{0}", gamer.Level);
        if (NameLabel != null) NameLabel.text = gamer.Name;
    }

    /// <summary>
    /// 显示普通玩家信息
    /// </summary>
    public void SetNormal(int avtar, int vipLevel, int avtarAura = 0)
    {
        // Only the head and aura images change; every label keeps its current text, and avtarAura
        // is 0 when the caller omits it.
        UIHelper.SetGamerHead(AvatarIcon, avtar);
        UIHelper.SetGamerAvtarLua(AvatarAuraIcon, avtarAura);
    }

    /// <summary>
    /// 显示战斗玩家信息
    /// </summary>
    /// <param name="gamer"></param>
    public void SetBattleGamer(BattleGamer gamer)
    {
        UIHelper.SetGamerHead(AvatarIcon, int.Parse(gamer.Avatar));
        UIHelper.SetGamerAvtarLua(AvatarAuraIcon, gamer.AvatarAura);
        if (NameLabel != null) NameLabel.text = gamer.Name;
        if (LevelLabel != null) LevelLabel.text = gamer.Level.ToString();
        if (FightingLabel != null) FightingLabel.text = gamer.Fighting.ToString();
    }

    /// <summary>
    /// 显示战斗玩家信息
    /// </summary>
    /// <param name="group"></param>
    public void SetBattleGroup(BattleGroupInfo group)
    {
        UIHelper.SetGamerHead(AvatarIcon, group.Avatar);
        UIHelper.SetGamerAvtarLua(AvatarAuraIcon, group.AvatarAura);
        // A group shows its controller's name and its level; FightingLabel is left as it was.
        if (NameLabel != null) NameLabel.text = group.ControllerName;
        if (LevelLabel != null) LevelLabel.text = group.Level.ToString();
    }

    //玩家头像
    private string getSpriteNameByAvatar(string avatar) {
        int id = Convert.ToInt32(avatar);
        id = id <= 0 ? 1 : id;
        HeroSource heroSource = SourceCache<HeroSource>.GetSource(id);
        return heroSource.MobData.Model.Name;
    }
}
