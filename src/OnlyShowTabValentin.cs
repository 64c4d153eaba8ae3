/*
 * Refreshes two fixed sets of reward rows assigned in the inspector. The first set fills itself,
 * and the second gets groups from the activity whose id is ActivityID2, matched by position.
 * ActivityID1 is not read here.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;
using Destiny.Game;


	public class OnlyShowTabValentin : MonoBehaviour
	{
	    public int ActivityID1;
	    public int ActivityID2;

	    public List<ActivityShowRewardItem> listTrueLoveRewards;
	    public List<ActivityShowRewardItem2> listRechargeRewards;

	    public void RenewData()
	    {
	        for (int i = 0; i < listTrueLoveRewards.Count; i++)
	        {
	            listTrueLoveRewards.Get(i).SetData();
	        }

	        SpecialActivitySource spSource = SourceCache<SpecialActivitySource>.GetSourceList().Find((t) => (t.SpecialActivityID == ActivityID2));

	        // Groups for the ActivityID2 source are passed with false as the second argument; the
	        // login tab passes true.
	        List<SpecialActivityGroup_UI> list = ActivityUIHelper.GetSpecialActivityGroupList(spSource, false);

	        for (int i = 0, max = listRechargeRewards.Count; i < max; i++)
	        {
	            // Row i is given group i, so row order must match the group order.
	            listRechargeRewards.Get(i).SetData(list.Get(i));
	        }
	    }
	}
