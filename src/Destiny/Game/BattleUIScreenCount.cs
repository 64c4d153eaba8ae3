/*
 * Each turn, shows the current screen number over the battle's total number of screens; SetData
 * fills in the battle name.
 */
using UnityEngine;

namespace Destiny.Game
{
	public class BattleUIScreenCount : MonoBehaviour, IExecutable
	{
		public UILabel LblName;
		public UILabel LblValue;
		private bool isPausingWhenPause = true;

		private void Start()
		{
			// Registration with CoreExecutor is what makes Execute run each turn.
			GameControl.Instance.CoreExecutor.AddExecutable(this);
		}

		void OnDestroy()
		{
			if (GameControl.Instance != null)
			{
				GameControl.Instance.CoreExecutor.RemoveExecutable(this);
			}
		}

		public void SetData()
		{
			LblName.text = BattleCache.GetInstance().BattleName;
		}

        public bool IsPauseWhenGamePause
        {
            get { return this.isPausingWhenPause; }
            set { this.isPausingWhenPause = value; }
        }

        public void Pause()
        { }

        public void Execute(int turn)
		{
			// The integer arithmetic runs before the string concatenation. With CurrentScreen 3,
			// StartScreen 3 and ScreenCount 5, the label reads "2/5".
			LblValue.text = BattleCache.GetInstance().CurrentScreen - BattleCache.GetInstance().StartScreen + 2 + "/" + BattleCache.GetInstance().ScreenCount;
		}

		public void TimeScale(float t)
		{ }
	}
}
