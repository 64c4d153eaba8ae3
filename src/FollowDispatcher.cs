/*
 * Stores follower replies in LocalCache.Gamer and notifies listeners through
 * MessageHelper.NotifyAll. The query handler sets both the follower data and a separate server
 * follower list. The invite handler only replaces FollowerData.FollowerList, so it relies on a
 * query having set FollowerData.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// 随从调度器
/// </summary>
public static class FollowDispatcher
{
	/// <summary>
	/// 请求数据返回
	/// </summary>
	/// <param name="msg"></param>
	public static void FollowerQuery(Message msg)
	{
		GamerFollowerData followData = SerializationHelper.Deserialize<GamerFollowerData>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
		List<int> followerList = SerializationHelper.Deserialize<List<int>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
		LocalCache.Gamer.FollowerData = followData;
		LocalCache.Gamer.ServerFollowerList = followerList;
		MessageHelper.NotifyAll(msg, null);
	}

	/// <summary>
	/// 发布点将卡弹出
	/// </summary>
	/// <param name="msg"></param>
	public static void FollowerInvite(Message msg)
	{
		int seatNo = CollectionHelper.Get<int>(msg.Int, 0);
		List<int> followerList = SerializationHelper.Deserialize<List<int>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
		LocalCache.Gamer.FollowerData.FollowerList = followerList;
		// The seat number from the first integer is handed to listeners as the event's single
		// argument.
		GameEvent e = new GameEvent();
		e.addArgs(seatNo);
		MessageHelper.NotifyAll(msg, e);
	}
}
