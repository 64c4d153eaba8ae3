/*
 * Lists the rewards of one type in a looping grid, with an empty-state marker and a receive-all
 * button. RefreshDisplay stores the type that the button handler reads later, so until it runs the
 * button queries type 0.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
public class PresentListContent : MonoBehaviour
{
    public LoopGrid GridLoopOuter;
    public GameObject BtnReceiveAll;
    public GameObject EmptyObj;

    List<HallPresentItem> list_PresentItem = new List<HallPresentItem>();
    private int mType; 
    void Start()
    {
        UIEventListener.Get(BtnReceiveAll).onClick = OnReceiveClick;
    }

    public void RefreshDisplay(int type)
    {
        mType = type;
        List<Reward> rewardInfos = RewardHelper.GetHallPresentList(LocalCache.Gamer.RewardList, type);

        GridLoopOuter.UpdateListItem<Reward>(rewardInfos);
        UnityHelper.RepositionUITable(GridLoopOuter.gameObject);
        var allItems = GridLoopOuter.GetItemList<HallPresentItem>();
        bool hasItem = rewardInfos.Count > 0;
        EmptyObj.transform.localScale = !hasItem ? Vector3.one : Vector3.zero;
     
        UnityHelper.SetGOActive(BtnReceiveAll, hasItem);
    }
    private void OnReceiveClick(GameObject go)
    {
        var gr = RewardHelper.GetHallPresentList(LocalCache.Gamer.RewardList, mType);
        if (gr.Count == 0)
            return;
        // Orders by each ID's distance from 148, farthest first, and claims at most 50. For
        // example, IDs 100, 150 and 300 have distances 48, 2 and 152, so the order is 300, 100,
        // 150.
        var gstr = gr.OrderByDescending(r => Mathf.Abs(r.RewardID - 148)).Take(50);
        var uids = string.Join(",", gstr.Select(i => i.UniqueID.ToString()).ToArray());

        ClientHelper.SendRequest(this,GameRequestType.GetAllRewardByUniqueID,new object[]{ uids });
    }
}
