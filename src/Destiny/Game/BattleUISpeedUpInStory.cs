/*
 * Speed toggle for story scenes. A click flips LocalCache.EnableSpeedUp and saves it per gamer.
 * Each frame during an unfinished story, Update sets Time.timeScale to curSpeed × StoryTimeScale.
 * Otherwise SpeedDown restores the battle scale, but only once until ChangeSpeed next changes the
 * scale.
 */
using UnityEngine;
using Destiny.Game;

namespace Destiny.Game
{
	public class BattleUISpeedUpInStory : MonoBehaviour
	{
		public UISprite SpriteSpeed;

		private float speedUp = 2f;//2倍速

		private float curSpeed;//当前速度

		void Start()
		{
			UIEventListener.Get(this.SpriteSpeed.gameObject).onClick = OnClickSpeedUp;
			curSpeed = 1;
			LoadSpeedUpSetting();
			ChangeSprite();
		}

		/// <summary>
		/// Makes SpeedDown act once per exit from story speed, so it does not overwrite
		/// Time.timeScale on every frame.
		/// </summary>
		private bool speedDown;

        void Update()
        {
            if (LocalCache.Gamer.GamerID == System.Guid.Empty.ToString())
            {
                return;
            }

            if (!GameControl.Instance.LoadFinished)
            {
                return;
            }

            if (LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                return;
            }

            // A decided battle forces normal speed.
            if (BattleRuleManager.Instance.isWin != 0)
            {
                SpeedDown();
                return;
            }

            if (BattleCache.GetInstance().BattleMode == 1 || BattleCache.GetInstance().isNoBattleMode)
            {
                if (BattleHelper.IsShowNGUI())
                {
                    SpeedDown();
                    return;
                }
            }

            // While paused, Time.timeScale is left alone.
            if (GameControl.Instance.GameIsPausing())
            {
                return;
            }

            if (GameControl.Instance.state == GameState.Story && BattleRuleManager.Instance.isWin == 0)
            {
                ChangeCurSpeed();
                ChangeSpeed();
                ChangeSprite();
            }
            else
            {
                SpeedDown();
            }
        }

		private void SpeedDown()
		{
			if (speedDown)
			{
				return;
			}

			speedDown = true;

			// BattleMode 1 always returns to 1; other modes return to the cached BattleTimeScale.
			if (BattleCache.GetInstance().BattleMode == 1)
			{
				Time.timeScale = 1f;
			}
			else
			{
				Time.timeScale = BattleCache.GetInstance().BattleTimeScale;
			}
		}

		void ChangeSpeed()
		{
			float speed = this.curSpeed * BattleCache.GetInstance().StoryTimeScale;

			// Only a real change clears speedDown. For example, with speed-up on and
			// StoryTimeScale 1, the scale becomes 2 once.
			if (Time.timeScale != speed)
			{
				Time.timeScale = speed;

				speedDown = false;
			}
		}

		void OnClickSpeedUp(GameObject go)
		{
			LocalCache.EnableSpeedUp = !LocalCache.EnableSpeedUp;
			SaveSpeedUpSetting();

			ChangeSprite();
			// The sprite and curSpeed update at once; Time.timeScale follows on the next story
			// frame.
			ChangeCurSpeed();
		}

		void ChangeCurSpeed()
		{
			if (LocalCache.EnableSpeedUp)
			{
				curSpeed = speedUp;
			}
			else
			{
				curSpeed = 1f;
			}
		}

		void ChangeSprite()
		{
			if (LocalCache.EnableSpeedUp)
			{
				if (SpriteSpeed.spriteName != "speed_on")
				{
					SpriteSpeed.spriteName = "speed_on";
				}
			}
			else
			{
				if (SpriteSpeed.spriteName != "speed_off")
				{
					SpriteSpeed.spriteName = "speed_off";
				}
			}
		}

		private void SaveSpeedUpSetting()
		{
			int value = LocalCache.EnableSpeedUp ? 1 : 0;
			LocalStorage.Save<int>(LocalStorageType.SpeedUpSetting, value, LocalCache.Gamer.GamerID);
		}

		private void LoadSpeedUpSetting()
		{
			int value = 0;
			// With no saved key, speed-up starts off.
			if (LocalStorage.HasKey(LocalStorageType.SpeedUpSetting, LocalCache.Gamer.GamerID))
			{
				value = (int)LocalStorage.Load<int>(LocalStorageType.SpeedUpSetting, LocalCache.Gamer.GamerID);
			}
			LocalCache.EnableSpeedUp = (value == 1);
		}

    }
}
