/*
 * Runs a paid spin on a turntable. RenewData asks the server for the current state, and the query
 * reply rebuilds the record list and the current step: its cost, reward range and turntable data.
 * A click sends the activity id and step number; the result reply passes the won amount to the
 * turntable, and isPlayingEffect blocks new clicks until the turntable reports that it has
 * finished. The won value waits in LocalCache.CacehGainValue and is applied only by sendRMB, which
 * runs when the spin ends or when the tab is disabled.
 */
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class CatchMoneyTab : MonoBehaviour
{
    public List<CatchMoneyRecoredLabel> listCacheRecord = new List<CatchMoneyRecoredLabel>();
	public CostValueButton btnCatch;

    public UIGrid gridRecord;
    public UIScrollView mRecordScroller;
    public ScrollerAutoMove autoMoveScroller;

    public CatchRMBTurnTable turnTable;

    public GameObject goTips;
    public GameObject goNotNumberTip;
    public UILabel txtGainLabel;
    public UILabel txtCostLabel;
    public UILabel txtGainValue;

    private RMBBuyRMBActivity mActivity;
    private RMBBuyRMBStep mStep;
    /// <summary>
    /// True from a result reply until the turntable finishes; RenewData also clears it.
    /// </summary>
    private bool isPlayingEffect = false;

    void Awake()
    {
        goTips.SetActive(false);
        goNotNumberTip.SetActive(false);
        UnityHelper.SetGOActive(txtCostLabel, false);
    }


    // Use this for initialization
    private void Start()
    {
		UIEventListener.Get(btnCatch.gameObject).onClick = onCatchClick;

        turnTable.OnTurnFinished = onTurnTableFinishedNotify;
	}

    private void OnEnable()
    {
        // Bound on enable and unbound on disable, so the subscription follows the tab's active
        // state.
        ClientNotifier.GetInstance().Bind(this);
    }

    private void OnDisable()
    {
        ClientNotifier.GetInstance().Unbind(this);
        // Applies any win still held in the cache when the tab closes, even in the middle of a
        // spin, so it is not left behind.
        sendRMB();
    }

    public void RenewData()
    {
        ClientHelper.SendRequest(this, GameRequestType.QueryRMBBuyRMB);
        isPlayingEffect = false;
    }

    private void renewActivitySetp()
    {
        goTips.SetActive(false);
        goNotNumberTip.SetActive(false);
        UnityHelper.SetGOActive(txtCostLabel, false);
        mActivity = LocalCache.Gamer.RmbBuyRmbActivity;
        // With no activity, the step is never read and both tips stay hidden.
        if (mActivity == null)
        {
            UIManager.ShowTransMessage(this, "Msg_ActivityUnOpen", false);
            return;
        }

        mStep = ActivityUIHelper.GetRMBBuyRMBStep();
        // A null step shows only the no-number tip; mStep stays null, so a later click shows a
        // message instead of sending a request.
        if (mStep == null)
        {
            goNotNumberTip.SetActive(true);
            return;
        }

        goTips.SetActive(true);
        UnityHelper.SetGOActive(txtCostLabel, true);
        turnTable.InitData(mStep);
        btnCatch.RenewBtn(GameValueType.RMB, mStep.RequireValue,0);
        txtGainValue.text = TranslationHelper.Translate("Msg_BCKD") + ":"  + string.Format(TranslationHelper.Translate("Msg_BCKDZS"), mStep.RewardMin, mStep.RewardDisplay);
    }

    private void refreshRecord()
    {
        List<RMBBuyRMBRecord> list = LocalCache.Gamer.ListRMBBuyRMBRecord;
        UnityHelper.ReShow<CatchMoneyRecoredLabel, RMBBuyRMBRecord>(listCacheRecord, list, _getLabel);
        gridRecord.Reposition();
        // Deactivating and then reactivating the scroller runs its disable and enable handlers
        // again after the grid is repositioned.
        UnityHelper.SetGOActive(mRecordScroller, false);
        UnityHelper.SetGOActive(mRecordScroller, true);
        // Auto-scrolling runs only with more than five records: six records turn it on, and five
        // do not.
        autoMoveScroller.enabled = list.Count > 5;

    }

    private void renewReward(int reward)
    {
        isPlayingEffect = true;
        UnityHelper.SetGOActive(txtCostLabel, false);
        turnTable.RenewData(reward);
    }

    private void onCatchClick(GameObject go)
    {
        if (mActivity == null || mStep == null)
        {
            UIManager.ShowTransMessage(this, "Msg_YCYSYZCHD", false);
            return;
        }

        if (isPlayingEffect == true)
        {
            return;
        }

        ClientHelper.SendRequest(this, GameRequestType.RMBBuyRMB, mActivity.UniqueID, mStep.Step);
    }

    private void onTurnTableFinishedNotify()
    {
        isPlayingEffect = false;
        sendRMB();
    }

     [Observer(GameLogType.RMBBuyRMBQuery)]
    public void OnRMBBuyRMBQuery(GameEvent evt) {
        refreshRecord();
        renewActivitySetp();
    }

    [Observer(GameLogType.RMBBuyRMBResult)]
    public void OnRMBBuyRMBReturn(GameEvent evt)
    {
        int result = evt.GetInt(0);
        renewReward(result);
    }

    [Observer(GameLogType.GainRewardContentClose)]
    public void OnGainRewardClose(GameEvent evt)
    {
        renewActivitySetp();
        refreshRecord();
    }

	private CatchMoneyRecoredLabel _getLabel(int index) {
        CatchMoneyRecoredLabel item = UnityHelper.CreateComponent<CatchMoneyRecoredLabel>(listCacheRecord,
            index, "UI/Components/Activity/Components/CatchMoneyRecoredLabel",gridRecord.transform);

        UnityHelper.SetGOActive(item, true);
        return item;
    }

     private void sendRMB()
     {
         // Only the first matching cached value is applied, but every matching entry is then
         // removed.
         GameValue value = LocalCache.CacehGainValue.Find(v => v.DepositType == DepositType.RMBBuyRMB);
         if (value != null)
         {
             GamerHelper.GainGameValue(value);
             LocalCache.CacehGainValue.RemoveAll(v => v.DepositType == DepositType.RMBBuyRMB);
         }
     }
}
