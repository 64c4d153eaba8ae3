/*
 * Shows one lottery entry. SetData or RenewData stores a LotteryDisplay, or reuses the stored one,
 * and sets the background texture, the times label and the effect objects. The board hides itself
 * when it has no display. When the board animation ends, renewRecord fills the big-reward progress
 * bar and ShowBoxEffect plays the box's "In". The box trigger's callback then switches the box to
 * "Jump" when the bar is full, or to "Idle". Clicking the background passes the stored display to
 * OnDetailAction.
 */
using Destiny.Game;
using System;
using UnityEngine;
using Destiny.Framework;

public class LotteryBoard : MonoBehaviour, IDataFill
{
    /// <summary>
    /// True once a display has been stored by RenewData.
    /// </summary>
    public bool HasLottery { get { return mDisplay != null; } }

    /// <summary>
    /// 背景纹理
    /// </summary>
    public UITexture txtureBG;

    /// <summary>
    /// 次数
    /// </summary>
    public UILabel txtTimes;

    /// <summary>
    /// 大奖进度
    /// </summary>
    public GameObject recordObj;
    public ProgressBar barRecord;
    public UISprite spProgressIcon;

    /// <summary>
    /// 武将召唤特效
    /// </summary>
    public GameObject heroLotteryEffectObj;

    /// <summary>
    /// 活动召唤特效
    /// </summary>
    public GameObject actLotteryEffectObj;

    public AnimatorKeyTrigger boxKeyTrigger;
    public AnimatorKeyTrigger boardKeyTrigger;

    public Action<LotteryDisplay> OnDetailAction;

    private LotteryDisplay mDisplay;
    private int mFreeTimes;
    private int mCDRemain;
    private int mLotteryID;

    private void Start()
    {
        UIEventListener.Get( txtureBG.gameObject ).onClick = onLotteryBoardClick;

        boxKeyTrigger.OnKeyTriggerAction = onAniKeyTriggerHandler;
        boardKeyTrigger.OnKeyTriggerAction = onBoardAnimatorEnd;
    }

    public void SetData( object obj )
    {
        // A null obj reaches RenewData as null, which then falls back to the stored display.
        var display = ( LotteryDisplay )obj;
        RenewData( display );
    }

    private void OnDisable()
    {
        // Disabling resets the board: the trigger and record objects are hidden and the box
        // animator returns to "Default".
        UnityHelper.SetGOActive( boardKeyTrigger, false );

        UnityHelper.SetGOActive( recordObj, false );
        if ( boxKeyTrigger.CurAnimator != null )
            boxKeyTrigger.CurAnimator.Play( "Default" );
    }

    public bool RenewData( LotteryDisplay display = null )
    {
        // Passing null refreshes the stored display. If none exists either, the board hides itself
        // and returns false.
        if ( display == null )
            display = mDisplay;

        if ( display == null )
        {
            this.SetGOActive( false );
            return false;
        }

        mDisplay = display;
        mLotteryID = display.LotteryID;

        // The record stays hidden until the board animation's end calls renewRecord.
        recordObj.SetGOActive( false );

        var tex2d = TextureLoadManager.GetTexture( "UI/Texture/LotteryImg/" + mDisplay.Data.Icon );
        // Falls back to the Lottery1 texture when the display's own icon texture is not found.
        if ( tex2d == null )
            tex2d = TextureLoadManager.GetTexture( "UI/Texture/LotteryImg/Lottery1" );
        txtureBG.mainTexture = tex2d;

        renewTimes( display );

        // Level2 shows the hero effect, while Activity and WeeklyLoop show the activity effect.
        // All other types hide both effects.
        heroLotteryEffectObj.SetGOActive( mDisplay.Data.Type == LotteryType.Level2 );
        actLotteryEffectObj.SetGOActive( mDisplay.Data.Type == LotteryType.Activity || mDisplay.Data.Type == LotteryType.WeeklyLoop );

        return true;
    }

