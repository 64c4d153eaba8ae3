/*
 * Shows the guild ranking for the current stronghold, sorted by reputation, along with a separate
 * row for the local gamer's guild. All data is read from LocalCache.CurrentGuildPointDisplay each
 * time the panel is enabled.
 */
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;
using System.Linq;

public class GuildPointRankListContent : EffectAnimator
{
    public LoopGrid rankLoopGrid;
    public GuildPointRankRuleItem selfItem;

    private GuildPointDisplay data;

    void OnEnable()
    {
        if (LocalCache.CurrentGuildPointDisplay == null)
        {
            // With no current stronghold, the panel closes itself immediately.
            gameObject.SetActive(false);
            return;
        }
        data = LocalCache.CurrentGuildPointDisplay;
        SetRankList();
        SetSelfRankItem();
    }

    void SetRankList()
    {
        // Sorting makes a copy, so the cached GuildDisplayList keeps its own order.
        List<GuildPointGuildDisplay> tmpLst = data.GuildDisplayList.OrderByDescending(t => t.Reputation).ToList();
        rankLoopGrid.UpdateListItem<GuildPointGuildDisplay>(tmpLst, null);
    }

    void SetSelfRankItem()
    {
        // The self row is shown only when the gamer has a guild and that guild appears in this
        // stronghold's list.
        if (LocalCache.Gamer.GuildData.GuildID != System.Guid.Empty)
        {
            GuildPointGuildDisplay display = data.GuildDisplayList.Find(t => t.GuildID == LocalCache.Gamer.GuildData.GuildID);
            if (display == null)
            {
                UnityHelper.SetGOActive(selfItem, false);
            }
            else
            {
                UnityHelper.SetGOActive(selfItem, true);
                selfItem.SetData(display);
            }
        }
        else
        {
            UnityHelper.SetGOActive(selfItem, false);
        }
    }
}
