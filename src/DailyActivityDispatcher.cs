/*
 * Applies daily-activity replies to LocalCache.Gamer.DailyActivityData, then passes the same
 * message to MessageHelper.NotifyAll with no event. The query handler replaces the whole object.
 * The other handlers change fields on it, so they depend on a query having set it first.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// 日常活动调度器
/// </summary>
public static class DailyActivityDispatcher
{
	public static void DailyActivityQuery(Message msg)
	{
		GamerDailyActivityData data = SerializationHelper.Deserialize<GamerDailyActivityData>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
		LocalCache.Gamer.DailyActivityData = data;
		MessageHelper.NotifyAll(msg, null);
	}

	public static void DailyActivityRewardRenew(Message msg)
	{
		List<DailyActivityReward> rewardList = SerializationHelper.Deserialize<List<DailyActivityReward>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
		LocalCache.Gamer.DailyActivityData.RewardList = rewardList;
		MessageHelper.NotifyAll(msg, null);
	}

	public static void DailyActivityDailyBuffRenew(Message msg)
	{
		// The first integer is cast to the buff enum and the second is taken as the buff level.
		DailyActivityBuffType buffType = (DailyActivityBuffType)CollectionHelper.Get<int>(msg.Int, 0);
		int buffLevel = CollectionHelper.Get<int>(msg.Int, 1);
		LocalCache.Gamer.DailyActivityData.BuffType = buffType;
		LocalCache.Gamer.DailyActivityData.BuffLevel = buffLevel;
		MessageHelper.NotifyAll(msg, null);
	}

	public static void DailyActivityQuestComplete(Message msg)
	{
		int id = CollectionHelper.Get<int>(msg.Int, 0);
		int group = CollectionHelper.Get<int>(msg.Int, 1);
		DailyActivityReward dailyReward = SerializationHelper.Deserialize<DailyActivityReward>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
		// A completion whose activity ID differs from the cached one is dropped, and no listener
		// is notified.
		if (LocalCache.Gamer.DailyActivityData.DailyActivityID != id)
		{
			return;
		}
		// Find returns only the first entry with this group. If there is none, nothing is cleared.
		DailyActivityProgress progress = LocalCache.Gamer.DailyActivityData.ProgressList.Find(t =>
		{
			return t.Group == group;
		});
		if (progress != null)
		{
			progress.ObjectiveList.Clear();
		}
		// A reward with RewardID 0 is not stored, but listeners are still notified.
		if (dailyReward.RewardID != 0)
		{
			LocalCache.Gamer.DailyActivityData.RewardList.Add(dailyReward);
		}
		MessageHelper.NotifyAll(msg, null);
	}
}
