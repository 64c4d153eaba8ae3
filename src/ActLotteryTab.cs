/*
 * Shows the open period of the activity-type lottery and gives a button that opens the Association
 * window. RenewData finds the lottery display of type Activity, takes the first special-activity
 * id it lists and looks that activity up in the gamer's list. It then writes either an ended
 * message or a start–end range.
 */
using System;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class ActLotteryTab : MonoBehaviour 
{
    public ButtonBase btnGoTo;
    public UILabel txtOpenTime;
    public UILabel txtDescription;

    void Start()
    {
        UIEventListener.Get(btnGoTo.gameObject).onClick = onGotoClick;
    }

    public void RenewData()
    {
        LotteryDisplay display = LocalCache.Gamer.LotteryData.DisplayList.Find(t => t.Type == LotteryType.Activity);
        if (display == null)
        {
            // With no activity lottery the time label keeps whatever it showed before.
            return;
        }
        // Only the first activity listed by the display decides the dates shown.
        Guid actGuid = CollectionHelper.Get(display.SpecialActivityList, 0);
        SpecialActivity act = LocalCache.Gamer.SpecialActivityList.Find(t => t.UniqueID == actGuid);
        // An end time at or before now counts as ended, so date formatting is skipped.
        if(act.EndTime <= TimeHelper.Now)
        {
            txtOpenTime.text = TranslationHelper.Translate("Msg_HDYJS");
            return;
        }
        string str = string.Format(TranslationHelper.Translate("Msg_HDSJZ"), TimeHelper.ToYearDisplay(act.StartTime), TimeHelper.ToYearDisplay(act.EndTime));
        txtOpenTime.text = str;
    }


    void onGotoClick(GameObject go)
    {
        WindowManager.OpenWindow(WindowType.Association, false, new object[] { 2 });
    }
}
