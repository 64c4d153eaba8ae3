/*
 * Runs the main lottery screen. RenewData builds one LotteryBoard for each display that is
 * non-null, has not yet ended and passes IsOverLevel, and after the open animation startShowBoard
 * reveals the boards one at a time. Board detail clicks open a lazily created
 * LotteryChoiceContent. Draw results arrive through the observer methods, which only receive
 * events while the component is enabled, and are passed to a lazily created LotteryDetailContent.
 * After each draw or deposit change, every cached board is refreshed and any open sub-panel is
 * updated.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// 抽奖主界面
/// </summary>
public class LotteryContent : EffectAnimator
{
    public UIGrid gridOuter;
    public List<LotteryBoard> listcacheBoard = new List<LotteryBoard>();
    public System.Action AtCloseAction;

    private int _lotteryNum = 0;
    private bool isCreated = false;
    public float BoardInDuration = 0.8f;
    /// <summary>
    /// Index of the next board to reveal; it is reset to zero in OnOpenFinished and advanced by
    /// each startShowBoard call.
    /// </summary>
    private int curIndex;
    private LotteryDetailContent _lotteryDetail;
    private LotteryChoiceContent _rewardContent;

    public override void CloseNotify()
    {
        base.CloseNotify();

        if (AtCloseAction != null)
        {
            this.AtCloseAction();
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        ClientNotifier.GetInstance().Bind(this);
        _lotteryNum = 0;

        // Swaps the visible currency from energy to lottery tickets and raises the depth of both
        // bars; OnDisable reverses each of these steps.
        if (WindowManager.GamerInfoContent != null)
        {
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.Energy, false);
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.LotteryTicket, true);
            WindowManager.GamerInfoContent.RenewToTop(999);
        }
        WindowManager.BottomButtonContent.RenewToTop(615);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ClientNotifier.GetInstance().Unbind(this);
        if (WindowManager.GamerInfoContent != null)
        {
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.Energy, true);
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.LotteryTicket, false);
            WindowManager.GamerInfoContent.ResetDepth();
        }

        if (WindowManager.BottomButtonContent != null)
        {
            WindowManager.BottomButtonContent.ResetDepth();
        }
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        gridOuter.Reposition();

        curIndex = 0;
        // Invoke finds the method by its name string, so renaming startShowBoard means changing
        // this string and the two strings inside startShowBoard.
        Invoke("startShowBoard", this.BoardInDuration);
    }

    public void RenewData()
    {
        List<LotteryDisplay> displayList = LocalCache.Gamer.LotteryData.DisplayList.Where(d => d != null && d.EndTime > TimeHelper.Now && d.IsOverLevel).ToList();
        for (int i = 0; i < displayList.Count; i++)
        {
            LotteryBoard board = _getBoard(i);
            board.SetData(CollectionHelper.Get(displayList, i));
        }
        gridOuter.Reposition();
    }

    public void RenewLotteryData()
    {
        for (int i = 0; i < listcacheBoard.Count; i++)
        {
            LotteryBoard board = CollectionHelper.Get(listcacheBoard, i);
            board.RenewData(null);
        }

        gridOuter.Reposition();
    }

    /// <summary>
    /// Reveals one board per call and then reschedules itself after BoardInDuration. With three
    /// qualifying boards and 0.8, they appear at 0.8, 1.6 and 2.4 seconds, and the fourth call ends
    /// the chain when no board is returned. If a board has no trigger animator or no lottery, no
    /// further call is scheduled, so the boards after it stay hidden.
    /// </summary>
    void startShowBoard()
    {
        LotteryBoard board = CollectionHelper.Get(listcacheBoard, curIndex);
        if (board == null)
        {
            CancelInvoke("startShowBoard");
            return;
        }

        if (board.boardKeyTrigger.CurAnimator != null && board.HasLottery)
        {
            UnityHelper.SetGOActive(board, true);
            board.boxKeyTrigger.CurAnimator.enabled = false;
            UnityHelper.SetGOActive(board.recordObj, false);
            UnityHelper.SetGOActive(board.boardKeyTrigger, true);

            Invoke("startShowBoard", this.BoardInDuration);
        }
        this.curIndex++;
    }

    /// <summary>
    /// Takes the cached board at this index or creates one under the grid, and hooks up its detail
    /// action. It leaves the board and its trigger inactive so that only startShowBoard makes them
    /// visible.
    /// </summary>
    LotteryBoard _getBoard(int index)
    {
        LotteryBoard box = UnityHelper.CreateComponent(listcacheBoard, index, "UI/Components/Lottery/Components/LotteryBoard", gridOuter.transform);
        box.OnDetailAction = this.OnLotteryDetailHandler;
        UnityHelper.SetGOActive(box.boardKeyTrigger, false);
        UnityHelper.SetGOActive(box, false);
        return box;
    }
    
    public LotteryDetailContent LotteryDetailCtx
    {
        get 
        {
            if (_lotteryDetail == null)
            {
                _lotteryDetail = UnityHelper.CreateContent<LotteryDetailContent>(this, "UI/Components/Lottery/LotteryDetailContent", transform);
                UnityHelper.SetGOActive(_lotteryDetail, false);
            }
            return _lotteryDetail;
        }
    }

    LotteryChoiceContent RewardContent
    {
        get 
        {
            if (_rewardContent == null)
            {
                _rewardContent = UnityHelper.CreateContent<LotteryChoiceContent>(this, "UI/Components/Lottery/LotteryChoiceContent", transform);
            }

            return _rewardContent;
        }
    }

    public void OnLotteryDetailHandler(LotteryDisplay display)
    {
        if (display == null)
            return;
        UnityHelper.SetGOActive(RewardContent, true);
        RewardContent.RenewData(display);
    }

    [Observer(GameLogType.LotteryDraw)]
    public void OnLotteryDraw(GameEvent evt)
    {
        // Event arguments are read by position: the items at 0, the lottery ID at 2, the draw
        // count at 3 and a hero ID list at 5.
        List<Item> itemList = evt.GetObj<List<Item>>(0);
        int lotteryID = evt.GetObj<int>(2);
        int times = evt.GetInt(3);
        List<int> heroList = evt.GetObj<List<int>>(5);
        if (lotteryID == GlobalVar.GlobalAdventureLotteryID)
        {
            return;
        }
        // The detail panel's current visibility is passed as needOut, so a panel that is already
        // on screen plays its Out2 animation before it shows the new result.
        this.LotteryDetailCtx.ShowResult(itemList, lotteryID, times, heroList, LotteryDetailCtx.isActiveAndEnabled);
        this.RenewLotteryData();

        //活动掉落抽奖
        if (_rewardContent != null && _rewardContent.isActiveAndEnabled)
        {
            // Keeps an open choice panel in step with the drawn lottery by refilling it with the
            // display whose LotteryID matches.
            LotteryDisplay display = LocalCache.Gamer.LotteryData.DisplayList.Find(t => t.LotteryID == lotteryID);
            RewardContent.RenewData(display);
        }
    }

    [Observer(GameLogType.DepositGain)]
    [Observer(GameLogType.DepositPay)]
    public void OnDepositChange(GameEvent evt)
    {
        RenewLotteryData();
        if (_lotteryDetail != null && _lotteryDetail.isActiveAndEnabled)
        {
            _lotteryDetail.RenewBtn();
        }
    }

    [Observer(GameLogType.LotteryExchange)]
    public void OnLotteryExchange(GameEvent evt)
    {
        List<LotteryDisplay> displayList = LocalCache.Gamer.LotteryData.DisplayList;
    }

}
