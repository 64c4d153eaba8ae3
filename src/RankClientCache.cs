/*
 * Keeps the local gamer's cached leaderboards current on the client by merging the gamer's own
 * values, or a guild's, into each ladder list. Every Renew method builds a row with a Guid key,
 * then either updates the matching row in place or appends it. It then orders by CompareValue
 * descending, keeps the top 100 and passes the result to SortLadder, which assigns Rank and
 * PreviousRank. The ToLadderDisplay helpers build the display snapshot stored with each row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Destiny.Game;
using Destiny.Framework;




/// <summary>
/// 排行榜客户端缓存处理
/// </summary>
public static class RankClientCache
{
	/// <summary>
	/// 刷新冒险之路排行榜
	/// </summary>
	/// <param name="gamer"></param>
	public static void RenewLevelLadder(this LocalGamer gamer)
	{
		// The list is changed in place by Add and row updates, then replaced by a new list, so
		// anyone still holding the old reference sees those changes but not the new order or
		// trimming.
		List<LevelLadder> list = gamer.LadderData.LevelLadderList;
		// new Guid throws a FormatException when GamerID is not a valid Guid string; nothing here
		// catches it, and the ladder stays untouched because the row is built before anything is
		// added.
		LevelLadder mLadder = new LevelLadder {
			Key = new Guid(gamer.GamerID),
			Display = gamer.ToLadderDisplay(),
			Level = gamer.Level,
			CompareValue = gamer.Level
		};
		// Rows match on Key alone; for a gamer already listed only Level and CompareValue change,
		// and the stored Display stays as it was first built.
		LevelLadder oldValue = list.Find((LevelLadder t) => t.Key == mLadder.Key);
		if (oldValue != null)
		{
			oldValue.Level = mLadder.Level;
            oldValue.CompareValue = mLadder.CompareValue;
		}
		else
		{
			list.Add(mLadder);
		}
		// OrderByDescending is stable, so rows with equal CompareValue keep list order and an
		// appended row sorts after existing ties. Example: with 100 rows whose lowest value is 12,
		// a new row of 12 lands at position 101 and is dropped by Take(100), while a new row of 13
		// pushes the old 12 out.
		list = list.OrderByDescending<LevelLadder, long>(l => l.CompareValue).Take(100).ToList();
		gamer.LadderData.LevelLadderList = list.SortLadder<LevelLadder>();
	}
	/// <summary>
	/// 刷新战斗力排行榜
	/// </summary>
	/// <param name="gamer"></param>
	public static void RenewFightingLadder(this LocalGamer gamer)
	{
		List<FightingLadder> list = gamer.LadderData.FightingLadderList;
		// Any exception in the block, including one from a bad GamerID, is swallowed, so the
		// fighting ladder simply keeps its previous state.
		try
		{
		    FightingLadder mLadder = new FightingLadder
		                                 {
		                                     Key = new Guid(gamer.GamerID),
		                                     Display = gamer.ToLadderDisplay(),
		                                     Fighting = gamer.Fighting,
		                                     CompareValue = gamer.Fighting
		                                 };
		    FightingLadder oldValue = list.Find((FightingLadder t) => t.Key == mLadder.Key);
		    if (oldValue != null)
		    {
		        oldValue.Fighting = mLadder.Fighting;
		        oldValue.CompareValue = mLadder.CompareValue;
		    }
		    else
		    {
		        list.Add(mLadder);
		    }
		    list = list.OrderByDescending(l => l.CompareValue).Take(100).ToList();
		    gamer.LadderData.FightingLadderList = list.SortLadder<FightingLadder>();
        }
		catch
		{ 
		}
	}

	/// <summary>
	/// 刷新虚空之路排行榜
	/// </summary>
	/// <param name="gamer"></param>
	public static void RenewVoidTestLadder(this LocalGamer gamer)
	{
        List<VoidTestLadder> list = gamer.LadderData.ListVoidLadders;
		// No row can be built without void-test data, since Floor, TotalStar and the score all
		// come from it.
		if (gamer.VoidTestData == null)
			return;
		// CompareValue comes from GetRankScore rather than from Floor or TotalStar, so ordering
		// follows that score while the row still shows both.
		VoidTestLadder updateLadder = new VoidTestLadder {
			Key = new Guid(gamer.GamerID),
			Display = gamer.ToLadderDisplay(),
			Floor = gamer.VoidTestData.Floor,
			TotalStar = gamer.VoidTestData.TotalStar,
			CompareValue = gamer.VoidTestData.GetRankScore()
		};
		VoidTestLadder oldValue = list.Find((VoidTestLadder t) => t.Key == updateLadder.Key);
		if (oldValue != null)
		{
			oldValue.Floor = updateLadder.Floor;
			oldValue.TotalStar = updateLadder.TotalStar;
			oldValue.CompareValue = updateLadder.CompareValue;
		}
		else
		{
			list.Add(updateLadder);
		}
		list = list.OrderByDescending(l => l.CompareValue).Take(100).ToList();
		gamer.LadderData.ListVoidLadders = list.SortLadder<VoidTestLadder>();
	}
    /// <summary>
    /// 刷新竞技场排行
    /// </summary>
    /// <param name="gamer"></param>
    public static void RenewRankingMatchLadder(this LocalGamer gamer)
    {
		//长连接未登陆之前 先进入了排名对战
		if (string.IsNullOrEmpty(gamer.GamerID))
			return;
        List<RankingMatchLadder> list = gamer.LadderData.ListRankingMatchLadders;
        // Score serves both as the shown value and as the sort key.
        RankingMatchLadder updateLadder = new RankingMatchLadder
        {
            Key = new Guid(gamer.GamerID),
            Display = gamer.ToLadderDisplay(),
            Score = gamer.RankingMatchData.Score,
            CompareValue = gamer.RankingMatchData.Score
        };
        RankingMatchLadder oldValue = list.Find((RankingMatchLadder t) => t.Key == updateLadder.Key);
        if (oldValue != null)
        {
            oldValue.Score = updateLadder.Score;
            oldValue.CompareValue = updateLadder.CompareValue;
        }
        else
        {
            list.Add(updateLadder);
        }
        list = list.OrderByDescending(l => l.CompareValue).Take(100).ToList();
        gamer.LadderData.ListRankingMatchLadders = list.SortLadder<RankingMatchLadder>();
    }

    public static void RenewStoneNumberLadder(this LocalGamer gamer)
    {
        // The count of distinct stones is read once and used as both Number and CompareValue.
        int number = PetUIHelper.GetDifferentStoneNumber(gamer);
        List<StoneNumberLadder> list = gamer.LadderData.ListStoneLadders;
        StoneNumberLadder updateLadder = new StoneNumberLadder
        {
            Key = new Guid(gamer.GamerID),
            Display = gamer.ToLadderDisplay(),
            Number = number,
            CompareValue = number
        };
        StoneNumberLadder oldValue = list.Find((StoneNumberLadder t) => t.Key == updateLadder.Key);
        if (oldValue != null)
        {
            oldValue.Number = updateLadder.Number;
            oldValue.CompareValue = updateLadder.CompareValue;
        }
        else
        {
            list.Add(updateLadder);
        }
         list = list.OrderByDescending(l => l.CompareValue).Take(100).ToList();
         gamer.LadderData.ListStoneLadders = list.SortLadder<StoneNumberLadder>();
    }
	
	 /// <summary>
    /// 刷新公会排行
    /// </summary>
    /// <param name="guild"></param>
    public static void RenewGuildFightingLadder(this GuildDetailDisplay guild)
    {
        // Guild rows live in the cached gamer's ladder data, not on the guild object, and are
        // keyed by GuildID directly rather than by a parsed GamerID.
        List<GuildLevelLadder> list = LocalCache.Gamer.LadderData.ListGuildLadders;
        GuildLevelLadder updateLadder = new GuildLevelLadder
        {
            Key = guild.GuildID,
            CompareValue = guild.Exp,
			Display = guild.ToLadderDisplay()
        };
        // Unlike the gamer ladders, an existing guild row also gets a fresh Display, so name,
        // icon, level and member counts stay current; the ranking value is Exp.
        GuildLevelLadder oldValue = list.Find((GuildLevelLadder t) => t.Key == updateLadder.Key);
        if (oldValue != null)
        {
			oldValue.Display=updateLadder.Display;
            oldValue.CompareValue = updateLadder.CompareValue;
        }
        else
        {
            list.Add(updateLadder);
        }
        list = list.OrderByDescending(l => l.CompareValue).Take(100).ToList();
        // SortLadder recomputes Rank and keeps the earlier Rank as PreviousRank for each guild row.
        LocalCache.Gamer.LadderData.ListGuildLadders = list.SortLadder<GuildLevelLadder>();
    }
	
	/// <summary>
	/// Copies the guild fields shown on a ladder row into a new display object.
	/// </summary>
	private static GuildLadderDisplay ToLadderDisplay(this GuildDetailDisplay guild)
	{
        return new GuildLadderDisplay {
            GuildName = guild.GuildName,
			Fighting=guild.Fighting,
            Icon = guild.Icon,
            Level = guild.Level,
			MaxMemberNumber=guild.MaxMemberNumber,
			MemberNumber=guild.MemberNumber
        };
	}
	
	/// <summary>
	/// Builds a new snapshot of the gamer for a ladder row; GuildName is always left empty here,
	/// and VIPData must be non-null or reading its Level throws.
	/// </summary>
	public static GamerLadderDisplay ToLadderDisplay(this LocalGamer gamer)
	{
		return new GamerLadderDisplay { 
			  GamerName = gamer.GamerName,
              GuildName=string.Empty,
              Level = gamer.Level,
              VIPLevel = gamer.VIPData.Level,
              HeadIndex = gamer.Avatar, 
              Fighting = gamer.Fighting,
              AvatarAura = gamer.AvatarAura
		};
	}
	
	/// <summary>
	/// 排行榜排序
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="list"></param>
	/// <returns></returns>
	public static List<T> SortLadder<T>(this List<T> list) where T : ILadder
	{
		// SortLadder orders and trims on its own, so it yields a correct top 100 even for an
		// unsorted list; the callers' earlier sort does not change its result.
		List<T> resultLadder = list.OrderByDescending( l => l.CompareValue).Take(100).ToList();
		int i = 0;
		int count = resultLadder.Count;
		while (i < count)
		{
			T ladder = resultLadder[i];
			// PreviousRank takes whatever Rank the row held before this call, so a newly added row
			// carries its initial Rank across. Ties get distinct ranks by list order: values 80,
			// 80, 50 become ranks 1, 2, 3.
			ladder.PreviousRank = ladder.Rank;
			ladder.Rank = i + 1;
			i++;
		}
		return resultLadder;
	}
        
	
}
