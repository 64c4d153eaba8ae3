/*
 * Builds the scrollable hero list of a formation window and turns clicks on its items into add,
 * remove or swap requests. InitData stores the modes and an optional hero list, then
 * RefreshHeroList gathers the heroes and applies the ranking-match, hiring, campaign and
 * world-quest rules. It sorts the result, hands it to the controller as AllHero, and clears
 * formation slots whose hero is gone before a coroutine builds the items. The controller's
 * formationHeroIDList is shared state: the rule checks can replace or blank it, and RenewHeroList
 * reads it to mark items as selected or locked. A click passes lock, world-quest, free-slot and
 * duplicate checks before any event is raised.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FormationHeroListContent : MonoBehaviour
{
	public Transform HeroListOuter;
	public UIScrollView mHeroScroller;

	/// <summary>
	/// Raised with the clicked hero ID and true when that hero is not yet in the formation, or
	/// false when it is.
	/// </summary>
	public Action<int, bool> HeroItemClickEvent;

	/// <summary>
	/// Raised with the clicked hero ID and the ID that GetSameFormationHero returns for the placed
	/// hero it clashes with.
	/// </summary>
	public Action<int, int> HeroChangePositionAction;

	/// <summary>
	/// Item components kept by position and reused across refreshes through ReShow and
	/// CreateComponent.
	/// </summary>
	private List<FormationHeroItem> list_cache_heroItem = new List<FormationHeroItem>();

	private FormationType mType;

	/// <summary>
	/// The mode that the ranking-match, hiring and campaign rules are checked against.
	/// </summary>
	private FormationType mRealType;

	private FormationWindow formationController;

	/// <summary>
	/// When null, the list is built from the gamer's own heroes.
	/// </summary>
	private List<Hero> _heroList;

	public void SetController(FormationWindow controller)
	{
		this.formationController = controller;
	}

	public void InitData(FormationType atype, FormationType realType, List<Hero> heroList = null)
	{
		// Falls back to a scene search when SetController was not called, because every later
		// method uses formationController.
		if (this.formationController == null)
		{
			this.formationController = UnityEngine.Object.FindObjectOfType<FormationWindow>();
		}
		this.mType = atype;
		this.mRealType = realType;
		this._heroList = heroList;
		this.RefreshHeroList();
	}

	public void RefreshHeroList()
	{
		List<FormationHero_UI> list = (this._heroList == null) ? HeroUIHelper.ToFormationHeroUIList(HeroUIHelper.GetHeroListForFormation(LocalCache.Gamer.HeroList, 0)) : HeroUIHelper.ToFormationHeroUIList(this._heroList);
		if (this.mRealType == FormationType.RankingMatchScuffle)
		{
			// In scuffle mode, only heroes that appear in the ranking match data are kept.
			list = (from h in list
			where LocalCache.Gamer.RankingMatchData.HeroList.Exists((KeyValueInt a) => a.Key == h.HeroID)
			select h).ToList<FormationHero_UI>();
		}
		if (this.mRealType == FormationType.RankingMatchScuffle)
		{
			// Scuffle heroes are shown at star level 6 and the maximum gamer level, with Fighting
			// taken from the matching entry, or 0 if there is none.
			for (int i = 0; i < list.Count; i++)
			{
				FormationHero_UI hero = list[i];
				hero.StarLevel = 6;
				hero.Level = GlobalVar.MaxGamerLevel;
				KeyValueInt keyValueInt = LocalCache.Gamer.RankingMatchData.HeroList.Find((KeyValueInt a) => a.Key == hero.HeroID);
				hero.Fighting = ((keyValueInt != null) ? keyValueInt.Value : 0);
			}
		}
		bool flag = FormationHelper.IsFormationCanHire(this.mRealType);
		if (flag)
		{
			FormationHero_UI hiredFormationHero = ShadowHeroHelper.GetHiredFormationHero();
			if (hiredFormationHero != null)
			{
				list.Add(hiredFormationHero);
			}
		}
		// These checks run before the sort and before reCheckFormationHeroList. They set the
		// IsLocked flags that the sort reads, and they rewrite the formation list that the recheck
		// then prunes.
		this.checkCampaignHero(list);
		this.checkWorldQuestHero(list);
		// Hired heroes come first, then unlocked before locked, then by higher level and higher
		// star. For example, an unlocked level-50 hero comes before a locked level-80 one.
		list = list.OrderByDescending((FormationHero_UI t) => t.IsHired).ThenBy((FormationHero_UI t) => t.IsLocked).ThenByDescending((FormationHero_UI t) => t.Level).ThenByDescending((FormationHero_UI t) => t.StarLevel).ToList<FormationHero_UI>();
		this.formationController.AllHero = list;
		this.reCheckFormationHeroList(list);
		// StartCoroutine runs the coroutine up to its first yield at once, so the items exist
		// before RenewFormationGroup is called.
		base.StartCoroutine(this.yieldToRenewHeroList(list));
		this.formationController.RenewFormationGroup();
	}

	/// <summary>
	/// An item is locked when rule heroes are active and its ID is not in the controller's
	/// formation, or when it is locked itself. It is marked selected when its ID is in the given
	/// list. If no HP entry matches, List.Find gives RenewBlood null.
	/// </summary>
	public void RenewHeroList(List<int> formationHeroIDList)
	{
		List<HPHero> curHeroHpList = this.formationController.CurHeroHpList;
		int count = this.list_cache_heroItem.Count;
		for (int i = 0; i < count; i++)
		{
			FormationHeroItem formationHeroItem = this.list_cache_heroItem[i];
			bool lockStatus = this.formationController.HasRuleHeros && this.formationController.formationHeroIDList.IndexOf(formationHeroItem.FormHeroID) == -1;
			if (formationHeroItem.IsLocked)
			{
				lockStatus = true;
			}
			formationHeroItem.SetSelected(formationHeroIDList.Contains(formationHeroItem.FormHeroID), lockStatus);
			formationHeroItem.RenewBlood(curHeroHpList.Find((HPHero t) => t.HeroID == formationHeroItem.FormHeroID));
		}
	}

	/// <summary>
	/// The second layout pass, the scroll reset and the off/on toggle of the scroller run one frame
	/// later, after the new items exist.
	/// </summary>
	private IEnumerator yieldToRenewHeroList(List<FormationHero_UI> formHeroList)
	{
		UnityHelper.ReShow<FormationHeroItem, FormationHero_UI>(this.list_cache_heroItem, formHeroList, new Func<int, FormationHeroItem>(this._getHeroItem), null);
		UnityHelper.RepositionUITable(this.HeroListOuter.gameObject);
		List<int> formationHeroIDList = this.formationController.formationHeroIDList;
		this.RenewHeroList(formationHeroIDList);
		yield return 0;
		UnityHelper.RepositionUITable(this.HeroListOuter.gameObject);
		this.mHeroScroller.ResetPosition();
		UnityHelper.SetGOActive(this.mHeroScroller, false);
		UnityHelper.SetGOActive(this.mHeroScroller, true);
		yield break;
	}

	/// <summary>
	/// Fixed locks every hero that is not required and sets HasRuleHeros. IncludeAll only replaces
	/// the formation. NotInclude locks the listed heroes and removes them from the formation. Each
	/// rule list is first padded with zeros to five entries.
	/// </summary>
	private void checkCampaignHero(List<FormationHero_UI> formationHeroList)
	{
		if (this.mRealType == FormationType.Campaign)
		{
			CampaignSource source = SourceCache<CampaignSource>.GetSource(this.formationController.SourceID);
			if (source == null)
			{
				return;
			}
			if (source.RuleType == CampaignRuleType.Fixed)
			{
				List<int> ruleHeros = source.RequireHeroList.ToList<int>();
				// If more than five heroes are required, padCount is negative and nothing is padded.
				int padCount = 5 - ruleHeros.Count;
				for (int i = 0; i < padCount; i++)
				{
					ruleHeros.Add(0);
				}
				int count = formationHeroList.Count;
				for (int j = 0; j < count; j++)
				{
					FormationHero_UI formationHero_UI = formationHeroList.Get(j);
					if (ruleHeros.IndexOf(formationHero_UI.HeroID) == -1)
					{
						formationHero_UI.IsLocked = true;
					}
				}
				// The padded required list becomes the formation itself, so the required heroes
				// are placed directly.
				this.formationController.formationHeroIDList = ruleHeros;
				this.formationController.HasRuleHeros = true;
			}
			else if (source.RuleType == CampaignRuleType.IncludeAll)
			{
				List<int> ruleHeros = source.RequireHeroList.ToList<int>();
				int padCount = 5 - ruleHeros.Count;
				for (int k = 0; k < padCount; k++)
				{
					ruleHeros.Add(0);
				}
				this.formationController.formationHeroIDList = ruleHeros;
			}
			else if (source.RuleType == CampaignRuleType.NotInclude)
			{
				List<int> ruleHeros = source.RequireHeroList.ToList<int>();
				int padCount = 5 - ruleHeros.Count;
				for (int l = 0; l < padCount; l++)
				{
					ruleHeros.Add(0);
				}
				int j;
				for (j = 0; j < formationHeroList.Count; j++)
				{
					FormationHero_UI formationHero_UI = formationHeroList.Get(j);
					if (ruleHeros.IndexOf(formationHero_UI.HeroID) != -1)
					{
						formationHero_UI.IsLocked = true;
					}
				}
				// Padding zeros are looked up as well and rewrite an empty slot to 0, which
				// changes nothing. For example, formation [3,7,0,0,0] with rule [7] becomes
				// [3,0,0,0,0]. FindIndex clears only the first matching slot.
				for (int i = 0; i < ruleHeros.Count; i++)
				{
					int index = this.formationController.formationHeroIDList.FindIndex((int t) => t == ruleHeros.Get(i));
					if (index != -1)
					{
						this.formationController.formationHeroIDList[index] = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// An active world quest always resets the formation to five empty slots.
	/// </summary>
	private void checkWorldQuestHero(List<FormationHero_UI> formationHeroList)
	{
		if (this.formationController.WorldQuestID == 0)
		{
			return;
		}
		this.formationController.formationHeroIDList = new List<int>
		{
			0,
			0,
			0,
			0,
			0
		};
	}

	private void OnHeroItemClick(GameObject go)
	{
		if (!this.formationController.EnableOperate)
		{
			return;
		}
		// While rule heroes are active, every click only lists the names of the nonzero required
		// heroes and changes nothing.
		if (this.formationController.HasRuleHeros)
		{
			CampaignSource source = SourceCache<CampaignSource>.GetSource(this.formationController.SourceID);
			string heroString = string.Join(",", source.RequireHeroList.Where((int h) => h != 0).Select((int hid) => SourceCache<HeroSource>.GetSource(hid).Name).ToArray<string>());
			UIManager.ShowMessage(this, string.Format(TranslationHelper.Translate("Msg_BattleHeroOnlyCanBe"), heroString), false);
			return;
		}
		FormationHeroItem component = go.GetComponent<FormationHeroItem>();
		if (component.IsLocked)
		{
			return;
		}
		// World-quest rules are checked only when adding a hero, so removing one is always
		// allowed.
		if (!component.IsFormation && !this.validateWorldQuestRule(component.HeroData))
		{
			return;
		}
		// When HasUnlinePosition is false there is no free slot. Adds stop here, but removals go
		// on.
		if (!this.formationController.HasUnlinePosition() && !component.IsFormation)
		{
			UIManager.ShowTransMessage(this, "Msg_FormationHeromax", false);
			return;
		}
		if (this.formationController.HasFormationHero(component.FormHeroID) && !component.IsFormation)
		{
			int sameFormationHero = this.formationController.GetSameFormationHero(component.FormHeroID);
			// A swap is offered only when either ID is above 1000. In any other case, a hero that
			// is already placed gets a message instead.
			if (sameFormationHero > 1000 || component.FormHeroID > 1000)
			{
				Hero placedHero = HeroHelper.GetHero(LocalCache.Gamer, sameFormationHero, true);
				Hero clickedHero = HeroHelper.GetHero(LocalCache.Gamer, component.FormHeroID, true);
				// A confirmation is asked for only when the placed hero has higher Fighting than
				// the clicked one; otherwise the swap is raised at once.
				if (placedHero.Fighting > clickedHero.Fighting)
				{
					Confirm.Show(TranslationHelper.Translate("Msg_YXSZn"), TranslationHelper.Translate("Msg_GYYXSZTS"), delegate
					{
						if (this.HeroChangePositionAction != null)
						{
							this.HeroChangePositionAction(component.FormHeroID, sameFormationHero);
						}
					}, null, string.Empty, string.Empty);
				}
				else if (this.HeroChangePositionAction != null)
				{
					this.HeroChangePositionAction(component.FormHeroID, sameFormationHero);
				}
			}
			else
			{
				UIManager.ShowTransMessage(this, "Msg_SameHeroInFormation", false);
			}
			return;
		}
		if (this.HeroItemClickEvent != null)
		{
			this.HeroItemClickEvent(component.FormHeroID, !component.IsFormation);
		}
	}

	/// <summary>
	/// Only the first matching item is updated, and its lock state is set to false.
	/// </summary>
	public void SetSelectHero(int heroID, bool selected)
	{
		int count = this.list_cache_heroItem.Count;
		for (int i = 0; i < count; i++)
		{
			FormationHeroItem formationHeroItem = this.list_cache_heroItem[i];
			if (formationHeroItem.FormHeroID == heroID)
			{
				formationHeroItem.SetSelected(selected, false);
				break;
			}
		}
	}

	/// <summary>
	/// Returns true when there is no world quest or no progress entry for it. Otherwise it shows a
	/// message and returns false when the hero breaks the quest's challenge mode. Modes not listed
	/// always pass.
	/// </summary>
	private bool validateWorldQuestRule(Hero hero)
	{
		if (this.formationController.WorldQuestID == 0)
		{
			return true;
		}
		WorldQuest worldQuest = LocalCache.Gamer.WorldQuestData.ProgressList.Find((WorldQuest q) => q.QuestID == this.formationController.WorldQuestID);
		if (worldQuest == null)
		{
			return true;
		}
		switch (worldQuest.ChallengeMode)
		{
		case WorldQuestChallengeMode.BasicRoleForbidden:
			if (worldQuest.BasicRoleRequirement.Has((BasicRoleRequirement br) => br.BasicRoleID == hero.Data.BasicRoleID))
			{
				UIManager.ShowMessage(this, string.Format(TranslationHelper.Translate("Msg_CZYXZYBNBK") + "“{0}”", hero.Data.BasicRole.Name), false);
				return false;
			}
			break;
		case WorldQuestChallengeMode.NumberLimit:
			// Counts nonzero slots. With a limit of 3, formation [4,9,12,0,0] gives a count of 3,
			// so the add is rejected.
			if (this.formationController.formationHeroIDList.Count((int hid) => hid != 0) >= worldQuest.NumberLimit)
			{
				UIManager.ShowMessage(this, string.Format(TranslationHelper.Translate("Msg_CZYXZDSLW") + "{0}" + TranslationHelper.Translate("Msg_G"), worldQuest.NumberLimit), false);
				return false;
			}
			break;
		case WorldQuestChallengeMode.FemaleRequire:
			if (hero.Data.Gender == Gender.Male)
			{
				UIManager.ShowMessage(this, TranslationHelper.Translate("Msg_CZYXZNSNX"), false);
				return false;
			}
			break;
		case WorldQuestChallengeMode.MaleRequire:
			if (hero.Data.Gender == Gender.Female)
			{
				UIManager.ShowMessage(this, TranslationHelper.Translate("Msg_CZYXZNSNXn"), false);
				return false;
			}
			break;
		}
		return true;
	}

	/// <summary>
	/// Item factory used by ReShow; it also connects each item's click to OnHeroItemClick.
	/// </summary>
	private FormationHeroItem _getHeroItem(int index)
	{
		FormationHeroItem component = UnityHelper.CreateComponent<FormationHeroItem>(this.list_cache_heroItem, index, "UI/Components/Formation/FormationHeroItem", this.HeroListOuter);
		component.HeroItemClick = new Action<GameObject>(this.OnHeroItemClick);
		return component;
	}

	/// <summary>
	/// Clears any formation slot whose ID matches no hero's FormatonHeroID, for example a hero
	/// removed by the scuffle filter.
	/// </summary>
	private void reCheckFormationHeroList(List<FormationHero_UI> allHeroList)
	{
		for (int i = 0; i < this.formationController.formationHeroIDList.Count; i++)
		{
			int heroID = this.formationController.formationHeroIDList.Get(i);
			if (!allHeroList.Has((FormationHero_UI t) => t.FormatonHeroID == heroID))
			{
				this.formationController.formationHeroIDList[i] = 0;
			}
		}
	}
}
