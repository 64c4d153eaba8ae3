/*
 * Runs the activity tab. On Start it registers one click handler on each listed FightItem's
 * GameObject, and RenewData asks each item to refresh itself. A click routes by the item's
 * activity type: it opens the ranking-game window unless that system is locked, or shows a
 * translated message for the three other listed types.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny;
using Destiny.Game;
using Destiny.Framework;

/// <summary>
/// 活动页
/// </summary>
public class ActivityTab : MonoBehaviour
{
    public List<FightItem> ListItems;

    void Start()
    {
        for (int i = 0, max = ListItems.Count; i < max; i++)
        {
            UIEventListener.Get(ListItems.Get(i).gameObject).onClick = onItemClick;
        }
    }

    public void RenewData()
    {
        for (int i = 0, max = ListItems.Count; i < max; i++)
        {
            ListItems.Get(i).RenewData();
        }
    }

    private void onItemClick(GameObject go)
    {
        // The handler can fire for any wired GameObject, so one without a FightItem is ignored.
        FightItem item = go.GetComponent<FightItem>();
        if (item == null)
        {
            return;
        }
        FightActivityType type = item.Type;
        switch (type)
        {
            case FightActivityType.RankingGame:
                if(SystemLockHelper.IsSystemLock(SystemType.RankingGame, true))
                {
                    return;
                }

                WindowManager.OpenWindow(WindowType.RankingGame, false);

                break;
            case FightActivityType.SilverLeague:
            case FightActivityType.ActType3:
            case FightActivityType.ActType4:
                UIManager.ShowTransMessage(this, "Msg_NotOpenn");
                break;
        }
    }
}
