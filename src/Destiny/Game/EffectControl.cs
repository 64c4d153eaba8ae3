/*
 * Lowers effect quality while the game runs at double speed or faster and restores it afterwards.
 * Every 30th frame Update decides: outside the story state it switches to Low when Time.timeScale
 * is at least 2, and restores once speed drops and the game is not paused; in the story state, or
 * with no GameControl, it restores any pending change. hasChanged and PreEffectLevel record that a
 * switch was made and which level to return to.
 */
using Destiny.Game;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    ///     效果特效控制
    /// </summary>
    public class EffectControl : MonoBehaviour
    {
        private EffectLevelType PreEffectLevel;
        private bool hasChanged;

        private void Update()
        {
            // Checks only on every 30th frame, not every frame.
            if (Time.frameCount%30 != 0)
                return;
            if (GameControl.Instance != null && GameControl.Instance.state != GameState.Story)
                ChangeLevel();
            else
            {
                if (hasChanged)
                    RecoverLevel();
            }
        }

        private void ChangeLevel()
        {
            if (Time.timeScale >= 2.0f)
            {
                // The hasChanged guard keeps PreEffectLevel from being overwritten with Low on
                // later checks.
                if (!hasChanged)
                    ChangeLevelToLow();
            }
            else if (CanRecoverInBattle())
            {
                RecoverLevel();
            }
        }

        private bool CanRecoverInBattle()
        {
            // While paused, the lowered level is kept even when speed has dropped.
            return !GameControl.Instance.GameIsPausing() && hasChanged;
        }

        private void ChangeLevelToLow()
        {
            EffectLevelType type = EffectManager.GetEffectLevel();
            // If the level is already Low, nothing is recorded and hasChanged stays false, so
            // nothing will be restored later.
            if (type != EffectLevelType.Low)
            {
                PreEffectLevel = type;
                EffectManager.SetEffectLevel(EffectLevelType.Low);
                hasChanged = true;
            }
        }

        private void RecoverLevel()
        {
            EffectManager.SetEffectLevel(PreEffectLevel);
            hasChanged = false;
        }
    }
}
