/*
 * Fills a lottery preview panel: the title is picked by lottery type, and three list items receive
 * the common, rare and big reward lists of the LotterySource whose id matches the display. After
 * data changes, the table is repositioned and the scroll view toggled off and on, again one frame
 * later, and on every enable.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Destiny.Framework;
using System.Collections.Generic;
public class LotteryRewardContent : EffectAnimator
{
	public UILabel txtTitle;
	public List<LotteryRewardListItem> listRewardItem;
	public UITable tableOuter;
	public UIScrollView mScroller;

	/// <summary>
	/// An unknown type leaves the title unchanged; a missing LotterySource returns before the lists
	/// are touched, so the previous rewards stay shown.
	/// </summary>
	public void RenewData (Destiny.Game.LotteryDisplay display)
	{
		switch(display.Type)
		{
			case Destiny.Game.LotteryType.Level0:
				Destiny.Game.UIHelper.SetTransText(txtTitle, "Msg_WZBJXX");
				break;
			case Destiny.Game.LotteryType.Level1:
				Destiny.Game.UIHelper.SetTransText(txtTitle, "Msg_ZDBJXX");
				break;
			case Destiny.Game.LotteryType.Level2:
				Destiny.Game.UIHelper.SetTransText(txtTitle, "Msg_JNPYL");
				break;
			case Destiny.Game.LotteryType.Activity:
				Destiny.Game.UIHelper.SetTransText(txtTitle, "Msg_XHQDXX");
				break;
			default:
				break;
		}
		Destiny.Game.LotterySource lotterySource = SourceCache<Destiny.Game.LotterySource>.GetSourceList ().FirstOrDefault (t => t.LotteryID == display.LotteryID);
		if (lotterySource == null) {
			return;
		}
		// Slot order is fixed: index 0 holds common drops, 1 rare drops and 2 big rewards.
		CollectionHelper.Get<LotteryRewardListItem> (listRewardItem, 0).RenewData (lotterySource.CommonDropList);
		CollectionHelper.Get<LotteryRewardListItem> (listRewardItem, 1).RenewData (lotterySource.RareDropList);
		CollectionHelper.Get<LotteryRewardListItem> (listRewardItem, 2).RenewData (lotterySource.BigRewardList);
		tableOuter.Reposition ();
		UnityHelper.SetGOActive (mScroller, false);
		UnityHelper.SetGOActive (mScroller, true);

		// The reposition and scroller toggle are repeated after one frame.
		StartCoroutine (yieldToRepostion ());
	}

	IEnumerator yieldToRepostion ()
	{
		// Waits one frame before laying out again.
		yield return null;
		tableOuter.Reposition ();
		UnityHelper.SetGOActive (mScroller, false);
		UnityHelper.SetGOActive (mScroller, true);
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		tableOuter.Reposition ();
		UnityHelper.SetGOActive (mScroller, false);
		UnityHelper.SetGOActive (mScroller, true);
	}




}
