/*
 * Maintains LocalCache.Gamer.RewardList and RewardHistoryList from server messages. Rewards are
 * added one at a time, and removed either by RewardID or by UniqueID. History records are appended
 * in bulk or counted up one reward at a time. Every handler ends with NotifyAll so listeners see
 * the updated lists.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

public static class RewardDispatcher
{
    public static void AddReward(Message msg)
    {
        Reward reward = SerializationHelper.Deserialize<Reward>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.Gamer.RewardList.Add(reward);
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Each ID removes at most one reward, the first with that RewardID. If RewardList holds two
    /// rewards with ID 7 and the message lists 7 once, one of them stays.
    /// </summary>
    public static void RemoveReward(Message msg)
    {
        List<int> rewardIDList = SerializationHelper.Deserialize<List<int>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        for (int i = 0, n = rewardIDList.Count; i < n; ++i)
        {
            int rewardID = CollectionHelper.Get<int>(rewardIDList, i);
            Reward reward = LocalCache.Gamer.RewardList.Find(t => t.RewardID == rewardID);
            if (reward != null)
                LocalCache.Gamer.RewardList.Remove(reward);
        }
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Unlike RemoveReward, this removes every reward whose UniqueID text equals an entry, compared
    /// after ToString.
    /// </summary>
    public static void RewardRemove_UniqueID(Message msg)
    {
        List<string > listRewardUniqueID = SerializationHelper.Deserialize<List<string >>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        for (int i = 0; i < listRewardUniqueID.Count; ++i)
        {
            LocalCache.Gamer.RewardList.RemoveAll(r=>r.UniqueID.ToString() == listRewardUniqueID[i]);
        }
        MessageHelper.NotifyAll(msg);
    }
    /// <summary>
    /// Every entry in msg.Obj is read as a RewardHistory and appended, with no check against
    /// existing records.
    /// </summary>
    public static void QuestRewardHistory(Message msg)
    {
        for (int i = 0, n = msg.Obj.Count; i < n; ++i)
        {
            LocalCache.Gamer.RewardHistoryList.Add(SerializationHelper.Deserialize<RewardHistory>(CollectionHelper.Get<byte[]>(msg.Obj, i)));   
        }

        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Finds or creates the history for msg.Int[0], then counts one more claim toward both the
    /// daily and the total counters.
    /// </summary>
    public static void AddRewardHistory(Message msg)
    {
        int rewardID = CollectionHelper.Get<int>(msg.Int, 0);

        RewardHistory history = LocalCache.Gamer.RewardHistoryList.Find(rh => rh.RewardID == rewardID);
        if (history == null)
        {
            history = new RewardHistory() { RewardID = rewardID };
            LocalCache.Gamer.RewardHistoryList.Add(history);
        }

        history.DailyNumber += 1;
        history.TotalNumber += 1;

        GameEvent evt = new GameEvent();
        evt.addArgs(rewardID);
        MessageHelper.NotifyAll(msg, evt);
    }

    public static void GetReward(Message msg)
    {
        List<int> rewardIDList = SerializationHelper.Deserialize<List<int>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        MessageHelper.NotifyAll(msg);
    }
}
