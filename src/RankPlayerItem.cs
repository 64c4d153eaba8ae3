/*
 * Fills one player row from either a ladder entry or an arena entry, and opens that player's
 * detail when the head icon is clicked. SetData picks the fill method by runtime type and keeps
 * the source in LadderGamer or AreanGamer, which OnHeadClick reads. SetSelf and SetSelfArena fill
 * the row for the local player. Every path ends in SetRank for the badge and the rank text.
 */
using System;
using Destiny.Game;
using UnityEngine;

public class RankPlayerItem : MonoBehaviour, IDataFill
{
    public UISprite RankSprite;
    public UILabel TxtRank;
    public GamerAvatarIcon HeadIcon;
    public UILabel TxtName;
    public UILabel TxtLevel;
    public UILabel TxtPower;
    public Transform transSelf = null;
    private ArenaGamerDisplay AreanGamer;
    public Ladder_UI LadderGamer;

    void Start()
    {
        UIEventListener.Get(HeadIcon.gameObject).onClick = OnHeadClick;
    }

    void OnDisable()
    {
        // Clearing both references on disable keeps a reused row from opening a previous player's
        // detail.
        AreanGamer = null;
        LadderGamer = null;
    }

    #region IDataFill 成员

    public void SetData(object obj)
    {
        // Objects of any other type leave the row unchanged.
        if (obj is Ladder_UI)
        {
            Ladder_UI ladder = (Ladder_UI)obj;
            LadderGamer = ladder;
            SetLaderData(ladder);
        }
        else if (obj is ArenaGamerDisplay)
        {
            ArenaGamerDisplay arenaData = (ArenaGamerDisplay)obj;
            AreanGamer = arenaData;
            setArenaData(arenaData);
        }
    }

    void SetLaderData(Ladder_UI ladderData)
    {
        LadderType type = ladderData.Type;
        SetRank(ladderData.Rank);

        // For the local player, name, level, avatar and VIP level come from LocalCache rather than
        // from the entry; the fighting value still comes from the entry.
        if (ladderData.GamerID == LocalCache.Gamer.GamerID)
        {
            TxtName.text = LocalCache.Gamer.GamerName;
            TxtLevel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J") + string.Empty, LocalCache.Gamer.Level);
            TxtPower.text = ladderData.Fighting.ToString();
            HeadIcon.SetNormal(LocalCache.Gamer.Avatar, LocalCache.Gamer.VIPData.Level, LocalCache.Gamer.AvatarAura);

            if (transSelf != null)
            {
                transSelf.localScale = Vector3.one;
            }
        }
        else
        {
            TxtName.text = ladderData.GamerName;
            TxtLevel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J") + string.Empty, ladderData.Level);
            TxtPower.text = ladderData.Fighting.ToString();
            HeadIcon.SetNormal(ladderData.HeadIndex, ladderData.VIPLevel, ladderData.AvatarAura);

            if (transSelf != null)
            {
                transSelf.localScale = Vector3.zero;
            }
        }
    }
    void setArenaData(ArenaGamerDisplay arenaData)
    {
        TxtName.text = arenaData.Name;
        TxtLevel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J") + string.Empty, arenaData.Level);
        TxtPower.text = arenaData.Fighting.ToString();
        SetRank(arenaData.Rank,true);
        // Avatar is a string and is parsed as an int, so a non-numeric value makes int.Parse throw
        // FormatException.
        HeadIcon.SetNormal(int.Parse(arenaData.Avatar), arenaData.VIPLevel, arenaData.AvatarAura);

        if (transSelf != null)
        {
            transSelf.localScale = !arenaData.IsMine ? Vector3.zero : Vector3.one;
        }
    }

    public void SetSelf(Ladder_UI ladderData)
    {
        // Without an entry, the row is built from LocalCache and rank 999. Because 999 exceeds
        // 800, SetRank shows the rank_0 sprite and the translated text.
        if (ladderData == null)
        {
            TxtName.text = LocalCache.Gamer.GamerName;
            TxtLevel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J") + string.Empty, LocalCache.Gamer.Level);
            TxtPower.text = LocalCache.Gamer.Fighting.ToString();
            SetRank(999);
            HeadIcon.SetNormal(LocalCache.Gamer.Avatar, LocalCache.Gamer.VIPData.Level, LocalCache.Gamer.AvatarAura);
        }
        else
        {
            // The entry is overwritten with the local aura, avatar and fighting value before
            // filling, so the caller's object keeps these values.
            ladderData.AvatarAura = LocalCache.Gamer.AvatarAura;
            ladderData.HeadIndex = LocalCache.Gamer.Avatar;
            ladderData.Fighting = LocalCache.Gamer.Fighting;

            SetLaderData(ladderData);
        }
    }


    public void SetSelfArena(ArenaGamerDisplay ladderData)
    {
        // GamerID is compared as a string, so a missing entry or another player's entry leaves the
        // row unchanged.
        if (ladderData == null || ladderData.GamerID.ToString() != LocalCache.Gamer.GamerID)
            return;

        // Stored so that a head click opens this arena entry.
        AreanGamer = ladderData;

        TxtName.text = LocalCache.Gamer.GamerName;
        TxtLevel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J") + string.Empty, LocalCache.Gamer.Level);
        TxtPower.text = ladderData.Fighting.ToString();
        SetRank(ladderData.Rank,true);
        HeadIcon.SetNormal(LocalCache.Gamer.Avatar, ladderData.VIPLevel, LocalCache.Gamer.AvatarAura);
    }

    void SetRank(int rank,bool isTrue = false)
    {
        // Ranks below 4 pick the sprite rank_<rank> and clear the text, e.g. 2 gives rank_2. At 4
        // and above the sprite is rank_0. With isTrue set, as on the arena paths, the number is
        // always shown (1200 gives "1200"); otherwise ranks above 800 show the translated text.
        if (rank < 4)
        {
            RankSprite.spriteName = "rank_" + rank;
            TxtRank.text = string.Empty;
        }
        else
        {
            RankSprite.spriteName = "rank_0";
            if (isTrue)
            {
                TxtRank.text = rank.ToString();
            }
            else
            {
                TxtRank.text = rank > 800 ? string.Empty + TranslationHelper.Translate("Msg_WSB") + string.Empty : rank.ToString();
            }
        }
    }
    #endregion IDataFill 成员

    void OnHeadClick(GameObject go)
    {
        // The arena entry is checked first, so it wins when both references are set.
        if (AreanGamer != null)
        {
            UIManager.OpenGamerDetail(AreanGamer);
        }
        else if (LadderGamer != null)
        {
            UIManager.OpenGamerDetail(LadderGamer);
        }
    }
}
