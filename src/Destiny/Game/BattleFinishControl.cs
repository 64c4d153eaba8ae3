using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// The battle scene's part that ends the battle.
    /// </summary>
    public class BattleFinishControl : MonoBehaviour
    {
        // The battle rule has set the result: leave the battle, which sends it (GameControl.ExitGame).
        public void BattleFinishWin()
        {
            GameControl.Instance.ExitGame();
        }

        public void BattleFinishLose()
        {
            GameControl.Instance.ExitGame();
        }
    }
}
