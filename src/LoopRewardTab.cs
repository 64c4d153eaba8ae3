/*
 * Shows one looping reward activity as a row of gifts, of which only the gift for the current loop
 * step is shown, together with its cooldown. RenewData reads the player's activity instance and
 * loop history from LocalCache. A click on any gift asks the controller for the reward, using the
 * activity's unique id. SetController must be called before a click, because OnRewardClick uses
 * _controller without a check.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;


	public class LoopRewardTab : MonoBehaviour
	{
	    public List<LoopRewardGift> GiftList;
	    public UILabel TimeSpan;
	    public UILabel TimeLabel;
	    public UILabel Description;

	    /// <summary>
	    /// Default activity id; being public, it can be set per instance in the inspector.
	    /// </summary>
	    public int SpecialActivityID = 11;

	    private Guid mSpUniqueID;
	    private ActivityHallContent _controller;

	    public void SetController(ActivityHallContent controller)
	    {
	        _controller = controller;
	    }
	    
	    void Start()
	    {
	        TimeSpan.text = "[b]" + TranslationHelper.Translate("Msg_HDSJ");
	        for (int i = 0, max = GiftList.Count; i < max; i++)
	        {
	            GiftList[i].OnRewardClick = OnRewardClick;
	        }
	    }

	    public void RenewData()
	    {
	        SpecialActivity sp = LocalCache.Gamer.SpecialActivityList.Find(s => s.SpecialActivityID == SpecialActivityID);
	        // With no matching activity the id becomes an empty Guid and sp's fields are not
	        // read.
	        mSpUniqueID = sp != null ? sp.UniqueID : new Guid();
	        if (sp != null)
	        {
	            Description.text = sp.Data.Description;
	            TimeLabel.text = string.Format("{2}{0}{3}{1}-{4}{0}{5}{1}", TranslationHelper.Translate("Msg_YUE"), TranslationHelper.Translate("Msg_RI"), sp.StartTime.Month, sp.StartTime.Day, sp.EndTime.Month, sp.EndTime.Day);
	        }
	        LoopRewardHistory loop = LocalCache.Gamer.SpecialActivityData.LoopRewardHistoryList.Find(h => h.ActivityID == SpecialActivityID);
	        // The step is Times modulo 4, so Times 6 shows GiftList[2]. With no history it shows
	        // index 0 with a zero cooldown, and gifts past index 3 are always hidden.
	        int hIdx = loop != null ? loop.Times % 4 : 0;
	        double remainTime = loop != null ? TimeHelper.GetRemainTime(loop.NextDrawTime) : 0.0;
	        for (int i = 0, max = GiftList.Count; i < max; i++)
	        {
	            LoopRewardGift gift = GiftList[i];
	            if (i != hIdx)
	            {
	                gift.Hide();
	            }
	            else
	            {
	                // Remaining seconds are truncated to an int before being passed to the gift.
	                gift.SetCD((int)remainTime);
	            }
	        }
	    }

	    private void OnRewardClick()
	    {
	        _controller.GetLoopReward(mSpUniqueID);
	    }


	}
