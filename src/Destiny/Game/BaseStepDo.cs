/*
 * Base for story steps that need per-frame work: a subclass calls AddExecute to register with the
 * core executor, receives DoPerFrame on each Execute call, and calls Dispose to unregister.
 */
using UnityEngine;

namespace Destiny.Game
{
	public class BaseStepDo : IExecutable {
		
		protected void AddExecute() {
			GameControl.Instance.CoreExecutor.AddExecutable (this, false);
		}
		
		protected void Dispose() {
			if(GameControl.Instance != null) {
				GameControl.Instance.CoreExecutor.RemoveExecutable (this);
			}
		}
		
		protected virtual void DoPerFrame() {
			
		}
		
		bool pausing;
		
		public bool IsPauseWhenGamePause {
			get { return pausing; }
			set { pausing = value; }
		}
		
		public void Pause () {
			
		}
		
		public void Execute (int turn) {
			DoPerFrame();
		}
		
		public void TimeScale (float t) {
		}
	}
}
