/*
 * Drives the pre-battle lineup screen. Prepare reads the launch arguments, loads the saved lineup
 * for the chosen formation type, and fills the title, target and rule texts. It then shows either
 * the solo save/start buttons or the team member tabs. The five-slot formationHeroIDList is the
 * shared state: hero list clicks, position clicks and swaps edit it, then one refresh chain
 * re-sends the team lineup, re-checks the quest, ranking-match and campaign rules into spRuleMate
 * and redraws the group board. BtnStart goes through BattleStartEvent and BtnSave goes straight to
 * GotoBattle, which caches the pet, attack, defence and group choices in LocalCache, validates,
 * and sends the battle start.
 */
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Window holding one lineup being edited. Observer-tagged methods below handle team, hire and pet
/// events; the window binds to ClientNotifier in Start and unbinds in OnDestroy.
/// </summary>
public class FormationWindow : WindowBase
{

	/// <summary>
	/// Slot view. It receives InitData, OnHeroPosition and RenewHeroList calls, and it supplies the
	/// pet, attack and defence indexes read in GotoBattle.
	/// </summary>
	public FormationContent formationCtx;
	/// <summary>
	/// Hero picker. Its click, swap and select callbacks are wired in Start and feed
	/// OnHeroItemClick and OnChangeHeroHandler.
	/// </summary>
	public FormationHeroListContent heroListCtx;

	public ButtonBase BtnStart;
	public ButtonBase BtnSave;
	public ButtonBase BtnInvite;
	public ButtonBase BtnReady;
	public ButtonBase BtnCancelReady;
	public ButtonBase BtnWaiting;
	public ButtonBase BtnTalk;
	public ButtonBase btnQuest;
	public ButtonBase btnHire;
	public UIGrid gridBtnList;
	public UIGrid gridTeamGamer;
	/// <summary>
	/// Tabs for the other team members, filled in order by renewTeamGamer; self is never given a
	/// tab.
	/// </summary>
	public List<TeamTabBtn> ListTeamGamer;

	public UITable tableBattleDifficulty;
	public UITable tableBattleTips;
	public UILabel txtTarget;
	public UILabel txtRecommendLabel;
	public UILabel txtRecommendFighting;
	public UILabel txtCurrentLabel;
	public UILabel TxtFormationType;
	public UILabel txtCondition;

	public UISprite spRuleMate;

	/// <summary>
	/// Clicking it opens the group chooser; RenewFormationGroup redraws it after every lineup edit.
	/// </summary>
	public FormationGroupBoard GroupBoard;

	/// <summary>
	/// 英雄的位置id，0表示未上阵
	/// </summary>
	public List<int> formationHeroIDList = new List<int>() { 0, 0, 0, 0, 0 };
	/// <summary>
	/// Hero entries matched against slot values by FormatonHeroID in the rule checks and the start
	/// checks; in team mode renewTeamBtnStatus rebuilds it from the local member's hero list.
	/// </summary>
	public List<FormationHero_UI> AllHero = new List<FormationHero_UI>();
	/// <summary>
	/// Filled only for VoidTest from the third launch argument; Prepare empties any slot whose hero
	/// has HPRatio at or below zero here.
	/// </summary>
	public List<HPHero> CurHeroHpList = new List<HPHero>();

	/// <summary>
	/// Set only by SetFormationName for SingleMiJing, from the third launch argument.
	/// </summary>
	[HideInInspector]
	public int BattleDifficulty;
	[HideInInspector]
	public TeamType TeamType;

	/// <summary>
	/// Null in solo mode; every team-only path checks it or relies on it having been set by Prepare
	/// or a team event.
	/// </summary>
	public Team team;
	/// <summary>
	/// Combined with HasReady in EnableOperate.
	/// </summary>
	bool IsMeOperate = true;
	/// <summary>
	/// Mirrors the local member's ready flag. It is refreshed only when team events arrive, not
	/// when the ready request is sent.
	/// </summary>
	bool HasReady = false;
	/// <summary>
	/// True only while the local player may edit and has not marked ready.
	/// </summary>
	public bool EnableOperate { get { return IsMeOperate && !HasReady; } }

	public int currentTab = 0;

	/// <summary>
	/// Group chosen for this lineup; 0 until renewCurFormationGroup or the chooser sets it.
	/// GotoBattle sends at least 1 as the wanted group.
	/// </summary>
	private int mGroupID = 0;
	private FormationType _formationType;
	/// <summary>
	/// Full launch arguments, kept so GotoBattle can pass them unchanged to SendBattleStart.
	/// </summary>
	private object[] paramList = null;

	/// <summary>
	/// When true, every lineup edit handler returns at once and the group board is disabled.
	/// </summary>
	public bool HasRuleHeros = false;

	private BattleMessageControl battleMessage = null;


	/// <summary>
	/// Tells OnTeamMemberChange whether the team layout has already been applied.
	/// </summary>
	private bool isTeamFormation = false;
	/// <summary>
	/// Meaning depends on the formation type: it is a campaign, copy, secret-land, mi-jing or guard
	/// source ID, or for Wanted the rarity value.
	/// </summary>
	[HideInInspector]
	public int SourceID = 0;

	/// <summary>
	/// 觉醒任务index
	/// </summary>
	[HideInInspector]
	public int WorldQuestID = 0;

	/// <summary>
	/// Wiring runs once. Prepare may run before or after it, so nothing here reads lineup state.
	/// </summary>
	void Start()
	{
		ClientNotifier.GetInstance().Bind(this);

		UIEventListener.Get(BtnStart.gameObject).onClick = BattleStartEvent;
		UIEventListener.Get(BtnSave.gameObject).onClick = OnConfirmClick;
		UIEventListener.Get(BtnInvite.gameObject).onClick = OnInviteClick;
		UIEventListener.Get(BtnReady.gameObject).onClick = OnReadyClick;
		UIEventListener.Get(BtnCancelReady.gameObject).onClick = OnCancelReady;
		UIEventListener.Get(BtnTalk.gameObject).onClick = OnChatClick;
		UIEventListener.Get(btnQuest.gameObject).onClick = onQuestClick;
		UIEventListener.Get(btnHire.gameObject).onClick = onHireClick;

		// Each member tab forwards its detail and kick clicks to this window.
		ListTeamGamer.ForEach(t => t.OnDisplayAction = OnTeamMemberShowAction);
		ListTeamGamer.ForEach(t => t.OnKickAction = OnKickClick);

		// The back action is routed through onReturnClick so team mode can ask before leaving.
		OnReturn = onReturnClick;
		heroListCtx.HeroItemClickEvent = OnHeroItemClick;
		heroListCtx.HeroChangePositionAction = OnChangeHeroHandler;
		formationCtx.HeroPositionClickEvent = OnPositionClick;

		UIEventListener.Get(GroupBoard.gameObject).onClick = onGroupBoardClick;

		btnHire.Text = TranslationHelper.Translate("Msg_QQZY");

		battleMessage = BattleMessageControl.GetInstance();

		// The captain-tip button starts hidden; onQuestClick is reachable only if it is shown
		// again elsewhere.
		UnityHelper.SetGOActive(btnQuest, false);
	}

