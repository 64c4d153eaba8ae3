/*
 * Toggles game sound from a button. On release it either mutes through SoundManager or restores
 * the volume that AudioListener had at Start, then rereads AudioListener.volume so the on/off
 * sprite shows the real level.
 */
using System;
using UnityEngine;
using Destiny.Game;

public class BattleSoundUI : MonoBehaviour
{
	private ButtonBase btn;
	public UISprite sprite;

	private float volume;
	private float originalVolume;

	void Start()
	{
		btn = base.GetComponent<ButtonBase>();
		btn.PressFunc = new Action<bool>(ClickSoundBtn);

		originalVolume = AudioListener.volume;
		volume = originalVolume;

		ChangeSprite();
	}

	void ChangeSprite()
	{
		if(volume > 0)
		{
			sprite.spriteName = "baz_kai";
		}
		else
		{
			sprite.spriteName = "baz_guan";
		}
	}

	void ClickSoundBtn(bool isDown)
	{
		if(!isDown)
		{
			if(volume > 0)
			{
				SoundManager.Instance.SetSoundVolume(0);
			}
			else
			{
				// If the volume was 0 at Start, unmuting uses 1 so the button can still turn sound
				// on.
				SoundManager.Instance.SetSoundVolume(originalVolume == 0?1: originalVolume);
			}

			volume = AudioListener.volume;

			ChangeSprite();
		}
	}
}
