/*
 * Fills the detail view for one map with two text blocks: event statistics in TxtReport1 and
 * timing in TxtReport2. RenewReport runs both. Each returns early on a null map, leaving the
 * previous text in place. Every line is built from translated fragments with the counts or dates
 * inserted.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Linq;
using UnityEngine;

public class ExploreReportDetailContent : EffectAnimator
{
    public UILabel TxtReport1;
    public UILabel TxtReport2;

    public void RenewReport(Treasuremap map)
    {
        renewEvent(map);
        renewTime(map);
    }

    void renewEvent(Treasuremap map)
    {
        if (map == null)
        {
            return;
        }
        string text = string.Empty;
        // Counts non-path events. For example, 10 events of which 4 are path steps gives 6.
        int eventCount = map.EventList.Count(t => !t.IsPath);
        text += string.Format("" + TranslationHelper.Translate("Msg_JGDD") + "{0}" + TranslationHelper.Translate("Msg_G") + "。\\n", eventCount);
        // Only boss events with a nonzero EventID and loaded Data are counted, split by HasWin.
        // With 3 won and 1 lost, the line shows 4, 3 and 1.
        int battleWinCount = map.EventList.Count(t => t.EventID != 0 && t.Data != null && t.Data.Type == TreasuremapEventType.Boss && t.HasWin);
        int battleLoseCount = map.EventList.Count(t => t.EventID != 0 && t.Data != null && t.Data.Type == TreasuremapEventType.Boss && !t.HasWin);
        text += string.Format("" + TranslationHelper.Translate("Msg_FSZD") + "{0}" + TranslationHelper.Translate("Msg_Cnnn") + "," + TranslationHelper.Translate("Msg_SLn") + "{1}" + TranslationHelper.Translate("Msg_Cnnn") + "，" + TranslationHelper.Translate("Msg_SB") + "{2}" + TranslationHelper.Translate("Msg_Cnnn") + "。\\n", 
                        battleWinCount + battleLoseCount, battleWinCount, battleLoseCount);
        // Met players are counted once each, deduplicated by GamerID through GetMeetGamerList.
        int meetGamerCount = map.GetMeetGamerList().Count;
        text += string.Format("" + TranslationHelper.Translate("Msg_OYWJ") + "{0}" + TranslationHelper.Translate("Msg_Wn") + "。\\n", meetGamerCount);
        text += string.Format("" + TranslationHelper.Translate("Msg_TZSL") + "{0}" + TranslationHelper.Translate("Msg_Cnnn") + "," + TranslationHelper.Translate("Msg_SLn") + "{1}" + TranslationHelper.Translate("Msg_Cnnn") + "，" + TranslationHelper.Translate("Msg_SB") + "{2}" + TranslationHelper.Translate("Msg_Cnnn") + "。\\n", 
                        battleWinCount + battleLoseCount, battleWinCount, battleLoseCount);
        TxtReport1.text = text;
    }

    void renewTime(Treasuremap map)
    {
        if (map == null)
        {
            return;
        }
        string text = string.Empty;
        DateTime startDate = map.StartDate;
        DateTime endDate = map.NodeCompleteDate;
        // Elapsed time from the start to NodeCompleteDate, truncated to an int before being
        // formatted.
        int time = (int)TimeHelper.GetTotalTime(startDate, endDate);
        text += string.Format("" + TranslationHelper.Translate("Msg_MXKSSJ") + "{0}\\n", startDate.ToDisplay("yyyy-MM-dd HH:mm:ss"));
        text += string.Format("" + TranslationHelper.Translate("Msg_ZGTSSJ") + "{0}", TimeHelper.GetRemainTimeText(time));
        TxtReport2.text = text;
    }
}
