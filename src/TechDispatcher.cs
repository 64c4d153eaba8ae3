/*
 * Keeps LocalCache.Gamer.TechData in step with tech messages from the server and calls
 * MessageHelper.NotifyAll after updating it. TechQuery and TechResetExcute replace the whole
 * TechData object. The other handlers patch fields, the buff list, the tech list or a product
 * line, reading through whatever TechData object is current. Product lines are found by their
 * Order through TechnologyHelper.GetTechProductLine, and collecting a line's reward zeroes its
 * reward value and ratio.
 */
using UnityEngine;
using System.Collections.Generic;

using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// 科技响应工具类
/// </summary>
public static class TechDispatcher
{
    /// <summary>
    /// 查询科技信息
    /// </summary>
    /// <param name="msg">Message.</param>
    public static void TechQuery(Message msg)
    {
        GamerTechData data = SerializationHelper.Deserialize<GamerTechData>(msg.Obj.Get<byte[]>(0));
        LocalCache.Gamer.TechData = data;
        // HasData is set on the newly assigned object, marking that a full load has happened.
        LocalCache.Gamer.TechData.HasData = true;
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// 刷新科技等级
    /// </summary>
    /// <param name="msg"></param>
    public static void TechRefresh(Message msg)
    {
        int techLevel = msg.Int.Get<int>(0);
        // Only the level changes; the tech list and buffs stay as cached.
        LocalCache.Gamer.TechData.TechLevel = techLevel;

        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// 刷新科技临时buff
    /// </summary>
    /// <param name="msg"></param>
    public static void TechTempRefresh(Message msg)
    {
        // The message is forwarded without any change to the cache.
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// 重新计算技能buff
    /// </summary>
    /// <param name="msg"></param>
    public static void TechBuffRenew(Message msg)
    {
        TechnologyBuff buff = SerializationHelper.Deserialize<TechnologyBuff>(msg.Obj.Get<byte[]>(0));
        // A null payload returns without notifying.
        if (buff == null)
            return;

        // Buffs are keyed by Type. An existing buff of the same type has its Value overwritten in
        // place, keeping one entry per type, and a new type is appended when its Value is
        // positive. For example, cached {X:5} receiving X:8 becomes {X:8}, while receiving Y:3
        // adds a second entry.
        TechnologyBuff findBuff = LocalCache.Gamer.TechData.BuffList.Find(delegate(TechnologyBuff t) { return t.Type == buff.Type; });
        if (findBuff != null)
        {//刷新该类技能buff的值
            findBuff.Value = buff.Value;
        }
        else
        {
            if (buff.Value <= 0)
            {
                LocalCache.Gamer.TechData.BuffList.Remove(buff);
            }
            else
                LocalCache.Gamer.TechData.BuffList.Add(buff);
        }

        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// 新增科技
    /// </summary>
    /// <param name="msg"></param>
    public static void TechAdd(Message msg)
    {
        Destiny.Game.Technology tech = SerializationHelper.Deserialize<Destiny.Game.Technology>(msg.Obj.Get<byte[]>(0));
        // The tech is appended with no duplicate check, and the same Technology object is handed
        // to listeners.
        LocalCache.Gamer.TechData.TechList.Add(tech);

        GameEvent eventArgs = new GameEvent();
        eventArgs.addArgs(tech);

        MessageHelper.NotifyAll(msg, eventArgs);
    }

    /// <summary>
    /// 移除已学习的科技
    /// </summary>
    /// <param name="msg"></param>
    public static void TechRemove(Message msg)
    {
        List<int> techIDList = SerializationHelper.Deserialize<List<int>>(msg.Obj.Get<byte[]>(0));
        List<Technology> techList = LocalCache.Gamer.TechData.TechList;

        int listCount = techIDList.Count;

        // Each ID removes every cached tech with that TechnologyID, and IDs that are not present
        // remove nothing. For example, IDs [3, 7] against techs [3, 5, 7] leave [5].
        for (int i = 0; i < listCount; ++i)
        {
            int techId = techIDList.Get<int>(i);
            techList.RemoveAll(delegate(Technology t) { return t.TechnologyID == techId; });
        }

        MessageHelper.NotifyAll(msg);
    }

    public static void TechBuyRenew(Message msg)
    {

    }

    public static void TechRankRenew(Message msg)
    {
        int rank = msg.Int.Get<int>(0);
        int maxRank = msg.Int.Get<int>(1);

        // Both values are stored as sent, with no comparison between rank and maxRank.
        LocalCache.Gamer.TechData.Rank = rank;
        LocalCache.Gamer.TechData.MaxRank = maxRank;

        MessageHelper.NotifyAll(msg);
    }

    public static void TechProductLineRenew(Message msg)
    {
        TechnologyProductLine productLine = SerializationHelper.Deserialize<TechnologyProductLine>(msg.Obj.Get<byte[]>(0));
        if (productLine == null)
            return;

        // The cached line with the same Order is patched field by field rather than replaced. If
        // none is found, nothing is cached, but listeners still receive the deserialized line.
        TechnologyProductLine productLineInGamer = TechnologyHelper.GetTechProductLine(LocalCache.Gamer, productLine.Order);
        if (productLineInGamer != null)
        {
            productLineInGamer.RewardValue = productLine.RewardValue;
            productLineInGamer.CompleteTime = productLine.CompleteTime;
            productLineInGamer.Ratio = productLine.Ratio;
        }

        GameEvent eventArgs = new GameEvent();
        eventArgs.addArgs(productLine);

        MessageHelper.NotifyAll(msg, eventArgs);
    }

    public static void TechProductLineReward(Message msg)
    {
        int order = msg.Int.Get<int>(0);
        int rewardAmount = msg.Int.Get<int>(1);

        TechnologyProductLine productLineInGamer = TechnologyHelper.GetTechProductLine(LocalCache.Gamer, order);

        if (productLineInGamer != null)
        {
            // Collecting resets reward and ratio to 0 but leaves CompleteTime unchanged, and the
            // granted amount is only passed to listeners, after the order.
            productLineInGamer.RewardValue = 0;
            productLineInGamer.Ratio = 0;
        }

        GameEvent eventArgs = new GameEvent();
        eventArgs.addArgs(order);
        eventArgs.addArgs(rewardAmount);

        MessageHelper.NotifyAll(msg, eventArgs);
    }

    /// <summary>
    /// 科技重置成功
    /// </summary>
    /// <param name="msg"></param>
    public static void TechReset(Message msg)
    {
        bool hasReset = msg.Bool.Get<bool>(0);
        // Only the HasReset flag is stored here, while the tech data itself is left unchanged.
        LocalCache.Gamer.TechData.HasReset = hasReset;
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// 重置科技完成
    /// </summary>
    /// <param name="msg"></param>
    public static void TechResetExcute(Message msg)
    {
        GamerTechData data = SerializationHelper.Deserialize<GamerTechData>(msg.Obj.Get<byte[]>(0));
        // The reset result replaces TechData as a whole, including its BuffList and TechList.
        LocalCache.Gamer.TechData = data;
        MessageHelper.NotifyAll(msg);
    }
}
