/*
 * Keeps LocalCache.Gamer.ReputationData up to date from server messages, then notifies listeners.
 * Query replaces the whole data object and marks it as loaded. The other handlers patch parts of
 * it: reward history, crown ID, per-reputation exp and level, and the unlocked crown list. Those
 * handlers dereference ReputationData, so they expect it to be set already.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

public class ReputationDispatcher
{

    public static void Query(Message msg)
    {
        GamerReputationData reputationData = SerializationHelper.Deserialize<GamerReputationData>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.Gamer.ReputationData = reputationData;
        // Set after the assignment, so it is true on the object just received regardless of what
        // was serialized.
        LocalCache.Gamer.ReputationData.HasData = true;
        MessageHelper.NotifyAll(msg);
    }

    public static void GainReward(Message msg)
    {
        ReputationRewardHistory history = SerializationHelper.Deserialize<ReputationRewardHistory>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.Gamer.ReputationData.HistoryList.Add(history);
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Stores the crown reputation ID from msg.Int[0], replacing the previous one.
    /// </summary>
    public static void CrownChange(Message msg)
    {
        int crownID = CollectionHelper.Get<int>(msg.Int, 0);
        LocalCache.Gamer.ReputationData.CrownReputationID = crownID;

        MessageHelper.NotifyAll(msg);
    }

    public static void GainExp(Message msg)
    {
        int reputationID = CollectionHelper.Get<int>(msg.Int, 0);
        int exp = CollectionHelper.Get<int>(msg.Int, 1);
        int level = CollectionHelper.Get<int>(msg.Int, 2);
        int add = CollectionHelper.Get<int>(msg.Int, 3);
        int changePoint = CollectionHelper.Get<int>(msg.Int, 4);

        // If no entry is found, a new Reputation is created and added to ReputationList, so later
        // updates for this ID find an entry to modify.
        Reputation reputation = ReputationUIHelper.GetReputation(reputationID);
        if (reputation == null)
        {
            reputation = new Reputation() { ReputationID = reputationID, Level = level, Exp = exp };
            LocalCache.Gamer.ReputationData.ReputationList.Add(reputation);
        }
        reputation.Exp = exp;
        reputation.Level = level;

        GameEvent evt = new GameEvent();
        // The event order is reputation, then changePoint (Int[4]), then add (Int[3]). This
        // differs from the order the ints arrive in.
        evt.addArgs(reputation);
        evt.addArgs(changePoint);
        evt.addArgs(add);
        MessageHelper.NotifyAll(msg, evt);
    }

    public static void UnlockCrown(Message msg)
    {
        int crownReputationID = CollectionHelper.Get<int>(msg.Int, 0);

        List<int> list = LocalCache.Gamer.ReputationData.UnlockCrownIDList;
        list.Add(crownReputationID);
        
        // Add then Distinct keeps each ID only once. For example, [2, 5] plus 5 becomes [2, 5, 5]
        // and then [2, 5]. The property ends up holding a new list object.
        LocalCache.Gamer.ReputationData.UnlockCrownIDList = list.Distinct().ToList();

        GameEvent evt = new GameEvent();
        evt.addArgs(crownReputationID);
        MessageHelper.NotifyAll(msg, evt);
    }
}
