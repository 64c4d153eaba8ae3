/*
 * Fills a fixed set of reward views, preset in listRewardItem, either for a secret land at a
 * difficulty or for a guild boss level, and then lays out the table. Both renew paths reposition
 * at once and again one frame later through yieldToReposition, toggle the scroll view off and on,
 * and reset its position.
 */
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SecretLandRewardListContent : EffectAnimator
{
	public UILabel txtTitle;

	public List<SecretLandRewardListItem> listRewardItem;

	public UITable tableOuter;

	public UIScrollView mScroller;

	private void Start()
	{
		UIHelper.SetTransText(this.txtTitle, "Msg_DLLB");
	}

	public void RenewData(MiJingSource data, int diffcult)
	{
		// Count is read once, before the loop.
		for (int i = this.listRewardItem.Count, j = 0; j < i; j++)
		{
			this.listRewardItem.Get(j).RenewData(data, diffcult);
		}
		this.tableOuter.Reposition();
		base.StartCoroutine(this.yieldToReposition());
		UnityHelper.SetGOActive(this.mScroller, false);
		UnityHelper.SetGOActive(this.mScroller, true);
		this.mScroller.ResetPosition();
	}

	public void GuildBossRenewData(MiJingSource data, int bossLevel)
	{
		for (int i = this.listRewardItem.Count, j = 0; j < i; j++)
		{
			this.listRewardItem.Get(j).SetGuildBossReward(data, bossLevel);
		}
		this.tableOuter.Reposition();
		base.StartCoroutine(this.yieldToReposition());
		UnityHelper.SetGOActive(this.mScroller, false);
		UnityHelper.SetGOActive(this.mScroller, true);
		this.mScroller.ResetPosition();
	}

	private IEnumerator yieldToReposition()
	{
		// Runs the second layout pass one frame after the first, once the items have been updated.
		yield return 0;
		this.tableOuter.Reposition();
		yield break;
	}

	/// <summary>
	/// Repeats the layout when the open animation ends.
	/// </summary>
	public override void OnOpenFinished()
	{
		base.OnOpenFinished();
		this.tableOuter.Reposition();
		UnityHelper.SetGOActive(this.mScroller, false);
		UnityHelper.SetGOActive(this.mScroller, true);
	}
}