    private void renewRecord()
    {
        // A positive big-reward score takes precedence. The times mode applies only when the first
        // BigRewardTimes step is non-zero.
        var isbigscore = mDisplay.BigRewardScore > 0;
        var isbigtimes = mDisplay.Data.BigRewardTimes.Count > 0 && mDisplay.Data.BigRewardTimes.Get( 0 ) != 0;

        recordObj.SetGOActive( isbigscore ? true : isbigtimes );

        if ( boxKeyTrigger.CurAnimator != null )
        {
            boxKeyTrigger.CurAnimator.enabled = true;
            boxKeyTrigger.CurAnimator.Play( "In" );
        }

        if ( isbigscore )
        {
            spProgressIcon.SetIcon( "button_seal" );
            var score = LotteryHelper.GetLotteryScore( LocalCache.Gamer.LotteryData, mDisplay.Data.RootID );

            barRecord.SetValue( score, mDisplay.BigRewardScore );
        }
        else if ( isbigtimes )
        {
            spProgressIcon.SetIcon( "case_1" );

            var total = LotteryHelper.GetTotalLotteryItemNumber( LocalCache.Gamer, mLotteryID );
            var list = mDisplay.Data.BigRewardTimes;
            if ( list.Count == 0 || list.Get( 0 ) == 0 )
                return;

            var sum = 0;
            int index = 0, max = list.Count;
            var itemlast = 0;
            // BigRewardTimes lists the step sizes between milestones, and the last step repeats
            // past the end of the list. Example: steps [10, 20] and total 35 reach sums 10, 30 and
            // 50 and stop with itemlast 30, so the bar shows 5 of 20.
            while ( sum <= total )
            {
                var step = index < max ? list[ index ] : list[ max - 1 ];
                // A zero step at or past the last entry would never raise sum, so the loop stops
                // there.
                if ( step == 0 && index >= max - 1 )
                    break;
                itemlast = sum;
                sum += step;
                index += 1;
            }
            barRecord.SetValue( total - itemlast, sum - itemlast );
        }
    }

    private void renewTimes( LotteryDisplay display )
    {
        // 反向计算，次数
        var remain = display.Data.DailyFreeTimes <= 0 ? 0 : display.Data.DailyFreeTimes - LotteryHelper.GetDailyFreeTimes( display.LotteryID );
        remain = Math.Max( 0, remain );

        // No daily limit gives -1, which the clamp below turns into 0. That value is shown only
        // when LimitDailyTimes is positive.
        var remainLimit = display.Data.LimitDailyTimes <= 0 ? -1 : display.Data.LimitDailyTimes - LotteryHelper.GetDailyLotteryItemNumber( LocalCache.Gamer, display.LotteryID );
        remainLimit = Math.Max( 0, remainLimit );

        // 计算时间
        var remainValue = display.EndTime > TimeHelper.Now ? ( int )TimeHelper.GetRemainTime( display.EndTime ) : 0;

        // 描述
        if ( display.Data.DailyFreeTimes > 0 )
        {
            txtTimes.SetGOActive( true );
            UIHelper.SetTransFormat( txtTimes, "Msg_JRSYMFCS", remain, display.Data.DailyFreeTimes );
        }
        else if ( display.Data.LimitDailyTimes > 0 )
        {
            txtTimes.SetGOActive( true );
            UIHelper.SetTransFormat( txtTimes, "Msg_JRSYGMCS", remainLimit, display.Data.LimitDailyTimes );
        }
        else if ( remainValue > 0 && remainValue < 30 )
        {
            txtTimes.SetGOActive( true );
            UIHelper.SetTransFormat( txtTimes, "Msg_SYZMSJ", TimeHelper.GetTimeText( remainValue ) );
        }
        else
        {
            txtTimes.SetGOActive( false );
        }
    }

