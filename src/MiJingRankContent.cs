/*
 * Shows the player's best secret-land records as a list of rows, each with the top ladder entries
 * for that secret land. RenewData asks the server for ladder data covering the secret-land IDs of
 * those records. The MiJingTopLadderList event stores the reply, and the MiJingBestRecordQuery
 * event then rebuilds the rows and gives each row its matching top list. Rows are kept in
 * listCacheItem for reuse, and clicking a row opens a ladder panel for that secret land.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny;
using Destiny.Core;
using System;
using Destiny.Framework;
using Destiny.Game;
using System.Linq;

/// <summary>
/// 秘境排行界面
/// </summary>
public class MiJingRankContent : EffectAnimator
{
    #region Member

    /// <summary>
    /// Row components kept across rebuilds; new rows are created by _getSecretLandRecordItem at the
    /// index they are needed.
    /// </summary>
    public List<SecretLandRecordListItem> listCacheItem = new List<SecretLandRecordListItem>();

    #endregion

    #region Property
    public UIGrid gridOuter;
    public UIScrollView mScroller;
    public UILabel txtNotLadderTip;

    private List<MiJingLadderTopDisplay> ladderDataList;

    /// <summary>
    /// Ladder panel created on first access of LadderConent under this transform and reused after
    /// that.
    /// </summary>
    private SecretLandLadderContent _ladderContent;
    public SecretLandLadderContent LadderConent
    {
        get
        {
            if (_ladderContent == null)
            {
                _ladderContent = UnityHelper.CreateContent<SecretLandLadderContent>(this,
                    "UI/Components/SecretLand/SecretLandLadderContent",
                    transform);
            }
            return _ladderContent;
        }
    }

    #endregion

    #region Function

    /// <summary>
    /// 更新事件
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        // Registers this object for notifications while it is enabled; OnDisable removes it, so
        // the handlers below only run for an active panel.
        ClientNotifier.GetInstance().Bind(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ClientNotifier.GetInstance().Unbind(this);
    }

    public void RenewData()
    {
        GamerMiJingData gamerMiJingData = LocalCache.Gamer.MiJingData;
        List<MiJingBestRecord> bestRecordlist = SecretLandUIHelper.GetBestRecordList(gamerMiJingData.BestRecordList);

        var miJingIDArr = bestRecordlist.Select(t => t.MiJingID.ToString()).ToArray();
        // Joins the IDs with semicolons, so records for IDs 3 and 7 give "3;7". No records gives
        // an empty string, and then no request is sent.
        var miJingIDs = string.Join(";", miJingIDArr);
        if (!string.IsNullOrEmpty(miJingIDs))
            ClientHelper.SendRequest(this, GameRequestType.QueryMiJingTopLadderList, miJingIDs);
    }

    private void SetLadderItemList()
    {
        GamerMiJingData gamerMiJingData = LocalCache.Gamer.MiJingData;
        List<MiJingBestRecord> bestRecordlist = SecretLandUIHelper.GetBestRecordList(gamerMiJingData.BestRecordList);
        // Keeps records that have any score or difficulty, so a record with Score 0 and
        // DifficultyLevel 0 is dropped. If none remain, only the empty tip is shown.
        bestRecordlist = bestRecordlist.Where(t => t.Score > 0 || t.DifficultyLevel > 0).ToList();
        if (bestRecordlist.Count <= 0)
        {
            UnityHelper.SetGOActive(txtNotLadderTip, true);
            return;
        }

        UnityHelper.SetGOActive(txtNotLadderTip, false);


        UnityHelper.ReShow(listCacheItem, bestRecordlist, _getSecretLandRecordItem);
        gridOuter.Reposition();

        UnityHelper.SetGOActive(mScroller, false);
        UnityHelper.SetGOActive(mScroller, true);

        // Relies on ladderDataList having been set by the top-ladder event first, because Find is
        // called on it directly. Each row gets the top list whose MiJingID matches its own, or
        // null when no ladder entry matches.
        for (int i = 0, j = listCacheItem.Count; i < j; i++)
        {
            var item = listCacheItem.Get(i);
            var ladderTop = ladderDataList.Find(t => t.MiJingID == item.MiJingID);
            var topGamerList = ladderTop != null ? ladderTop.TopGamerList : null;
            if (item != null) item.RenewTopLadder(topGamerList);
        }

    }

    #endregion

    #region Observer Handler
    [Observer(GameLogType.MiJingTopLadderList)]
    public void OnMiJingTopLadderList(GameEvent evt)
    {
        ladderDataList = evt.GetObj<List<MiJingLadderTopDisplay>>(0);
    }

    [Observer(GameLogType.MiJingBestRecordQuery)]
    public void OnMiJingBestRecordQuery(GameEvent evt)
    {
        SetLadderItemList();
    }

    #endregion

    #region Inner Method
    private void OnLadderClick(int mijingID)
    {
        UnityHelper.SetGOActive(LadderConent, true);
        LadderConent.RenewData(mijingID);
    }

    private SecretLandRecordListItem _getSecretLandRecordItem(int index)
    {
        SecretLandRecordListItem result = UnityHelper.CreateComponent<SecretLandRecordListItem>(listCacheItem, index,
                "UI/Components/SecretLand/SecretLandRecordListItem",
                gridOuter.transform);
        // Resets the local transform so the grid positions each row from a clean origin.
        result.transform.localPosition = Vector3.zero;
        result.transform.localScale = Vector3.one;
        result.transform.localEulerAngles = Vector3.zero;
        // Clicks on a row come back to OnLadderClick with that row's secret-land ID.
        result.OnLadderClick = OnLadderClick;
        return result;
    }

    #endregion

}
