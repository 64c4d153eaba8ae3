/*
 * Keeps one shared instance that sends the batch of leaderboard requests and limits how often they
 * go out using the NeedQuery flag. Init stores the listener that every request reports to, then
 * calls QueryLadder. QueryLadder clears the flag and always requests the fighting, level and stone
 * ladders. It requests the arena, guild, void test and ranking-match data only when that system is
 * not locked. It then schedules renewRankData to set the flag again after a 300 timeout, so calls
 * made before then return without sending anything.
 */
using Destiny;
using Destiny.Game;
using Destiny.Framework;


public class RankCache
{
    private static RankCache _instance;
    public static RankCache Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RankCache();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Passed to every SendRequest and stays null until Init runs.
    /// </summary>
    private DataListener _dataListener;
    public bool NeedQuery = true; //需要刷新排行榜

    public void Init(DataListener listener)
    {
        this._dataListener = listener;
        QueryLadder();
    }

    private void renewRankData()
    {
        NeedQuery = true;
    }

    public void QueryLadder()
    {
        if (!NeedQuery)
            return;
        // Cleared before sending so that repeat calls return early until renewRankData fires.
        NeedQuery = false;

        ClientHelper.SendRequest(_dataListener, GameRequestType.QueryLadder, new object[] { ((int)LadderType.Fighting).ToInt() });
        ClientHelper.SendRequest(_dataListener, GameRequestType.QueryLadder, new object[] { ((int)LadderType.Level).ToInt() });

        if (!SystemLockHelper.IsSystemLock(SystemType.Arena, false))
        {
            ClientHelper.SendRequest(_dataListener, GameRequestType.ArenaRankQuery, new object[] { 0 });
            ClientHelper.SendRequest(_dataListener, GameRequestType.ArenaRankQuery, new object[] { 1 });
            // The arena rank queries pass 0 and 1, and the arena profile itself is requested only
            // while it is not cached.
            if (LocalCache.Gamer.ArenaData == null)
            {
                ClientHelper.SendRequest(_dataListener, GameRequestType.ArenaQuery);
            }
        }
        if (!SystemLockHelper.IsSystemLock(SystemType.Guild, false))
        {
            ClientHelper.SendRequest(_dataListener, GameRequestType.QueryLadder, new object[] { ((int)LadderType.Guild).ToInt() });
        }
        if (!SystemLockHelper.IsSystemLock(SystemType.VoidTest, false))
        {
            ClientHelper.SendRequest(_dataListener, GameRequestType.QueryLadder, new object[] { ((int)LadderType.VoidTest).ToInt() });
        }
        ClientHelper.SendRequest(_dataListener, GameRequestType.QueryLadder, new object[] { ((int)LadderType.StoneNumber).ToInt() });
        if (!SystemLockHelper.IsSystemLock(SystemType.RankingGame, false))
        {
            ClientHelper.SendRequest(_dataListener, GameRequestType.QueryLadder, new object[] { ((int)LadderType.RankingMatch).ToInt() });
        }
        TimerManager.AddTimeOutDo(300, renewRankData);
    }
}
