/*
 * Fills the equipment tooltip from an Equip_UI: name in rarity color, order and slot type,
 * fighting power, refine progress, enchant text, level and role requirement, and an attribute
 * list. The attribute rows are label components created on demand by _getRolePlusLabel under
 * gridAttOuter and kept in list_attribute. SetItemTip builds an Equip from a plain Item so the
 * same path can be reused.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;


public class TipPanel_Equip : MonoBehaviour
{
	public UILabel txtName;

	public UILabel txtType;

	public UILabel txtFighting;

	public UILabel txtRefine;

	public UILabel txtEnchantDesc;

	public UILabel txtRequire;

	public UILabel txtDesc;

	public UIGrid gridAttOuter;

	public UITable tableOuter;

	/// <summary>
	/// Label components for the attribute rows, created through _getRolePlusLabel and reused across
	/// calls.
	/// </summary>
	private List<EquipChangeAttrLabel> list_attribute = new List<EquipChangeAttrLabel>();

	public void SetEquipData(Equip_UI equipUI)
	{
		Equip equip = equipUI.Equip;
		ItemSource data = equipUI.Equip.Data;
		txtName.text = data.Name;
		txtName.color = UIHelper.GetColorByRarity(data.Rarity);
		string positionName = TranslationHelper.Translate(UnityHelper.EnumToString(equip.Data.EquipPosition));
		string typeText = data.EquipOrder + TranslationHelper.Translate("Msg_Jnn") + positionName;
		// Items whose IsCopyDroped is set get a "+" after the type text.
		txtType.text = ((!data.IsCopyDroped) ? typeText : (typeText + "+"));
		txtDesc.text = data.Brief;
		txtFighting.text = FightingHelper.GetFighting(equip).ToString();
		int equipMaxRefineLevel = FormulaHelper.GetEquipMaxRefineLevel(equip);
		// The refine line is hidden when the maximum refine level is 0; otherwise it stays gray
		// until RefineLevel reaches that maximum.
		UnityHelper.SetGOActive(txtRefine, equipMaxRefineLevel > 0);
		if (equipMaxRefineLevel > 0)
		{
			txtRefine.text = string.Format(TranslationHelper.Translate("Msg_JLnn") + ": {0}/{1}", equip.RefineLevel, equipMaxRefineLevel);
			txtRefine.color = ((equip.RefineLevel < equipMaxRefineLevel) ? grayColor : greenColor);
		}
		// Only weapons of Rare rarity or higher show an enchant line. The equip's own Ability
		// wins; failing that, a Legendary or higher item with potentials uses the first
		// potential's description; otherwise the default text stays.
		bool showEnchant = equip.Position == EquipPosition.Weapon && equip.Data.Rarity >= Rarity.Rare;
		UnityHelper.SetGOActive(txtEnchantDesc, showEnchant);
		if (showEnchant)
		{
			string enchantText = TranslationHelper.Translate("Msg_ZWFM");
			if (equip.Ability != null)
			{
				enchantText = TranslationHelper.Translate("Msg_FM") + ":" + UIHelper.GetAbilityDescription(equip.Ability.Data.Description, equip.Ability.Level);
			}
			else if (equip.Data.Rarity >= Rarity.Legendary && equip.Data.PotentialList.Count > 0)
			{
				EquipPotential equipPotential = equip.Data.PotentialList.Get(0);
				if (equipPotential.Data != null)
				{
					enchantText = TranslationHelper.Translate("Msg_FM") + ":" + UIHelper.GetAbilityDescription(equipPotential.Data.Description);
				}
			}
			txtEnchantDesc.text = enchantText;
		}
		txtRequire.text = string.Concat(new object[]
		{
			TranslationHelper.Translate("Msg_ZBXD"),
			":",
			data.RequireLevel,
			TranslationHelper.Translate("Msg_J"),
			data.BasicRoleData.Name
		});
		txtRequire.color = ((!equipUI.CanEquip) ? redColor : Color.white);
		// The requirement line is shown, in red, only when the equip cannot be worn.
		UnityHelper.SetGOActive(txtRequire, !equipUI.CanEquip);
		List<AttributeValue> attributeTable = equip.Data.AttributeTable;
		// Attribute values at the current and at the maximum refine level are built so each row
		// can be compared with its fully refined value.
		List<AttributeValue> attList = AttributeHelper.ToAttributeList(HeroUIHelper.GetEquipRefineAttList(equip, equip.RefineLevel));
		List<AttributeValue> compareList = AttributeHelper.ToAttributeList(HeroUIHelper.GetEquipRefineAttList(equip, equipMaxRefineLevel));
		List<AttributeLabelData> attributeLabelList = AttributeHelper.GetAttributeLabelList(attributeTable, attList, compareList);
		list_attribute.ReShow(attributeLabelList, _getRolePlusLabel, null);
		// The grid is laid out before the outer table so the table uses the grid's updated size.
		gridAttOuter.Reposition();
		tableOuter.Reposition();
	}

	public void SetItemTip(Item item, bool needNum)
	{
		// Builds an Equip from the item's ID and equip position, wraps it with EquipStatus.None,
		// and reuses SetEquipData.
		Equip equip = new Equip(item.ItemID, item.Data.EquipPosition);
		Equip_UI equipUI = new Equip_UI(equip, equip.Position, EquipStatus.None, null);
		SetEquipData(equipUI);
	}

	private EquipChangeAttrLabel _getRolePlusLabel(int index)
	{
		// Creates or fetches the label at this index from the HeroEquipDetailLabel prefab,
		// parented under gridAttOuter.
		EquipChangeAttrLabel equipChangeAttrLabel = list_attribute.CreateComponent(index, "UI/Components/Hero/HeroEquipDetailLabel", gridAttOuter.transform);
		return equipChangeAttrLabel;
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
}
