/*
 * Runs the academy lottery panel. It finds the Academy entry in the cached lottery list, shows
 * single and ten-draw prices, and enables the buttons by affordability and by whether a reveal is
 * playing. OnDrawReturn puts the results on randomly picked slots and starts the "In" animation.
 * OnStartShow then starts a chain in which each slot's OnPlayNext callback plays the next slot.
 * Once the queue is empty, a coroutine waits, clears the slots and returns to "Idle".
 * isPlayingEffect is the lock shared between that sequence and the buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class AcademyExchangeContent : MonoBehaviour {
    public GameObject BtnOnce;
    public UISprite spOceCost;
    public UILabel txtOnceCost;

    public GameObject BtnTen;
    public UISprite spTenCost;
    public UILabel txtTenCost;

    public UILabel txtActivityTime;

    public List<AcademyLotteryItemPos> ListItemPos;

    private AcademyBuildingController _controller;

    private LotteryDisplay lottData;
    private bool isPlayingEffect = false;
    private Animator mAnimator;
    private List<AcademyLotteryItemPos> targetPosList;

    void Start() {
        UIEventListener.Get(BtnOnce).onClick = this.OnOnceClick;
        UIEventListener.Get(BtnTen).onClick = this.OnTenClick;
    }

    void OnEnable() {
        // Swaps the header currency while the panel is open, showing stone coin instead of energy.
        // OnDisable swaps it back. The null check covers a missing header.
        if (WindowManager.GamerInfoContent != null) {
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.Energy, false);
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.StoneCoin, true);
        }
    }

    void OnDisable() {
        if (WindowManager.GamerInfoContent != null) {
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.Energy, true);
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.StoneCoin, false);
        }
    }

    public void SetController(AcademyBuildingController cont) {
        _controller = cont;
    }

    #region 数据相关

    public void InitData() {
        LotteryDisplay data = LocalCache.Gamer.LotteryData.DisplayList.Find(t => t.Type == LotteryType.Academy);
        // When no Academy entry exists, lottData keeps its previous value and nothing is shown.
        if (data == null) {
            return;
        }
        lottData = data;
        RenewData();
    }

    public void RenewData() {
        // Looks the entry up lazily if InitData did not find it. Without an entry, no prices are
        // shown.
        if (lottData == null) {
            lottData = LocalCache.Gamer.LotteryData.DisplayList.Find(t => t.Type == LotteryType.Academy);
        }

        LotteryDisplay actData = lottData;
        if (actData == null) {
            return;
        }

        txtActivityTime.text = string.Empty;
        txtActivityTime.alpha = 0f;

        int onceCost = actData.CostValue;
        spOceCost.SetIcon(actData.CostType.GetCostTypeSpriteName(), "icon_stone", 0, 0);
        txtOnceCost.text = onceCost.ToDigital();

        // Ten draws cost ten singles at 80%, so a single cost of 150 gives 1200. renewButtons
        // repeats this formula, so the two must stay in step.
        int tenCost = System.Convert.ToInt32(onceCost * 10 * 0.8f);
        spTenCost.SetIcon(actData.CostType.GetCostTypeSpriteName(), "icon_stone", 0, 0);
        txtTenCost.text = tenCost.ToDigital();

        renewButtons();
    }

    private void renewButtons() {
        if (lottData == null) {
            return;
        }
        int onceCost = lottData.CostValue;
        // Both buttons stay disabled while a reveal plays, so no new draw can start mid-animation.
        BtnOnce.SetButtonEnable(LocalCache.Gamer.ValidateCost(lottData.CostType, onceCost) && !isPlayingEffect, false);
        int tenCost = System.Convert.ToInt32(onceCost * 10 * 0.8f);
        BtnTen.SetButtonEnable(LocalCache.Gamer.ValidateCost(lottData.CostType, tenCost) && !isPlayingEffect, false);
    }

    #endregion

    #region input

    private void OnOnceClick(GameObject go) {
        draw(1);
    }

    private void OnTenClick(GameObject go) {
        draw(10);
    }

    private void draw(int times) {
        // Clicks are ignored while a reveal is playing or before the lottery entry is known.
        if (isPlayingEffect) {
            return; 
        }

        if (lottData == null) {
            return;
        }
    }

    #endregion

    public void OnDrawReturn(List<Item> resultList) {
        int resultCount = resultList.Count;

        // Picks resultCount distinct slots in random order. The same list then serves as the play
        // queue that playNext consumes from the front.
        targetPosList = ListItemPos
            .Shuffle()
            .Take(resultCount)
            .ToList();

        for (int i = 0; i < resultCount; i++) {
            AcademyLotteryItemPos toPos = targetPosList.Get(i);
            // Each slot calls back when its own play ends, which drives the next playNext.
            toPos.OnPlayNext = this.OnPlayNextHandler;
            ItemIcon icon = _getIcon(toPos.transform);
            icon.SetData(resultList.Get(i));
        }

        if (mAnimator == null) {
            mAnimator = GetComponent<Animator>();
        }

        mAnimator.enabled = true;
        mAnimator.Play("In");

        // Set before renewButtons so both buttons turn disabled for the whole reveal.
        isPlayingEffect = true;
        renewButtons();
    }


    public void OnStartShow() {
        playNext();
    }


    private void playNext() {
        // A missing or empty queue ends the sequence. With one result the chain is: play the slot,
        // callback, empty queue, coroutine.
        if (targetPosList == null || targetPosList.Count == 0) {
            StartCoroutine(yieldToDisplayResult());
            return;
        }
        AcademyLotteryItemPos pos = targetPosList.Get(0);
        pos.Play();
        targetPosList.RemoveAt(0);
    }

    /// <summary>
    /// 播放下一个
    /// </summary>
    private void OnPlayNextHandler() {
        playNext();
    }

    /// <summary>
    /// 抽奖完成后重新显示结果
    /// </summary>
    /// <returns></returns>
    private IEnumerator yieldToDisplayResult() {
        // Waits 1.2 s so the last result stays visible. Then every slot is cleared and the lock is
        // released, which re-enables affordable buttons.
        yield return new WaitForSeconds(1.2f);
        ListItemPos.ForEach(t => {
            t.Clear();
        });
        mAnimator.Play("Idle");
        isPlayingEffect = false;
        renewButtons();
    }


    private ItemIcon _getIcon(Transform outer) {
        ItemIcon item = UnityHelper.CreateContent<ItemIcon>(this, "UI/Components/ItemIcon", outer);
        // Icons are scaled to 85% to fit the slot.
        item.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        return item;
    }
}
