/*
 * Opens a tower room and waits until it is open. Execute parses the room type from param1 and a
 * tag from param2, creates a watcher object that persists across loads, and calls
 * TowerManager.OpenRoom. Update then polls every frame until the "Tower" level is loaded and the
 * room reports open; it then destroys the watcher and posts a NoviceEvent.
 */
using UnityEngine;

namespace Destiny.Game.Novice
{
    /// <summary>
    /// Tower场景的时候判定自己是否存活决定
    /// </summary>
    public class NoviceJumpToTowerRoom : MonoBehaviour
    {
        public TowerRoomType WinType;

        public int Tag;

        public static void Execute(string param1, string param2, string param3, string param4)
        {
            NoviceJumpToTowerRoom c = new GameObject().AddComponent<NoviceJumpToTowerRoom>();
            c.WinType = (TowerRoomType)System.Enum.Parse(typeof(TowerRoomType), param1);
            c.Tag = int.Parse(param2);


            // DontDestroyOnLoad keeps the watcher alive across the scene load into Tower, so
            // Update can still see the room open.
            UnityEngine.Object.DontDestroyOnLoad(c.gameObject);

            TowerManager.OpenRoom(c.WinType, c.Tag);
        }
        void Update()
        {
            if (LoadManager.loadedLevelName == "Tower")
            {
                if (TowerManager.IsRoomOpened(WinType))
                {
                    Destroy(this.gameObject);
                    ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
                }
            }
        }
    }
}
