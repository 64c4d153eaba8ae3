/*
 * A team member tab that shows a member's name. Clicks on the tab or its kick button go to
 * OnDisplayAction or OnKickAction with the stored member.
 */
using System;
using Destiny.Game;
using UnityEngine;

public class TeamTabBtn : MonoBehaviour
{
	public ButtonBase BtnKick;
	public UILabel txtGamer;
	public Action<TeamMember> OnDisplayAction;
	public Action<TeamMember> OnKickAction;
	private TeamMember myMember;
	private bool isLeader;

	/// <summary>
	/// Returns the member's GUID as a string, or Guid.Empty as a string when no member is set.
	/// </summary>
	public string GamerID
	{
		get
		{
			string result;
			if (myMember != null)
			{
				Guid gamerID = myMember.GamerID;
				result = gamerID.ToString();
			}
			else
			{
				Guid empty = Guid.Empty;
				result = empty.ToString();
			}
			return result;
		}
	}

	private void Start()
	{
		UIEventListener.Get(base.gameObject).onClick = onItemClick;
		UIEventListener.Get(BtnKick.gameObject).onClick = onKickClick;
	}

	/// <summary>
	/// The member is dropped on disable, so clicks after re-enabling pass null until RenewData runs
	/// again.
	/// </summary>
	private void OnDisable()
	{
		myMember = null;
	}

	/// <summary>
	/// member must not be null, because its Name is read immediately.
	/// </summary>
	public void RenewData(TeamMember member, bool _isLeader)
	{
		myMember = member;
		isLeader = _isLeader;
		txtGamer.text = member.Name;
	}

	public bool ShowKickBtn
	{
		set
		{
			if (BtnKick != null)
			{
				UnityHelper.SetGOActive(BtnKick, value);
			}
		}
	}

	private void onItemClick(GameObject go)
	{
		if (OnDisplayAction != null)
		{
			OnDisplayAction(myMember);
		}
	}

	private void onKickClick(GameObject go)
	{
		if (OnKickAction != null)
		{
			OnKickAction(myMember);
		}
	}
}
