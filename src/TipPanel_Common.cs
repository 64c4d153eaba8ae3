/*
 * Fills one shared tooltip layout from several kinds of game data: items, hero attribute types,
 * abilities, stones, features, game values, wanted entries and groups. Each public setter first
 * calls clean to blank every label's text, then writes name, type and body texts, picks colors and
 * toggles which optional labels are active. Most setters end with tableOuter.Reposition so the
 * table lays out only the active rows. clean resets text but not color or active state, so a
 * setter must set the visibility of every label it relies on, or the previous tip's state carries
 * over.
 */
using System;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;


public class TipPanel_Common : MonoBehaviour
{
	public UILabel txtName;

	public UILabel txtType;

	public UILabel txtExtra;

	public UILabel txtText1;

	public UILabel txtText2;

	public UILabel txtText3;

	public UILabel txtText4;

	public UILabel txtDesc;

	public UITable tableOuter;

	public GameObject GoBottomContainer;

	public void SetItemData(ItemSource itemData)
	{
		clean();
		txtName.text = itemData.Name;
		txtName.color = UIHelper.GetColorByRarity(itemData.Rarity);
		// Only fashion items with a positive ExpiredTime get the expiry form of the name;
		// ExpiredTime is multiplied by 60 before formatting, so 30 becomes 1800.
		if (itemData.Type == ItemType.Fashion && itemData.ExpiredTime > 0)
		{
			int num = itemData.ExpiredTime * 60;
			// The rarity color is encoded into the text itself, and the label color is then set to
			// white so the encoded color is the one that shows.
			string colorCode = UnityHelper.EncodeColor(UIHelper.GetColorByRarity(itemData.Rarity));
			txtName.text = string.Format(TranslationHelper.Translate("Msg_SZTIPSRQXD"), colorCode, itemData.Name, TimeHelper.GetTimeText2(num));
			txtName.color = Color.white;
		}
		UnityHelper.SetGOActive(txtType, itemData.Type != ItemType.Reagent);
		if (itemData.Type != ItemType.Reagent)
		{
			txtType.text = TranslationHelper.Translate(UnityHelper.EnumToString(itemData.Type));
			// Pet food replaces the type text that was just built from the enum name.
			if (itemData.Type == ItemType.PetFood)
			{
				txtType.text = TranslationHelper.Translate("Msg_XHP");
			}
		}
		txtText1.text = itemData.Description;
		UnityHelper.SetGOActive(txtText1, true);
		txtText1.color = greenColor;
		// The brief line is shown only when Brief has text.
		bool flag = !string.IsNullOrEmpty(itemData.Brief);
		UnityHelper.SetGOActive(txtDesc, flag);
		txtDesc.text = itemData.Brief;
		UnityHelper.SetGOActive(txtText2, false);
		UnityHelper.SetGOActive(txtText3, false);
		UnityHelper.SetGOActive(txtText4, false);
		tableOuter.Reposition();
	}

	public void SetHeroAttTypeData(BasicAttributeDamageSource data)
	{
		clean();
		// On null the labels stay blank, but their active states are left as the previous call set
		// them and the table is not repositioned.
		if (data == null)
		{
			return;
		}
		txtName.text = TranslationHelper.Translate("Msg_YXSX") + "：" + data.Name;
		txtName.color = yellowColor;
		txtText1.text = data.Description;
		UnityHelper.SetGOActive(txtType, false);
		UnityHelper.SetGOActive(txtText2, false);
		UnityHelper.SetGOActive(txtText3, false);
		UnityHelper.SetGOActive(txtText4, false);
		UnityHelper.SetGOActive(txtDesc, false);
		tableOuter.Reposition();
	}

