/*
 * Loop-grid row for one guild member. It shows the head, name, level, title icon, attack and
 * defense totals, and win/loss counts, plus a button for battle-field history. SetData passes the
 * data to renewData, and null data hides the row through SetDelete. The history panel is created
 * lazily under WindowManager.WindowRoot, once per row. GamerID returns the member's ID, or
 * Guid.Empty when no data is set.
 */
using System;
using Destiny.Core;
using Destiny.Game;
using UnityEngine;

public class GuildPointMemberItem : LoopItem, IDataFill
{
	#region 成员变量
	public Player_Head playHead;
	public UILabel txtLevel;
	public UILabel txtName;
	public UILabel txtAttackNum;
	public UILabel txtDefenceNum;
	public UILabel txtAttackWin;
	public UILabel txtDefenceWin;
	public Transform transTitle1;
	public Transform transTitle2;
	public Transform transTitle3;
	public ButtonBase btnBattleField;

	private GuildGamerDisplay myGuildGamer;
	public Action<GuildGamerDisplay> onManageAction;
	public Guid GamerID
	{
		get
		{
			return myGuildGamer == null ? Guid.Empty : myGuildGamer.GamerID;
		}
	}

	private GuildPointBattleFieldContent _battleFieldContent;
	#endregion
	#region 生命周期

	void Start()
	{
		UIEventListener.Get(playHead.gameObject).onClick = OnHeadClick;
		UIEventListener.Get(btnBattleField.gameObject).onClick = OnBattleField;
	}
	#endregion
	#region 公开方法

	public override void SetData(object obj)
	{
		// A direct cast: an object of any other type throws InvalidCastException, while null
		// passes through as null.
		GuildGamerDisplay display = (GuildGamerDisplay)obj;
		myGuildGamer = display;
		renewData(myGuildGamer);
	}

	#endregion
	#region 私有方法

	private GuildPointBattleFieldContent BattleFieldContent
	{
		get
		{
			if (_battleFieldContent == null)
			{
				_battleFieldContent = UnityHelper.CreateContent<GuildPointBattleFieldContent>(this, "UI/Components/GuildPoint/GuildPointBattleFieldContent", WindowManager.WindowRoot);
			}
			return _battleFieldContent;
		}
	}

	private void renewData(GuildGamerDisplay display)
	{
		if (display == null)
		{
			SetDelete();
			return;
		}
		
		playHead.SetData(display.Avatar, display.AvatarAura, display.VipLevel);
		txtName.text = display.GamerName;
		// The second placeholder is filled with an empty string, so level 40 becomes "40" followed
		// by the translated suffix.
		txtLevel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J") + "{1}", display.Level, string.Empty);
		renewTitle(display.Title);

		// The total is wins plus losses. Example: 3 wins and 2 losses show 5 here and "3/2" in the
		// win/loss label.
		txtAttackNum.text = TranslationHelper.Translate("Msg_BZGJ") + "：" + (myGuildGamer.GuildPointAttackWin + myGuildGamer.GuildPointAttackLose) + TranslationHelper.Translate("Msg_Cnn");
		txtDefenceNum.text = TranslationHelper.Translate("Msg_BZFY") + "：" + (myGuildGamer.GuildPointDefenceWin + myGuildGamer.GuildPointDefenceLose) + TranslationHelper.Translate("Msg_Cnn");
		txtAttackWin.text = TranslationHelper.Translate("Msg_S_F") + "：" + myGuildGamer.GuildPointAttackWin + "/" + myGuildGamer.GuildPointAttackLose;
		txtDefenceWin.text = TranslationHelper.Translate("Msg_S_F") + "：" + myGuildGamer.GuildPointDefenceWin + "/" + myGuildGamer.GuildPointDefenceLose;
	}

	private void renewTitle(Title title)
	{
		// All three icons are first scaled to zero, then at most one is scaled back up. A title
		// other than these three leaves none visible.
		transTitle1.localScale = Vector3.zero;
		transTitle2.localScale = Vector3.zero;
		transTitle3.localScale = Vector3.zero;

		if (title == Title.Leader)
		{
			transTitle1.localScale = Vector3.one;
		}
		else if (title == Title.Governor)
		{
			transTitle2.localScale = Vector3.one;
		}
		else if (title == Title.Normal)
		{
			transTitle3.localScale = Vector3.one;
		}
	}
	#endregion

	private void OnHeadClick(GameObject go)
	{
		if (myGuildGamer == null)
		{
			return;
		}
		UIManager.OpenGamerDetail(myGuildGamer);
	}

	private void OnBattleField(GameObject go)
	{
		UnityHelper.SetGOActive(this.BattleFieldContent, true);
		this.BattleFieldContent.ShowDetail(myGuildGamer.HistoryList, myGuildGamer.GamerID);
	}

	public override void SetDelete()
	{
		// Runs the base removal, then deactivates the row.
		base.SetDelete();
		UnityHelper.SetGOActive(this, false);
	}
}
