/*
 * Warns the player when network messages stop arriving during a battle. RecordNetMessageTime is
 * called when a message arrives, and Update also calls CheckTime every frame. CheckTime turns the
 * length of the silence into one of the state codes, and Update fades SpriteMsg in (1 to 2) or out
 * (3 to 0). On timeout (4) it hides SpriteMsg and opens an exit confirmation. Instance creates the
 * UI through BattleUIFactory on first access.
 */
using System;
using UnityEngine;
using Destiny.Game;

namespace Destiny.Game
{
	/// <summary>
	/// 战斗中连接状态
	/// </summary>
	public class BattleSignalUI : MonoBehaviour
	{
		private static BattleSignalUI _instance;
		public static BattleSignalUI Instance
		{
			get
			{
				if(_instance == null)
				{
					var ui = BattleUIFactory.CreateBattleUI(BattleUIEnum.Signal, Vector3.zero, string.Empty, 0, 0, null, null);
					_instance = ui.GetComponent<BattleSignalUI>();
				}
				return _instance;
			}
		}

		public
		UILabel LabelMessage;

		public
		UISprite SpriteMsg;

		public
		UITable TableContainer;

		/// <summary>
		/// 0,无操作
		/// 1，显示
		/// 2,主动探查
		/// 3,隐藏
		/// 4, 超时
		/// </summary>
		private int state;

		const float alphaStep = 1f;

		private float lastReceiveTime;
		private float lastReconnectTime;

		void Awake()
		{
			SpriteMsg.alpha = 0;
		}

		void Start()
		{
			state = 0;

			LabelMessage.text = TextLocation.GetText("T0038");

			TableContainer.Reposition();
		}

		public void RecordNetMessageTime()
		{
			// The first message only starts the clock; 0 means no message has been recorded yet.
			if(lastReceiveTime == 0)
			{
				lastReceiveTime = Time.realtimeSinceStartup;
			}
			else
			{
				CheckTime();
			
				lastReceiveTime = Time.realtimeSinceStartup;
			}
		}

		private void CheckTime()
		{
			// After the battle ends, without GameControl, or during story, any warning that is
			// shown or fading fades out.
			if(BattleRuleManager.Instance.isWin != 0 || GameControl.Instance == null || GameControl.Instance.state == GameState.Story)//战斗结束
			{
				if(state != 0)
				{
					state = 3;
				}
			}
			else if(Time.realtimeSinceStartup - lastReceiveTime > 30)
			{
				// Past 30 seconds, the timeout is raised only once the warning has fully faded in
				// (state 2).
				if(state == 2)
				{
					state = 4;
				}
			}
			else if(Time.realtimeSinceStartup - lastReceiveTime > 5)
			{
				if(state != 2)
				{
					state = 1;
				}
				// Notes when the silence was last seen; the gap itself keeps growing, so the warning
				// stays and the 30-second check is reached if no message comes.
				lastReconnectTime = Time.realtimeSinceStartup;
			}
			else
			{
				// A recent message clears a warning that is shown or fading in. For example, a 6
				// second gap gives state 1, about one second later state 2, and at 31 seconds
				// state 4.
				if(state == 1 || state == 2)
				{
					state = 3;
				}
			}
		}

		void ShowExitConfirm()
		{
			Confirm.Show(TextLocation.GetText("T0038"), TextLocation.GetText("T0041"), new Action(ConfirmExit), new Action(CancelExit), string.Empty, string.Empty);
		}

		private void ConfirmExit()
		{
			if(GameControl.Instance != null)
			{
				GameControl.Instance.ExitWithoutRequest();
			}
		}

		private void CancelExit()
		{
			// Restarting the clock clears the warning on the next check, and a new 30 second
			// silence is needed before asking again.
			lastReceiveTime = Time.realtimeSinceStartup;
		}

		void Update()
		{
			switch(state)
			{
				case 1:
					// At 1 alpha per second the fade takes about one second of scaled time, so it
					// runs faster while the game is sped up.
					SpriteMsg.alpha += alphaStep * Time.deltaTime;
					if(SpriteMsg.alpha >= 1)
					{
						SpriteMsg.alpha = 1;

						state = 2;
					}
					break;
				case 3:
					SpriteMsg.alpha -= alphaStep * Time.deltaTime;
					if(SpriteMsg.alpha <= 0)
					{
						SpriteMsg.alpha = 0;
						state = 0;
					}
					break;
				case 4:
					SpriteMsg.alpha = 0;
					ShowExitConfirm();
					state = 0;
					break;
			}

			CheckTime();
		}
	}
}
