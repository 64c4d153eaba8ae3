/*
 * Shows one row of the void test leaderboard (rank, name, level, highest floor and total stars)
 * and opens player detail when the avatar is tapped. SetData stores and renders an entry. When the
 * player has no entry, SetSelf renders the local player's row from LocalCache.Gamer.VoidTestData.
 * IsMine rows use the local name, level and avatar and show transSelf, while other rows use the
 * entry's data and scale transSelf to zero.
 */
using System;
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;

//排行榜的每条item
public class RankVoidItem : MonoBehaviour, IDataFill
{
    public UISprite RankSprite;	  //排名奖牌图片
    public UILabel TxtRank;	      //排行数字
    public GamerAvatarIcon HeadIcon;     //头像

    public UILabel TxtName;		  //名字
    public UILabel TxtLevel;	  //等级
    public UILabel TxtMaxFloor; //最大层数
    public UILabel txtStar;  // 通关总星数
    public Transform transSelf;
    private VoidTestLadder_UI mLadder;

    

    void Start()
    {
        UIEventListener.Get(HeadIcon.gameObject).onClick = OnHeadClick;
    }

    private void OnHeadClick(GameObject go)
    {
        if (mLadder != null)
        {
            // The stored GamerID string is parsed as a Guid to open the detail view.
            UIManager.OpenGamerDetail(new Guid(mLadder.GamerID));
        }
    }

    //用一整条数据去填充一个RankVoidItem
    public void SetData(object obj)
    {
        VoidTestLadder_UI ladder = obj as VoidTestLadder_UI;
        // Stored before the null check, so invalid input disables avatar taps but leaves the old
        // labels in place.
        mLadder = ladder;
        if (ladder == null)
            return;

        renewData(ladder);
    }

    private void renewData(VoidTestLadder_UI ladder, bool isSelf = false)
    {
        SetRank(ladder.Rank);
        // Floor and stars come from the entry in both branches; only name, level and avatar switch
        // to local data.
        if (ladder.IsMine)
        {
            TxtName.text = LocalCache.Gamer.GamerName;
            TxtLevel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J") + string.Empty, LocalCache.Gamer.Level);
            TxtMaxFloor.text = ladder.MaxFloor.ToString();
            txtStar.text = ladder.TotalStar.ToString(); //通关总星数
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
            TxtMaxFloor.text = ladder.MaxFloor.ToString();
            HeadIcon.SetNormal(ladder.HeadIndex, ladder.VIPLevel, ladder.AvatarAura);
            txtStar.text = ladder.TotalStar.ToString(); //通关总星数
            if (transSelf != null)
            {
                transSelf.localScale = Vector3.zero;
            }
        }
    }

    public void SetSelf(VoidTestLadder_UI ladder)
    {
        if (ladder == null)
        {
            // Without void test data, floor, stars and rank all become 0, and SetRank shows rank 0
            // as not ranked.
            GamerVoidTestData vData = LocalCache.Gamer.VoidTestData;

            TxtName.text = LocalCache.Gamer.GamerName;
            TxtLevel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J") + string.Empty, LocalCache.Gamer.Level);
            TxtMaxFloor.text = vData == null ? "0" : vData.CompleteFloor.ToString();
            txtStar.text = vData == null ? "0" : vData.TotalStar.ToString();
            SetRank(vData == null ? 0 : vData.CurRank);
            HeadIcon.SetNormal(LocalCache.Gamer.Avatar, LocalCache.Gamer.VIPData.Level, LocalCache.Gamer.AvatarAura);
            return;
        }
        // Overwrites the passed entry's avatar and aura with the local player's before rendering.
        ladder.HeadIndex =LocalCache.Gamer.Avatar;
        ladder.AvatarAura = LocalCache.Gamer.AvatarAura;
        renewData(ladder);
        
    }

    //排名情况
    private void SetRank(int rank)
    {
        // Unlike the stone row, rank 0 counts as unranked here as well.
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
            RankSprite.spriteName = "rank_0";//超过3名后，不需要奖牌图片
            // Example: rank 57 shows "57", while rank 150 exceeds 100 and shows the not-ranked
            // text with sprite rank_0.
            TxtRank.text = rank > 100 ? string.Empty + TranslationHelper.Translate("Msg_WSB") + string.Empty :  rank.ToString();
        }
    }
}
