/*
 * Shows one row of the stone-count leaderboard from a StoneLadder_UI and opens the player detail
 * view when the avatar is tapped. SetData keeps the entry for the click handler and renders it.
 * SetSelf renders the local player's own row; when the player has no entry, it falls back to live
 * LocalCache values and rank 999. Rows flagged IsMine show local player data and scale transSelf
 * up, while other rows use the entry's data and scale transSelf to zero.
 */
using System;
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;

//排行榜的每条item
public class RankStoneItem : MonoBehaviour, IDataFill
{
    public UISprite RankSprite;	  //排名奖牌图片
    public UILabel TxtRank;	      //排行数字
    public GamerAvatarIcon HeadIcon;     //头像

    public UILabel TxtName;		  //名字
    public UILabel TxtLevel;	  //等级
    public UILabel TxtStoneNum; //石头数量
    public Transform transSelf;

    private StoneLadder_UI mLadder;

    void Start()
    {
        UIEventListener.Get(HeadIcon.gameObject).onClick = OnHeadClick;
    }

    
    //点击头像，打开玩家详细界面
    private void OnHeadClick(GameObject go)
    {
        if (mLadder != null)
        {
            // The stored GamerID string is parsed as a Guid to open the detail view.
            UIManager.OpenGamerDetail(new Guid(mLadder.GamerID));
        }
    }

    //用一整条数据去填充一个RankStoneItem
    public void SetData(object obj)
    {
        StoneLadder_UI ladder = obj as StoneLadder_UI;
        // Stored before the null check, so a non-StoneLadder_UI input clears the entry: later
        // avatar taps do nothing, and the labels keep their old text.
        mLadder = ladder;
        if (ladder == null)
            return;

        renewData(ladder);
    }
    private void renewData(StoneLadder_UI ladder, bool isSelf = false)
    {

        SetRank(ladder.Rank);
        if (ladder.IsMine)
        {
            TxtName.text = LocalCache.Gamer.GamerName;
            TxtLevel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J") + string.Empty, LocalCache.Gamer.Level);
            // For the local player, the count is computed from the pet data rather than read from
            // the entry; it shows 0 without pet data.
            TxtStoneNum.text = LocalCache.Gamer.PetData != null
                ? PetUIHelper.GetDifferentStoneNumber(LocalCache.Gamer).ToString() : "0";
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
            TxtStoneNum.text = ladder.StoneNumber.ToString();
            HeadIcon.SetNormal(ladder.HeadIndex, ladder.VIPLevel, ladder.AvatarAura);
            if (transSelf != null)
            {
                transSelf.localScale = Vector3.zero;
            }
        }
        
        
    }
    

    public void SetSelf(StoneLadder_UI ladder)
    {
        if (ladder == null)
        {
            TxtName.text = LocalCache.Gamer.GamerName;
            TxtLevel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J") + string.Empty, LocalCache.Gamer.Level);
            TxtStoneNum.text = LocalCache.Gamer.PetData != null
                ? PetUIHelper.GetDifferentStoneNumber(LocalCache.Gamer).ToString() : "0";
            SetRank(999);
            HeadIcon.SetNormal(LocalCache.Gamer.Avatar, LocalCache.Gamer.VIPData.Level, LocalCache.Gamer.AvatarAura);
            return;
        }
        // Writes the local avatar and aura into the passed entry object itself before rendering.
        ladder.AvatarAura = LocalCache.Gamer.AvatarAura;
        ladder.HeadIndex = LocalCache.Gamer.Avatar;
        renewData(ladder);
        
    }

    //排名情况
    private void SetRank(int rank)
    {
        // Ranks 1 to 3 get a medal sprite, and rank 0 also lands in that branch, giving sprite
        // rank_0 with empty text.
        if (rank < 0)
        {
            RankSprite.spriteName = "rank_0";//未上榜
            TxtRank.text = string.Empty + TranslationHelper.Translate("Msg_WSB") + string.Empty;

        }
        else if (rank < 4)
        {
            RankSprite.spriteName = "rank_" + rank;
            TxtRank.text = string.Empty;
        }
        else
        {
            RankSprite.spriteName = "rank_0";//超过3名后，不需要奖牌图片
            // Example: rank 57 shows "57", while the 999 used for unranked players is above 800
            // and shows the not-ranked text.
            TxtRank.text = rank > 800 ? string.Empty + TranslationHelper.Translate("Msg_WSB") + string.Empty : rank.ToString();
        }
    }
}
