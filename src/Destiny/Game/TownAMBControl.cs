/*
 * Replays the current battle map's background music whenever any window closes. It subscribes in
 * Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

namespace Destiny.Game
{
	public class TownAMBControl : MonoBehaviour
    {
        void Start()
        {
            WindowManager.OnWindowOpenOrClose += OnWindowEvent;
        }

        void OnWindowEvent(WindowType type, bool open)
        {
            if (!open)
            {
                // Plays only when a battle source and its map list exist, and curMapIndex is below
                // the list's count.
                if (BattleCache.GetInstance().CurrentBattleSource != null
                    && BattleCache.GetInstance().CurrentBattleSource.BattleMapList != null
                    && BattleCache.GetInstance().CurrentBattleSource.BattleMapList.Count > BattleCache.GetInstance().curMapIndex)
                {
                    var map = BattleCache.GetInstance().CurrentBattleSource.BattleMapList[BattleCache.GetInstance().curMapIndex];
                    GameControl.Instance.MapControl.PlayMapBGM(map);
                }
            }
        }

        void OnDestroy()
        {
            WindowManager.OnWindowOpenOrClose -= OnWindowEvent;
        }
    }
}
