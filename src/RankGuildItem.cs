/*
 * Fills one guild row from a GuildLadder_UI: rank badge and text, name, level, fighting value,
 * coloured member count, badge icon and a marker for the player's own guild. SetData fills it from
 * a list entry, and SetSelf fills it from the cached detail of the player's guild. Both go through
 * renewData, which calls SetRank first.
 */
using Destiny.Game;
using UnityEngine;

public class RankGuildItem : MonoBehaviour, IDataFill
{
    public UISprite RankSprite;
    public UILabel txtRank;
    public UILabel txtName;
    public UILabel txtLevel;
    public UISprite spIcon;
    public UILabel txtMember;
    public UILabel txtPower;
    public Transform transSelf = null;

    public GameObject HasObj;
    public GameObject NoneObj;

    #region IDataFill 成员

    public void SetData(object obj)
    {
        // An explicit cast lets null through to the check below but throws InvalidCastException
        // for an object of any other type.
        GuildLadder_UI ladder = (GuildLadder_UI)obj;

        if (ladder != null)
        {
            renewData(ladder);
        }
    }

    void renewData(GuildLadder_UI ladder, bool isSelf = false)
    {
        SetRank(ladder.Rank);
        txtName.text = ladder.GuildName;
        // The translated suffix is concatenated into the format string, so level 5 gives "5 "
        // followed by that translation.
        txtLevel.text = string.Format("{0} " + TranslationHelper.Translate("Msg_J") + string.Empty, ladder.Level);
        txtPower.text = ladder.Fighting.ToString();

        bool isSelfGuild = LocalCache.Gamer.GuildData.GuildID.ToString() == ladder.GuildID;

        if (transSelf != null)
            transSelf.localScale = isSelfGuild ? Vector3.one : Vector3.zero;

        Color normalColor = this.CreateColor(134, 90, 43);
        // The member count switches to the 241,125,22 colour once the guild is full: 12 of 20
        // keeps the normal colour, 20 of 20 does not.
        Color failColor = ladder.MemberNumber < ladder.MaxMemberNumber ? normalColor : this.CreateColor(241, 125, 22);

        txtMember.text = string.Format("[{0}]{1}[-][{2}]/{3}[-]",
            failColor.EncodeColor(), ladder.MemberNumber,
            normalColor.EncodeColor(), ladder.MaxMemberNumber);  //成员个数的颜色 

        if (isSelfGuild)
        {
            Color selfColor = this.CreateColor(134, 90, 43);
            if (transSelf != null)
            {
                txtMember.color = selfColor;
            }
        }

        UIHelper.SetIcon(spIcon, "GuildBadge_" + ladder.Icon, "GuildBadge_1", 0, 0);

        if (transSelf != null)
        {
            // This runs after the scale set from the guild ID comparison, so IsMine decides the
            // marker's final scale.
            transSelf.localScale = !ladder.IsMine ? Vector3.zero : Vector3.one;
        }
    }

    public void SetSelf(GuildLadder_UI ladder)
    {
        // HasObj is shown only when a guild detail is cached; otherwise NoneObj takes its place.
        if (GuildCache.Instance.MyGuildDetail != null)
        {
            GuildDetailDisplay detail = GuildCache.Instance.MyGuildDetail;

            // The caller's object is filled in place, so a passed ladder is changed; null gets a
            // new instance.
            if (ladder == null)
                ladder = new GuildLadder_UI();

            ladder.Type = LadderType.Guild;
            ladder.Rank = detail.GuildOrder;
            ladder.GuildName = detail.GuildName;
            ladder.MemberNumber = detail.MemberNumber;
            ladder.MaxMemberNumber = detail.MaxMemberNumber;
            ladder.Level = detail.Level;
            ladder.Fighting = detail.Fighting;
            ladder.Icon = detail.Icon;
            ladder.GuildID = detail.GuildID.ToString();

            renewData(ladder, true);

            NGUITools.SetActive(HasObj, true);
            NGUITools.SetActive(NoneObj, false);
        }
        else
        {
            NGUITools.SetActive(HasObj, false);
            NGUITools.SetActive(NoneObj, true);
        }
    }

    void SetRank(int rank)
    {
        // Negative ranks and ranks above 800 show the translated text, ranks 0 to 3 use their own
        // sprite with no text, and ranks 4 to 800 show the number. For example, rank 2 gives
        // sprite rank_2, and rank 57 gives rank_0 and "57".
        if (rank < 0)
        {
            RankSprite.spriteName = "rank_0";
            txtRank.text = string.Empty + TranslationHelper.Translate("Msg_WSB") + string.Empty;
        }
        else if (rank < 4)
        {
            RankSprite.spriteName = "rank_" + rank;
            txtRank.text = string.Empty;
        }
        else
        {
            RankSprite.spriteName = "rank_0";
            txtRank.text = rank > 800 ? string.Empty+TranslationHelper.Translate("Msg_WSB") + string.Empty : rank.ToString();
        }
    }

    #endregion IDataFill 成员
}
