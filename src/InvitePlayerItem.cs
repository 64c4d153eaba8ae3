/*
 * A recycled list row that shows one invitation candidate, filled from a social entry, a guild
 * member entry or an invite record. Each variant sets GamerID, avatar, name, fighting power and
 * its own status text. RenewInvite then checks the cached MiJing invite list and swaps the invite
 * button for a finished label. Both buttons raise OnInviteEvent with the current GamerID.
 */
using System;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Mijing;
using UnityEngine;

public class InvitePlayerItem : LoopItem
{
	public GamerAvatarIcon playerHead;
	public UISprite guildTitleBG;
	public UILabel txtGuildTitle;
	public UILabel txtState;
	public UILabel txtFighting;
	public UILabel txtName;
	public UILabel txtCardState;
	public UILabel txtFinish;
	public GameObject BtnInvite;
	public UILabel txtBtnInvite;
	public GameObject BtnAgain;
	public UILabel txtAgaginTime;
	public Transform transFighting;
	public Action<Guid> OnInviteEvent;
	public Guid GamerID;
	private MiJing mijingInfo;
	private SocialGamer sgData;
	private GuildGamerDisplay ggdData;
	private GamerMiJingInviteDisplay gmjData;

	/// <summary>
	/// Captured once at Awake. If it is null then, isGamerIvited reports false for every gamer.
	/// </summary>
	private void Awake()
	{
		mijingInfo = MijingCache.Instance.MijingInfo;
	}

	private void Start()
	{
		UIEventListener.Get(BtnInvite).onClick = OnInviteClick;
		UIEventListener.Get(BtnAgain).onClick = OnAgainClick;
	}

	/// <summary>
	/// Clearing the ID makes RenewInvite do nothing, and clicks send Guid.Empty until SetData runs
	/// again.
	/// </summary>
	private void OnDisable()
	{
		GamerID = Guid.Empty;
	}

	public override void SetDelete()
	{
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Null input is ignored. Each branch keeps its typed data in its own field, and fields from an
	/// earlier fill of another type are not cleared.
	/// </summary>
	public override void SetData(object obj)
	{
		if (obj == null)
		{
			return;
		}
		base.SetData(obj);
		if (obj is SocialGamer) 
		{
			sgData = (SocialGamer)obj;
			renewData(sgData);
		} 
		else if (obj is GuildGamerDisplay) 
		{
			ggdData = (GuildGamerDisplay)obj;
			renewData(ggdData);
		} 
		else if (obj is GamerMiJingInviteDisplay) 
		{
			gmjData = (obj as GamerMiJingInviteDisplay);
			renewData(gmjData);
		}
	}

	private void renewData(GamerMiJingInviteDisplay data)
	{
		if (data == null)
		{
			return;
		}
		GamerID = data.GamerID;
		playerHead.SetMiJingInviteGamer(data);
		txtName.text = data.Name;
		txtFighting.text = data.Fighting.ToString();
		txtState.text = SocialHelper.GetMJInviteGamerStatusText(data);
		// Rewarded and unrewarded states use different translated texts wrapped in NGUI colour
		// tags. Only this variant writes txtCardState.
		txtCardState.text = ((!data.HasRewarded) ? ("[559100]" + TranslationHelper.Translate("Msg_DFWHDJL") + "[-]") : ("[875B2A]" + TranslationHelper.Translate("Msg_DFYHDJL") + "[-]"));
		// Invite records and social entries carry no guild title, so the badge is hidden.
		UnityHelper.SetGOActive(guildTitleBG, false);
		RenewInvite();
	}

	private void renewData(SocialGamer data)
	{
		if (data == null)
		{
			return;
		}
		GamerID = data.GamerID;
		playerHead.SetSocialGamer(data);
		txtName.text = data.GamerName;
		txtFighting.text = data.Fighting.ToString();
		txtState.text = SocialHelper.GetSocialStatusText(data);
		UnityHelper.SetGOActive(guildTitleBG, false);
		RenewInvite();
	}

	private void renewData(GuildGamerDisplay data)
	{
		if (data == null)
		{
			return;
		}
		GamerID = data.GamerID;
		playerHead.SetGuildGamer(data);
		txtName.text = data.GamerName;
		txtFighting.text = data.Fighting.ToString();
		// Guild members show the time since their last login instead of an online status.
		txtState.text = TimeHelper.GetLastTime(data.LastLoginDate);
		renewTitle(data.Title);
		RenewInvite();
	}

	/// <summary>
	/// A title other than the three handled keeps the previous text and sprite while the badge is
	/// still shown.
	/// </summary>
	private void renewTitle(Title title)
	{
		UnityHelper.SetGOActive(guildTitleBG, true);
		if (title == Title.Leader)
		{
			txtGuildTitle.text = TranslationHelper.Translate("Msg_HCn");
			guildTitleBG.spriteName = "playerTitle_1";
		}
		else if (title == Title.Governor)
		{
			txtGuildTitle.text = TranslationHelper.Translate("Msg_FHC");
			guildTitleBG.spriteName = "playerTitle_2";
		}
		else if (title == Title.Normal)
		{
			txtGuildTitle.text = TranslationHelper.Translate("Msg_CY");
			guildTitleBG.spriteName = "playerTitle_3";
		}
	}

	private void OnInviteClick(GameObject go)
	{
		if (OnInviteEvent != null)
		{
			OnInviteEvent(GamerID);
		}
	}

	private void OnAgainClick(GameObject go)
	{
		if (OnInviteEvent != null)
		{
			OnInviteEvent(GamerID);
		}
	}

	/// <summary>
	/// An invited gamer has the invite button hidden and the finished label shown. The button text
	/// is still set in that case, and BtnAgain is not touched here.
	/// </summary>
	public void RenewInvite()
	{
		if (GamerID == Guid.Empty)
		{
			return;
		}
		bool flag = isGamerIvited(GamerID);
		txtBtnInvite.text = ((!flag) ? (string.Empty + TranslationHelper.Translate("Msg_YAOQING") + string.Empty) : (string.Empty + TranslationHelper.Translate("Msg_YYQ") + string.Empty));
		BtnInvite.SetActive(!flag);
		UnityHelper.SetGOActive(txtFinish, flag);
	}

	/// <summary>
	/// Matches GamerID against every invite in the cached list; a null MijingInfo counts as not
	/// invited.
	/// </summary>
	private bool isGamerIvited(Guid gamerID)
	{
		if (mijingInfo == null)
		{
			return false;
		}
		System.Collections.Generic.List<MiJingInvite> inviteList = mijingInfo.InviteList;
		return CollectionHelper.Has<MiJingInvite>(inviteList, (MiJingInvite t) => t.GamerID == gamerID);
	}
}
