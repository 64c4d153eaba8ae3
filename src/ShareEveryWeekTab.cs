/*
 * Shows the weekly share reward and drives the share and claim buttons. RenewData fills reward
 * icons from the RewardSource at LocalCache.WeiXinShareRewardID, then shows one of three buttons
 * based on the player's ShareRewardID and NextShareRewardTime. Sharing picks a random owned
 * fashion or hero that has a matching ShareSource, and claiming sends GetShareReward. The tab is
 * bound to ClientNotifier from Start to OnDestroy, so a ShareDataRenew event runs RenewData again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class ShareEveryWeekTab : MonoBehaviour
{
	public ButtonBase getBtn;

	public ButtonBase shareBtn;

	public ButtonBase shareContinueBtn;

	private bool canGet;

	public List<ItemIcon> listItems = new List<ItemIcon>();

	/// <summary>
	/// Seconds until another share is allowed; each share click sets it to 2 and Update runs it
	/// down by frame time.
	/// </summary>
	private float cd;

	public List<GameObject> getSigns = new List<GameObject>();

	private void Start()
	{
		UIEventListener.Get(getBtn.gameObject).onClick = onGetBtnClick;
		UIEventListener.Get(shareBtn.gameObject).onClick = onShareBtnClick;
		// The share button and the continue button both use the same handler.
		UIEventListener.Get(shareContinueBtn.gameObject).onClick = onShareBtnClick;
		ClientNotifier.GetInstance().Bind(this);
	}

	private void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind(this);
	}

	private void onGetBtnClick(GameObject go)
	{
		ClientHelper.SendRequest(this, GameRequestType.GetShareReward, new object[0]);
	}

	private void Update()
	{
		if (cd > 0f)
		{
			cd -= Time.deltaTime;
		}
	}

	private void onShareBtnClick(GameObject go)
	{
		// Clicks during the two-second cooldown are ignored, and the cooldown is set even when no
		// shareable fashion or hero is found.
		if (!(cd > 0f))
		{
			cd = 2f;
			List<Fashion> fashionList = LocalCache.Gamer.HeroData.FashionList;
			List<Hero> heroList = LocalCache.Gamer.HeroList;
			// At most 100 random picks are tried; if none has a ShareSource, nothing is shared.
			int triesLeft = 100;
			while (triesLeft > 0)
			{
				triesLeft--;
				// One index covers the fashions followed by the heroes: with 3 fashions and 5
				// heroes, 0-2 select fashions and 3-7 select heroList[pick - 3].
				int pick = UnityEngine.Random.Range(0, fashionList.Count + heroList.Count);
				Debug.Log(pick);
				if (pick < fashionList.Count)
				{
					Fashion fashion = fashionList[pick];
					if (SourceCache<ShareSource>.GetSourceList().FirstOrDefault((ShareSource s) => s.ShareType == Destiny.Game.ShareType.GainFashion && s.FashionID == fashion.FashionID) != null)
					{
						ShareManager.Instance.Share(global::ShareType.Fashion, fashion.HeroID, fashion.FashionID);
						break;
					}
				}
				else
				{
					Hero hero = heroList[pick - fashionList.Count];
					if (SourceCache<ShareSource>.GetSourceList().FirstOrDefault((ShareSource s) => s.ShareType == Destiny.Game.ShareType.GainHero && s.HeroID == hero.HeroID) != null)
					{
						ShareManager.Instance.Share(global::ShareType.GainHero, hero.HeroID, hero.StarLevel);
						break;
					}
				}
			}
		}
	}

	public void RenewData()
	{
		RewardSource source = SourceCache<RewardSource>.GetSource(LocalCache.WeiXinShareRewardID);
		// A missing source gives empty lists, so every icon slot is hidden below.
		List<Item> rewardItems = (source != null) ? source.RewardItemList : new List<Item>();
		List<GameValue> rewardValues = (source != null) ? source.RewardValueList : new List<GameValue>();
		int count = rewardValues.Count;
		int i2 = 0;
		// Game values fill slots first and items continue from i2, and each loop stops at the
		// first null slot; for example, 2 values, 3 items and 6 icons give values in slots 0-1,
		// items in 2-4 and slot 5 hidden.
		for (int i = 0; i < count; i++)
		{
			ItemIcon itemIcon = listItems.Get(i2);
			if (!(itemIcon == null))
			{
				itemIcon.SetGameValue(rewardValues.Get(i));
				itemIcon.NeedNum = true;
				itemIcon.ShowTip = true;
				UnityHelper.SetGOActive(itemIcon, true);
				i2++;
				continue;
			}
			break;
		}
		count = rewardItems.Count;
		for (int j = 0; j < count; j++)
		{
			ItemIcon itemIcon = listItems.Get(i2);
			if (!(itemIcon == null))
			{
				itemIcon.SetData(rewardItems.Get(j));
				itemIcon.NeedNum = true;
				itemIcon.ShowTip = true;
				UnityHelper.SetGOActive(itemIcon, true);
				i2++;
				continue;
			}
			break;
		}
		count = listItems.Count;
		// Hides the slots left over after the values and items, stopping at the first null entry.
		for (int k = i2; k < count; k++)
		{
			ItemIcon itemIcon = listItems.Get(k);
			if (itemIcon == null)
			{
				break;
			}
			UnityHelper.SetGOActive(itemIcon, false);
		}
		// All three buttons are hidden first so that only one is shown by the branch below.
		UnityHelper.SetGOActive(getBtn, false);
		UnityHelper.SetGOActive(shareBtn, false);
		UnityHelper.SetGOActive(shareContinueBtn, false);
		// A positive ShareRewardID means a reward is waiting, so only the claim button is shown
		// and the signs are hidden.
		if (LocalCache.Gamer.ShareRewardID > 0)
		{
			canGet = true;
			UnityHelper.SetGOActive(getBtn, true);
			getSigns.ForEach(delegate(GameObject x)
			{
				x.SetActive(false);
			});
		}
		else
		{
			canGet = false;
			// With nothing to claim, the share button shows once the next share time has passed;
			// until then the continue button and the signs are shown.
			if (LocalCache.Gamer.NextShareRewardTime < TimeHelper.GetServerTime())
			{
				UnityHelper.SetGOActive(shareBtn, true);
				getSigns.ForEach(delegate(GameObject x)
				{
					x.SetActive(false);
				});
			}
			else
			{
				UnityHelper.SetGOActive(shareContinueBtn, true);
				getSigns.ForEach(delegate(GameObject x)
				{
					x.SetActive(true);
				});
			}
		}
	}

	[Observer(GameLogType.ShareDataRenew)]
	public void OnShareState(GameEvent evt)
	{
		RenewData();
	}
}
