/*
 * Displays one battle status icon. SetData reads the status name, description and icon from the
 * status source table, loads the icon texture (or "buff" when the source has none) and makes the
 * sprite fully opaque again. CheckReadyToRemove compares turns elapsed since initialDuration with
 * duration, minus a lead of readyTurn, so the owner can remove the icon a little before the status
 * ends. Press state comes through the ButtonBase PressFunc hook. IsPressing and CheckReadyToRemove
 * both return false while the object is inactive.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class BattleStatusIconUI : ButtonBase
{
	public string StatusName;
	public string StatusDesc;

    private int statusID;
	private int duration;
    private int initialDuration;

	private bool isPress;
	private UISprite sprite;

	public UITexture textureIcon;

    /// <summary>
    /// 在时间结束前几回合执行移除操作,否则由于时间发送的延后,会导致一个反复闪烁边框的问题
    /// </summary>
    private int readyTurn;

    private void Awake()
    {
        sprite = GetComponent<UISprite>();

        // readyTurn is the lead of three seconds counted in turns, so with 10 turns per second it
        // would be 30.
        readyTurn = 3 * TurnManager.TurnPerSeconds;
        PressFunc = OnPress;
    }

    public void SetData(int pStatusID, int pDuration, int pInitialDuration)
    {
        statusID = pStatusID;
        duration = pDuration;
        initialDuration = pInitialDuration;

        var source = SourceCache<BattleStatusSource>.GetSource(statusID);
        StatusName = source.Name;
        StatusDesc = source.Description;

        string iconName = "buff";
        if (false == string.IsNullOrEmpty(source.Icon))
        {
            iconName = source.Icon;
        }
        var icon = AssetBundleLoader.getInstance().GetLoadGameObject("StatusIcon/" + iconName, null) as Texture;
        textureIcon.mainTexture = icon;

        sprite.alpha = 1f;
    }

    /// <summary>
    /// 检查是否需要移除状态图标了
    /// 由于状态时间都是服务器发送的,因此不会导致难以预料的情况
    /// </summary>
    public bool CheckReadyToRemove()
    {
        if (gameObject.activeSelf == false)
            return false;

        // A duration of -1 never reaches the removal check, so such an icon stays until something
        // else removes it.
        if (duration == -1)
        {
            return false;
        }

        // Example: initialDuration 100, duration 200 and readyTurn 30 return true once the current
        // turn reaches 270, 30 turns before the status ends at 300.
        if (GameControl.Instance.CoreExecutor.GetTurn(true) - initialDuration >= duration - readyTurn)
        {
            return true;
        }

        return false;
    }

    public void ChangeAlpha(float curAlpha)
	{
		sprite.alpha = curAlpha;
	}

	public bool IsPressing()
	{
        if (gameObject.activeSelf == false)
            return false;

		return isPress;
	}

	private void OnPress(bool isDown)
	{
		isPress = isDown;
	}
}
