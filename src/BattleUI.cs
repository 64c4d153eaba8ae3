/*
 * Battle HUD for pause, resume, exit and the auto-battle toggle. Pausing raises the UI camera
 * depth to 50, shows the pause panel, pauses GameControl and turn adding, saves Time.timeScale
 * into BattleCache.SetTimeScale, then sets it to 0. OnClickContinue undoes each of these steps.
 * Losing app focus or pausing the app calls OnClickPause, and regaining focus or resuming calls
 * OnClickContinue.
 */
using UnityEngine;
using Destiny.Core;
using System;
using Destiny.Game;
using Destiny.Framework;

public class BattleUI : MonoBehaviour
{
	public UISprite Btn_Pause;
	public GameObject PausePanel;
	public UISprite BtnAuto;
	public Camera uiCamera;

	private float originalDepth;
	private bool flag;


	void Start()
	{
        UIEventListener.Get(this.BtnAuto.gameObject).onClick = OnAuto;
        ChangeAutoButton();
        // Captured here so that OnClickContinue can put back the depth that OnClickPause replaces
        // with 50.
        originalDepth = uiCamera.depth;

        // Blackens the auto button when auto-fight is locked or a recording is playing, but only
        // for a non-empty gamer id.
        if (LocalCache.Gamer.GamerID != Guid.Empty.ToString() && (SystemLockHelper.IsSystemLock(SystemType.AutoFight, false) || LocalCache.BattleMode == BattleModeEnum.Record))
        {
            BtnAuto.color = Color.black;
        }
	}

	void OnApplicationPause(bool isPause)
	{
		if (!isPause)
			OnClickContinue();
		else
			OnClickPause();
	}

	void OnApplicationFocus(bool isFocus)
	{
		if (!isFocus)
		{
			OnClickPause();
		}
		else
		{
			OnClickContinue();
		}
	}

	public void OnClickPause(bool showUI = true)
	{
		if (BattleCache.GetInstance().BattleMode == 1)
		{
			return;
		}

		if (LocalCache.BattleMode == BattleModeEnum.Multiple)
		{
			return;
		}

		if (BattleCache.GetInstance().BattleInfo.Type == BattleType.MiJingBattle)
		{
			return;
		}

		if (!Btn_Pause.gameObject.activeInHierarchy)
		{
			return;
		}

		// An already paused game has a scale of 0, so a second pause stops here instead of saving
		// 0, which OnClickContinue would later restore.
		if (Time.timeScale < 0.5f)
		{
			return;
		}

		if (showUI)
		{
			uiCamera.depth = 50;
			PausePanel.SetActive(true);
		}

		GameControl.Instance.GamePause();
		GameControl.Instance.CoreExecutor.StopAddTurn();
		// This must be saved before the scale is zeroed, because it is the value that
		// OnClickContinue restores.
		BattleCache.GetInstance().SetTimeScale = Time.timeScale;
		Time.timeScale = 0f;
	}

	public void OnAuto(GameObject go)
	{
        if (LocalCache.Gamer.GamerID != Guid.Empty.ToString() && SystemLockHelper.IsSystemLock(SystemType.AutoFight, true))
        {
            return;
        }

		if (LocalCache.BattleMode == BattleModeEnum.Record)
		{
			UIManager.ShowMessage(this, TextLocation.GetText("T0032"), false);
			return;
		}

		// Flips the shared auto flag; ChangeAutoButton then swaps the sprite and, when auto is
		// turned on, sends the DestinyStartAuto notification.
		BattleCache.GetInstance().IsAuto = !BattleCache.GetInstance().IsAuto;
		ChangeAutoButton();
	}

	private void ChangeAutoButton()
	{
		if (BattleCache.GetInstance().IsAuto)
		{
			BtnAuto.spriteName = "AutoOn";
			ClientNotifier.GetInstance().Notify<BattleDestinyItem2>(GameLogType.DestinyStartAuto, null);//开启玩家自动释放宿命技开关.
		}
		else
		{
			BtnAuto.spriteName = "AutoOff";
		}
	}

	public void OnClickBtnPause()
	{
        SoundManager.Instance.PauseAllUniqueSound();
		OnClickPause(true);
	}

	/// <summary>
	/// Has no guards: it restores depth and scale from BattleCache.SetTimeScale whether or not
	/// OnClickPause had actually paused.
	/// </summary>
	public void OnClickContinue()
	{
		this.uiCamera.depth = this.originalDepth;
        SoundManager.Instance.ResumeAllUniqueSound();
		Time.timeScale = BattleCache.GetInstance().SetTimeScale;
		this.PausePanel.SetActive(false);
		GameControl.Instance.GameResume();
		GameControl.Instance.CoreExecutor.ResumeAddTurn();
	}

	public void OnClickExit()
	{
		// Restores normal speed before exiting and records the battle as a draw.
		Time.timeScale = 1;
		BattleCache.GetInstance().battleResult.Status = BattleResultStatus.Draw;
		GameControl.Instance.ExitGame();
	}
}
