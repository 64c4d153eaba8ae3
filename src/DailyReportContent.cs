/*
 * Shows a treasure-map exploration report on two tabs: tab 0 is an event log and tab 1 holds
 * battle counts plus reward totals and icons. RenewMap stores the map and redraws whichever tab is
 * current, and OnTabChange records a newly checked tab and redraws it. Both redraw methods return
 * early until a map has been set. Reward icons are kept in list_item and reused, and hidden ones
 * are shrunk to zero scale rather than destroyed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Destiny.Core;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class DailyReportContent:EffectAnimator
{
    public UILabel TxtLogger;
    public UILabel TxtBattleEvent;

    public UILabel TxtMoney;
    public UILabel TxtRMB;

    public List<Transform> ListItemOuter;

    private List<ItemIcon> list_item = new List<ItemIcon>();

    /// <summary>
    /// Starts at 0, so calling RenewMap before any tab change draws the log tab.
    /// </summary>
    private int currentTab;

    void Start()
    {
    }

    public void OnTabChange(TabButtonBase tab)
    {
        // Only the tab that becomes checked triggers a redraw; a tab being unchecked is ignored.
        if(tab.Checked)
        {
            this.currentTab = tab.Value;
            renewTab(tab.Value);
        }
    }

    private void renewTab(int tab)
    {
        // Tab values other than 0 and 1 draw nothing.
        switch(tab)
        {
            case 0:
                renewLogger();
                break;
            case 1:
                renewReward();
                break;
        }
    }

    private Treasuremap map;
    public void RenewMap(Destiny.Game.Treasuremap _map)
    {
        map = _map;
        renewTab(this.currentTab);
    }

    private void renewLogger()
    {
        if (map == null) { return; }

        TxtLogger.text = string.Empty;
        List<TreasuremapEventHistory> _EventList = map.EventList.ToList();
        // Reversing before Take(100) keeps the last 100 entries of EventList, listed last to
        // first; with 150 events, entries 149 down to 50 are shown.
        _EventList.Reverse();
        _EventList = _EventList.Take(100).ToList();

        string log = string.Empty;
        for (int i = 0; i < _EventList.Count; i++)
        {
            log += TreasureHelper.GetExploreEventLog(_EventList.Get(i));
        }
        TxtLogger.text = log;
    }

    private void renewReward()
    {
        if (map == null) { return; }

        // Every pooled icon is hidden first so that icons left over from an earlier, longer reward
        // list disappear; _getItem restores scale only on the slots it fills again.
        for (int i = 0; i < list_item.Count; i++) { list_item.Get(i).transform.localScale = Vector3.zero; }

        string rewardDesc = string.Empty;

        int gold_event =map.EventList.Count(t => !t.IsPath);
        // EventID 0 is excluded before Data is read, and HasWin splits the rest into wins and
        // losses, so wins plus losses gives the total battle count.
        int battle_event = map.EventList.Count(t => t.EventID != 0 && t.Data.Type == TreasuremapEventType.Boss && t.HasWin);
        int battle_lose_event = map.EventList.Count(t => t.EventID != 0 && t.Data.Type == TreasuremapEventType.Boss && !t.HasWin);


        rewardDesc += string.Format(string.Empty + TranslationHelper.Translate("Msg_JGDD") + "{0}" + TranslationHelper.Translate("Msg_G") + "。\\n" + string.Empty, gold_event);
        // Placeholders are {0} for total battles, {1} for wins and {2} for losses; 3 wins and 2
        // losses give 5, 3, 2.
        rewardDesc += string.Format(string.Empty + TranslationHelper.Translate("Msg_FSZD") + "{0}" + TranslationHelper.Translate("Msg_Cnnn") + "," + TranslationHelper.Translate("Msg_SLn") + "{1}" + TranslationHelper.Translate("Msg_Cnnn") + "，" + TranslationHelper.Translate("Msg_SB") + "{2}" + TranslationHelper.Translate("Msg_Cnnn") + "。\\n" + string.Empty, battle_event + battle_lose_event, battle_event, battle_lose_event);

        TxtBattleEvent.text = rewardDesc;

        var items = TreasureHelper.GetExploreRewardList(map);
        int index = 0;
        for (int i = 0; i < items.Count; i++)
        {
            var item = items.Get(i);
            // RMB and Money rewards set the text labels instead of taking an icon slot, and if
            // several appear the last one wins.
            if (item.ValueType == GameValueType.RMB)
            {
                TxtRMB.text = MathHelper.ToDigital(item.Number);
            }
            else if (item.ValueType == GameValueType.Money)
            {
                TxtMoney.text = MathHelper.ToDigital(item.Number);
            }
            else
            {
                var icon = this._getItem(index, ListItemOuter.Get(index));
                icon.SetReward(item);
                index++;
                // At most 12 non-currency rewards get icons, one per ListItemOuter slot in order;
                // anything after that is skipped.
                if (index >= 12)
                {
                    break;
                }
            }
        }
    }

    private ItemIcon _getItem(int index,Transform outer)
    {
        var icon = UnityHelper.CreateComponent<ItemIcon>(this.list_item, index, "UI/Components/ItemIcon", outer);
        icon.transform.localScale = Vector3.one;
        icon.NeedNum = true;
        icon.ShowTip = true;
        return icon;
    }


}
