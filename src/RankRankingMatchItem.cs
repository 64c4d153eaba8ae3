/*
 * Fills one row of the ranking match ladder with rank badge, name, level, score and head icon,
 * taking the local player's values from LocalCache. SetData stores the entry in mLadder for the
 * head click and calls renewData. SetSelf fills the row for the local player even when there is no
 * entry.
 */
using Destiny.Game;
using UnityEngine;

public class RankRankingMatchItem : MonoBehaviour, IDataFill
{
    public UISprite RankSprite;
    public UILabel TxtRank;
    public GamerAvatarIcon HeadIcon;
    public UILabel TxtName;
    public UILabel TxtLevel;
    public UILabel TxtMaxFloor;
    public Transform transSelf;

    RankingMatchLadder_UI mLadder;

    void Start()
    {
        UIEventListener.Get(HeadIcon.gameObject).onClick = OnHeadClick;
    }

    #region IDataFill 成员

    public void SetData(object obj)
    {
        var ladder = (RankingMatchLadder_UI)obj;

        // The entry is stored before the null check, so a null entry also clears what the head
        // click would open.
        mLadder = ladder;

        if (ladder != null)
        {
            renewData(ladder);
        }
    }

    void renewData(RankingMatchLadder_UI ladder, bool isSelf = false)
    {
        SetRank(ladder.Rank);

        if (ladder.IsMine)
        {
            // The local player's own record is found by matching GamerName. Its score is
            // preferred, and the entry's score is the fallback when no record matches.
            RankingMatchLadder mylData = LocalCache.Gamer.LadderData.ListRankingMatchLadders.Find(a => a.Display.GamerName == LocalCache.Gamer.GamerName);
            TxtName.text = LocalCache.Gamer.GamerName;
            TxtLevel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J") + string.Empty, LocalCache.Gamer.Level);
            TxtMaxFloor.text = mylData == null ? ladder.Score.ToString() : mylData.Score.ToString();
            HeadIcon.SetNormal(LocalCache.Gamer.Avatar, LocalCache.Gamer.VIPData.Level, LocalCache.Gamer.AvatarAura);
            if (transSelf != null)
            {
                transSelf.localScale = Vector3.one;
            }
        }
        else
        {
            TxtName.text = ladder.GamerName;
            TxtLevel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J") + string.Empty, ladder.Level);
            TxtMaxFloor.text = ladder.Score.ToString();
            HeadIcon.SetNormal(ladder.HeadIndex, ladder.VIPLevel, ladder.AvatarAura);
            if (transSelf != null)
            {
                transSelf.localScale = Vector3.zero;
            }
        }
    }

    public void SetSelf(RankingMatchLadder_UI ladder)
    {
        if (ladder == null)
        {
            RankingMatchLadder mylData = LocalCache.Gamer.LadderData.ListRankingMatchLadders.Find(a => a.Display.GamerName == LocalCache.Gamer.GamerName);
            // When no record matches, the rank is -1 and the score is "0"; SetRank shows the
            // translated text for any rank of zero or below.
            int rank=mylData != null?mylData.Rank:-1;
            TxtName.text = LocalCache.Gamer.GamerName;
            TxtLevel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J") + string.Empty, LocalCache.Gamer.Level);
            TxtMaxFloor.text = mylData == null ? "0" : mylData.Score.ToString();
            SetRank(rank);
            HeadIcon.SetNormal(LocalCache.Gamer.Avatar, LocalCache.Gamer.VIPData.Level, LocalCache.Gamer.AvatarAura);
        }
        else
        {
            renewData(ladder);
        }
    }

    void SetRank(int rank)
    {
        // Here rank 0 counts as unranked. For example, rank 3 gives sprite rank_3 and no text,
        // rank 120 gives rank_0 and "120", and rank 801 gives the translated text.
        if (rank <= 0)
        {
            RankSprite.spriteName = "rank_0";
            TxtRank.text = string.Empty + TranslationHelper.Translate("Msg_WSB") + string.Empty;
        }
        else if (rank < 4)
        {
            RankSprite.spriteName = "rank_" + rank;
            TxtRank.text = string.Empty;
        }
        else
        {
            RankSprite.spriteName = "rank_0";
            TxtRank.text = rank > 800 ? string.Empty + TranslationHelper.Translate("Msg_WSB") + string.Empty : rank.ToString();
        }
    }
    #endregion IDataFill 成员

    void OnHeadClick(GameObject go)
    {
        if (mLadder != null)
        {
            // GamerID must hold a GUID string; otherwise the Guid constructor throws
            // FormatException.
            UIManager.OpenGamerDetail(new System.Guid(mLadder.GamerID));
        }
    }
}
