/*
 * Drives one tooltip layout for abilities, items, stone items, stones and god talents. The layout
 * has four icon slots: ability sprite, item icon, stone icon and talent sprite. Each setter fills
 * name, description and extra text, activates exactly its own icon and deactivates the other
 * three. Each setter also toggles the level object and sets the fragment marker's scale. Awake
 * saves the ability sprite's prefab atlas so ability tips can switch back after a trait tip swaps
 * in another atlas.
 */
using System;
using UnityEngine;
using Destiny.Game;

//技能/道具tips
public class Tip2 : MonoBehaviour
{
    public UISprite AbilityIcon;
    public ItemIcon ItemIcon;
    public GodSkillItem StoneIcon;
    public UISprite StoneTalentIcon;
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public UILabel FightingLabel;
    public UILabel Description;
    public UILabel ExtraLabel;

    public GameObject LevelObj;
    public GameObject FightingObj;
    public GameObject FragmentObj;

    // default atlas
    UIAtlas defaultAbilityAtlas;

    void Awake()
    {
        // This must run before any trait tip replaces the atlas, or the trait atlas would be saved
        // as the default.
        defaultAbilityAtlas = this.AbilityIcon.atlas;
    }

    public void SetAbilityTip(Ability_UI ability)
    {
        var abilitySource = ability.Data;
        // With no ability source, the tip is left as it was.
        if (abilitySource == null) return;

        
        // Trait abilities take their icon from a separately loaded atlas. Every other type
        // restores the saved default atlas.
        if (abilitySource.Type == AbilityType.Trait)
        {
            //资质技能
            string abilityTrait_atlas = "GodFeature";
            // The atlas is fetched by path from the asset bundle loader on every trait tip. The
            // cast and GetComponent expect a GameObject that carries a UIAtlas.
            UIAtlas atlas = ((GameObject)Destiny.Framework.AssetBundleLoader.getInstance().GetLoadGameObject("Icons/"+ abilityTrait_atlas, typeof(GameObject))).GetComponent<UIAtlas>();

            AbilityIcon.atlas = atlas;
            //桌面特定分辨率时候(960x540)，tips放大，icon放大，图标在icon框中偏左，显示不正常，修复
            UIHelper.SetIcon(AbilityIcon, abilitySource.Icon, "S_644");
        }
        else
        {
            AbilityIcon.atlas = defaultAbilityAtlas;
            AtlasHelper.SetAbilityIcon(AbilityIcon, abilitySource.Icon, "S_10");
        }

        NameLabel.text = abilitySource.Name;
        // The scale is reset because SetItemTip can shrink the level label to zero.
        LevelLabel.transform.localScale = Vector3.one;
        // With no owned Ability, the level shows as 1 and both descriptions are rendered at level
        // 1.
        LevelLabel.text = (ability.Ability != null)
            ? ability.Ability.Level.ToString()
            : "1";
        Description.text = UIHelper.GetAbilityDescription(abilitySource.Description, ability.Ability != null ? ability.Ability.Level : 1);
        ExtraLabel.text = UIHelper.GetAbilityDescription(abilitySource.Brief, ability.Ability != null ? ability.Ability.Level : 1);

        NGUITools.SetActive(LevelObj, true);
        NGUITools.SetActive(StoneIcon.gameObject, false);
        NGUITools.SetActive(ItemIcon.gameObject, false);
        NGUITools.SetActive(StoneTalentIcon.gameObject, false);
        NGUITools.SetActive(AbilityIcon.gameObject, true);

        // Scale zero hides the fragment marker while leaving it active.
        FragmentObj.transform.localScale = Vector3.zero;
	}
	/// <summary>
	/// 设置对象
	/// </summary>
	/// <param name="item">道具</param>
	/// <param name="showNumber">是否显示数量</param>
	public void SetItemTip(Item item, bool showNumber)
    {
        NGUITools.SetActive(LevelObj, true);
        NGUITools.SetActive(AbilityIcon.gameObject, false);
        NGUITools.SetActive(StoneIcon.gameObject, false);
        NGUITools.SetActive(StoneTalentIcon.gameObject, false);
        NGUITools.SetActive(ItemIcon.gameObject, true);
        // The fragment marker is visible only for hero fragment items.
        FragmentObj.transform.localScale = (item.Data.Type == ItemType.HeroFragment) ? Vector3.one : Vector3.zero;

        ItemIcon.SetData(item);
        // The count is shown only when requested and the item holds more than zero.
        ItemIcon.NeedNum = showNumber && item.Number > 0;
        NameLabel.text = item.Data.Name;
        NameLabel.color = Destiny.Game.UIHelper.GetColorByRarity(item.Data.Rarity);
        // A required level of 0 or less hides the label by scale, but its text is still set.
        LevelLabel.transform.localScale = item.Data.RequireLevel <= 0 ? Vector3.zero : Vector3.one;
        LevelLabel.text = item.Data.RequireLevel.ToString();
        Description.text = "◆" + item.Data.Description;
        ExtraLabel.text = item.Data.Brief;
    }

