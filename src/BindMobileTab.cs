/*
 * Lets the player bind a phone number: the number field drives a verification-code request, and
 * the number plus the entered code drive the bind request. Server replies come back through
 * observer methods. A code success starts a one-second countdown that blocks further code
 * requests, and a bind success switches the view to its bound state. The reward strip is filled
 * once in Start from the first RewardSource of type BindMobile, and RenewData picks the bound or
 * unbound view from the cached gamer.
 */
using System.Collections.Generic;
using Destiny;
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;

public class BindMobileTab : MonoBehaviour
{
    public GameObject bindObj;
    public List<ItemIcon> listRewardItems;
    public UIInput inputNo;
    public UIInput inputCode;
    public ButtonBase btnGetCode;
    public ButtonBase btnBind;
    public UISprite spBindOK;
    /// <summary>
    /// isCDing and mCDSec hold the code-request countdown; mCDSec is the next number of seconds to
    /// show.
    /// </summary>
    private bool isCDing = false;
    private int mCDSec = 0;

    // Use this for initialization
    private void Start()
    {
        // Bound here and unbound in OnDestroy, rather than on enable and disable.
        ClientNotifier.GetInstance().Bind(this);

        UIEventListener.Get(btnGetCode.gameObject).onClick = onGetCodeClick;
        UIEventListener.Get(btnBind.gameObject).onClick = onBindClick;

        btnGetCode.Label.text = TranslationHelper.Translate("Msg_HQYZM");

        initReward();
    }

    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
        // Stops the countdown task if the tab is destroyed while the countdown is running.
        TimerManager.RemoveTask(onCDRefresh);
    }

    //得到奖励UI界面
    private void initReward()
    {
        RewardSource t = SourceCache<RewardSource>.GetSourceList().Find((s) => { return s.Type == RewardType.BindMobile; });
        if (t == null) { return; }

        // Icons are filled in order: value rewards first, then item rewards, and any icons left
        // over are hidden. With two values, one item and five icons, icons 0 and 1 get the values,
        // icon 2 gets the item, and icons 3 and 4 are hidden; rewards beyond the icon count are
        // dropped.
        int len = t.RewardValueList.Count;
        int num = 0;
        for (int i = 0; i < len; i++)
        {
            ItemIcon icon = CollectionHelper.Get(listRewardItems, num);
            if (icon == null) { break; }

            icon.SetGameValue(CollectionHelper.Get(t.RewardValueList, i));
            icon.NeedNum = true;
            UnityHelper.SetGOActive(icon, true);
            num++;
        }

        len = t.RewardItemList.Count;
        for (int i = 0; i < len; i++)
        {
            ItemIcon icon = CollectionHelper.Get(listRewardItems, num);
            if (icon == null) { break; }

            icon.SetData(CollectionHelper.Get(t.RewardItemList, i));
            icon.NeedNum = true;
            icon.ShowTip = true;
            UnityHelper.SetGOActive(icon, true);
            num++;
        }

        len = listRewardItems.Count;
        for (int i = num; i < len; i++)
        {
            ItemIcon cur = CollectionHelper.Get(listRewardItems, i);
            if (cur == null) { break; }

            UnityHelper.SetGOActive(cur, false);
        }
    }

    public void RenewData() {
        if (LocalCache.Gamer.HasBindMobile)
        { 
            UnityHelper.SetGOActive(bindObj,false);
            UnityHelper.SetGOActive(spBindOK,true); 
            btnBind.Label.text = TranslationHelper.Translate("Msg_YBD");
            btnBind.SetButtonEnable(false, false, false);
 
        }
        else
        {
            btnBind.SetButtonEnable(true, false, false);
            btnBind.Label.text = TranslationHelper.Translate("Msg_BD");
            btnGetCode.Label.text = TranslationHelper.Translate("Msg_HQYZM");
            UnityHelper.SetGOActive(bindObj, true);
            UnityHelper.SetGOActive(spBindOK, false);
        }
    }

    private void onGetCodeClick(GameObject go) {
        // A new code request is ignored while the countdown runs or while the number field is
        // empty.
        if (isCDing) {
            return;
        }

        if (string.IsNullOrEmpty(inputNo.value)) {
			return;
		}
		
        string mobileNo = inputNo.value;
        ClientHelper.SendRequest(this, GameRequestType.RWTBindMobile, mobileNo);
	}

    private void onBindClick(GameObject go) {
        if (string.IsNullOrEmpty(inputNo.value)) {
			return;
		}
		if (string.IsNullOrEmpty(inputCode.value)) {
			return;
		}
        string account = inputNo.value;
        string captcha = inputCode.value;
        ClientHelper.SendRequest(this, GameRequestType.RWTMobileBindVerifyCode, account, captcha);
        // The code field is cleared right after sending, so a retry needs the code entered again.
        inputCode.value = string.Empty;
    }

    private void onCDRefresh() {
        btnGetCode.Label.text = string.Format(TranslationHelper.Translate("Msg_MHHQ"), mCDSec);
        // The label is set before the decrement, so from 60 it shows 60 down to 0; the tick after
        // showing 0 takes mCDSec to -1, which stops the task and restores the button.
        mCDSec--;
        if (mCDSec < 0) {
            TimerManager.RemoveTask(onCDRefresh);
            isCDing = false;
            btnGetCode.SetButtonEnable(true, false, false);
            btnGetCode.Label.text = TranslationHelper.Translate("Msg_HQYZM");
        }
    }

    [Observer(GameLogType.MobileBindGetVerifySuccess)]
    public void OnMobileBindGetVerifySuccess(GameEvent evt) {
        isCDing = true;
        mCDSec = 60;
        // Called once directly so the label changes at once instead of after the first one-second
        // tick.
        onCDRefresh();
        btnGetCode.SetButtonEnable(false, false, false);
        TimerManager.AddTask(1, onCDRefresh);
        
    }

    [Observer(GameLogType.MobileBindSuccess)]
    public void OnMobileBindSuccess(GameEvent evt) {
        RenewData();
    }
}
