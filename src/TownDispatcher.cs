/*
 * Handles town messages: entering a town, drama quest history updates, and other gamers' movement,
 * arrival and departure. On entry the town's TownSource is resolved by ID through SourceCache,
 * which resets ZoneController's position state and sets the gamer's zone before notifying. The
 * movement, arrival and departure handlers only unpack fields into GameEvent arguments and cache
 * nothing. Drama quest histories are kept one per TownID in LocalCache.Gamer.QuestData.
 */
using UnityEngine;
using System.Collections.Generic;

using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// 城镇响应工具类
/// </summary>
public static class TownDispatcher
{
    /// <summary>
    /// 进入城镇
    /// </summary>
    /// <param name="msg"></param>
    public static void TownEnter(Message msg)
    {
        TownInfo town = SerializationHelper.Deserialize<TownInfo>(msg.Obj.Get<byte[]>(0));
        List<GamerTownDisplay> townAIList = SerializationHelper.Deserialize<List<GamerTownDisplay>>(msg.Obj.Get<byte[]>(1));
        // If the town ID has no TownSource, the zone state is left as it was, but listeners are
        // still notified with the town and its AI display list.
        TownSource currentTown = SourceCache<TownSource>.GetSource(town.TownID);
        if (currentTown != null)
        {
            ZoneController.LastZoneID = -1; //重新进入城镇，上次的位置清空
            ZoneController.NextTransportPos = currentTown.MapPosTag;
            LocalCache.Gamer.ZoneID = currentTown.ZoneID;
        }
        GameEvent eventArgs = new GameEvent();
        eventArgs.addArgs(town);
        eventArgs.addArgs(townAIList);

        MessageHelper.NotifyAll(msg, eventArgs);
    }

    /// <summary>
    /// 城镇对话(NPC)
    /// </summary>
    /// <param name="msg"></param>
    public static void TownNPCTalk(Message msg)
    {
    }

    /// <summary>
    /// 剧情任务-城镇剧情任务融合后的任务历史记录刷新(用当前的城镇剧情数据直接刷新此任务数据即可)
    /// </summary>
    /// <param name="msg"></param>
    public static void DramaQuestHistoryRenew(Message msg)
    {
        GamerTownDramaQuestHistory townDramaQHistory = SerializationHelper.Deserialize<GamerTownDramaQuestHistory>(msg.Obj.Get<byte[]>(0));
        bool hasNew = msg.Bool.Get<bool>(0);
        // A null history returns without notifying.
        if (townDramaQHistory == null) return;
        // Histories are matched by TownID. A new town's record is appended, while an existing
        // record has Number and RewardedNumberList overwritten in place, so the object already in
        // the list stays the same.
        GamerTownDramaQuestHistory v = LocalCache.Gamer.QuestData.TownDramaQuestHistoryList.Find(
            delegate(GamerTownDramaQuestHistory t)
            {
                return t.TownID == townDramaQHistory.TownID;
            }
        );
        if (v == null)
        {
            LocalCache.Gamer.QuestData.TownDramaQuestHistoryList.Add(townDramaQHistory);
        }
        else
        {
            v.Number = townDramaQHistory.Number;
            v.RewardedNumberList = townDramaQHistory.RewardedNumberList;
        }
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// 角色移动
    /// </summary>
    /// <param name="msg">Message.</param>
    public static void TownGamerMove(Message msg)
    {
        string gamerName = msg.Str.Get<string>(0);
        int tileX = msg.Int.Get<int>(0);
        int tileY = msg.Int.Get<int>(1);
        // Pixel positions arrive as doubles and are narrowed to float. The arguments go out as
        // name, tileX, tileY, pixelX, pixelY.
        float pixelX = (float)msg.Dbl.Get<double>(0);
        float pixelY = (float)msg.Dbl.Get<double>(1);

        GameEvent eventArgs = new GameEvent();
        eventArgs.addArgs(gamerName);
        eventArgs.addArgs(tileX);
        eventArgs.addArgs(tileY);
        eventArgs.addArgs(pixelX);
        eventArgs.addArgs(pixelY);

        MessageHelper.NotifyAll(msg, eventArgs);
    }

    /// <summary>
    /// 角色进入
    /// </summary>
    /// <param name="msg">Message.</param>
    public static void TownGamerIn(Message msg)
    {
        // The arriving gamer's display data goes straight to listeners and is not cached.
        GamerTownDisplay gamerDisplay = SerializationHelper.Deserialize<GamerTownDisplay>(msg.Obj.Get<byte[]>(0));

        GameEvent eventArgs = new GameEvent();
        eventArgs.addArgs(gamerDisplay);

        MessageHelper.NotifyAll(msg, eventArgs);
    }

    /// <summary>
    /// 角色离开
    /// </summary>
    /// <param name="msg">Message.</param>
    public static void TownGamerLeave(Message msg)
    {
        // A departing gamer is identified by name, the same key TownGamerMove sends.
        string gamerName = msg.Str.Get<string>(0);

        GameEvent eventArgs = new GameEvent();
        eventArgs.addArgs(gamerName);

        MessageHelper.NotifyAll(msg, eventArgs);
    }

    /// <summary>
    /// 离开
    /// </summary>
    public static void TownLeave(Message msg)
    {

    }
}
