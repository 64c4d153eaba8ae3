/*
 * Static pass-throughs that pause and resume play through BattleManager.
 */
using Destiny.Game;
using UnityEngine;

public static class GameManager
{
    public static void PauseOperate()
    {
        Destiny.Game.BattleManager.PauseGame();
    }
    public static void ResumeOperate()
    {
        Destiny.Game.BattleManager.ResumeGame();
    }
}
