/*
 * Slider callbacks for sound and music volume. Each one saves an integer percent through
 * LocalStorage, applies the raw 0..1 value to SoundManager, and shows the off sprite at 0.
 */
using UnityEngine;
using Destiny.Game;

namespace Destiny.Game
{
	public class BattleUISetVolume : MonoBehaviour
	{
		public UISprite SpriteBtn;

		public void OnChangeSoundVolum()
		{
			// UIProgressBar.current is the slider firing this callback. The cast truncates, so
			// 0.009 is saved as 0 and shows the off sprite, while 0.009 is still applied.
			int valume = (int)(UIProgressBar.current.value * 100);
			LocalStorage.Save<int>(LocalStorageType.SoundSetting, valume);
            SoundManager.Instance.SetSoundVolume(UIProgressBar.current.value);

			if (valume == 0)
			{
				SpriteBtn.spriteName = "button_voice_off";
			}
			else
			{
				SpriteBtn.spriteName = "button_voice_on";
			}
		}

		public void OnChangeMusicVolum()
		{
			int volume = (int)(UIProgressBar.current.value * 100);
			LocalStorage.Save<int>(LocalStorageType.MusicSetting, volume);
            SoundManager.Instance.SetMusicVolume(UIProgressBar.current.value);

			if (volume == 0)
			{
				SpriteBtn.spriteName = "button_voice_off";
			}
			else
			{
				SpriteBtn.spriteName = "button_voice_on";
			}

		}
	}
}
