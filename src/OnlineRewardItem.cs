/*
 * One reward slot in the highlight ring. SetData shows an item or a game value, or hides the slot
 * when there is no config. IsGray switches the gray state and the name colors, and IsLight shows
 * or hides the highlight sprite. OnShineEnd grays the slot and reports back through
 * OnShineEndAction, which is how the grid counts its steps.
 */
using UnityEngine;
using Destiny.Game;
using Destiny;
using System;
using Destiny.Framework;

public class OnlineRewardItem : MonoBehaviour
{
	public ItemIcon iconItem;
	public UILabel txtName;
	public UISprite spLight;
	public Animator mAnimator;
	public Action<OnlineRewardItem> OnShineEndAction;

	Color defaultColor;
	Color defaultOutlineColor;
	Color grayColor;
	Color grayOutlineColor;
	ChanceValueRewardConfig mReward;
	void Awake()
	{
		defaultColor = UIHelper.CreateColor(this, 255, 192, 0, 255);
		defaultOutlineColor = UIHelper.CreateColor(this, 82, 72, 0, 255);
		grayColor = UIHelper.CreateColor(this, 217, 217, 217, 255);
		grayOutlineColor = UIHelper.CreateColor(this, 62, 62, 62, 255);
	}

	#region 表现

	//播放动画
	public void PlayAni()
	{
		IsGray = false;
		IsLight = true;
	}
	//播放结果
	public void PlayResultState()
	{
		IsGray = false;
		IsLight = true;
	}
	public void OnShineStart()
	{
		IsGray = false;
	}
	/// <summary>
	/// The grid's step counter depends on this callback, so each call here counts as one finished
	/// step.
	/// </summary>
	public void OnShineEnd()
	{
		IsGray = true;
		IsLight = false;
		if (OnShineEndAction != null)
		{
			OnShineEndAction(this);
		}
	}

	#endregion

	public void SetData(ChanceValueRewardConfig rewardConfig)
	{
		mReward = rewardConfig;
		if (rewardConfig == null)
		{
			//去掉有，则不做显示
			UnityHelper.SetGOActive(this, false);
			return;
		}
		else
		{
			UnityHelper.SetGOActive(this, true);

		}
		// 如果rewardConfig.ItemID为0，那么就用没有道具的功能奖励显示
		if (rewardConfig.ItemID != 0)
		{
			Item item = new Item(rewardConfig.ItemID, rewardConfig.Number);
			iconItem.SetData(item);
			//名字
			txtName.text = item.Data.Name.Length <= 5 ? item.Data.Name : item.Data.Name.ToTruncat(4);
		}
		else if (rewardConfig.ValueType != GameValueType.Unknown)
		{
			iconItem.SetGameValue(new GameValue() { Type = rewardConfig.ValueType, Value = rewardConfig.Number });
			txtName.text = UnityHelper.EnumToString(rewardConfig.ValueType).Translate();
		}
		iconItem.NeedNum = true;
		iconItem.ShowTip = true;
	}
	public bool IsGray
	{
		set
		{
			if (value)
			{
				UIHelper.SetGray(gameObject, true, false);
				txtName.color = grayColor;
				txtName.effectColor = grayOutlineColor;
			}
			else
			{
				UIHelper.SetGray(gameObject, false, false);
				txtName.color = defaultColor;
				txtName.effectColor = defaultOutlineColor;
			}
		}
	}
	public bool IsLight
	{
		set
		{
			// The highlight is hidden by scaling it to zero rather than by deactivating it.
			spLight.transform.localScale = !value ? Vector3.zero : Vector3.one;
		}
	}
}
