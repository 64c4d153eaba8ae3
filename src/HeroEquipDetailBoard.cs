/*
 * Fills an equipment detail panel from an Equip and its owning Hero. RenewEquip writes the name,
 * rarity colour, brief, enchant text, fighting value and refine summary. It then builds attribute
 * rows from the base, current-refine and max-refine attribute lists plus the table of the
 * equipment returned by GetMaxUpgradeEquip, reusing the pooled labels in list_attrLabel and
 * creating new ones through _getAttrLabel. OnDisable hides the forge and refine effects.
 */
using UnityEngine;

using Destiny.Core;
using System.Collections.Generic;

using Destiny.Game;
using Destiny.Framework;

public class HeroEquipDetailBoard : MonoBehaviour {

    public HeroDetailEquip EquipItem;

    public UILabel NameLabel;
		
	public UILabel TxtFighting;
	
	public UILabel TxtDesc;

    public UILabel txtEnchantDesc;

    public UILabel TxtRefine;
    
    public Transform AttributeOuter;

    public GameObject forgeEffect;

    public GameObject RefineEffect;
	
	public bool DisplayRefineLevel = true;

    [HideInInspector]
    public int curRefineLevel;

    private Equip mEquip;

    /// <summary>
    /// Pool of attribute rows that ReShow fills from the label data, calling _getAttrLabel when a
    /// row at an index is needed.
    /// </summary>
    public List<EquipChangeAttrLabel> list_attrLabel = new List<EquipChangeAttrLabel>();

    void OnDisable()
    {
        if (forgeEffect != null)
        {
            forgeEffect.SetActive(false);
        }

        if (RefineEffect != null)
        {
            RefineEffect.SetActive(false);
        }
    }

	public void RenewEquip(Equip equip,Hero hero)
	{
		// A null equip or one without data leaves the panel showing whatever it had before.
		if (equip == null || equip.Data == null)
		{
			return;
		}

		// Number effects are reset only when the item ID changes, so refreshing the same item does
		// not reset them.
		if (mEquip != null && mEquip.ItemID != equip.ItemID)
		{
			int _Count = list_attrLabel.Count;
			for (int i = 0; i < _Count; i++)
			{
				EquipChangeAttrLabel _Label = CollectionHelper.Get(list_attrLabel, i);
				if (_Label != null && _Label.NumberEffect != null)
				{
					_Label.NumberEffect.Reset();
				}
			}
		}

		mEquip = equip;
		
		if (EquipItem != null)
		{
			EquipItem.SetData(new Equip_UI(equip,equip.Position,EquipStatus.None,hero));
		}
		
		ItemSource _Data = equip.Data;

		NameLabel.text = _Data.Name;
		NameLabel.color = UIHelper.GetColorByRarity(_Data.Rarity);
		
		TxtDesc.text = _Data.Brief;

        // Default enchant text is Msg_ZWFM for Rare-or-better weapons, otherwise empty. An ability
        // replaces it; with no ability, Legendary-or-better gear uses its first potential
        // described at level 1.
        string str_Msg = equip.Position == EquipPosition.Weapon && equip.Data.Rarity >= Rarity.Rare ? (string.Empty + TranslationHelper.Translate("Msg_ZWFM") + string.Empty) : string.Empty;

        if (equip.Ability != null)
        {
            str_Msg = UIHelper.GetAbilityDescription(equip.Ability.Data.Description, equip.Ability.Level,false);
        }
        else if (equip.Data.Rarity >= Rarity.Legendary && equip.Data.PotentialList.Count > 0)
        {
            EquipPotential _Potential = CollectionHelper.Get(equip.Data.PotentialList, 0);
            if (_Potential.Data != null)
            {
                str_Msg = TranslationHelper.Translate("Msg_FM") + ":" + UIHelper.GetAbilityDescription(_Potential.Data.Description, 1, false);
            }
        }

        txtEnchantDesc.text = str_Msg;

        TxtFighting.text = FightingHelper.GetFighting(equip).ToString();

        // Feeds both the refine text and the max-refine attribute list below.
        int maxRefineLevel = FormulaHelper.GetEquipMaxRefineLevel(equip);

        if (TxtRefine != null)
        {
            string str_Position = TranslationHelper.Translate(equip.Data.EquipPosition.ToString());
            int num = equip.Data.EquipOrder;
            if (DisplayRefineLevel)
            {
                // With order 3, a refine level of 2 and a max of 5, this gives "3", Msg_Jnn, the
                // translated position, then " - ", Msg_QH and " 2/5". The suffix is dropped when
                // the max is 0 or less.
                TxtRefine.text = string.Format("{0}" + TranslationHelper.Translate("Msg_Jnn") + "{1}", num, str_Position) + (maxRefineLevel <= 0 ? string.Empty : string.Format(" - " + TranslationHelper.Translate("Msg_QH") + " {0}/{1}", equip.RefineLevel, maxRefineLevel));
            }
            else
            {
                TxtRefine.text = string.Format("{0}" + TranslationHelper.Translate("Msg_Jnn") + "{1}", num, str_Position);
            }
        }

        List<AttributeValue> att = equip.Data.AttributeTable; //装备原生属性

        List<AttributeValue> refineAtt = AttributeHelper.ToAttributeList(equip.RefineAttributeTable); //锻造属性1
        List<AttributeValue> refineAtt3 = AttributeHelper.ToAttributeList(HeroUIHelper.GetEquipRefineAttList(equip, maxRefineLevel));

        ItemSource maxUpgradeEquip = HeroUIHelper.GetMaxUpgradeEquip(equip.Data); //终极装备
        
        List<AttributeLabelData> attList = AttributeHelper.GetAttributeLabelList(att, refineAtt, refineAtt3); //战队属性增加值

        // Combines the rows with the attribute table of the fully upgraded equipment.
        attList = AttributeHelper.GetMaxAttributeLabelList(attList, maxUpgradeEquip.AttributeTable);

        UnityHelper.ReShow<EquipChangeAttrLabel, AttributeLabelData>(list_attrLabel, attList, _getAttrLabel);

        // Re-lays out the table after the rows change.
        UnityHelper.RepositionUITable(AttributeOuter.gameObject);

        int refineLevel = equip.RefineLevel;
        if (refineLevel > curRefineLevel)
        {
            curRefineLevel = refineLevel;
        }
	}

    private EquipChangeAttrLabel _getAttrLabel(int index)
    {
        EquipChangeAttrLabel item = UnityHelper.CreateComponent<EquipChangeAttrLabel>(list_attrLabel, index, "UI/Components/Hero/HeroEquipDetailLabel", AttributeOuter);
        // Clears any rotation the new row may carry.
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        item.ShowPlus = true;
        return item;
    }
}
