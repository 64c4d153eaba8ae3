/*
 * Shows one lottery, chosen by GlobalVar.GlobalAdventureLotteryID, as an animated draw scene with
 * a cost button and a free-draw countdown. RenewData looks up its display entry and refreshes the
 * button, the countdown and the owned item count. A click sends a single-draw request that is
 * flagged free when a free draw is available. The LotteryDraw reply stores a reward event and
 * starts the animation chain: startLottery, then yieldToShowEffect after LightMoveDuration, then
 * the public OnChickStop, then yieldToShowReward after RewardDelayDuration, which broadcasts the
 * stored reward and resets the button. rewardEvent is shared by that chain and OnDisable, and
 * whichever runs first broadcasts it and clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GlobalAdventureTab : MonoBehaviour
{
    public ItemIcon itemOwn;
    public UIWidget itemCurOuter;
    public UILabel txtNumbeer;
    public UILabel txtTimeRefresh;
    public ButtonBase btnQuest;
    public CostValueButton btnGoAdventure;
    public Animator aniSpot;                        //聚光灯动画
    public GlobalAdventureSpotLight spotAnimator;

    public Animator aniChick;                       //小鸡蹦跳动画
    public UISpriteAnimation spAnimation;

    public Animator aniBubble;                      //气泡计动画
    public UILabel txtBubble;

    public TweenRotation trEarth;                   //地球动画

    public GameObject onceEffectObj;                //点击后等待特效
    public GameObject rewardEffectObj;              //点击后奖励特效
    public GameObject lightEffectObj;               //小鸡蹦跳后，小鸡停下的一瞬间气泡后的光特效

    /// <summary>
    /// Kept so that OnDisable can stop the effect coroutine.
    /// </summary>
    private Coroutine effectCoroutine;

    private LotteryDisplay mDisplay;                //幸运转盘数据
    private GameEvent rewardEvent;
    private Coroutine rewardCoroutine;

    public int ChickMoveFrame = 30;                 //小鸡蹦跳速度
    public float LightMoveDuration = 2.5f;          //聚光灯移动时间
    public float RewardDelayDuration = 1f;          //小鸡蹦跳完成后,延时显示奖励UI
    public float EarthRotateSpeed = 10f;
    /// <summary>
    /// Overwritten in Start with the tween's own duration, and restored by refreshBtnStatus after a
    /// draw has shortened it.
    /// </summary>
    private float defaultEarthSpeed = 10f;

    /// <summary>
    /// A draw is free only when both allow it: mFreeTimes is above 0 and mCDRemain is at most 0.
    /// </summary>
    private int mFreeTimes;  //免费次数
    private int mCDRemain;   //cd时间

    private string curAmbientSound = string.Empty;
    private string curLotterySound = string.Empty;

    private LotteryRewardContent _rewardContent;
    private LotteryRewardContent RewardContent
    {
        get
        {
            // Created on first access and reused afterwards.
            if (_rewardContent == null)
            {
                _rewardContent = UnityHelper.CreateContent<LotteryRewardContent>(this,
                    "UI/Components/Lottery/LotteryRewardContent", transform);
            }
            return _rewardContent;
        }
    }

    // Use this for initialization
    private void Start ()
	{
        UIEventListener.Get(btnGoAdventure.gameObject).onClick = onLotteryClick;
        UIEventListener.Get(btnQuest.gameObject).onClick = onRewardDetailClick;
        UIEventListener.Get(itemCurOuter.gameObject).onClick = onItemCurClick;
        UIEventListener.Get(itemCurOuter.gameObject).onTooltip = onItemCurToolTip;

        defaultEarthSpeed = trEarth.duration;
    }

    void OnEnable()
    {
        ClientNotifier.GetInstance().Bind(this);
        // Keeps the unique handle of the looping ambient sound so it can be stopped later;
        // FadeForUniqueMusic gets 0 here and 0.3 in OnDisable.
        curAmbientSound = SoundManager.Instance.PlaySoundReturnUniqueByID(1334, true, 1, -1f, string.Empty);
        SoundManager.Instance.FadeForUniqueMusic(0f);
    }

    void OnDisable()
    {
        ClientNotifier.GetInstance().Unbind(this);
        if (effectCoroutine != null) { StopCoroutine(effectCoroutine); }
        aniBubble.transform.localScale = Vector3.zero;

        // A reward that arrived but whose animation was cut short is still broadcast here, so
        // closing the tab during a draw does not lose it.
        if (rewardEvent != null) 
        {
            ClientNotifier.GetInstance().NotifyAll(GameLogType.GamerGainReward, rewardEvent);
            rewardEvent = null;
        }
        SoundManager.Instance.StopSoundByUnique(curAmbientSound);
        SoundManager.Instance.StopSoundByUnique(curLotterySound);
        SoundManager.Instance.FadeForUniqueMusic(0.3f);
    }

    void OnDestroy()
    {
        TimerManager.RemoveTask(_refreshCD);
    }

    public void RenewData()
    {
        LotteryDisplay display = LocalCache.Gamer.LotteryData.DisplayList
            .Find(t => t.LotteryID == GlobalVar.GlobalAdventureLotteryID);
        mDisplay = display;

        // Without a matching display entry, mDisplay stays null and the click, tooltip and item
        // handlers do nothing.
        if (display == null) { return;}

        refreshBtnStatus(display);
        refreshLotteryCD(display);
        renewItemNum();
    }

    private void renewItemNum() {
        if (mDisplay == null) { return; }

        var totalItem = ItemHelper.GetItem(LocalCache.Gamer.ItemList, mDisplay.ItemID);
        itemOwn.SetData(new Item(mDisplay.ItemID, 1));
        txtNumbeer.text = totalItem != null ? MathHelper.ToDigital(totalItem.Number) : "0";
    }

    private void refreshBtnStatus(LotteryDisplay display) {
        UnityHelper.SetGOActive(btnGoAdventure, true);

        spAnimation.framesPerSecond = 4;
        trEarth.duration = defaultEarthSpeed;
        UnityHelper.SetGOActive(onceEffectObj, false);
        UnityHelper.SetGOActive(rewardEffectObj, false);
        UnityHelper.SetGOActive(lightEffectObj, false);

        // Worked through: a helper result of 0 gives mFreeTimes 1, and a result of 1 gives 0.
        mFreeTimes = 1 - LotteryHelper.GetDailyFreeTimes(GlobalVar.GlobalAdventureLotteryID);
        // Uses the single-draw config; when display.Data is null, a null config is passed on to
        // the cost helper.
        DrawConfig drawConfig = display.Data != null ? display.Data.DrawConfigList.Find(c => c.Times == 1) : null;
        Item cost = null;
        GameValue value = null;
        // The helper fills cost and value by reference. Only an item cost updates the button,
        // which is then enabled only if the bag holds that many of the item.
        LotteryHelper.GetDrawLotteryCost(LocalCache.Gamer, display, drawConfig, ref cost, ref value);
        if (cost != null)
        {
            btnGoAdventure.txtCost.text = MathHelper.ToDigital(cost.Number);
            ItemSource source = SourceCache<ItemSource>.GetSource(display.ItemID);
            UIHelper.SetIcon(btnGoAdventure.spCost, source.Icon, "Icon_Adventure");

            btnGoAdventure.SetButtonEnable(ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, new List<Item> { cost }), false);
        }
    }

    private void refreshLotteryCD(LotteryDisplay display) {
        DateTime nextFreeDraw = LotteryHelper.GetNextFreeDrawTime(GlobalVar.GlobalAdventureLotteryID, 1);
        // MaxValue or default means there is no countdown. The button keeps its current enable
        // state, and it shows the free label only when free times remain and no cooldown is left.
        if (nextFreeDraw == DateTime.MaxValue || nextFreeDraw == default(DateTime))
        {
            txtTimeRefresh.text = string.Empty;
            btnGoAdventure.SetButtonEnable(btnGoAdventure.BtnBase.GetEnable, false);
            if (mCDRemain <= 0 && mFreeTimes > 0)
            {
                btnGoAdventure.txtCost.SetTransText("Msg_MF");
                btnGoAdventure.SetButtonEnable(true, false);
            }
        }
        else
        {
            mCDRemain = (int)TimeHelper.GetRemainTime(nextFreeDraw);

            // Shows the remaining time at once and removes any earlier task so two never tick
            // together. Per-second ticks are then scheduled only while time remains.
            _refreshCD();
            TimerManager.RemoveTask(_refreshCD);
            if (mCDRemain > 0) { TimerManager.AddTask(1, _refreshCD); }
        }
    }

    private void _refreshCD() {
        // The time is shown before the decrement: from 2 the ticks show 2, 1 and 0, and the next
        // tick sees -1, stops, clears the text and may enable a free draw.
        if (mCDRemain < 0) {
            TimerManager.RemoveTask(_refreshCD);
            txtTimeRefresh.text = string.Empty;
            if (mCDRemain <= 0 && mFreeTimes > 0)
            {
                btnGoAdventure.txtCost.SetTransText("Msg_MF");
                btnGoAdventure.SetButtonEnable(true, false);
            }
            return;
        }

        txtTimeRefresh.SetTransFormat("Msg_HQMXMFSJ", TimeHelper.GetRemainTimeStr7(mCDRemain));
        mCDRemain--;
    }

    private void startLottery()
    {
        SoundManager.Instance.StopSoundByUnique(curAmbientSound);
        curLotterySound = SoundManager.Instance.PlaySoundReturnUniqueByID(1335, false, 1, -1f, string.Empty);

        UnityHelper.SetGOActive(btnGoAdventure, false);
        txtBubble.SetTransText("Msg_QNL");
        aniBubble.enabled = true;
        aniBubble.Play("BubbleShow");

        // Switched off and then on so the effect restarts from its beginning even when it was
        // already active.
        UnityHelper.SetGOActive(onceEffectObj, false);
        UnityHelper.SetGOActive(onceEffectObj, true);
        UnityHelper.SetGOActive(lightEffectObj, false);

        effectCoroutine = StartCoroutine(yieldToShowEffect());

        aniSpot.enabled = true;   
        spotAnimator.PlayIn();
    }

    private IEnumerator yieldToShowEffect() {
        yield return new WaitForSeconds(LightMoveDuration);
        UnityHelper.SetGOActive(onceEffectObj, false);
        UnityHelper.SetGOActive(lightEffectObj, false);
        aniSpot.enabled = true;                //聚光灯
        spotAnimator.PlayMove();

        // Speeds up the chick sprite and sets the earth tween's duration during the move;
        // refreshBtnStatus puts both back to 4 frames per second and defaultEarthSpeed.
        spAnimation.framesPerSecond = ChickMoveFrame;
        trEarth.duration = EarthRotateSpeed;
        aniBubble.enabled = true;
        aniBubble.Play("BubbleHide");

    }

    //小鸡跳动完成
    public void OnChickStop() {
        aniChick.enabled = true;
        aniChick.Play("ChickJump_1");
        UnityHelper.SetGOActive(rewardEffectObj, false);
        UnityHelper.SetGOActive(rewardEffectObj, true);
        UnityHelper.SetGOActive(lightEffectObj, true);

        // The bubble shows a random town name, or a translated fallback when no town is picked.
        txtBubble.text = GetRandomName() + "！";
        aniBubble.enabled = true;
        aniBubble.Play("BubbleShow");

        rewardCoroutine = StartCoroutine(yieldToShowReward());
    }

    public string GetRandomName()
    {
        // Only towns with a SourceVersion of 0 or more and a non-empty MapPosTag can be picked.
        TownSource source = SourceCache<TownSource>.GetSourceList().Where(t => t.SourceVersion >= 0 && !string.IsNullOrEmpty(t.MapPosTag)).Random();
        return source == null ? TranslationHelper.Translate("Msg_LSZ") : MapHelper.Name(source);
    }

    private IEnumerator yieldToShowReward() {
        yield return new WaitForSeconds(RewardDelayDuration);
        aniBubble.enabled = true;
        aniBubble.Play("BubbleHide");

        // Broadcasting clears rewardEvent, so OnDisable cannot send it a second time.
        if (rewardEvent != null) {
            ClientNotifier.GetInstance().NotifyAll(GameLogType.GamerGainReward, rewardEvent);
            rewardEvent = null;
        }

        curAmbientSound = SoundManager.Instance.PlaySoundReturnUniqueByID(1334, true, 1, -1f, string.Empty);

        // A fashion cached during the draw is announced after the reward and then cleared.
        if (LocalCache.CacheGainFashion != null)
        {
            GameEvent evt1 = new GameEvent();
            evt1.addArgs(LocalCache.CacheGainFashion);
            evt1.addArgs(DepositType.Unknown);
            ClientNotifier.GetInstance().NotifyAll(GameLogType.GamerAddFashion_Client, evt1);
            LocalCache.CacheGainFashion = null;
        }

        refreshBtnStatus(mDisplay);
    }

    private void onLotteryClick(GameObject go)
    {
        if (mDisplay != null)
        {
            // The third argument marks the draw as free when mFreeTimes is above 0 and mCDRemain
            // is at most 0.
            ClientHelper.SendRequest(this, GameRequestType.DrawLottery, mDisplay.LotteryID, 1, mFreeTimes > 0 && mCDRemain <= 0);
        }
    }

    private void onRewardDetailClick(GameObject go) {
        UnityHelper.SetGOActive(RewardContent, true);
        RewardContent.RenewData(mDisplay);
    }

    private void onItemCurClick(GameObject go) {
        if (mDisplay != null)
            UIManager.OpenMaterialFromList(new Item(mDisplay.ItemID, 1));
    }

    private void onItemCurToolTip(GameObject go, bool isToolTip) {
        if (mDisplay == null) { return; }

        if (isToolTip) {
            Tip.ShowItemTip(new Item(mDisplay.ItemID, 1), go, TipPosition.Crosswise);
        } else {
            Tip.Hide();
        }
    }

    [Observer(GameLogType.LotteryDraw)]
    public void OnLotteryDraw(GameEvent evt) {
        List<Item> rewardItem = evt.GetObj<List<Item>>(0);
        bool requestSucceed = evt.GetBool(1);
        LotteryType lotteryType = evt.GetObj<LotteryType>(2);
        int lotteryID = evt.GetInt(3);

        // Repacks the reply as the items, an empty value list, the LotteryDraw deposit type and
        // the lottery type, which is the argument order used for GamerGainReward. It is sent only
        // once the animation finishes or the tab is disabled.
        GameEvent evt1 = new GameEvent();
        evt1.addArgs(rewardItem); 
        evt1.addArgs(new List<GameValue>()); 
        evt1.addArgs(DepositType.LotteryDraw);
        evt1.addArgs(lotteryType);

        rewardEvent = evt1;
        startLottery();
    }

    [Observer(GameLogType.DepositGain)]
    [Observer(GameLogType.DepositPay)]
    public void OnDepositRenew(GameEvent evt) {
        renewItemNum();
    }
}