	public void SetAbilityData(Ability_UI abilityUI)
	{
		clean();
		if (abilityUI == null || abilityUI.Data == null)
		{
			return;
		}
		txtName.text = abilityUI.Data.Name;
		txtName.color = UIHelper.GetColorByRarity(abilityUI.Data.Rarity);
		txtText1.text = UIHelper.GetAbilityDescription(abilityUI.Data.Description, abilityUI.Level);
		// Traits always get the yellow name; an inactive trait instead shows its release level in
		// txtText1 and moves the ability description to txtText2 in a dim gray.
		if (abilityUI.Data.Type == AbilityType.Trait)
		{
			txtName.color = yellowColor;
			if (abilityUI.BActive)
			{
				txtText1.color = greenColor;
			}
			else
			{
				txtName.text = abilityUI.Data.Name + "（" + TranslationHelper.Translate("Msg_WJH") + "）";
				txtText1.text = string.Format(TranslationHelper.Translate("Msg_XYTSDJXJ"), abilityUI.ReleaseLevel);
				txtText1.color = Color.white;
				txtText2.text = UIHelper.GetAbilityDescription(abilityUI.Data.Description, abilityUI.Level);
				txtText2.color = new Color32(120, 120, 120, byte.MaxValue);
			}
		}
		bool hasBrief = !string.IsNullOrEmpty(abilityUI.Data.Brief);
		// Abilities whose learn type is not Book show level and per-level details only when they
		// have a Brief; without one, the optional lines are hidden.
		if (abilityUI.Data.LearnType != AbilityLearnType.Book)
		{
			if (hasBrief)
			{
				if (abilityUI.HasLearned)
				{
					txtExtra.text = abilityUI.Level + TranslationHelper.Translate("Msg_J");
					// The level text turns green once the ability is at its maximum level.
					txtExtra.color = ((!abilityUI.IsMax) ? Color.white : greenColor);
				}
				else
				{
					UIHelper.SetTransText(txtExtra, "Msg_SWZW");
					txtExtra.color = redColor;
				}
				UnityHelper.SetGOActive(txtType, true);
				// An Energy of 1000 or more selects one type prefix; anything lower selects the
				// other.
				if (abilityUI.Data.Energy >= 1000)
				{
					txtType.text = TranslationHelper.Translate("Msg_JJn") + abilityUI.Data.TipTypeText;
				}
				else
				{
					txtType.text = TranslationHelper.Translate("Msg_PTJN") + abilityUI.Data.TipTypeText;
				}
				if (abilityUI.HasLearned)
				{
					txtText2.text = TranslationHelper.Translate("Msg_DQDJ") + "：" + UIHelper.GetAbilityDescription(abilityUI.Data.Brief, abilityUI.Level);
					txtText2.color = greenColor;
				}
				else
				{
					txtText2.text = TranslationHelper.Translate("Msg_XYDJ") + "：" + UIHelper.GetAbilityDescription(abilityUI.Data.Brief, abilityUI.Level);
					txtText2.color = grayColor;
				}
				UnityHelper.SetGOActive(txtText2, true);
				// txtText3 holds the next-level text and is shown only for a learned ability below
				// max; for an unlearned one its text is still written but the label stays hidden.
				UnityHelper.SetGOActive(txtText3, !abilityUI.IsMax && abilityUI.HasLearned);
				if (!abilityUI.IsMax)
				{
					txtText3.text = TranslationHelper.Translate("Msg_XYDJ") + "：" + UIHelper.GetAbilityDescription(abilityUI.Data.Brief, abilityUI.Level + 1);
					txtText3.color = greenColor;
				}
				// The cooldown line needs both an Energy of at least 1000 and a hero whose
				// attribute table can be searched.
				bool showCooldown = abilityUI.Data.Energy >= 1000 && abilityUI.Hero != null;
				UnityHelper.SetGOActive(txtText4, showCooldown);
				if (showCooldown)
				{
					RankAttributeValue rankAttributeValue = abilityUI.Hero.Mob.AttributeTable.Find((RankAttributeValue t) => t.Type == AttributeType.RageRecoverBefore);
					if (rankAttributeValue != null)
					{
						// Energy divided by the hero's RageRecoverBefore value is rounded up and
						// cast to int; for example 1200 and 400 give 3.
						int num = (int)Math.Ceiling(abilityUI.Data.Energy / rankAttributeValue.Value);
						txtText4.text = string.Concat(new object[]
						{
							TranslationHelper.Translate("Msg_LQSJ"),
							"：",
							num,
							TranslationHelper.Translate("Msg_M")
						});
					}
					else
					{
						// Without that attribute no cooldown can be computed, so the line is
						// hidden again.
						UnityHelper.SetGOActive(txtText4, false);
					}
				}
			}
			else
			{
				UnityHelper.SetGOActive(txtType, false);
				UnityHelper.SetGOActive(txtText2, false);
				UnityHelper.SetGOActive(txtText3, false);
				UnityHelper.SetGOActive(txtText4, false);
				if (abilityUI.Data.Type == AbilityType.Trait)
				{
					// Turns txtText2 back on for traits so an inactive trait's grayed description
					// still shows.
					UnityHelper.SetGOActive(txtText2, true);
				}
			}
		}
		else
		{
			txtType.text = TranslationHelper.Translate("Msg_ZYJN");
			// A null Ability makes txtExtra show the same red text used for unlearned abilities.
			if (abilityUI.Ability == null)
			{
				txtExtra.text = TranslationHelper.Translate("Msg_SWZW");
				txtExtra.color = redColor;
			}
			bool hasRoleLimit = abilityUI.Data.CanLearnBasicRoleList.Count > 0;
			UnityHelper.SetGOActive(txtText2, hasRoleLimit);
			if (hasRoleLimit)
			{
				// Only the first entry of CanLearnBasicRoleList is checked and displayed.
				BasicRoleSource requireRole = SourceCache<BasicRoleSource>.GetSource(abilityUI.Data.CanLearnBasicRoleList.Get(0));
				txtText2.text = TranslationHelper.Translate("Msg_ZYXD") + "：" + requireRole.Name;
				bool ownsRole = LocalCache.Gamer.HeroList.Has((Hero t) => t.BasicRole.BasicRoleID == requireRole.BasicRoleID);
				// The role line turns red when none of the local player's heroes has that basic
				// role.
				txtText2.color = ((!ownsRole) ? redColor : Color.white);
			}
			UnityHelper.SetGOActive(txtText3, false);
			UnityHelper.SetGOActive(txtText4, false);
		}
		UnityHelper.SetGOActive(txtDesc, false);
		tableOuter.Reposition();
	}

