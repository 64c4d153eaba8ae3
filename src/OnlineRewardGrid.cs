/*
 * Runs a highlight that circles the reward items and stops on a chosen one. RenewData fills the
 * items and counts the active ones into Item_Max_Num. RenewResult sets the number of steps and
 * sets isEffectPlaying, which keeps Update idle until OnFinishEvent starts the run from item 0.
 * Update takes a step every curSpeed frames. Each step ends the previous item's shine, and that
 * item's callback counts shineFrame down. When shineFrame reaches zero, the last item lit shows
 * its result and OnAniEndAction fires.
 */
using UnityEngine;
using System.Linq;
using Destiny.Core;
using Destiny.Game;
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;

public class OnlineRewardGrid : MonoBehaviour
{
	public List<OnlineRewardItem> listRewardItem;
	public Animator mAnimator;
	public System.Action OnAniEndAction;
	UIGrid gridOuter;
	private bool isEffectPlaying = true;
	public int Item_Max_Num = 4;
	public int Speed_Rate = 5;
	public int Run_Times = 3;
	public int Slow_Num = 5;
	public int Slow_Speed = 3;

	int shineFrame;
	int shineIndex;
	int curFrame;
	bool isShine;
	int curSpeed = 1;
	OnlineRewardItem curShineItem;

	void Start ()
	{
		listRewardItem.ForEach(t=>t.OnShineEndAction = onRewardItemShineHandler);
		LocalCache.IsOnlineRewardNotify = true;
	}
	void OnDisable()
	{
		LocalCache.IsOnlineRewardNotify = false;
	}

	#region 事件

	public void OnGrayEvent()
	{
		listRewardItem.ForEach(t => t.IsGray = true);
	}

	public void OnFinishEvent()
	{
		shineIndex = 0;
        startShine();
		isEffectPlaying = false;
	}

	#endregion

	/// <summary>
	/// 根据index更新效果 
	/// </summary>
	/// <param name="index"></param>
	public void RenewResult(int index)
	{
		LocalCache.IsOnlineRewardNotify = true;
		if (curShineItem != null)
		{
			curShineItem.OnShineEnd();
			curShineItem = null;
		}
		// With 4 items, 3 runs and index 2, shineFrame is 15. Item 0 lights first, and the step
		// that lights item 15 ends item 14, which brings shineFrame to 0. Item 14 is slot 14 % 4 =
		// 2.
		shineFrame = Item_Max_Num * Run_Times + index + 1;
		curFrame = 0;
		curSpeed = 1;
		mAnimator.enabled = true;
		isEffectPlaying = true;
	}

	void startShine()
	{
		if (curShineItem != null)
		{
			curShineItem.OnShineEnd();
		}
		if (shineFrame == 0)
		{
			return;
		}
		// The assignment comes after OnShineEnd, so the handler still sees the item that just
		// finished as curShineItem.
		curShineItem = CollectionHelper.Get(listRewardItem, shineIndex);
		curShineItem.PlayAni();
		shineIndex++;
		if (shineIndex >= Item_Max_Num)
		{
			shineIndex = 0;
			// Each full lap slows the walk by Speed_Rate frames per step.
			curSpeed += Speed_Rate;
		}
		// In the last Slow_Num steps, each step adds Slow_Speed more frames.
		if (shineFrame < Slow_Num)
		{
			curSpeed += Slow_Speed;
		}
	}

	void onRewardItemShineHandler(OnlineRewardItem item)
	{
		shineFrame--;
		if (shineFrame == 0)
		{
			curShineItem.PlayResultState();
			if (OnAniEndAction != null)
			{
				OnAniEndAction();
			}
		}
	}

	void Update()
	{
		if (isEffectPlaying)
		{
			return;
		}
		if (shineFrame == 0)
		{
			return;
		}
		curFrame++;
		if (curFrame % curSpeed == 0)
		{
			curFrame = 0;
			startShine();
		}
	}

	public void RenewData(List<ChanceValueRewardConfig> listReward)
	{
		for (int i = listRewardItem.Count, index = 0; index < i; index++)
		{
			var shineItem = CollectionHelper.Get(listRewardItem, index);
			shineItem.SetData(CollectionHelper.Get(listReward, index));
		}
		if (gridOuter == null)
		{
			gridOuter = GetComponent<UIGrid>();
		}
		gridOuter.Reposition();
		// Only active items count toward the lap length and the result slot arithmetic.
		Item_Max_Num = listRewardItem.Count(t => t.isActiveAndEnabled);
	}
}
