/*
 * Static and extension helpers over the player's treasure-map state in LocalCache.Gamer and over
 * single maps. The helpers pad the display queue, look up maps and heroes, map a status to a label
 * and colour, and aggregate a map's EventList into met players, per-player event rows and combined
 * rewards. They also find the event before the current path step, check token fragments, and
 * format a log entry for each event. DistinctMeetGamerComparer treats players with the same
 * GamerID as one.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TreasureHelper
{
    /// <summary>
    /// Pads MapDisplayList with Idle entries up to TotalQueueNumber. With 2 entries and a total of
    /// 4, two are added. If the list is already at or above the total, nothing is added or removed.
    /// </summary>
    public static void InitEmptyDataList()
    {
        int curHas = LocalCache.Gamer.TreasuremapData.MapDisplayList.Count;
        for (int i = curHas; i < LocalCache.Gamer.TreasuremapData.TotalQueueNumber; i++)
        {
            LocalCache.Gamer.TreasuremapData.MapDisplayList.Add(new TreasuremapDisplay() { Status = TreasuremapGamerStatus.Idle });
        }
    }

    public static Treasuremap GetTreasuremap(this GamerTreasureMapData mapData, string unqiueID)
    {
        // Compares the string form of each UniqueID with the argument and returns the first match,
        // or null when none matches.
        return mapData.MapList.Find(t => t.UniqueID.ToString() == unqiueID);
    }

    public static bool IsMapExplored(this GamerTreasureMapData mapData, int mapID)
    {
        return mapData.MapDisplayList.Has(t => t.MapID == mapID);
    }

    public static List<Hero> GetCanExlporeHeroList()
    {
        // Heroes not assigned to any display entry, highest level first. The ordering is stable,
        // so heroes of equal level keep their HeroList order.
        return LocalCache.Gamer.HeroList.FindAll(t => !IsHeroInExlpore(t.HeroID)).OrderByDescending(t=>t.Level).ToList();
    }

    public static bool IsHeroInExlpore(int heroID)
    {
        // Checks every display entry's HeroList, whatever its status.
        var displayList = LocalCache.Gamer.TreasuremapData.MapDisplayList;
        for (int i = 0; i < displayList.Count; i++)
        {
            if (displayList.Get(i).HeroList.Contains(heroID))
            {
                return true;
            }
        }
        return false;
    }

    public static string GetExploreStatusTxt(TreasuremapGamerStatus status)
    {
        switch (status)
        {
            case TreasuremapGamerStatus.Prepare: return "" + TranslationHelper.Translate("Msg_ZBZ") + "...";
            case TreasuremapGamerStatus.Path: return "" + TranslationHelper.Translate("Msg_HXZ") + "...";
            case TreasuremapGamerStatus.Node: return "" + TranslationHelper.Translate("Msg_TSZ") + "...";
            case TreasuremapGamerStatus.Reviving: return "" + TranslationHelper.Translate("Msg_FHZ") + "...";
            // Done and any unlisted status give an empty label.
            case TreasuremapGamerStatus.Done: return string.Empty;
            default: return string.Empty;
        }
    }

    public static Color GetExploreStatusTxtColor(TreasuremapGamerStatus status)
    {
        switch (status)
        {
            case TreasuremapGamerStatus.Prepare: return Color.white;
            // Colour components are 0 to 1 floats.
            case TreasuremapGamerStatus.Path: return new Color(0.5921569f, 1, 0.2627451f);
            case TreasuremapGamerStatus.Node: return new Color(1, 0.8f, 0);
            case TreasuremapGamerStatus.Reviving: return Color.red;
            default: return Color.white;
        }
    }

    public static List<TreasuremapGamer> GetMeetGamerList(this Treasuremap map)
    {
        List<TreasuremapGamer> list = new List<TreasuremapGamer>();
        // Returns an empty list for a null map or a map with no events.
        if (map == null || map.EventList.Count == 0)
        {
            return list;
        }
        for (int i = 0; i < map.EventList.Count; i++)
        {
            list.AddRange(map.EventList.Get(i).FriendList);
        }
        // Distinct keeps the first occurrence of each GamerID.
        list = list.Distinct(new DistinctMeetGamerComparer()).ToList();
        return list;
    }

    /// <summary>
    /// Produces one row per friend per event, with no deduplication. Each row copies that event's
    /// outcome fields, so an event with 2 friends yields 2 rows with the same HasWin and lists.
    /// </summary>
    public static List<TreasureMeetGamerEvent> GetMeetGamerEventList(this Treasuremap map)
    {
        List<TreasureMeetGamerEvent> list = new List<TreasureMeetGamerEvent>();
        if (map == null || map.EventList.Count == 0)
        {
            return list;
        }
        for (int i = 0; i < map.EventList.Count; i++)
        {
            var evt = map.EventList.Get(i);
            list.AddRange(evt.FriendList.Select(t => new TreasureMeetGamerEvent()
                {
                    MeetGamer = t,
                    GameValueList = evt.GameValueList,
                    ItemList = evt.ItemList,
                    HasWin = evt.HasWin,
                    HasFeature = evt.HasFeature,
                    BossTimeChange = evt.BossTimeChange,
                    StatusTimeChange = evt.StatusTimeChange,
                    RequireFeatureIDList = evt.RequireFeatureIDList,
                }));
        }
        return list;
    }

    public static List<ItemReward> GetExploreRewardList(this Treasuremap map)
    {
        List<ItemReward> list = new List<ItemReward>();
        if (map == null || map.EventList.Count == 0)
        {
            return list;
        }
        List<Item> itemList = new List<Item>();
        List<GameValue> gameValueList = new List<GameValue>();
        for (int i = 0; i < map.EventList.Count; i++)
        {
            // Items and game values are merged across all events into single lists.
            itemList = itemList.Combile(map.EventList.Get(i).ItemList);
            gameValueList = gameValueList.Combine(map.EventList.Get(i).GameValueList, false);
        }
        // Game values come first, then items by descending rarity. The summary panel shows only
        // the first 12 entries, so this order decides which rewards are visible.
        list.AddRange(gameValueList.Select(t => RewardHelper.ToReward(t)).ToList());
        list.AddRange(itemList.OrderByDescending(t => t.Data.Rarity).Select(t => RewardHelper.ToReward(t)).ToList());
        return list;
    }

    /// <summary>
    /// Returns a value only while the map is in Path status.
    /// </summary>
    public static TreasuremapEventHistory GetLastExploreEvent(this Treasuremap map)
    {
        if (map.Status != TreasuremapGamerStatus.Path)
        {
            return null;
        }
        // Finds the last path event heading to the current tag and zone, then returns the event
        // just before it. A match at index 5 returns index 4. A match at index 0, or no match
        // (-1), returns null.
        int npcPathEvtIndex = map.EventList.FindLastIndex(t => t.IsPath && t.TargetTag == map.CurrentTag && t.TargetZone == map.CurrentZone);
        if (npcPathEvtIndex < map.EventList.Count && npcPathEvtIndex > 0)
        {
            return map.EventList.Get(npcPathEvtIndex - 1);
        }
        return null;
    }

    /// <summary>
    /// Non-token items are always false. For tokens, the result is true only when the player owns
    /// at least one of every material, so an empty MaterialList gives true.
    /// </summary>
    public static bool IsTreasureFragEnough(this ItemSource item)
    {
        if (item.Type != ItemType.Token)
        {
            return false;
        }
        bool result = true;
        for (int i = 0, len = item.MaterialList.Count; i < len; i++)
        {
            var material = item.MaterialList.Get(i);
            int num = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, material.ItemID);
            bool hasNum = num > 0;
            // Once any material is missing the result stays false for the rest of the loop.
            result = hasNum ? result : false;
        }
        return result;
    }

    /// <summary>
    /// Builds one timestamped log block. Events with EventID 0 are movement steps, told apart first
    /// by matching tags and then by IsPath. A nonzero ID without Data gets a generic line.
    /// Otherwise the text depends on the event type, and unlisted types add nothing.
    /// </summary>
    public static string GetExploreEventLog(TreasuremapEventHistory evt)
    {
        string text = string.Empty;

        if (evt.EventID == 0)
        {
            if (evt.FromTag == evt.TargetTag)
            {
                text += string.Format("{0}\\n{1}\\n\\n", evt.Date.ToDisplay("yyyy-MM-dd HH:mm:ss"), "" + TranslationHelper.Translate("Msg_WMZBXDYGDXJ") + "。");
            }
            else if (evt.IsPath)
            {
                text += string.Format("{0}\\n{1}\\n\\n", evt.Date.ToDisplay("yyyy-MM-dd HH:mm:ss"), "" + TranslationHelper.Translate("Msg_WMZZQWXYGD") + "。");
            }
            else
            {
                text += string.Format("{0}\\n{1}\\n\\n", evt.Date.ToDisplay("yyyy-MM-dd HH:mm:ss"), "" + TranslationHelper.Translate("Msg_WMLJQXWKDDXDCBDxDSYWSH") + "。");
            }
        }
        else
        {
            if (evt.Data == null)
            {
                text += string.Format("{0}\\n" + TranslationHelper.Translate("Msg_WMZCBDZLYJBZDSMLXDSQ") + "。\\n\\n", evt.Date.ToDisplay("yyyy-MM-dd HH:mm:ss"));
            }
            else
            {
                switch (evt.Data.Type)
                {
                    case TreasuremapEventType.Chest:
                        text += string.Format("{0}\\n{1}\\n\\n", evt.Date.ToDisplay("yyyy-MM-dd HH:mm:ss"), evt.Data.Description);
                        // Chest outcome text is added only when features were required, chosen by
                        // HasFeature.
                        if (evt.RequireFeatureIDList.Count > 0)
                        {
                            if (evt.HasFeature)
                            {
                                // An empty description is skipped so no blank block is added.
                                text += evt.Data.WinDescription == string.Empty ? string.Empty : string.Format("{0}\\n\\n", evt.Data.WinDescription);
                            }
                            else
                            {
                                text += evt.Data.LoseDescription == string.Empty ? string.Empty : string.Format("{0}\\n\\n", evt.Data.LoseDescription);
                            }
                        }
                        break;
                    case TreasuremapEventType.Boss:
                        text += string.Format("{0}\\n{1}\\n\\n", evt.Date.ToDisplay("yyyy-MM-dd HH:mm:ss"), evt.Data.Description);
                        if (evt.HasWin)
                        {
                            text += evt.Data.WinDescription == string.Empty ? string.Empty : string.Format("{0}\\n\\n", evt.Data.WinDescription);
                        }
                        else
                        {
                            text += evt.Data.LoseDescription == string.Empty ? string.Empty : string.Format("{0}\\n\\n", evt.Data.LoseDescription);
                        }
                        break;
                    case TreasuremapEventType.Trap:
                    case TreasuremapEventType.Lucky:
                        text += string.Format("{0}\\n{1}\\n\\n", evt.Date.ToDisplay("yyyy-MM-dd HH:mm:ss"), evt.Data.Description);
                        break;
                }
            }
        }

        return text;
    }
}
internal class DistinctMeetGamerComparer : IEqualityComparer<TreasuremapGamer>
{
    public DistinctMeetGamerComparer()
    {
    }

    public bool Equals(TreasuremapGamer x, TreasuremapGamer y)
    {
        // Equality depends only on GamerID.
        return x.GamerID == y.GamerID;
    }

    public int GetHashCode(TreasuremapGamer obj)
    {
        if (obj == null)
        {
            // Null hashes to 0.
            return 0;
        }
        return obj.ToString().GetHashCode();
    }
}
