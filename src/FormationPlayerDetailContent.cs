/*
 * Fills a panel with one team member's name, ready status, pet banner and level, fighting power
 * and hero lineup. RenewData sets the labels, then renewHeroList places a HeroContentItem under
 * each slot transform, reusing cached items by index. Passing null closes the panel and makes
 * GamerID return Guid.Empty.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FormationPlayerDetailContent : EffectAnimator
{
	public UILabel txtGamerName;

	public UILabel txtStatus;

	public UILabel txtFighting;

	public UISprite spGod;

	public UILabel txtGodLevel;

	public List<Transform> listTransHeroOuter;

	private List<HeroContentItem> listHeroItem = new List<HeroContentItem>();

	private TeamMember myMember;

	public Guid GamerID
	{
		get
		{
			return (this.myMember == null) ? Guid.Empty : this.myMember.GamerID;
		}
	}

	public void RenewData(TeamMember member)
	{
		// The member is stored before the null check, so GamerID also reflects a closed panel.
		this.myMember = member;
		if (member == null)
		{
			base.Close(null);
			return;
		}
		this.txtGamerName.text = member.Name;
		this.txtStatus.text = ((!member.IsReady) ? (TranslationHelper.Translate("Msg_DFZRPZZ") + "...") : TranslationHelper.Translate("Msg_DFZR"));
		PetSource source = SourceCache<PetSource>.GetSource(member.PetID);
		// A pet ID with no source falls back to the "01" banner, and SetIcon is also given a
		// default banner name.
		string text = (source != null) ? source.Icon : "01";
		UIHelper.SetIcon(this.spGod, "god_banner_" + text, "god_banner_01", 0, 0);
		// Produces the translated level prefix, a space and the pet level.
		this.txtGodLevel.text = string.Concat(new object[]
		{
			string.Empty,
			TranslationHelper.Translate("Msg_DJ"),
			" ",
			member.PetLevel
		});
		this.txtFighting.text = member.Fighting.ToString();
		this.renewHeroList(member);
	}

	/// <summary>
	/// Slots beyond the number of transforms are skipped, an ID of 0 hides its item, and slot 0 is
	/// flagged as captain. For example, IDs [5,0,8] with two transforms show hero 5 as captain,
	/// hide slot 1 and drop hero 8.
	/// </summary>
	private void renewHeroList(TeamMember member)
	{
		int count = member.HeroIDList.Count;
		for (int i = 0; i < count; i++)
		{
			if (this.listTransHeroOuter.Count <= i)
			{
				break;
			}
			HeroContentItem heroContentItem = this._getHeroItem(i, this.listTransHeroOuter.Get(i));
			int id = member.HeroIDList.Get(i);
			if (id == 0)
			{
				UnityHelper.SetGOActive(heroContentItem, false);
			}
			else
			{
				HeroDisplay heroDisplay = member.HeroList.Find((HeroDisplay t) => t.HeroID == id);
				UnityHelper.SetGOActive(heroContentItem, true);
				heroContentItem.SetData(new Hero_UI(heroDisplay, HeroUIType.Normal));
				heroContentItem.IsCaptain = (i == 0);
			}
		}
	}

	private HeroContentItem _getHeroItem(int index, Transform outer)
	{
		HeroContentItem heroContentItem = UnityHelper.CreateComponent<HeroContentItem>(this.listHeroItem, index, "UI/Components/Hero/HeroContentItem", outer);
		// Resets the item's local rotation to identity under its slot transform.
		heroContentItem.transform.localRotation = Quaternion.Euler(Vector3.zero);
		return heroContentItem;
	}
}