	public void SetStoneData(StoneSource stoneData)
	{
		clean();
		// GearType is cast to int and passed to UIHelper.GetLoumaNumber; the result is placed
		// between the translated prefix and the stone's name.
		txtName.text = TranslationHelper.Translate("Stone") + UIHelper.GetLoumaNumber((int)stoneData.GearType) + ":" + stoneData.Name;
		txtName.color = yellowColor;
		txtType.text = TranslationHelper.Translate(UnityHelper.EnumToString(stoneData.EffectType)) + TranslationHelper.Translate("Msg_Xn");
		txtText1.text = UIHelper.GetAbilityDescription(stoneData.Description);
		txtText1.color = greenColor;
		UnityHelper.SetGOActive(txtText2, false);
		UnityHelper.SetGOActive(txtText3, false);
		UnityHelper.SetGOActive(txtText4, false);
		// txtDesc is shown only when the stone has a Brief.
		UnityHelper.SetGOActive(txtDesc, !string.IsNullOrEmpty(stoneData.Brief));
		txtDesc.text = UIHelper.GetAbilityDescription(stoneData.Brief);
		tableOuter.Reposition();
	}

	public void SetFeatureData(FeatureSource featureData)
	{
		clean();
		txtName.text = featureData.Name;
		txtName.color = yellowColor;
		// Handsome features take one type key and every other feature type takes the other.
		txtType.text = TranslationHelper.Translate((featureData.Type != FeatureType.Handsome) ? "Msg_ZSTX" : "Msg_TYTX");
		// Features show only their description, in txtDesc, which is forced on.
		UnityHelper.SetGOActive(txtText1, false);
		UnityHelper.SetGOActive(txtText2, false);
		UnityHelper.SetGOActive(txtText3, false);
		UnityHelper.SetGOActive(txtText4, false);
		UnityHelper.SetGOActive(txtDesc, true);
		txtDesc.text = featureData.Description;
		tableOuter.Reposition();
	}

	public void SetGameValue(GameValue mValueData)
	{
		clean();
		txtName.text = TranslationHelper.Translate(UnityHelper.EnumToString(mValueData.Type));
		txtName.color = yellowColor;
		string tips = GamerHelper.ShowGameValueTips(mValueData);
		string quoteText = GamerHelper.ShowGameValueTips2(mValueData);
		UIHelper.SetTransText(txtType, "Common");
		txtText1.text = tips;
		txtText1.color = greenColor;
		bool hasQuote = !string.IsNullOrEmpty(quoteText);
		UnityHelper.SetGOActive(txtDesc, hasQuote);
		// The quotes are added even when quoteText is empty, but the label is hidden in that case.
		txtDesc.text = string.Format("“{0}”", quoteText);
		UnityHelper.SetGOActive(txtText2, false);
		UnityHelper.SetGOActive(txtText3, false);
		UnityHelper.SetGOActive(txtText4, false);
		tableOuter.Reposition();
	}

	public void SetWantedData(WantedSource wantedData)
	{
		clean();
		txtName.text = wantedData.Name;
		txtName.color = yellowColor;
		// The rarity is converted with ToInt and passed to WantedHelper.GetWantedType to get the
		// type text.
		txtType.text = WantedHelper.GetWantedType(wantedData.Rarity.ToInt());
		// txtDesc's active state is not set here, so it keeps whatever the previous call left.
		txtDesc.text = string.Format("“{0}”", wantedData.Description);
		UnityHelper.SetGOActive(txtText1, false);
		UnityHelper.SetGOActive(txtText2, false);
		UnityHelper.SetGOActive(txtText3, false);
		UnityHelper.SetGOActive(txtText4, false);
		tableOuter.Reposition();
	}

	public void SetGroupData(GroupSource groupData)
	{
		// Only blanks the texts; it touches no active states and does not reposition the table.
		clean();
	}

	private void clean()
	{
		txtName.text = string.Empty;
		txtExtra.text = string.Empty;
		txtType.text = string.Empty;
		txtText1.text = string.Empty;
		txtText2.text = string.Empty;
		txtText3.text = string.Empty;
		txtText4.text = string.Empty;
		txtDesc.text = string.Empty;
	}

	private Color greenColor
	{
		get
		{
			return UIHelper.CreateColor(this, 162, 255, 0, byte.MaxValue);
		}
	}

	private Color redColor
	{
		get
		{
			return UIHelper.CreateColor(this, 247, 29, 29, byte.MaxValue);
		}
	}

	private Color grayColor
	{
		get
		{
			return UIHelper.CreateColor(this, 63, 63, 63, byte.MaxValue);
		}
	}

	private Color yellowColor
	{
		get
		{
			return UIHelper.CreateColor(this, byte.MaxValue, 192, 0, byte.MaxValue);
		}
	}
}
