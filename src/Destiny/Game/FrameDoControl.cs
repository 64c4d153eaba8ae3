/*
 * Registers itself with the core executor on Start and removes itself on destroy, like
 * DestinyControl. Its Execute, Pause and TimeScale bodies are empty, so the executor's calls
 * change nothing.
 */
using Destiny.Core;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
	public class FrameDoControl : MonoBehaviour, IExecutable
	{
        private List<BattleUnitData> listBattleUnitData;

        private void Start()
        {
            GameControl.Instance.CoreExecutor.AddExecutable(this);
            listBattleUnitData = new List<BattleUnitData>();
        }

        private void OnDestroy()
        {
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }
        }

        /// <summary>
        /// Counts a unit's Delay down by one per call and stops at zero.
        /// </summary>
        private void CreateUnit(BattleUnitData data)
        {
            if (data.Delay > 0)
            {
                data.Delay--;
            }
        }

        private bool pausing = true;

        public bool IsPauseWhenGamePause { get => pausing; set => pausing = value; }

        public virtual void Pause()
        {

        }

        public virtual void Execute(int turn)
        {
        }

        public virtual void TimeScale(float t)
        {

        }
    }
}
