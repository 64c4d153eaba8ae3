/*
 * Loading screen for a MiJing level that shows the level name, the player's best score and a
 * ranked list. Start binds to ClientNotifier so the Observer-tagged handler receives ladder
 * events. It then calls SendRankData, which fills the rows from LocalCache.MijingLadderListTop5
 * or, when no entry matches, sends a QueryMiJingTopLadderList request. The handler re-reads the
 * cache and rebuilds the rows. Progress only moves forward, and PlayIn and PlayOut run their
 * LoadManager calls one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Mijing;
using UnityEngine;

public class LoadingSecreWindow : MonoBehaviour
{
    public UILabel txtMjName;
    public UILabel txtMjHiScore;
    public List<SecretLandRankItem> rankItemList;
    public ProgressBar LoadingProgress;
    /// <summary>
    /// The highest percentage shown so far, starting at 0.
    /// </summary>
    private int currentProgress;

    private MiJing mMijing ;


    private void Start()
    {
        ClientNotifier.GetInstance().Bind<LoadingSecreWindow>(this);
        

        LoadingProgress.SetText("0%", 0f);

        SendRankData();
    }

    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<LoadingSecreWindow>(this);
    }

    public void SendRankData()
    {
        // Kept in a field because OnMiJingTopLadder filters the cache by this MiJingID.
        mMijing = MijingCache.Instance.MijingInfo;
        txtMjName.text = mMijing.Data.Name;


        //所有关卡信息最高分排序
        var localData = LocalCache.MijingLadderListTop5;
        // With a cached ladder for this level, rows are filled at once and no request is sent.
        var findLocal = localData.Find(t => t.MiJingID == mMijing.MiJingID);
        if (findLocal != null)
        {
            SetRanData(findLocal);
        }
        else if (mMijing != null)
        {
            ClientHelper.SendRequest(this, GameRequestType.QueryMiJingTopLadderList, new object[] {mMijing.MiJingID});
        }

        // Selects the slot whose activity points at this level; slots without an activity are
        // skipped.
        var pointMaxData = LocalCache.Gamer.MiJingData.SlotList.Find(t => (t.MiJingActivity!= null && t.MiJingActivity.MiJingID == mMijing.MiJingID));
        string hiScorePointStr = "0";
        if (pointMaxData != null)
        {
            var record = pointMaxData.DailyRecordList.GetBestRecord();
            // Only a positive best score is shown; a missing slot or a score of 0 or less leaves
            // "0".
            if (record.Score > 0)
            {
                hiScorePointStr = record.Score.ToString();
            }
        }
        txtMjHiScore.text = hiScorePointStr;
    }

    private void SetRanData(MiJingLadderTopDisplay topData)
    {
        // A null topData becomes an empty list, which hides every row.
        var topListObj = topData == null ? new List<MiJingLadder>() : topData.TopGamerList;
        var topList = topListObj.OrderBy(t=>t.Rank).ToList();
        var count = (topList == null) ? 0 : topList.Count;

        // Rows are sorted by ascending Rank. For example, with 3 entries and 5 rows, rows 0–2 are
        // filled and rows 3–4 are hidden.
        for (int i = 0; i < rankItemList.Count; i++)
        {
            var item = rankItemList.Get(i);
            if (count <= i)
            {
                item.SetGOActive(false);
                continue;
            }
            var data = topList.Get(i);
            item.SetSimpleData(data);
            item.SetGOActive(true);
        }
    }

    /// <summary>
    /// 设置进度
    /// </summary>
    /// <param name="progress">0~100</param>
    public void SetProgress(int progress)
    {
        // Forward-only: calls with 40 and then 30 leave the bar at 40%. A value from 0 to 100 maps
        // to a fill from 0 to 1.
        if (progress <= currentProgress)
        {
            return ;
        }
        currentProgress = progress;
        LoadingProgress.SetText(string.Format("{0}%", progress), (float)progress / 100f);
    }

    public void PlayIn(bool loadAddition = true)
    {
        NGUITools.SetActive(gameObject, true);

        if (loadAddition)
        {
            // LoadManager.ExecuteLoading runs one frame after the window is activated, not inside
            // this call.
            StartCoroutine(yieldToIn());
        }
    }

    IEnumerator yieldToIn()
    {
        yield return 0;
        LoadManager.ExecuteLoading();
    }

    public void PlayOut()
    {
        StartCoroutine(yieldToOut());
    }

    IEnumerator yieldToOut()
    {
        yield return 0;
        LoadManager.DestroyLoading();
    }

    [Observer(GameLogType.MiJingTopLadderList)]
    [Observer(GameLogType.MiJingTopLadder)]
    public void OnMiJingTopLadder(GameEvent evt)
    {
        var localData = LocalCache.MijingLadderListTop5;
        // A missing entry yields null, and SetRanData then hides all rows.
        var find = localData.Find(t => t.MiJingID == mMijing.MiJingID);
        SetRanData(find);
    }
}