    public void SetStoneItemTip(Item item)
    {
        // The icon comes from the stone source the item points to, while all texts come from the
        // item itself.
        StoneSource stoneSource = Destiny.Framework.SourceCache<StoneSource>.GetSource(item.Data.StoneID);
        StoneIcon.SetIcon(stoneSource, stoneSource.Rarity);
        NameLabel.text = item.Data.Name;
        Description.text = item.Data.Description;
        ExtraLabel.text = item.Data.Brief;
        NGUITools.SetActive(LevelObj, false);
        NGUITools.SetActive(AbilityIcon.gameObject, false);
        NGUITools.SetActive(ItemIcon.gameObject, false);
        NGUITools.SetActive(StoneTalentIcon.gameObject, false);
        NGUITools.SetActive(StoneIcon.gameObject, true);
        FragmentObj.transform.localScale = Vector3.zero;
    }

    public void SetStoneTip(StoneSource stoneSource,bool hasUnlock,int requirePetLevel,string extraText)
    {
        StoneIcon.SetIcon(stoneSource, stoneSource.Rarity);
        NameLabel.text = stoneSource.Name;
        Description.text = stoneSource.Description;
        // Caller-supplied extra text takes priority. Only when it is null is unlock text built,
        // and the locked form includes the required pet level.
        if (extraText != null)
        {
            ExtraLabel.text = extraText;
        }
        else
        {
            ExtraLabel.text = hasUnlock ? string.Empty + TranslationHelper.Translate("Msg_TSZSTMxWFTH") + string.Empty : string.Empty + TranslationHelper.Translate("Msg_XYTSDD") + string.Empty + requirePetLevel + string.Empty + TranslationHelper.Translate("Msg_JJS") + string.Empty;
        }
        NGUITools.SetActive(LevelObj, false);
        NGUITools.SetActive(AbilityIcon.gameObject, false);
        NGUITools.SetActive(ItemIcon.gameObject, false);
        NGUITools.SetActive(StoneTalentIcon.gameObject, false);
        NGUITools.SetActive(StoneIcon.gameObject, true);
        FragmentObj.transform.localScale = Vector3.zero;
    }

    //神灵天赋，显示神灵天赋技能描述
    public void SetGodTalentTip(PetTalentData talentData, PetTalent talent, bool hasLevelLearn, int petLevel)
    {
        // The description is rendered at the talent's ability level, not the ability's own level.
        AbilitySource abilitySource = Destiny.Framework.SourceCache<AbilitySource>.GetSource(talentData.AbilityID);
        UIHelper.SetIcon(StoneTalentIcon, abilitySource.Icon, "S_298");
        NameLabel.text = abilitySource.Name;
        Description.text = UIHelper.GetAbilityDescription(abilitySource.Description, talentData.AbilityLevel);
        ExtraLabel.text = string.Empty;
        NGUITools.SetActive(LevelObj, false);
        NGUITools.SetActive(AbilityIcon.gameObject, false);
        NGUITools.SetActive(ItemIcon.gameObject, false);
        NGUITools.SetActive(StoneIcon.gameObject, false);
        NGUITools.SetActive(StoneTalentIcon.gameObject, true);
        FragmentObj.transform.localScale = Vector3.zero;
    }
}
