/*
 * Shows the details of one hero offered for hire and lets the player hire it. Start wires the
 * buttons and ability icons once, and RenewData must run before the click handlers do anything,
 * since it stores the hire entry and type that the hire, role tip and equip handlers read back.
 * RenewData fills the header, stars, equipment slots, up to two suit summaries built by
 * GetSuitString, and both ability rows. It then shows the hire button only for entries without an
 * expiry time. Confirming sends a hire request with the stored type, owner ID and hero ID, then
 * closes the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class HireHeroDetailContent : EffectAnimator
{
	 public UILabel txtGamer;

	 public UILabel txtTitle;

	 public UILabel txtName;

	 public HeroContentItem heroItem;

	 public List<UISprite> ListStar;

	 public UIGrid gridStarOuter;

	 public UISprite spRoleType;

	 public UILabel txtRole;

	 public UISprite spRoleDetail;

	 public UILabel txtPower;

	 public UILabel txtEquipTitle;

	 public UILabel txtSetProperties;

	 public List<HeroDetailEquip> listEquip;

	 public UILabel txtBornAbilutyTitle;

	 public List<HeroAbilityIcon> bornAbilityList;

	 public UILabel txtRoleAbilityTitle;

	 public List<HeroAbilityIcon> roleAbilityList;

	 public ButtonBase btnHireConfirm;

	 private ShadowHeroHire myHireHero;

	 private ShadowHireType myType;

	 private void Start()
	{
		UIEventListener.Get(this.btnHireConfirm.gameObject).onClick = new UIEventListener.VoidDelegate(this.onHireConfirmClick);
		UIEventListener.Get(this.spRoleDetail.gameObject).onClick = new UIEventListener.VoidDelegate(this.onRoleDetailClick);
		// Both ability rows share one press handler: a press shows a tip and a release hides it.
		for (int i = 0; i < this.bornAbilityList.Count; i++)
		{
			this.bornAbilityList[i].OnIconPress = new Action<bool, Ability_UI, GameObject>(this.OnAbilityPress);
		}
		for (int j = 0; j < this.roleAbilityList.Count; j++)
		{
			this.roleAbilityList[j].OnIconPress = new Action<bool, Ability_UI, GameObject>(this.OnAbilityPress);
		}
		this.txtEquipTitle.text = TranslationHelper.Translate("Equip");
		this.txtBornAbilutyTitle.text = TranslationHelper.Translate("Msg_YXJN");
		this.txtRoleAbilityTitle.text = TranslationHelper.Translate("Msg_ZYJN");
	}

	public void RenewData(ShadowHeroHire hireHero, ShadowHireType type)
	{
		this.myHireHero = hireHero;
		this.myType = type;
		this.heroItem.SetData(hireHero.Hero.ToUIData() as Hero_UI);
		this.txtGamer.text = string.Format("【" + TranslationHelper.Translate("Msg_LZ") + "】{0}", hireHero.GamerName);
		this.txtTitle.text = hireHero.Hero.Data.Title;
		this.txtName.text = hireHero.Hero.Data.Name;
		UIHelper.SetIcon(this.spRoleType, hireHero.Hero.BasicRole.Icon + "_on", "HT_1_on", 0, 0);
		this.txtRole.text = hireHero.Hero.BasicRole.Name;
		this.txtPower.text = hireHero.Hero.Fighting.ToString();
		int count = this.ListStar.Count;
		// A star level of 0 falls back to the hero's initial star level. For example, StarLevel 0
		// with InitialStarLevel 3 and five star sprites leaves the first three active and hides
		// the other two. The grid is then repositioned to close the gaps.
		int num = (hireHero.Hero.StarLevel != 0) ? hireHero.Hero.StarLevel : hireHero.Hero.Data.InitialStarLevel;
		for (int i = 0; i < count; i++)
		{
			NGUITools.SetActive(this.ListStar[i].gameObject, i < num);
		}
		this.gridStarOuter.Reposition();
		this.renewEquip(hireHero.Hero);
		this.renewAbility(hireHero.Hero);
		// The hire button is shown only while ExpiredTime is still DateTime.MinValue, the default
		// for an unset DateTime. It is re-enabled on each call, so a reused panel starts
		// clickable.
		UnityHelper.SetGOActive(this.btnHireConfirm, hireHero.ExpiredTime == DateTime.MinValue);
		this.btnHireConfirm.SetButtonEnable(true, false, false);
	}

	private void renewEquip(Hero hero)
	{
		// Index i maps to EquipPosition i + 1, so positions 1 to 5 fill listEquip[0] to
		// listEquip[4], and listEquip needs at least five entries. Each position gets an Equip_UI
		// built from whatever GetEquipByPos returns.
		for (int i = 0; i < 5; i++)
		{
			EquipPosition position = (EquipPosition)(i + 1);
			Equip equipByPos = HeroUIHelper.GetEquipByPos(hero.EquipList, position);
			HeroDetailEquip heroDetailEquip = this.listEquip[i];
			Equip_UI equip = new Equip_UI(equipByPos, position, EquipStatus.None, hero);
			heroDetailEquip.OnEquipClick = new Action<Equip_UI>(this.OnEquipClick);
			heroDetailEquip.SetData(equip);
		}
		List<MoJingSuit> moJingSuitList = HeroHelper.GetMoJingSuitList(hero, MoJingConfigType.Normal);
		List<MoJingSuit_UI> list = HeroUIHelper.ToSuiUIList(moJingSuitList);
		MoJingSuit_UI firstSuit = CollectionHelper.Get<MoJingSuit_UI>(list, 0);
		MoJingSuit_UI secondSuit = CollectionHelper.Get<MoJingSuit_UI>(list, 1);
		// The translated default stays when there is no first suit. A second suit is added on a
		// new line only when a first one exists, so at most two lines show.
		string text = TranslationHelper.Translate("Msg_SWJHTZXG");
		if (firstSuit != null)
		{
			text = this.GetSuitString(firstSuit);
			if (secondSuit != null)
			{
				text = text + "\n" + this.GetSuitString(secondSuit);
			}
		}
		this.txtSetProperties.text = text;
	}

	private void renewAbility(Hero hero)
	{
		List<Ability_UI> abilityUIList = HeroUIHelper.ToAbilityUIList(hero);
		// Each icon slot takes the entry at its own index from the matching list, so icons and
		// list entries line up one to one.
		for (int i = 0; i < this.bornAbilityList.Count; i++)
		{
			this.bornAbilityList[i].SetData(CollectionHelper.Get<Ability_UI>(abilityUIList, i));
		}
		List<Ability_UI> heroRoleAbilityList = HeroUIHelper.GetHeroRoleAbilityList(hero);
		for (int j = 0; j < this.roleAbilityList.Count; j++)
		{
			this.roleAbilityList[j].SetData(CollectionHelper.Get<Ability_UI>(heroRoleAbilityList, j));
		}
	}

	private void onHireConfirmClick(GameObject go)
	{
		if (this.myHireHero != null)
		{
			// The arguments are type, owner ID as a string, then hero ID, in the same order
			// HireListContent uses for this request.
			ClientHelper.SendRequest(this, GameRequestType.HireShadowHero, new object[]
			{
				this.myType.ToInt(),
				this.myHireHero.GamerID.ToString(),
				this.myHireHero.Hero.HeroID
			});
			this.Close(null);
		}
	}

	private void onRoleDetailClick(GameObject go)
	{
		// Nothing happens until RenewData has supplied a hero.
		if (this.myHireHero == null || this.myHireHero.Hero == null)
		{
			return;
		}
		HeroTypeTipPanel roleTip = this.RoleTip;
		roleTip.SetData(this.myHireHero.Hero.BasicRole);
		Tip.ShowContent(roleTip.gameObject, go, TipPosition.Crosswise, null, false);
	}

	private void OnAbilityPress(bool isPress, Ability_UI abilityUi, GameObject go)
	{
		// A press shows a tip only for icons that hold an ability, while every release hides the
		// tip, even if none was shown.
		if (isPress)
		{
			if (abilityUi.Ability != null)
			{
				Tip.ShowAbilityTip(abilityUi, go, TipPosition.Crosswise, false);
			}
		}
		else
		{
			Tip.Hide();
		}
	}

	private void OnEquipClick(Equip_UI equip)
	{
		// Equipment details open only for a filled slot.
		if (this.myHireHero != null && equip != null && equip.Equip != null)
		{
			UIManager.OpenOtherEquipDetail(this.myHireHero.Hero, equip.Equip);
		}
	}

	private string GetSuitString(MoJingSuit_UI suit)
	{
		string result = string.Empty;
		if (suit == null)
		{
			return result;
		}
		if (suit.IsAbiltiy)
		{
			// Among the rank abilities that match the suit's rarity and need no more than
			// suit.Level, the last one in list order is used. With no match, or with an entry
			// lacking Data, the result is an empty string.
			MoJingSuitAbility moJingSuitAbility = suit.Data.RankAbilityList.LastOrDefault((MoJingSuitAbility ra) => ra.RequireMoJingNumber <= suit.Level && ra.Rarity == suit.Rarity);
			if (moJingSuitAbility == null)
			{
				return result;
			}
			result = ((moJingSuitAbility.Data == null) ? string.Empty : string.Concat(new object[]
			{
				suit.Data.Name,
				suit.Level,
				TranslationHelper.Translate("Msg_JT"),
				"：",
				UIHelper.GetAbilityDescription(moJingSuitAbility.Data.Description, moJingSuitAbility.AbilityLevel, false)
			}));
		}
		else
		{
			// A non-ability suit carries one attribute, wrapped in a one-item list. Value wins
			// over PercentageValue. For example, Value 0 and PercentageValue 5 gives the attribute
			// name followed by "+5%", and with both zero only the name and "+" remain.
			List<AttributeValue> list = new List<AttributeValue>
			{
				new AttributeValue
				{
					Type = suit.Type,
					Value = suit.Value,
					PercentageValue = suit.PercentageValue
				}
			};
			int count = list.Count;
			string text = string.Empty;
			for (int i = 0; i < count; i++)
			{
				AttributeValue attributeValue = CollectionHelper.Get<AttributeValue>(list, i);
				text = TranslationHelper.Translate(UnityHelper.EnumToString<AttributeType>(attributeValue.Type)) + "+";
				if (attributeValue.Value != 0.0)
				{
					text += UIHelper.GetAttributeValue(attributeValue);
				}
				else if (attributeValue.PercentageValue != 0.0)
				{
					text = string.Concat(new object[]
					{
						text,
						attributeValue.PercentageValue,
						"%"
					});
				}
			}
			// Both branches build the line as suit name, level, a translated word, a full-width
			// colon, then the bonus text.
			result = string.Concat(new object[]
			{
				suit.Data.Name,
				suit.Level,
				TranslationHelper.Translate("Msg_JT"),
				"：",
				text
			});
		}
		return result;
	}

	 private HeroTypeTipPanel RoleTip
	{
		get
		{
			// The tip panel is loaded from its prefab path under this transform each time the
			// property is read.
			return UnityHelper.CreateContent<HeroTypeTipPanel>(this, "UI/Components/Hero/HeroTypeTipPanel", base.transform);
		}
	}
}