    private void OnDrawClick( LotteryButton lb )
    {
        if ( lb == null )
            return;

        var display = lb.mDisplay;
        if ( display == null )
            return;

        var times = lb.mTimes;
        var isfree = times == 1 && mCDRemain <= 0 && mFreeTimes > 0;

        if ( !isfree && lb.mTimes == 10 && lb.mDisplay.Type == LotteryType.Level1 )
            isfree = LotteryHelper.GetLifeFreeTimes( lb.mDisplay.LotteryID, lb.mTimes ) == 0;

        // 计算所扣除的消耗
        var cost = lb.mCostValue;

        // Item是否足够
        var itemEnough = display.ItemID > 0 && ItemHelper.GetItemNumber( LocalCache.Gamer.ItemList, display.ItemID ) >= cost;
        //GamerProperty数据（包括消耗Framgment）是否足够
        var gameEnough = false;
        if ( !isfree && display.CostType != GameValueType.Unknown )
        {
            var gv = new GameValue() { Type = display.CostType, Value = cost };
            gameEnough = GamerValidateHelper.ValidateCost( LocalCache.Gamer, gv );

            if ( gv.Type == GameValueType.RMB && !itemEnough )
            {
                if ( !GamerValidateHelper.ValidateCost( LocalCache.Gamer, gv.Type, gv.Value ) )
                {
                    UIManager.OpenRMBShop();
                    return;
                }
            }
        }

        if ( itemEnough || gameEnough || isfree )
        {
            ClientHelper.SendRequest( this, GameRequestType.DrawLottery, mLotteryID, times, isfree );
            lb.SetButtonStatus( true );
        }
        else
        {
            if ( display.CostType == GameValueType.Unknown )
            {
                UIManager.ShowTransMessage( this, "Msg_LotteryNotEnough" );
            }
            else if ( display.CostType == GameValueType.Money )
            {
                Alert.Show( TranslationHelper.Translate( "Msg_GoldNotEnough" ), TranslationHelper.Translate( "Msg_GoldNotEnoughExchangeSome" ), () =>
                {
                    UIManager.OpenBuyGold();
                }, TranslationHelper.Translate( "Msg_GoldExchange" ) );
            }
            else
            {
                UIManager.ShowMessage( this, TranslationHelper.Translate( display.CostType.EnumToString() ) + TranslationHelper.Translate( "Msg_NotEnough" ) );
            }
        }
    }

    /// <summary>
    /// 查看详情
    /// </summary>
    private void onLotteryBoardClick( GameObject go )
    {
        if ( OnDetailAction != null )
            OnDetailAction( mDisplay );
    }

    /// <summary>
    /// 动画结束，还原为默认动画
    /// </summary>
    private void onAniKeyTriggerHandler()
    {
        // The box jumps only when the progress bar is full, that is, when its slider value is 1 or
        // more.
        var isfinished = barRecord.slider.value >= 1f;

        if ( boxKeyTrigger.CurAnimator != null )
        {
            boxKeyTrigger.CurAnimator.enabled = true;
            boxKeyTrigger.CurAnimator.Play( isfinished ? "Jump" : "Idle" );
        }
    }


    private void onBoardAnimatorEnd()
    {
        // Before any display is stored there is nothing to record, so the end of the animation is
        // ignored.
        if ( mDisplay == null )
            return;

        renewRecord();

        ShowBoxEffect();
    }

    public void ShowBoxEffect()
    {
        var isbigscore = mDisplay.BigRewardScore > 0;
        var isbigtimes = mDisplay.Data.BigRewardTimes.Count > 0 && mDisplay.Data.BigRewardTimes.Get( 0 ) != 0;

        // The box plays "In" only for displays that track a big reward by score or by times.
        if ( isbigtimes || isbigscore )
        {
            var anim = boxKeyTrigger.CurAnimator;
            if ( anim != null )
                anim.Play( "In" );
        }
    }
}
