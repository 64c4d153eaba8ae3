/*
 * A lazily created singleton for void test state. Coin and rank are read from LocalCache, with 0
 * when there is no data. Queries go through the listener stored by Init. The last scene is kept
 * only for Tower or zone scenes. Reset applies the daily reset, and the weekly one too when asked,
 * then resets the registered tower and queries again if the system is unlocked.
 */
using UnityEngine;
using Destiny.Game;
using Destiny;
using Destiny.Framework;

public class VoidTestCache
{
    private static VoidTestCache _instance;

    public static VoidTestCache Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new VoidTestCache();
            }
            return _instance;
        }
    }

    private DataListener _dataListener;

    /// <summary>
    /// Reset later queries through the listener stored here, so Init must run first.
    /// </summary>
    public void Init(DataListener listener)
    {
        _dataListener = listener;
        QueryVoidTest();
    }

    public int Coin
    {
        get
        {
            GamerVoidTestData vt = LocalCache.Gamer.VoidTestData;
            return vt == null ? 0 : vt.Coin;
        }
    }

    private void QueryVoidTest()
    {
        ClientHelper.SendRequest(_dataListener, GameRequestType.VoidTestQuery);
        ShopSource ss = SourceCache<ShopSource>.GetSourceList().Find(s => s.Type == ShopType.VoidTest);
        // Shop id 0 is sent when no shop source has type VoidTest.
        int shopId = ss != null ? ss.ShopID : 0;
        ClientHelper.SendRequest(_dataListener, GameRequestType.ShopQuery, shopId);
    }

    public bool CheckFloorIsTop(int floor)
    {
        // Any floor at or above GlobalVar.VoidTestMaxFloor counts as the top.
        return floor >= GlobalVar.VoidTestMaxFloor;
    }

    public string lastSceneName;

    public void SetLastScene()
    {
        string sceneName = LoadManager.LastScene;
        // Any other scene leaves lastSceneName unchanged.
        if (sceneName == UnityHelper.EnumToString(SceneType.Tower) || sceneName.IndexOf("Zone") != -1)
        {
            lastSceneName = sceneName;
        }
    }

    public int CurentRank
    {
        get
        {
            GamerVoidTestData vt = LocalCache.Gamer.VoidTestData;
            return vt == null ? 0 : vt.CurRank;
        }
    }

    public VoidTower VoidTowerInstance;

    public void Reset(bool isVoidTestWeekly)
    {
        if (LocalCache.Gamer.VoidTestData != null)
        {
            LocalCache.Gamer.VoidTestData.DailyReset();
            if (isVoidTestWeekly)
            {
                LocalCache.Gamer.VoidTestData.WeeklyReset();
            }
        }

        if (VoidTowerInstance != null)
        {
            VoidTowerInstance.Reset();
        }

        if (!SystemLockHelper.IsSystemLock(SystemType.VoidTest, false))
        {
            QueryVoidTest();
        }
    }
}