	void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind(this);
		// Hides any tip left open so it does not outlive the window.
		Tip.Hide();
	}

	/// <summary>
	/// vars[0] must be a FormationType, so an empty array throws. The team form needs exactly four
	/// items: type, source ID, TeamType, Team. The other forms carry the source ID second and an
	/// optional third item.
	/// </summary>
	public override IEnumerator Prepare(params object[] vars)
	{
		paramList = vars;
		_formationType = (FormationType)vars[0];
		// A Team launch with a length other than four falls into the next branch, which treats
		// vars like a solo launch.
		if (_formationType == FormationType.Team && vars.Length == 4)
		{
			SourceID = (int)vars[1];
			TeamType = (TeamType)vars[2];
			team = (Team)vars[3];
			IsMeOperate = true;
		}
		else if (vars.Length > 1)
		{
			SourceID = (int)vars[1];
			// VoidTest passes an HP list and Copy may pass a world quest ID third; any other type
			// clears team data.
			if (_formationType == FormationType.VoidTest)
				CurHeroHpList = (List<HPHero>)CollectionHelper.Get(vars, 2);
			else if (_formationType == FormationType.Copy)
			{
				if (vars.Length > 2)
					WorldQuestID = (int)CollectionHelper.Get(vars, 2);
			}
			else
			{
				team = null;
				TeamType = TeamType.None;
			}
			IsMeOperate = true;
		}

		// Sets the title and recommended fighting before the controllers are attached.
		SetFormationName(_formationType, SourceID, TeamType, vars);

		formationCtx.SetController(this);
		heroListCtx.SetController(this);

		// Order matters: renweTarget shows and repositions the difficulty table, then the quest
		// and ranking-match rule methods may hide it again in favour of txtCondition.
		renweTarget(vars);
		renewQuestRule();
		renewRankingMatchRule();

		if (_formationType != FormationType.Team)
		{
			isTeamFormation = false;
			// Maps the UI type to the key its saved lineup is stored under, so several types share
			// one saved lineup.
			var formationType = _getFormationRealType(_formationType);
			// ToList gives the window its own list to edit.
			formationHeroIDList = Destiny.Game.FormationHelper.GetFormationHeroList(LocalCache.Gamer, formationType).ToList();
			renewCurFormationGroup(formationType);

			bool canHire = Destiny.Game.FormationHelper.IsFormationCanHire(_formationType);
			bool disableHire = SystemLockHelper.IsSystemLock(SystemType.HeroHire, false);
			btnHire.SetButtonEnable(
				!disableHire && LocalCache.Gamer.ShadowHeroData.HireTimes < global::Destiny.Game.FormationHelper.GetMaxHireShdowHeroDailyTimes(),
				false);
			UnityHelper.SetGOActive(btnHire, !disableHire && canHire);
			// Cleans the loaded lineup before InitData draws it.
			for (int i = 0; i < formationHeroIDList.Count; i++)
			{
				// Slot values are compared modulo 1000; for example 1012 and 12 both give 12 here.
				int heroID = formationHeroIDList.Get(i) % 1000;
				if (heroID != 0)
				{
					// A hero reported dead in the VoidTest HP list is removed from its slot.
					if (CurHeroHpList.Has(t => t.HeroID == heroID && t.HPRatio <= 0))
						formationHeroIDList[i] = 0;
				}

				// Values above 1000 are cleared when the type can't hire. A slot already cleared
				// above reads 0 here and is left alone.
				if (formationHeroIDList.Get(i) > 1000 && !canHire)
					formationHeroIDList[i] = 0;
			}

			InitData(formationType);

			// BtnSave and BtnStart are exact opposites. Save shows only for the guild-point
			// defence, arena defence and the two ranking-match types; Start shows for every other
			// type.
			UnityHelper.SetGOActive(BtnSave, _formationType == FormationType.GuildPointDefender || _formationType == FormationType.ArenaDefence || _formationType == FormationType.RankingMatch
				|| _formationType == FormationType.RankingMatchScuffle);
			UnityHelper.SetGOActive(BtnStart, _formationType != FormationType.GuildPointDefender && _formationType != FormationType.ArenaDefence && _formationType != FormationType.RankingMatch
				&& _formationType != FormationType.RankingMatchScuffle);
			UnityHelper.SetGOActive(BtnTalk, false);
			UnityHelper.SetGOActive(gridTeamGamer, false);

			this.refreshHirePoint();

			renewCampaignRule(_formationType);

			checkRankingMatchRule(false);
		}
		else
		{
			// Team lineups use the Normal key for both contexts, while the real Team type is still
			// passed as the second argument.
			InitData(FormationType.Normal);

			isTeamFormation = true;
			// Only the leader gets a start button; the others use ready/cancel from
			// renewTeamBtnStatus.
			var isLeader = TeamHelper.IsLeader(team, LocalCache.Gamer.GamerID);

			UnityHelper.SetGOActive(BtnSave, false);
			UnityHelper.SetGOActive(BtnStart, isLeader);
			UnityHelper.SetGOActive(BtnTalk, true);
			UnityHelper.SetGOActive(gridTeamGamer, true);
			renewTeamGamer(team);
		}

		if (NoviceManager.Controller != null)
		{
			// The trigger key joins the enum's string form with SourceID, so each source gets its
			// own key.
			NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.EnterFormation, UnityHelper.EnumToString(_formationType) + SourceID);
		}

		return base.Prepare(vars);
	}

	/// <summary>
	/// Both contexts get the storage key and the real UI type; formationCtx also needs SourceID.
	/// </summary>
	private void InitData(FormationType formationType)
	{
		heroListCtx.InitData(formationType, _formationType);
		formationCtx.InitData(formationType, _formationType, this.SourceID);
	}

	/// <summary>
	/// In team mode the window is not closed here. kickTeamMember asks for confirmation and sends a
	/// kick for self, and the window closes when the leave or dismiss event arrives.
	/// </summary>
	private void onReturnClick(GameObject go)
	{
		if (team != null)
		{
			kickTeamMember(team, LocalCache.Gamer.GamerID);
		}
		else
		{
			WindowManager.CloseWindow(windowType, true, true);
			// A friend fight that is backed out of also sends a response for the pending friend
			// challenge.
			if (_formationType == FormationType.FriendPVP && !String.IsNullOrEmpty(LocalCache.CurrentFriendID))
			{
				ClientHelper.SendRequest(this, GameRequestType.SocialFriendResponseFight, LocalCache.CurrentFriendID, false, true);
			}
		}

		if (NoviceManager.Controller != null)
		{
			NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.ClickFormationBack, SourceID.ToString());
		}
	}

	/// <summary>
	/// Toggles the local ready state by sending the opposite of the current flag.
	/// </summary>
	private void OnReadyClick(GameObject go)
	{
		var member = TeamHelper.GetMember(team, LocalCache.Gamer.GamerID);
		if (member != null)
		{
			if (!member.IsReady)
			{
				// Marking ready needs at least one filled slot; un-readying has no such check.
				if (!formationHeroIDList.Has(h => h > 0))
				{
					UIManager.ShowTransMessage(this, "Msg_AtLeastOneHero");
					return;
				}
			}

			ClientHelper.SendRequest(
				this,
				GameRequestType.TeamSetReady,
				team.TeamID,
				!member.IsReady);
		}
	}

	/// <summary>
	/// Sends only when currently ready, so the request it sends always carries false.
	/// </summary>
	private void OnCancelReady(GameObject go)
	{
		var member = TeamHelper.GetMember(team, LocalCache.Gamer.GamerID);
		if (member != null)
		{
			if (member.IsReady)
			{
				ClientHelper.SendRequest(
					this,
					GameRequestType.TeamSetReady,
					team.TeamID,
					!member.IsReady);
			}
		}
	}

	private void OnInviteClick(GameObject go)
	{
	}

	private void OnChatClick(GameObject go)
	{
		UnityHelper.SetGOActive(ChatContent, true);
	}

	/// <summary>
	/// Tab kick callback. The ID becomes a string because kickTeamMember compares it with the
	/// cached gamer ID string.
	/// </summary>
	private void OnKickClick(TeamMember member)
	{
		if (member == null)
			return;

		var targetID = member.GamerID.ToString();
		kickTeamMember(team, targetID);
	}

	/// <summary>
	/// Save path. It skips BattleStartEvent's readiness and head-count checks and goes straight to
	/// the validation in GotoBattle.
	/// </summary>
	private void OnConfirmClick(GameObject go)
	{
		StartCoroutine(GotoBattle(0));
	}

	/// <summary>
	/// Recomputed from curTip on every click rather than trusted, so a tip closed elsewhere stays
	/// in sync.
	/// </summary>
	private bool isTipShow = false;
	private GameObject curTip;

	public FormationCaptainTipPanel_1 captainTips_1;

	public FormationCaptainTipPanel_2 captainTips_2;

	/// <summary>
	/// Slot 0 counts as the captain. An empty slot 0 opens the first tip panel; otherwise the
	/// second panel is filled with that hero and the current pet.
	/// </summary>
	private void onQuestClick(GameObject go)
	{
		bool HasCaptain = formationHeroIDList.Get(0) == 0 ? false : true;

		isTipShow = curTip != null ? curTip.activeSelf : false;

		if (!isTipShow)
		{
			isTipShow = !isTipShow;

			if (!HasCaptain)
			{
				curTip = this.captainTips_1.gameObject;

			}
			else
			{
				var panel = captainTips_2;
				// Find returns null when no AllHero entry carries slot 0's value.
				panel.RwnewData(this.AllHero.Find(t => t.FormatonHeroID == formationHeroIDList.Get(0)), formationCtx.FormationPet);
				curTip = panel.gameObject;
			}

			UnityHelper.SetGOActive(curTip, true);
		}
		else
		{
			isTipShow = !isTipShow;

			if (curTip != null)
			{
				UnityHelper.SetGOActive(curTip, false);
			}
		}
	}

	/// <summary>
	/// 招募
	/// </summary>
	private void onHireClick(GameObject go)
	{
		// The daily limit is checked first so the user gets a message even when the list would
		// otherwise open.
		if (LocalCache.Gamer.ShadowHeroData.HireTimes >= Destiny.Game.FormationHelper.GetMaxHireShdowHeroDailyTimes())
		{
			UIManager.ShowMessage(this, TranslationHelper.Translate("GameExceptionType_ShadowHeroHireOverDailyMaxTimes"));
			return;
		}

		var disableHire = SystemLockHelper.IsSystemLock(SystemType.HeroHire);
		if (!disableHire)
		{
			// The hire list is created on first access by HireListCtx and refreshed each time it
			// opens.
			UnityHelper.SetGOActive(HireListCtx, true);
			HireListCtx.RenewData();
		}
	}

	/// <summary>
	/// isFormation true places heroID in the first empty slot; false removes it from the slot
	/// holding it. Either way one slot changes at most.
	/// </summary>
	private void OnHeroItemClick(int heroID, bool isFormation)
	{
		if (HasRuleHeros)
			return;

		for (int i = 0; i < formationHeroIDList.Count; i++)
		{
			if (isFormation)
			{
				if (formationHeroIDList[i] == 0)
				{
					formationHeroIDList[i] = heroID;
					heroListCtx.SetSelectHero(heroID, true);
					break;
				}
			}
			else
			{
				if (formationHeroIDList[i] == heroID)
				{
					heroListCtx.SetSelectHero(heroID, false);
					formationHeroIDList[i] = 0;
					break;
				}
			}
		}

		// Shared refresh chain, repeated in the other edit handlers. Each rule check returns early
		// unless its own case applies, so spRuleMate reflects the rule of the current formation
		// type.
		formationCtx.OnHeroPosition(heroID, isFormation);
		SetMyTeamFormation();
		checkQuestRule();
		checkRankingMatchRule(false);
		this.RenewFormationGroup();
		this.checkCampaignRule();
	}

	/// <summary>
	/// Called when a filled position is clicked: its hero leaves the lineup and is deselected in
	/// the list.
	/// </summary>
	private void OnPositionClick(int heroId)
	{
		if (HasRuleHeros)
			return;

		for (int i = 0; i < formationHeroIDList.Count; i++)
		{
			if (formationHeroIDList[i] == heroId)
			{
				formationHeroIDList[i] = 0;
				break;
			}
		}

		heroListCtx.SetSelectHero(heroId, false);

		SetMyTeamFormation();
		checkQuestRule();
		checkRankingMatchRule(false);
		this.RenewFormationGroup();
		this.checkCampaignRule();
	}

	/// <summary>
	/// Swaps fHeroID out for tHeroId in the same slot, so slot order is kept; for example
	/// {12,7,0,0,0} with 7→9 gives {12,9,0,0,0}.
	/// </summary>
	private void OnChangeHeroHandler(int tHeroId, int fHeroID)
	{
		if (HasRuleHeros)
			return;

		for (int i = 0; i < formationHeroIDList.Count; i++)
		{
			if (formationHeroIDList[i] == fHeroID)
			{
				formationHeroIDList[i] = tHeroId;
				break;
			}
		}

		// The outgoing hero is cleared before the incoming one is placed, so both views end with
		// only the new hero selected.
		formationCtx.OnHeroPosition(fHeroID, false);
		formationCtx.OnHeroPosition(tHeroId, true);

		heroListCtx.SetSelectHero(fHeroID, false);
		heroListCtx.SetSelectHero(tHeroId, true);

		SetMyTeamFormation();
		checkQuestRule();
		checkRankingMatchRule(false);
		this.RenewFormationGroup();
		this.checkCampaignRule();
	}




	/// <summary>
	/// Rebuilds AllHero from the local member's team hero list and sets the invite/ready/cancel
	/// buttons.
	/// </summary>
	private void renewTeamBtnStatus()
	{
		var gamerID = LocalCache.Gamer.GamerID;
		IsMeOperate = gamerID == LocalCache.Gamer.GamerID;

		var member = TeamHelper.GetMember(team, gamerID);
		if (member != null)
		{
			AllHero = HeroUIHelper.ToFormationHeroUIList(HeroUIHelper.ToHeroList(member.HeroList));

			// The leader's numeric ID is compared as a string with the cached gamer ID.
			var isLeader = team.LeaderID.ToString() == LocalCache.Gamer.GamerID;
			var isReady = member.IsReady;

			UnityHelper.SetGOActive(BtnInvite, isLeader);
			// Exactly one of ready or cancel-ready shows for a non-leader; the leader sees
			// neither.
			UnityHelper.SetGOActive(BtnCancelReady, IsMeOperate && !isLeader && isReady);
			UnityHelper.SetGOActive(BtnReady, IsMeOperate && !isLeader && !isReady);

			// Repositions after the toggles so the grid closes the gaps left by hidden buttons.
			gridBtnList.Reposition();
		}
	}

	/// <summary>
	/// Hides every tab, then fills them in member order for members other than the local player.
	/// </summary>
	private void renewTeamGamer(Team team)
	{
		if (team == null)
			return;

		ListTeamGamer.ForEach(
			t => UnityHelper.SetGOActive(t, false));

		int memberCount = team.MemberList.Count;
		int tabCount = 0;
		int gamerCount = 0;
		for (int i = 0; i < memberCount; i++)
		{
			var member = CollectionHelper.Get<TeamMember>(team.MemberList, i);
			// Skipped members don't use up a tab, so tabs stay packed from index 0.
			if (member == null || member.IsMine)
				continue;
			var TabPanel = CollectionHelper.Get(ListTeamGamer, tabCount);
			tabCount++;
			if (member != null)
			{
				gamerCount++;

				UnityHelper.SetGOActive(TabPanel, true);
				TabPanel.RenewData(member, member.GamerID == team.LeaderID);
				// Shown when exactly one side is true. A leader viewing another member gives true
				// != false, so it is shown; a non-leader viewing another gives false != false, so
				// it is hidden.
				TabPanel.ShowKickBtn = (team.LeaderID.ToString() == LocalCache.Gamer.GamerID) != (member.GamerID.ToString() == LocalCache.Gamer.GamerID);
			}
			else
				UnityHelper.SetGOActive(TabPanel, false);
		}

		// The invite button shows while fewer than three other members are present.
		// renewTeamBtnStatus runs next and sets it again from the leader check, and that value is
		// the one left showing.
		UnityHelper.SetGOActive(BtnInvite, gamerCount < 3);

		gridTeamGamer.Reposition();

		renewTeamBtnStatus();
	}

	/// <summary>
	/// Team mode only; sends the whole slot list after each edit.
	/// </summary>
	public void SetMyTeamFormation()
	{
		if (team == null)
			return;

		// Slots are sent in order with empty slots kept; for example {12,0,1012,0,0} becomes
		// "12,0,1012,0,0".
		string selectedHeroID = string.Join(",", formationHeroIDList.Select(i => i.ToString()).ToArray());
		var petID = formationCtx.FormationPet;
		// Pet 0 is sent as 1, the same default GotoBattle uses.
		if (petID == 0)
			petID = 1;

		ClientHelper.SendRequest(
			this,
			GameRequestType.TeamSetMyFormation,
			selectedHeroID,
			petID,
			0,
			1,
			team.TeamID);
	}

	/// <summary>
	/// Picks the dialog text from three cases: the target is the leader, the target is another
	/// member, or the target is self as a non-leader. Nothing is sent until the dialog is
	/// confirmed.
	/// </summary>
	private void kickTeamMember(Team team, string targetID)
	{
		var isLeader = TeamHelper.IsLeader(team, targetID);
		var isSelf = targetID == LocalCache.Gamer.GamerID;

		string mText =
			(string.Empty + TranslationHelper.Translate("Msg_LKDW") + string.Empty);
		string cText = (string.Empty + TranslationHelper.Translate("Msg_JYLKDWO") + "?");
		// The leader case is checked first, so a leader leaving through the back button gets the
		// leader text.
		if (isLeader)
		{
			mText =
				(string.Empty + TranslationHelper.Translate("Msg_JSDW") + string.Empty);
			cText = (string.Empty + TranslationHelper.Translate("Msg_LKJJSDWO") + "?");
		}
		else if (!isSelf)
		{
			mText =
				(string.Empty + TranslationHelper.Translate("Msg_TCDY") + string.Empty);
			cText =
				(string.Empty + TranslationHelper.Translate("Msg_QLTO") + "?");
		}

		Confirm.Show(
			mText,
			cText,
			() =>
			{
				ClientHelper.SendRequest(
					this,
					GameRequestType.TeamKickMember,
					team.TeamID,
					targetID);
			});
	}

	/// <summary>
	/// Needs a non-null team; sends the invite request for the given gamer ID.
	/// </summary>
	public void TeamInviteGamer(string targetID)
	{
		ClientHelper.SendRequest(
			this,
			GameRequestType.TeamInviteMember,
			team.TeamID,
			targetID);
	}

	/// <summary>
	/// Creates the detail panel on first use and shows the tapped member. OnTeamMemberHeroChange
	/// keeps it current later.
	/// </summary>
	private void OnTeamMemberShowAction(TeamMember member)
	{
		UnityHelper.SetGOActive(PlayerDetailContent, true);

		PlayerDetailContent.RenewData(member);
	}

	/// <summary>
	/// Start path. In team mode every non-leader must be ready. After that the lineup must hold at
	/// least one hero. An under-filled lineup asks for confirmation unless a world quest or a
	/// campaign rule says otherwise.
	/// </summary>
	public void BattleStartEvent(GameObject go)
	{
		if (team != null)
		{
			// Stops at the first non-ready member and names them in the message.
			for (int i = 0, count = team.MemberList.Count; i < count; i++)
			{
				var member = team.MemberList[i];
				if (TeamHelper.IsLeader(team, member.GamerID))
					continue;
				if (!member.IsReady)
				{
					UIManager.ShowMessage(this, member.Name + TranslationHelper.Translate("Msg_NotReady"));
					return;
				}
			}
		}

		// Living heroes whose HeroID matches no slot modulo 1000 are counted as heroes that could
		// still be placed.
		var notDeadList = AllHero.Where(t => !t.IsDead);
		var hiredNotFormationCount = notDeadList.Where(t => !formationHeroIDList.Has(i => i % 1000 == t.HeroID)).ToList().Count;
		var formationHeroCount = formationHeroIDList.Count(t => t != 0);
		// Lineups hold at most five heroes, so the target count is capped; with 7 heroes it is 5,
		// with 3 heroes it is 3.
		var allHeroCount = Mathf.Min(AllHero.Count, 5);
		bool isCampaignRuleCorrect = true;

		// Any campaign restriction (a non-Fixed rule or a nonzero min/max) turns the confirmation
		// off. It is turned back on for a non-Fixed rule with a positive max, at most five heroes,
		// and an unplaced living hero. For example, Fixed with 0/0 keeps it on.
		if (_formationType == FormationType.Campaign)
		{
			var battleSource = SourceCache<CampaignSource>.GetSource(SourceID);
			if (battleSource.RuleType != CampaignRuleType.Fixed || battleSource.MaxHeroNumber != 0 || battleSource.MinHeroNumber != 0)
				isCampaignRuleCorrect = false;

			if (battleSource.RuleType != CampaignRuleType.Fixed && battleSource.MaxHeroNumber > 0 && AllHero.Count <= 5 && hiredNotFormationCount > 0)
				isCampaignRuleCorrect = true;
		}

		// No filled slot: shows a message and stops.
		if (formationHeroCount <= 0)
		{
			UIManager.ShowMessage(this, TranslationHelper.GetClientText("FormationNoPeople"));
			return;
		}
		// With 5 heroes available and 3 placed, 3 < 5, so the user confirms before the battle
		// starts.
		if (WorldQuestID == 0 && isCampaignRuleCorrect != false && formationHeroCount < allHeroCount)
		{
			Confirm.Show(TranslationHelper.Translate("Msg_Alert"), TranslationHelper.GetClientText("FormationMorePeople"),
				() =>
				{
					StartCoroutine(GotoBattle(0));
				});
		}
		else
		{
			StartCoroutine(GotoBattle(0));
		}
	}

	/// <summary>
	/// In team mode this only checks the list length and sends nothing. In solo mode it caches the
	/// choices, waits, validates and sends the battle start.
	/// </summary>
	private IEnumerator GotoBattle(float delay)
	{
		if (team != null)
		{
			if (formationHeroIDList.Count == 0)
			{
				UIManager.ShowTransMessage(this, "Msg_AtLeastOneHero");
				yield break;
			}
		}
		else
		{
			// Pet 0 becomes 1, matching SetMyTeamFormation.
			var petID = formationCtx.FormationPet;
			if (petID == 0)
				petID = 1;

			var attackIndex = formationCtx.AttackIndex;
			var defenseIndex = formationCtx.DefenceIndex;
			// These caches are written before validation, so they change even when the start is
			// refused.
			LocalCache.CachePetID = petID;
			LocalCache.CacheAttackIndex = attackIndex;
			LocalCache.CacheDefenseIndex = defenseIndex;

			// The active group ID is 0 unless the chosen group is active for the current heroes;
			// the wanted group is never below 1, so mGroupID 0 is stored as 1.
			LocalCache.CacheGroupID = ActivieGroupID;
			LocalCache.CacheWantGroupID = Mathf.Max(1, mGroupID);

			yield return new WaitForSeconds(delay);

			// The true argument makes a failed check show its message.
			if (ValidateFormation(this._formationType, SourceID, formationHeroIDList, petID, true))
			{
				string selectedHeroID = string.Join(",", formationHeroIDList.Select(i => i.ToString()).ToArray());

				LocalCache.CacheSelectedHeroID = selectedHeroID;

				battleMessage.SendBattleStart(_formationType,
					selectedHeroID, petID,
					attackIndex, defenseIndex,
					LocalCache.CacheGroupID, LocalCache.CacheWantGroupID,
					paramList);

				SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.BattleStart);
			}
		}
	}

	/// <summary>
	/// Only Campaign and RankingMatchScuffle are checked; every other type passes.
	/// </summary>
	private bool ValidateFormation(FormationType type, int sourceID, List<int> heroList, int petID, bool sendMessage)
	{
		bool b = true;
		switch (type)
		{
			case FormationType.Campaign:
				var vr = CampaignHelper.ValidateCampaignFormationRequire(sourceID, heroList, petID);
				if (!vr.IsSuccess)
				{
					// When sendMessage is false the result is false with no message. When it is
					// true the message is shown and the result is whatever ShowMessage returns.
					b = sendMessage && UIManager.ShowMessage(vr.Message, true);
				}
				break;
			case FormationType.RankingMatchScuffle:
				if (!this.checkRankingMatchRule(sendMessage))
				{
					b = false;
				}
				break;
		}
		return b;
	}

	#region CampaignEnterHandler
	[Observer(GameLogType.ArenaChallenge)]
	[Observer(GameLogType.PVPBattleEnter)]
	[Observer(GameLogType.WorldQuestCopyEnter)]
	[Observer(GameLogType.CampaignEnter)]
	[Observer(GameLogType.CopyEnter)]
	[Observer(GameLogType.WantedEnter)]
	[Observer(GameLogType.SecretLandEnter)]
	public void CampaignEnter(GameEvent evt)
	{
	}

	/// <summary>
	/// Closes the window when an arena defence change is reported.
	/// </summary>
	[Observer(GameLogType.ArenaDefenceChange)]
	public void OnArenaDefenceSetSuccess(GameEvent evt)
	{
		WindowManager.CloseWindow(windowType, true, true);
	}

	[Observer(GameLogType.SocialFightReady)]
	public void OnSocialFightReady(GameEvent evt)
	{
		// The first argument is compared with the local gamer name. Only a match relabels the
		// start button and disables its ButtonBase.
		string flag = (string)evt.getArgs()[0];
		if (flag == LocalCache.Gamer.GamerName)
		{
			var label = BtnStart.GetComponentInChildren<UILabel>();
			label.text = (string.Empty + TranslationHelper.Translate("Msg_ZBZ") + string.Empty);
			BtnStart.GetComponent<ButtonBase>().enabled = false;
		}
	}
	#endregion

	#region TeamHandler
	/// <summary>
	/// Reloads the team from LocalCache, syncs HasReady and rebuilds the tabs.
	/// </summary>
	[Observer(GameLogType.TeamMemberInvite)]
	public void OnTeamMemberInvite(GameEvent evt)
	{
		team = LocalCache.Team;

		var member = TeamHelper.GetMember(team, LocalCache.Gamer.GamerID);
		if (member != null)
			HasReady = member.IsReady;

		renewTeamGamer(team);

		// Checks the backing field rather than InvitePlayerCtx, so an invite panel that was never
		// opened is not created just to be hidden.
		if (_invitePlayer != null)
		{
			UnityHelper.SetGOActive(InvitePlayerCtx, false);
		}
	}

	[Observer(GameLogType.TeamMemberChange)]
	public void OnTeamMemberChange(GameEvent evt)
	{
		// The first member change seen in solo mode switches the buttons to the team layout once.
		if (!isTeamFormation)
		{
			isTeamFormation = true;

			var isLeader = TeamHelper.IsLeader(team, LocalCache.Gamer.GamerID);
			UnityHelper.SetGOActive(BtnSave, false);
			UnityHelper.SetGOActive(BtnStart, isLeader);
			UnityHelper.SetGOActive(BtnTalk, true);
		}

		// The team is reloaded from LocalCache so later handlers work on current data.
		team = LocalCache.Team;

		var member = TeamHelper.GetMember(team, LocalCache.Gamer.GamerID);
		if (member != null)
			HasReady = member.IsReady;

		renewTeamGamer(team);
	}

	/// <summary>
	/// Closes only when the dismissed team's ID matches this window's team.
	/// </summary>
	[Observer(GameLogType.TeamRemove)]
	public void OnTeamRemove(GameEvent evt)
	{
		var teamID = evt.GetString(0);

		if (team != null)
		{
			if (team.TeamID.ToString() == teamID)
			{
				WindowManager.CloseWindow(windowType, true, true);
				UIManager.ShowTransMessage(this, "Msg_TeamDismiss");
			}
		}
	}

	/// <summary>
	/// The second argument picks the message: self-leave or kicked.
	/// </summary>
	[Observer(GameLogType.TeamMemberLeave)]
	public void OnTeamMemberLeave(GameEvent evt)
	{
		var teamID = evt.GetString(0);
		var isLeaveSelf = evt.GetBool(1);

		if (team != null)
		{
			if (team.TeamID.ToString() == teamID)
			{
				WindowManager.CloseWindow(windowType, true, true);

				if (isLeaveSelf)
				{
					UIManager.ShowTransMessage(this, "Msg_LeaveTeam");
				}
				else
				{
					UIManager.ShowTransMessage(this, "Msg_BeKickedTeam");
				}
			}
		}
	}

	/// <summary>
	/// Refreshes the tabs. An open detail panel is re-filled with its member's new data, and the
	/// backing field is checked so no panel is created.
	/// </summary>
	[Observer(GameLogType.TeamMemberHeroChange)]
	public void OnTeamMemberHeroChange(GameEvent evt)
	{
		var teamID = evt.GetString(0);

		if (team != null)
		{
			if (team.TeamID.ToString() == teamID)
			{
				team = LocalCache.Team;
				renewTeamGamer(team);
				if (_playerDetail != null && _playerDetail.isActiveAndEnabled)
				{
					_playerDetail.RenewData(TeamHelper.GetMember(team, _playerDetail.GamerID.ToString()));
				}
			}
		}
	}

	/// <summary>
	/// HasReady changes only when the event concerns the local gamer; other members only refresh
	/// their tabs.
	/// </summary>
	[Observer(GameLogType.TeamMemberReady)]
	public void OnTeamMemberReady(GameEvent evt)
	{
		var teamID = evt.GetString(0);
		var gamerID = evt.GetString(1);

		if (team != null)
		{
			if (team.TeamID.ToString() == teamID)
			{
				team = LocalCache.Team;
				var member = TeamHelper.GetMember(team, gamerID);
				if (member != null)
				{
					if (gamerID == LocalCache.Gamer.GamerID)
						HasReady = member.IsReady;
				}
				renewTeamGamer(team);
			}
		}
	}

	[Observer(GameLogType.TeamRecommendGamer)]
	public void OnTeamRecommendGamer(GameEvent evt)
	{
	}
	#endregion
	/// <summary>
	/// After a hire the new hero first fills an empty slot, then the list and formation views are
	/// redrawn from the updated slots, then the hire counter is refreshed.
	/// </summary>
	[Observer(GameLogType.ShadowHeroHire)]
	public void OnShadowHeroRenew(GameEvent evt)
	{
		this.reCheckHirePosition();
		this.heroListCtx.RefreshHeroList();
		this.formationCtx.RenewHeroList(this.formationHeroIDList);
		this.refreshHirePoint();
	}

	/// <summary>
	/// Only the pet currently in this formation has its name refreshed.
	/// </summary>
	[Observer(GameLogType.PetApplyStoneConfig)]
	public void OnPetApplyStoneConfig(GameEvent evt)
	{
		int petID = evt.GetInt(0);
		if (this.formationCtx.FormationPet != petID) return;

		this.formationCtx.RenewPetName(petID);
	}
	#region RefreshRenew

	/// <summary>
	/// Takes the same vars as Prepare and falls back to Normal and 0 when items are missing. A
	/// non-empty battle note wins over the generic target text; an empty result hides the label.
	/// </summary>
	private void renweTarget(params object[] vars)
	{
		var type = vars.Length > 0 ? (FormationType)vars[0] : FormationType.Normal;
		var sourceID = vars.Length > 1 ? (int)vars[1] : 0;
		var mode = FormationHelper.GetFormationBattleMode(vars);
		var formationBattleSource = FormationHelper.GetFormationBattleSource(vars);

		var noteText = formationBattleSource == null ? string.Empty : formationBattleSource.BattleNote;
		var text = !string.IsNullOrEmpty(noteText) ? noteText : _getTargetTxt(type, mode);
		if (String.IsNullOrEmpty(text))
		{
			UnityHelper.SetGOActive(txtTarget, false);
		}
		else
		{
			UnityHelper.SetGOActive(txtTarget, true);
			txtTarget.text = text;
		}

		tableBattleTips.Reposition();

		renewDiffcultShow(type);
	}

	/// <summary>
	/// The difficulty label shows for exactly seven types: Campaign, ArenaChallenge, Copy,
	/// SecretLand, Team, SingleMiJing and VoidTest.
	/// </summary>
	private void renewDiffcultShow(FormationType type)
	{
		bool isOpen = false;
		switch (type)
		{
			case FormationType.Campaign:
			case FormationType.ArenaChallenge:
			case FormationType.Copy:
			case FormationType.SecretLand:
			case FormationType.Team:
			case FormationType.SingleMiJing:
			case FormationType.VoidTest:
				isOpen = true;
				break;
		}
		UnityHelper.SetGOActive(formationCtx.txtBattleDifficulty, isOpen);
		tableBattleDifficulty.Reposition();
	}


	/// <summary>
	/// SecretLand, Copy and Campaign pick text by type; other types pick by battle mode. An
	/// unlisted mode returns an empty string, which makes renweTarget hide the label.
	/// </summary>
	private string _getTargetTxt(FormationType type, BattleMode mode)
	{
		string str = string.Empty;
		if (type == FormationType.SecretLand)
		{
			str += TranslationHelper.Translate("Msg_XMSYDMWxJBZHDTM") + "！";
		}
		else if (type == FormationType.Copy)
		{
			str += TranslationHelper.Translate("Msg_ZSFBZDSLMW") + "！";
		}
		else if (type == FormationType.Campaign)
		{
			str += TranslationHelper.Translate("Msg_XMSYDMWxJBZHDTM") + "！";
		}
		else
		{
			switch (mode)
			{
				case BattleMode.ProtectAlliance:
					str += TranslationHelper.Translate("Msg_BWYJxJBLXDDR") + "！";
					break;
				case BattleMode.Defence:
					str += TranslationHelper.Translate("Msg_ZYBYBDRBW") + "！";
					break;
				case BattleMode.FollowAttack:
					str += TranslationHelper.Translate("Msg_JZMBxJKJBZLNQJDDR") + "。";
					break;
				case BattleMode.QTE:
					str += TranslationHelper.Translate("Msg_HHLYCSDJGxNBZNWCRW") + "。";
					break;
				case BattleMode.FixStone:
					str += TranslationHelper.Translate("Msg_TMZLSDXZxDTSDGYTMYRYX") + "！";
					break;
			}
		}
		return str;
	}

	/// <summary>
	/// -1 means use LocalCache.EnemyFighting. If that value is positive, both labels switch to the
	/// other key pair.
	/// </summary>
	private void renewAdvanceFighting(int fighting)
	{
		txtCurrentLabel.text = string.Empty + TranslationHelper.Translate("Msg_DQ") + string.Empty;
		txtRecommendLabel.text = string.Empty + TranslationHelper.Translate("Msg_TJ") + string.Empty;
		if (fighting == -1)
		{
			fighting = LocalCache.EnemyFighting;
			if (fighting > 0)
			{
				txtCurrentLabel.text = string.Empty + TranslationHelper.Translate("Msg_WF") + string.Empty;
				txtRecommendLabel.text = string.Empty + TranslationHelper.Translate("Msg_DF") + string.Empty;
			}
			// The cached enemy value is cleared after reading, so it is used by one window only.
			LocalCache.EnemyFighting = 0;
		}
		// Zero or less shows "?????". For example, -1 with no cached enemy value gives "?????" and
		// AdvanceFight 0, while a cached 5000 shows "5000".
		txtRecommendFighting.text = fighting <= 0 ? "?????" : fighting.ToString();
		this.formationCtx.AdvanceFight = fighting;
	}

	#endregion

	#region 任务规则
	/// <summary>
	/// World-quest lineups replace the difficulty table with the quest condition text, but only
	/// when the quest's progress entry exists.
	/// </summary>
	private void renewQuestRule()
	{
		if (WorldQuestID == 0) { return; }

		var progress = LocalCache.Gamer.WorldQuestData.ProgressList.Find(q => q.QuestID == WorldQuestID);
		if (progress == null)
			return;

		UnityHelper.SetGOActive(tableBattleDifficulty, false);
		UnityHelper.SetGOActive(txtCondition, true);
		var str = QuestUIHelper.GetWorldQuestCondition(progress);
		txtCondition.text = str;
	}

	/// <summary>
	/// 锦标赛规则
	/// </summary>
	private void renewRankingMatchRule()
	{
		// Same swap for the scuffle lineup, using the condition of today's scuffle config.
		if (this._formationType != FormationType.RankingMatchScuffle) { return; }

		var scuffleConfig = SourceCache<RankingMatchScuffleSource>.GetSource(LocalCache.Gamer.RankingMatchData.DailyScuffleID);
		if (scuffleConfig == null) { return; }

		UnityHelper.SetGOActive(tableBattleDifficulty, false);
		UnityHelper.SetGOActive(txtCondition, true);
		var str = RankingGameHelper.GetFormationCondition(scuffleConfig);
		txtCondition.text = str;
	}

	/// <summary>
	/// 检查玩家是否满足条件
	/// </summary>
	private bool checkRankingMatchRule(bool sendMessage = false)
	{
		// Non-scuffle types and a missing config both count as passing, and the sprite is left
		// alone.
		if (this._formationType != FormationType.RankingMatchScuffle) { return true; }

		var scuffleConfig = SourceCache<RankingMatchScuffleSource>.GetSource(LocalCache.Gamer.RankingMatchData.DailyScuffleID);
		if (scuffleConfig == null) { return true; }

		var mode = scuffleConfig.SubMode;
		// Maps slots to AllHero entries in slot order and drops slots with no match, such as empty
		// slots.
		var heroList = formationHeroIDList.Select(t => AllHero.Find(i => i.FormatonHeroID == t)).ToList();
		heroList.RemoveAll(t => t == null);
		bool b = true;
		int upperLimit = Mathf.Min(this.AllHero.Count, 5);

		/* 检查是否满足阵容要求 */
		const string TRANS_KEY = "GameExceptionType_";
		// One mode applies. Each loop stops at the first failure, and the message shows only when
		// sendMessage is true. For example, a requirement of two heroes of one role with one
		// placed gives 1 < 2, which fails.
		if (mode == RankingMatchScuffleMode.BasicRoleForbidden)
		{
			foreach (var hero in heroList)
			{
				if (scuffleConfig.ForbiddenBasicRoleRequireList.Has(br => br.BasicRoleID == hero.Data.BasicRoleID))
				{
					b = false;
					if (sendMessage) UIManager.ShowMessage(TranslationHelper.Translate(TRANS_KEY + GameExceptionType.FormationHasForbiddenBasicRoleHero.ToString()), true); // "阵容中存在禁止使用的职业的英雄"
					break;
				}
			}
		}
		else if (mode == RankingMatchScuffleMode.BasicRoleRequire)
		{
			foreach (var br in scuffleConfig.IncludeBasicRoleRequireList)
			{
				var count = heroList.Count(h => h.Data.BasicRoleID == br.BasicRoleID);
				if (count < br.Number)
				{
					b = false;
					if (sendMessage) UIManager.ShowMessage(TranslationHelper.Translate(TRANS_KEY + GameExceptionType.FormationRequireBasicRoleHero.ToString()), true); // "阵容中要求存在指定职业的英雄"
					break;
				}
			}
		}
		else if (mode == RankingMatchScuffleMode.HeroRequire)
		{
			foreach (var hr in scuffleConfig.IncludeHeroRequireList)
			{
				// The hero requirement is checked on raw slot values modulo 1000, not on the
				// matched AllHero entries.
				if (!formationHeroIDList.Has(h => h % 1000 == hr))
				{
					b = false;
					if (sendMessage) UIManager.ShowMessage(TranslationHelper.Translate(TRANS_KEY + GameExceptionType.FormationRequireHero.ToString()), true); // "阵容中要求存在指定英雄"
					break;
				}
			}
		}
		else if (mode == RankingMatchScuffleMode.FemaleRequire)
		{
			foreach (var hero in heroList)
			{
				if (hero != null && hero.Data.Gender == global::Destiny.Framework.Gender.Male)
				{
					b = false;
					if (sendMessage) UIManager.ShowMessage(TranslationHelper.Translate(TRANS_KEY + GameExceptionType.FormationRequireAllFemale.ToString()), true); // "阵容中要求英雄全为女性"
					break;
				}
			}
		}
		else if (mode == RankingMatchScuffleMode.MaleRequire)
		{
			foreach (var hero in heroList)
			{
				if (hero != null && hero.Data.Gender == global::Destiny.Framework.Gender.Female)
				{
					b = false;
					if (sendMessage) UIManager.ShowMessage(TranslationHelper.Translate(TRANS_KEY + GameExceptionType.FormationRequireAllMale.ToString()), true); // "阵容中要求英雄全为男性"
					break;
				}
			}
		}

		// An empty lineup always shows the unmatched icon, even when every check passed.
		spRuleMate.spriteName = heroList.Count <= 0 || !b ? "icon_unMatch" : "icon_match";
		return b;
	}

	/// <summary>
	/// 修改任务副本的时候要去检查是否满足规则
	/// </summary>
	private void checkQuestRule()
	{
		// Same mode checks as the ranking match, applied to the quest's challenge mode. There are
		// no messages and no early break, and the result only sets the sprite.
		if (WorldQuestID == 0) { return; }
		var progress = LocalCache.Gamer.WorldQuestData.ProgressList.Find(q => q.QuestID == WorldQuestID);
		if (progress == null)
			return;
		var heroList = formationHeroIDList.Select(t => AllHero.Find(i => i.FormatonHeroID == t)).ToList();
		heroList.RemoveAll(t => t == null);
		bool b = true;
		int upperLimit = Mathf.Min(this.AllHero.Count, 5);
		// A limit of 3 with four filled slots fails.
		if (progress.ChallengeMode == WorldQuestChallengeMode.NumberLimit)
		{
			upperLimit = progress.NumberLimit;
			// 最大人数不能大于设置的上限
			if (formationHeroIDList.Count(hid => hid != 0) > progress.NumberLimit)
			{
				b = false;
			}
		}
		else if (progress.ChallengeMode == WorldQuestChallengeMode.BasicRoleForbidden)
		{
			foreach (var hero in heroList)
			{
				if (progress.BasicRoleRequirement.Has(br => br.BasicRoleID == hero.Data.BasicRoleID))
				{
					b = false;
				}
			}
		}
		else if (progress.ChallengeMode == WorldQuestChallengeMode.BasicRoleRequire)
		{
			// Every listed role must reach its Number among the placed heroes.
			foreach (var br in progress.BasicRoleRequirement)
			{
				var count = heroList.Count(h => h.Data.BasicRoleID == br.BasicRoleID);
				if (count < br.Number)
				{
					b = false;
				}
			}
		}
		else if (progress.ChallengeMode == WorldQuestChallengeMode.HeroRequire)
		{
			foreach (var hr in progress.HeroRequirement)
			{
				if (!formationHeroIDList.Has(h => h % 1000 == hr))
				{
					b = false;
				}
			}
		}
		else if (progress.ChallengeMode == WorldQuestChallengeMode.FemaleRequire)
		{
			foreach (var hero in heroList)
			{
				if (hero != null && hero.Data.Gender == global::Destiny.Framework.Gender.Male)
				{
					b = false;
				}
			}
		}
		else if (progress.ChallengeMode == WorldQuestChallengeMode.MaleRequire)
		{
			foreach (var hero in heroList)
			{
				if (hero != null && hero.Data.Gender == global::Destiny.Framework.Gender.Female)
				{
					b = false;
				}
			}
		}

		spRuleMate.spriteName = heroList.Count <= 0 || !b ? "icon_unMatch" : "icon_match";
	}

	/// <summary>
	/// Campaigns with no real restriction (max at least 5 and no required roles) keep the
	/// difficulty table.
	/// </summary>
	private void renewCampaignRule(FormationType type)
	{
		if (type != FormationType.Campaign) return;
		var source = SourceCache<CampaignSource>.GetSource(SourceID);
		if (source == null) return;
		if (source.MaxHeroNumber >= 5 && source.RequireBasicRoleList.Count == 0)
			return;

		UnityHelper.SetGOActive(tableBattleDifficulty, false);
		UnityHelper.SetGOActive(txtCondition, true);
		StringBuilder sb = new StringBuilder();
		{
			int n = 0;
			foreach (var i in source.RequireBasicRoleList)
			{
				var bSource = SourceCache<BasicRoleSource>.GetSource(i);
				// A role missing from the cache is shown with fallback text instead.
				sb.Append(bSource != null ? bSource.Name : string.Empty + TranslationHelper.Translate("Msg_WZ") + string.Empty);
				// The separator goes between names only, so roles A and B give "A、B" with no
				// trailing mark.
				if (n < source.RequireBasicRoleList.Count - 1)
					sb.Append("、");
				n++;
			}
		}
		// The condition text takes the max hero count as argument 0 and the joined role names as
		// argument 1.
		string str = string.Format(TranslationHelper.Translate("Msg_TSZYTJXD"), source.MaxHeroNumber, sb.ToString());
		txtCondition.text = str;

		if (_formationType == FormationType.Campaign)
		{
			var vs = SourceCache<CampaignSource>.GetSource(this.SourceID);
			// A NotInclude rule replaces the text with the excluded hero names, recentres the
			// label and hides the match sprite. It returns before checkCampaignRule, so no match
			// state is shown.
			if (vs != null && vs.RuleType == CampaignRuleType.NotInclude)
			{
				var names = string.Join(",", vs.RequireHeroList.Select(hid => SourceCache<HeroSource>.GetSource(hid).Name).ToArray());
				str = string.Format(TranslationHelper.Translate("Msg_BCZDBYXCZ"), names);
				txtCondition.text = str;
				txtCondition.transform.localPosition = UnityEngine.Vector3.zero;
				UnityHelper.SetGOActive(spRuleMate, false);

				return;
			}
		}
		// Sets the initial sprite; edits later call checkCampaignRule again.
		checkCampaignRule();
	}

	/// <summary>
	/// Uses the same early exits as renewCampaignRule, so the sprite is only driven for restricted
	/// campaigns.
	/// </summary>
	private void checkCampaignRule()
	{
		if (_formationType != FormationType.Campaign)
			return;
		var source = SourceCache<CampaignSource>.GetSource(SourceID);
		if (source == null)
			return;
		if (source.MaxHeroNumber >= 5 && source.RequireBasicRoleList.Count == 0)
			return;

		bool b = true;
		var heroList = HeroHelper.GetHeroList(LocalCache.Gamer, formationHeroIDList, false, true);
		var heroCount = heroList.Count(h => h != null);
		// A positive max caps the count; for example max 3 with four heroes fails.
		if (source.MaxHeroNumber > 0 && heroCount > source.MaxHeroNumber)
		{
			b = false;
		}
		// When roles are required, every placed hero's role must be in the list.
		if (source.RequireBasicRoleList.Count > 0 && heroList.Has(h => h != null && !source.RequireBasicRoleList.Contains(h.Data.BasicRoleID)))
		{
			b = false;
		}
		if (heroList.Count == 0)
		{
			b = false;
		}

		// An empty hero list is shown as unmatched.
		spRuleMate.spriteName = heroList.Count <= 0 || !b ? "icon_unMatch" : "icon_match";
	}
	#endregion
	#region 形阵
	/// <summary>
	/// The chooser opens with the current group and lineup; picking a group calls
	/// OnItemChooseActionHandler.
	/// </summary>
	private void onGroupBoardClick(GameObject go)
	{
		// 判断是否开启形阵系统
		if (SystemLockHelper.IsSystemLock(SystemType.Group))
			return;

		UnityHelper.SetGOActive(GroupChooseCtx, true);
		GroupChooseCtx.RenewData(mGroupID, this.formationHeroIDList);
	}

	/// <summary>
	/// The board is hidden while the group system is locked. Otherwise the saved wanted group is
	/// loaded, with 0 or no saved lineup becoming 1.
	/// </summary>
	private void renewCurFormationGroup(FormationType type)
	{
		var sys = SystemLockHelper.IsSystemLock(SystemType.Group, false);
		UnityHelper.SetGOActive(GroupBoard, !sys);
		if (sys) return;

		var info = FormationHelper.GetFormation(LocalCache.Gamer, type);
		var groupID = info == null ? 0 : info.WantGroupID;
		groupID = groupID != 0 ? groupID : 1;

		mGroupID = groupID;
		// 竞技场的防守阵型不去改动阵上列表
		if (type == FormationType.ArenaDefence) { RenewFormationGroup(); return; }
		RenewFormationGroup();
	}

	/// <summary>
	/// Redraws the board. Then each position gets the requirement at its own index from the group's
	/// list for the current heroes.
	/// </summary>
	public void RenewFormationGroup()
	{
		this.GroupBoard.RenewData(mGroupID, this.formationHeroIDList);

		var heroList = HeroHelper.GetHeroList(LocalCache.Gamer, formationHeroIDList, true, true);
		var brList = FormationGroupHelper.GetFormationGroupRequirements(mGroupID, heroList);

		for (int i = 0, count = formationCtx.ListHeroPosition.Count; i < count; i++)
		{
			formationCtx.ListHeroPosition.Get(i).RenewGroupStatus(brList.Get(i));
		}

		// Rule-fixed lineups can't change group.
		this.GroupBoard.SetEnabled(!HasRuleHeros);
	}

	/// <summary>
	/// Switching group replaces the whole lineup with that group's saved copy, or five empty slots,
	/// and redraws both views.
	/// </summary>
	private void OnItemChooseActionHandler(int groupID)
	{
		this.mGroupID = groupID;

		var group = FormationGroupHelper.GetFormationGroup(LocalCache.Gamer, groupID);
		this.formationHeroIDList = group != null ? group.HeroList.ToList() : new List<int>() { 0, 0, 0, 0, 0 };

		heroListCtx.RenewHeroList(formationHeroIDList);
		formationCtx.RenewHeroList(formationHeroIDList);

		this.RenewFormationGroup();
	}

	/// <summary>
	/// mGroupID when the group is active for the placed heroes, otherwise 0; GotoBattle caches this
	/// value.
	/// </summary>
	public int ActivieGroupID
	{
		get
		{
			var heroList = HeroHelper.GetHeroList(LocalCache.Gamer, formationHeroIDList, true, true);
			var b = FormationGroupHelper.IsGroupActive(this.mGroupID, heroList);
			return !b ? 0 : this.mGroupID;
		}
	}
	#endregion

	#region 腾飞
	/// <summary>
	/// The hire button glows only with fewer than five heroes, none of them hired, hires left, and
	/// the system unlocked.
	/// </summary>
	private void refreshHirePoint()
	{

		bool glow = this.AllHero.Count < 5 && !AllHero.Has(t => t.IsHired);
		// Remaining hires; for example a maximum of 3 with 1 used shows 2.
		int hireTime = global::Destiny.Game.FormationHelper.GetMaxHireShdowHeroDailyTimes() - LocalCache.Gamer.ShadowHeroData.HireTimes;
		glow = glow && hireTime > 0;

		bool disableHire = SystemLockHelper.IsSystemLock(SystemType.HeroHire, false);
		btnHire.RefreshPoint(glow && !disableHire, false); btnHire.txtNum.text = TranslationHelper.Translate("Msg_SY") + "：" + hireTime;
		// This enable state replaces the one set in Prepare; both require remaining hires and an
		// unlocked system.
		btnHire.SetButtonEnable(hireTime > 0 && !disableHire, false);
	}

	/// <summary>
	/// Puts the hired hero into the first empty slot; a full lineup is left unchanged.
	/// </summary>
	private void reCheckHirePosition()
	{
		bool glow = this.HasUnlinePosition();
		if (!glow) return;
		var pos = this.formationHeroIDList.FindIndex(t => t == 0);
		var data = ShadowHeroHelper.GetHiredFormationHero();
		// The bound keeps the write inside the five slots.
		if (data != null && pos >= 0 && pos < 5)
		{
			this.formationHeroIDList[pos] = data.FormatonHeroID;
		}
	}
	#endregion

	/// <summary>
	/// 将类型转换到英雄阵法的类型
	/// </summary>
	private FormationType _getFormationRealType(FormationType type)
	{
		// The three mi-jing variants share SingleMiJing's saved lineup, and FriendPVP uses PVP's.
		switch (type)
		{
			case FormationType.ArenaDefence:
				return type;
			case FormationType.ArenaChallenge:
				return FormationType.ArenaChallenge;
			case FormationType.FriendPVP:
				return FormationType.PVP;
			case FormationType.RankingMatch:
				return FormationType.RankingMatch;
			case FormationType.RankingMatchScuffle:
				return FormationType.RankingMatchScuffle;
			case FormationType.MultiplyMiJing:
			case FormationType.SingleMiJing:
			case FormationType.GuildBossMiJing:
				return FormationType.SingleMiJing;
			case FormationType.VoidTest:
				return FormationType.VoidTest;
		}
		// Every type not listed, such as Campaign or Copy, shares the Normal lineup.
		return FormationType.Normal;
	}

	/// <summary>
	/// 设置阵形名称
	/// </summary>
	private void SetFormationName(FormationType type, int sourceID, TeamType teamType, params object[] vars)
	{
		// Sets the title and recommended fighting per type. Types using -1 take the cached enemy
		// fighting; unlisted types leave both unchanged.
		switch (type)
		{
			case FormationType.ArenaChallenge:
			case FormationType.ArenaDefence:
				TxtFormationType.text = string.Empty + TranslationHelper.Translate("Msg_YZSL") + string.Empty;
				renewAdvanceFighting(-1);
				break;
			case FormationType.Campaign:
				var source = SourceCache<CampaignSource>.GetSource(sourceID);
				TxtFormationType.text = source == null ? string.Empty + TranslationHelper.Translate("Msg_ZY") + string.Empty : source.Name;
				renewAdvanceFighting(source.AdvanceFighting);
				break;
			case FormationType.Copy:
				var copySource = SourceCache<CopySource>.GetSource(sourceID);
				TxtFormationType.text = copySource == null ? string.Empty + TranslationHelper.Translate("Msg_FB") + string.Empty : copySource.Name;
				renewAdvanceFighting(copySource.AdvanceFighting);
				break;
			case FormationType.SecretLand:
				var selSource = SourceCache<SecretLandSource>.GetSource(sourceID);
				TxtFormationType.text = selSource == null ? string.Empty + TranslationHelper.Translate("Msg_DXC") + string.Empty : selSource.Name;
				renewAdvanceFighting(selSource.AdvanceFighting);
				break;
			case FormationType.FriendPVP://好友PVP
				TxtFormationType.text = string.Empty + TranslationHelper.Translate("Msg_HYTZ") + string.Empty;
				renewAdvanceFighting(-1);
				break;
			case FormationType.Team:
				if (teamType == TeamType.MiJing)
				{
					var miJingEntity = SourceCache<MiJingSource>.GetSource(sourceID);
					// Needs the team set by Prepare; the required fighting is the entry for the
					// team's difficulty, or 0 when there is none.
					var difficulty = team.Difficulty;
					var difficultyStr = UIHelper.GetMiJingDifficultyText(difficulty);
					TxtFormationType.text = string.Format("{0}({1})", miJingEntity == null ? string.Empty + TranslationHelper.Translate("Msg_MJ") + string.Empty : miJingEntity.Name, difficultyStr);
					var difReq = miJingEntity.AdvanceFighting.Find(t => t.DifficultyLevel == team.Difficulty);
					int fighting = difReq == null ? 0 : difReq.Require;
					renewAdvanceFighting(fighting);
				}
				break;
			case FormationType.SingleMiJing: // 密境
				var gSource = SourceCache<MiJingSource>.GetSource(sourceID);
				// The third launch argument is the difficulty here and is kept in
				// BattleDifficulty.
				this.BattleDifficulty = (int)vars[2];
				var diffStr = UIHelper.GetMiJingDifficultyText(this.BattleDifficulty);
				TxtFormationType.text = string.Format("{0}({1})", gSource == null ? string.Empty + TranslationHelper.Translate("Msg_MJ") + string.Empty : gSource.Name, diffStr);
				renewAdvanceFighting(Destiny.Game.UIHelper.SingleAdvanceFighting(this.BattleDifficulty, gSource).ToInt());
				break;
			case FormationType.GuardPrepare:
				var guardSource = SourceCache<NPCGuardSource>.GetSource(sourceID);
				TxtFormationType.text = guardSource == null ? string.Empty + TranslationHelper.Translate("Msg_HS") + string.Empty : guardSource.Name;
				renewAdvanceFighting(guardSource.Fighting);
				break;
			case FormationType.VoidTest:
				TxtFormationType.text = string.Empty + TranslationHelper.Translate("Msg_XKSL") + string.Empty;
				renewAdvanceFighting(-1);
				break;
			case FormationType.RankingMatch:
				TxtFormationType.text = string.Empty + TranslationHelper.Translate("Msg_PWS") + string.Empty;
				renewAdvanceFighting(-1);
				break;
			case FormationType.RankingMatchScuffle:
				TxtFormationType.text = string.Empty + TranslationHelper.Translate("Msg_PWS") + string.Empty;
				renewAdvanceFighting(-1);
				break;
			case FormationType.Wanted: // 秘金通缉
				// For Wanted the source ID is a rarity and the third argument an index, and both
				// pick the NPC.
				var rarity = sourceID;
				var idx = (int)CollectionHelper.Get(vars, 2);
				var wantedNpc = WantedHelper.GetWantedNpc(LocalCache.Gamer, (Rarity)rarity, idx);
				if (wantedNpc != null)
				{
					this.TxtFormationType.text = wantedNpc.WantedData.Name;
					var advFighting = FormulaHelper.GetWantedAdvFighting(wantedNpc.WantedData.AdvanceBaseFighting);
					this.renewAdvanceFighting(advFighting);
				}
				break;
			case FormationType.VitrualBattle: // 虚拟战场
				var sciaSource = SourceCache<SciamachySource>.GetSource(this.SourceID);
				if (sciaSource != null)
				{
					this.TxtFormationType.text = sciaSource.Name;
					this.renewAdvanceFighting(-1);
				}
				break;
			case FormationType.MultiplyMiJing: // 精英组队密境
				var multiSource = SourceCache<MiJingSource>.GetSource(this.SourceID);
				// 精英组队密境由于增加了挑战等级的设计，所以对应的难易度将去除
				var isMultiState = LocalCache.Gamer.MiJingDisplayList.Find(t => t.MiJingID == multiSource.MiJingID);
				// 先进行转化，再进行查询
				if (multiSource != null)
				{
					var list = (multiSource.EnemyList.Select(t => t.Enemy).ToList());
					// The title uses the enemy with the highest EliteType; FirstOrDefault takes
					// the first of any equal ones.
					var enemys = list.OrderByDescending(t => t.EliteType).FirstOrDefault();

					// Boss level is 0 when the player has no display state for this mi-jing.
					int level = isMultiState != null ? isMultiState.BossLevel : 0;
					TxtFormationType.text = enemys.MobName;
					this.renewAdvanceFighting(Destiny.Game.UIHelper.SingleAdvanceFighting(0, multiSource, level, MiJingMode.Multiple).ToInt());
				}
				break;
			case FormationType.GuildBossMiJing: // 联盟boss密境
				var gbSource = SourceCache<MiJingSource>.GetSource(this.SourceID);
				var gbStateData = LocalCache.Gamer.MiJingDisplayList.Find(t => t.MiJingID == gbSource.MiJingID);
				if (gbSource != null)
				{
					var list = (gbSource.EnemyList.Select(t => t.Enemy).ToList());
					var enemys = list.OrderByDescending(t => t.EliteType).FirstOrDefault();
					int level = gbStateData != null ? gbStateData.BossLevel : 0;
					TxtFormationType.text = enemys.MobName;

					this.renewAdvanceFighting(Destiny.Game.UIHelper.SingleAdvanceFighting(0, gbSource, level, MiJingMode.GuildBoss).ToInt());
				}
				break;
			// Sets a fixed title only; the fighting labels keep whatever they held before.
			case FormationType.GuildPointDefender:
				TxtFormationType.text = "驻地防守阵容配置";
				break;
		}
	}
	#region

	/// <summary>
	/// True when any slot is 0.
	/// </summary>
	public bool HasUnlinePosition()
	{
		for (int i = 0; i < formationHeroIDList.Count; i++)
		{
			if (formationHeroIDList[i] == 0)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Both sides are compared modulo 1000, so 1012 matches a request for 12.
	/// </summary>
	public bool HasFormationHero(int heroID)
	{
		for (int i = 0; i < formationHeroIDList.Count; i++)
		{
			if (formationHeroIDList[i] % 1000 == heroID % 1000)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns the stored slot value for a match modulo 1000, such as 1012 for 12, or 0 when
	/// nothing matches.
	/// </summary>
	public int GetSameFormationHero(int heroID)
	{
		for (int i = 0; i < formationHeroIDList.Count; i++)
		{
			var hid = formationHeroIDList.Get(i);
			if (hid % 1000 == heroID % 1000)
			{
				return hid;
			}
		}

		return 0;
	}
	#endregion

	#region View

	private InvitePlayerContent _invitePlayer;
	/// <summary>
	/// Created on first access under this window's transform and reused after that. Handlers that
	/// must not create it check _invitePlayer instead.
	/// </summary>
	public InvitePlayerContent InvitePlayerCtx
	{
		get
		{
			if (_invitePlayer == null)
			{
				_invitePlayer = UnityHelper.CreateContent<InvitePlayerContent>(this,
					"UI/Components/Formation/InvitePlayerContent", transform);
			}
			return _invitePlayer;
		}
	}

	private TeamChatContent _chatContent;
	/// <summary>
	/// Created on first chat click and reused.
	/// </summary>
	public TeamChatContent ChatContent
	{
		get
		{
			if (_chatContent == null)
			{
				_chatContent = UnityHelper.CreateContent<TeamChatContent>(this,
					"UI/Components/Chat/TeamChatContent", transform);
			}
			return _chatContent;
		}
	}

	private FormationPlayerDetailContent _playerDetail;
	/// <summary>
	/// Created on first member view. OnTeamMemberHeroChange checks the field so it does not create
	/// one.
	/// </summary>
	public FormationPlayerDetailContent PlayerDetailContent
	{
		get
		{
			if (_playerDetail == null)
			{
				_playerDetail = UnityHelper.CreateContent<FormationPlayerDetailContent>(this,
					"UI/Components/Formation/FormationPlayerDetailContent", transform);
			}
			return _playerDetail;
		}
	}

	private HireListContent _hireList;
	/// <summary>
	/// Created the first time hiring opens and reused.
	/// </summary>
	public HireListContent HireListCtx
	{
		get
		{
			if (_hireList == null)
			{
				_hireList = UnityHelper.CreateContent<HireListContent>(this,
					"UI/Components/Association/HireListContent", transform);
			}
			return _hireList;
		}
	}

	private HeroGroupChooseContent _groupChooseContent;

	public HeroGroupChooseContent GroupChooseCtx
	{
		get
		{
			if (_groupChooseContent == null)
			{
				_groupChooseContent = UnityHelper.CreateContent<HeroGroupChooseContent>(this,
					"UI/Components/Hero/Group/HeroGroupChooseContent", transform);
				// The choose callback is wired once, when the chooser is created.
				_groupChooseContent.OnItemChooseAction = this.OnItemChooseActionHandler;
			}
			return _groupChooseContent;
		}
	}


	#endregion
}
