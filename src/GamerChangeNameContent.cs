/*
 * Runs the rename panel. Start binds to the notifier, wires the button and prices it. RenewData
 * prices the button again and, while a cooldown remains, swaps the button for a countdown that
 * ticks once per second. A click sends a ChangeName request, and the GamerChangeName event calls
 * RenewData again. OnDestroy unbinds and drops the timer task.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class GamerChangeNameContent : EffectAnimator
{
    public UIInput inputName;
    public CostValueButton btnChange;

    public UILabel txtCD;
    private int mCDSec;

    protected void Start()
    {
        ClientNotifier.GetInstance().Bind(this);
        UIEventListener.Get(btnChange.gameObject).onClick = onChangeClick;
        // The price is zero while ModifyNameTimes is zero or below, otherwise the global rename
        // cost.
        int cost = LocalCache.Gamer.ExtraData.ModifyNameTimes <= 0 ? 0 : GlobalVar.CostGamerChangeName;
        btnChange.RenewBtn(GameValueType.RMB, cost);
        inputName.defaultText = TranslationHelper.Translate("Msg_WJSRMC");
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
        TimerManager.RemoveTask(onCDRefresh);
    }

    public void RenewData()
    {
        int cost = LocalCache.Gamer.ExtraData.ModifyNameTimes <= 0 ? 0 : GlobalVar.CostGamerChangeName;
        btnChange.RenewBtn(GameValueType.RMB, cost);

        // Whole seconds left until NextChangeNameDate, which onCDRefresh counts down.
        mCDSec = (int)TimeHelper.GetRemainTime(LocalCache.Gamer.NextChangeNameDate);
        if (mCDSec > 0)//需要等待
        {
            // Called once at once so the label shows before the first timer tick.
            onCDRefresh();
            TimerManager.AddTask(1, onCDRefresh);
            UnityHelper.SetGOActive(txtCD, true);
            UnityHelper.SetGOActive(btnChange, false);
        }
        else
        {
            UnityHelper.SetGOActive(txtCD, false);
            UnityHelper.SetGOActive(btnChange, true);
        }

        inputName.value = string.Empty;
    }

    void onCDRefresh()
    {
        txtCD.text = TimeHelper.GetRemainTimeStr7(mCDSec);

        // Trace with 2 seconds: the label shows 2, then 1, then 0, and then the count reaches -1,
        // which brings back the button and removes the task.
        mCDSec--;
        if (mCDSec < 0)
        {
            UnityHelper.SetGOActive(txtCD, false);
            UnityHelper.SetGOActive(btnChange, true);
            TimerManager.RemoveTask(onCDRefresh);
        }
    }

    void onChangeClick(GameObject go)
    {
        // An empty name shows a message and sends nothing.
        if (string.IsNullOrEmpty(inputName.value))
        {
            UIManager.ShowTransMessage(this, "Msg_QSRLTMC");
            return;
        }
        ClientHelper.SendRequest(this, GameRequestType.ChangeName, inputName.value);
    }

    [Observer(GameLogType.GamerChangeName)]
    public void OnNameChangeReturn(GameEvent evt)
    {
        RenewData();
    }
}
