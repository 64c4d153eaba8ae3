/*
 * Shows one upcoming activity as a weekday-prefixed title, plus the text of its level -1 buff when
 * one exists.
 */
using Destiny;
using Destiny.Game;
using UnityEngine;

public class DailyActivityTrailerItem : MonoBehaviour
{
    public UILabel txtTitle;
    public UILabel txtBuff;

    public void SetData(int week, DailyActivitySource data)
    {
        // Week values of 7 or more map to 0. Negative values pass through unchanged.
        week = week < 7 ? week : 0;
        txtTitle.text = TimeHelper.ToWeekDayText(week) + "：" + data.Name;
        var bufferLevel = data.BuffList.Find((t) => { return t.Level == -1; });
        txtBuff.text = bufferLevel == null ? string.Empty : TranslationHelper.Translate("Msg_DRZY") + bufferLevel.Text;
    }
}
