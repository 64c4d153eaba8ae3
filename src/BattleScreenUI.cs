/*
 * Shows battle progress as a row of markers. Init hides the markers beyond the battle's screen
 * count, lights the first marker and computes the world Z where the start screen begins. Update
 * then turns the hero anchor's MaxPos into a screen number. Each time that number passes the
 * recorded one, Update starts the current marker's animation and lights the next active marker, or
 * the last marker once the final screen is reached. Init must run before Update so that startPos
 * and lastScreen are set.
 */
using UnityEngine;
using Destiny.Game;

public class BattleScreenUI : MonoBehaviour
{
	/// <summary>
	/// Grid
	/// </summary>
	public UIGrid Grid;

	/// <summary>
	/// 动画控制
	/// </summary>
	public Animator[] AnimatorItem;

	/// <summary>
	/// GoLast
	/// </summary>
	public GameObject GoLast;

	/// <summary>
	/// Icon
	/// </summary>
	public UISprite[] Icon;

	int lastScreen;
	int index;
	float startPos;

	/// <summary>
	/// Inits this instance.
	/// </summary>
	public void Init()
	{
		// Marker 0 is never hidden. For example, ScreenCount 3 gives count 2, so only marker 1 is
		// deactivated before the grid is repositioned.
		int count = 5 - Mathf.CeilToInt(BattleCache.GetInstance().ScreenCount);

		for(int i =1;i < count; i++)
		{
			AnimatorItem[i].gameObject.SetActive(false);
		}
		Grid.Reposition();

		index = 0;
		// Screen the player is already on, offset by 2. For example, CurrentScreen 1 and
		// StartScreen 1 give 2.
		lastScreen = Mathf.CeilToInt(BattleCache.GetInstance().CurrentScreen) - Mathf.CeilToInt(BattleCache.GetInstance().StartScreen) + 2;
		AnimatorItem[index].transform.GetChild(0).gameObject.SetActive(true);

		startPos = (BattleCache.GetInstance().StartScreen - 1) * MapFactory.WallRowSpace + MapFactory.wallStartPosZ;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {

		float pos = GameControl.Instance.heroAnchor.MaxPos;
		// Rows covered since startPos, rounded up. A distance of 2.5 rows gives screen 3.
		int screen = Mathf.CeilToInt((pos - startPos) / MapFactory.WallRowSpace);

		if(screen > lastScreen)
		{
			lastScreen = screen;

			if(lastScreen == BattleCache.GetInstance().ScreenCount)
			{
				AnimatorItem[index].enabled = true;
				GoLast.transform.GetChild(0).gameObject.SetActive(true);
				Icon[index].spriteName = "icon_mob (2)";
			}
			else
			{
				AnimatorItem[index].enabled = true;
				// Skips markers hidden by Init and stops at the last array slot, so index never
				// runs past the array.
				while(index < AnimatorItem.Length - 1)
				{
					index ++;
					if(AnimatorItem[index].gameObject.activeSelf)
					{
						AnimatorItem[index].transform.GetChild(0).gameObject.SetActive(true);
						Icon[index].spriteName = "icon_mob (2)";
						break;
					}
				}
			}
		}
	}
}
