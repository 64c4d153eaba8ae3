/*
 * Helpers for wanted targets. They find a target or its fight count on the local gamer, map
 * difficulty and type numbers to translated labels, group history entries by refresh tick, pad
 * target lists to a fixed length and find the unlock level for a rarity.
 */
using Destiny.Game;
using Destiny.Framework;
using Destiny.Mijing;
using System.Collections.Generic;
using System.Linq;

public static class WantedHelper 
{
    public static Destiny.Game.WantedNpc GetWantedNpc(this LocalGamer gamer, Rarity rarity, int wantedID)
    {
        WantedNpcGroup group = gamer.WantedData.GroupList.Find(g => g.Rarity == rarity);
        // Returns null when no group has this rarity or the group has no target with this ID.
        WantedNpc npc = group != null ? group.NpcList.Find(n => n.WantedID == wantedID) : null;
        return npc;
    }
    
    public static int GetWantedFightTimes(int wantedID)
    {
        WantedHistory history = LocalCache.Gamer.WantedData.HistoryList.Find(h => h.WantedID == wantedID);
        return history == null ? 0 : history.Times;
    }
    
    public static string GetWantedDiffcutText(int difficulty)
    {
        List<string> list = new List<string>() { 
            TranslationHelper.Translate("Msg_HDAN"),
            TranslationHelper.Translate("Msg_DHD"),
            TranslationHelper.Translate("Msg_TDHD"),
            TranslationHelper.Translate("Msg_CJHD")
        };
        // Difficulty is 1-based: 1 takes the first key and 4 the last.
        return list.Get(difficulty - 1);
    }
    
    public static string GetWantedType(int level)
    {
        switch (level)
        { 
            case (int)WantedType.Silver:
                return TranslationHelper.Translate("Msg_HDAN");
            case (int)WantedType.Gold:
                return TranslationHelper.Translate("Msg_DHD");
            case (int)WantedType.Platinum:
                return TranslationHelper.Translate("Msg_TDHD");
            case (int)WantedType.Diamond:
                return TranslationHelper.Translate("Msg_CJHD");
            // Unknown values fall back to the same label as Silver.
            default:
                return TranslationHelper.Translate("Msg_HDAN");
        }
    }

    public static List<WantedHistoryNPC_UI> ToNPCUIList(this List<WantedRefreshData> dataList)
    {
        List<WantedHistoryNPC_UI> result = new List<WantedHistoryNPC_UI>();
        for (int i = 0; i < dataList.Count; i++)
        {
            WantedRefreshData data = dataList.Get(i);
            // Entries that share a RefreshTick form one group and keep their input order. Groups
            // are then sorted highest tick first, so ticks 10, 20, 10 give a 20 group followed by
            // a 10 group holding both 10 entries.
            WantedHistoryNPC_UI npc_UI = result.Find(t => t.RefreshTick == data.RefreshTick);
            if (npc_UI == null)
            {
                npc_UI = new WantedHistoryNPC_UI();
                npc_UI.RefreshTick = data.RefreshTick;
                result.Add(npc_UI);
            }
            
            npc_UI.RefreshWantedList.Add(data);
        }
        result = result.OrderByDescending(t => t.RefreshTick).ToList();
        return result;
    }

    public static List<WantedNpc> ToFixedList(this List<WantedNpc> npcList, int max = 5)
    {
        List<WantedNpc> result = new List<WantedNpc>();
        if (npcList.Count == 0)
        {
            // An empty input is returned as is, without padding.
            return npcList;
        }

        for (int i = 0; i < max; i++)
        {
            // A slot where Get yields null gets a new WantedNpc. Every slot, existing objects
            // included, gets a 1-based Position: three targets with max 5 give positions 1 to 5,
            // and the last two are empty.
            WantedNpc n = npcList.Get(i);
            if (n == null)
            {
                n = new WantedNpc();
            }
            n.Position = i + 1;
            result.Add(n);
        }

        return result;
    }

    public static int GetWantedUnlockLevelByRarity(Rarity rarity)
    {
        // Takes the lowest RequireLevel among sources with this rarity and a SourceVersion of at
        // least 0, or 0 when none match.
        WantedSource source = SourceCache<WantedSource>.GetSourceList().Where(t => t.SourceVersion >= 0 && t.Rarity == rarity)
            .OrderBy(t => t.RequireLevel)
            .FirstOrDefault();
        return source != null ? source.RequireLevel : 0;
    }
}
