/*
 * Drives a 2x battle speed toggle. Time.timeScale is set to 1 or 2 and copied into
 * BattleCache.SetTimeScale. The player's choice is kept in StoryTimeScale when UnLock is set, or
 * in BattleTimeScale otherwise. OnEnable and Update reapply speed-up whenever the kept value is
 * above the current one, Update returns to normal speed once isWin is nonzero, and OnDisable
 * always restores speed 1. In Multiple battle mode SpeedUp returns without changing anything.
 */
using System;
using UnityEngine;
using Destiny.Game;

public class BattleSpeedUpUI : MonoBehaviour
{
	private UISprite sprite;
	private ButtonBase btn;
    private bool isSpeedUp;
    public bool UnLock = false;

    public string SpeedOffSpriteName;

    public string SpeedOnSpriteName;

	void Awake()
	{
		sprite = base.GetComponent<UISprite>();
		btn = base.GetComponent<ButtonBase>();
	}

	void Start()
	{
		btn.PressFunc = new Action<bool>(Click);

        isSpeedUp = false;

        // A black sprite marks the toggle as unavailable, either because the feature is locked or
        // because of Multiple mode. UnLock bypasses both checks.
        if (!UnLock && (SystemLockHelper.IsSystemLock(SystemType.BattleSpeedUp, false) || LocalCache.BattleMode == BattleModeEnum.Multiple))
        {
            sprite.color = Color.black;
        }
        else
        {
            sprite.color = Color.white;

            UIHelper.SetIcon(sprite, SpeedOffSpriteName, SpeedOffSpriteName, 0, 0);
        }
        // Unity has already run OnEnable before Start. Calling it again after resetting
        // SetTimeScale to 1 compares the kept speed against a known baseline.
        BattleCache.GetInstance().SetTimeScale = 1;

        OnEnable();
	}

	void OnEnable()
	{
        if (UnLock)
        {
            if (BattleCache.GetInstance().StoryTimeScale > BattleCache.GetInstance().SetTimeScale)
            {
                SpeedUp();
            }
        }
        else
        {
            if (BattleCache.GetInstance().BattleTimeScale > BattleCache.GetInstance().SetTimeScale)
            {
                SpeedUp();
            }
        }
	}

    void OnDisable()
    {
        SpeedDown();
    }

	void SpeedDown()
	{
		Time.timeScale = 1;
        BattleCache.GetInstance().SetTimeScale = Time.timeScale;
        isSpeedUp = false;

        UIHelper.SetIcon(sprite, SpeedOffSpriteName, SpeedOffSpriteName, 0, 0);
	}

	void SpeedUp()
	{
        if(LocalCache.BattleMode == BattleModeEnum.Multiple)
        {
            return;
        }

		Time.timeScale = 2;
        BattleCache.GetInstance().SetTimeScale = Time.timeScale;
        isSpeedUp = true;
        UIHelper.SetIcon(sprite, SpeedOnSpriteName, SpeedOnSpriteName, 0, 0);
	}

    void Update()
    {
        // Once the battle is decided, speed drops to 1 and is not reapplied.
        if (BattleRuleManager.Instance.isWin != 0)
        {
            if (isSpeedUp)
            {
                SpeedDown();
            }
            return;
        }

        if (UnLock)
        {
            if (BattleCache.GetInstance().StoryTimeScale > BattleCache.GetInstance().SetTimeScale)
            {
                SpeedUp();
            }
        }
        else
        {
            if (BattleCache.GetInstance().BattleTimeScale > BattleCache.GetInstance().SetTimeScale)
            {
                SpeedUp();
            }
        }
    }

    void Click(bool isDown)
    {
        if (!isDown)
        {
            // While locked, nothing toggles. The current speed is still written back below.
            if (!UnLock && SystemLockHelper.IsSystemLock(SystemType.BattleSpeedUp, true))
            {
            }
            else if (LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                UIManager.ShowMessage(this, TextLocation.GetText("T0033"), false);
            }
            else if (isSpeedUp)
            {
                SpeedDown();
            }
            else
            {
                SpeedUp();
            }

            // Keeps the speed just chosen, so the greater-than check in Update and OnEnable does
            // not undo it. After SpeedDown, for example, BattleTimeScale becomes 1 and speed stays
            // at 1.
            if (UnLock)
            {
                BattleCache.GetInstance().StoryTimeScale = BattleCache.GetInstance().SetTimeScale;
            }
            else
            {
                BattleCache.GetInstance().BattleTimeScale = BattleCache.GetInstance().SetTimeScale;
            }
        }
    }
}
