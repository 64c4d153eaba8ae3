/*
 * Shows another player's hero as a read-only detail view. Start wires press and click handlers
 * onto the ability icons, equipment slots and role sprite. RenewData stores the hero and fills the
 * header, stars, equipment and abilities, passing the list work to renewEquip and renewAbility.
 * Press handlers show a tip while held and hide it on release. An equipment click opens the
 * other-player equip detail for the stored hero.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GamerHeroDetailContent : EffectAnimator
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

    private Hero mHero;

    protected void Start()
    {
        UIEventListener.Get(spRoleDetail.gameObject).onClick = onRoleDetailClick;
        for (int i = 0; i < bornAbilityList.Count; i++)
        {
            var hai = bornAbilityList.Get(i);
            hai.OnIconPress = OnAbilityPress;
        }
        for (int i = 0; i < roleAbilityList.Count; i++)
        {
            var hai = roleAbilityList.Get(i);
            hai.OnIconPress = OnAbilityPress;
        }
        for (int i = 0; i < listEquip.Count; i++)
        {
            var he = listEquip.Get(i);
            he.OnEquipPressAction = onEquipPress;
            he.OnEquipClick = OnEquipClick;
        }
        txtEquipTitle.text = TranslationHelper.Translate("Equip");
        txtBornAbilutyTitle.text = TranslationHelper.Translate("Msg_YXJN");
        txtRoleAbilityTitle.text = TranslationHelper.Translate("Msg_ZYJN");
    }

    public void RenewData(Hero hero, string ownerGamer)
    {
        mHero = hero;
        // On null the stored hero becomes null and every widget keeps its previous content.
        if (mHero == null) return;

        heroItem.SetData(mHero.ToUIData() as Hero_UI);

        // The owner name follows the translated label inside 【】 brackets.
        txtGamer.text = string.Format("【" + TranslationHelper.Translate("Msg_LZ") + "】{0}", ownerGamer);

        txtTitle.text = mHero.Data.Title;
        txtName.text = mHero.Data.Name;

        // The sprite name is the role icon plus "_on", with "HT_1_on" passed as the alternate
        // name.
        UIHelper.SetIcon(spRoleType, mHero.BasicRole.Icon + "_on", "HT_1_on", 0, 0);
        txtRole.text = mHero.BasicRole.Name;
        txtPower.text = mHero.Fighting.ToString();

        //stars
        int maxStar = ListStar.Count;
        // A StarLevel of 0 uses the data's InitialStarLevel. With five star sprites and 3 stars,
        // the first three are active and the last two hidden.
        int curStar = mHero.StarLevel == 0 ? mHero.Data.InitialStarLevel : mHero.StarLevel;
        for (int i = 0; i < maxStar; i++)
        {
            NGUITools.SetActive(ListStar[i].gameObject, i < curStar);
        }
        // Repositions the grid after the activation changes so it lays out again.
        gridStarOuter.Reposition();

        //装备
        renewEquip(mHero);
        //技能
        renewAbility(mHero);
    }

    void renewEquip(Hero hero)
    {
        // Fixed to five slots: index i maps to EquipPosition i+1 and to listEquip[i], so listEquip
        // needs at least five entries.
        for (int i = 0; i < 5; i++)
        {
            var pos = (EquipPosition)(i + 1);

            var equip = HeroUIHelper.GetEquipByPos(hero.EquipList, pos);

            var he = listEquip[i];

            // An Equip_UI is built for every slot, whatever GetEquipByPos returned.
            var eq = new Equip_UI(equip, pos, EquipStatus.None, hero);
            he.SetData(eq);
        }
    }

    void renewAbility(Hero hero)
    {
        var list = HeroUIHelper.ToAbilityUIList(hero);
        // Each icon takes the entry at the same index of the ability list.
        for (int i = 0; i < bornAbilityList.Count; i++)
        {
            bornAbilityList.Get(i).SetData(list.Get(i));
        }

        var listRole = HeroUIHelper.GetHeroRoleAbilityList(hero);
        for (int i = 0; i < roleAbilityList.Count; i++)
        {
            roleAbilityList.Get(i).SetData(listRole.Get(i));
        }

        // The suit text is a translated default when there is no first suit. Otherwise it is the
        // first suit's line, plus the second suit on a new line when one exists; further suits are
        // not shown.
        var suitList = hero.GetMoJingSuitList(MoJingConfigType.Normal);
        var suits = HeroUIHelper.ToSuiUIList(suitList);

        var suit1 = suits.Get(0);
        var suit2 = suits.Get(1);
        string setProperty = TranslationHelper.Translate("Msg_SWJHTZXG");
        if (suit1 != null)
        {
             setProperty = GetSuitString(suit1);
            if (suit2 != null)
            {
                setProperty += "\n" + GetSuitString(suit2);
            }
        }
        txtSetProperties.text = setProperty;
    }

    string GetSuitString(MoJingSuit_UI suit)
    {
        string result = string.Empty;
        if (suit == null) return result;
        // Ability suits use the last rank in list order whose rarity matches and whose
        // RequireMoJingNumber is no more than the level. With ranks requiring 2, 4 and 6 in that
        // order and level 5, the rank needing 4 is used.
        if (suit.IsAbiltiy)
        {
            var rank = suit.Data.RankAbilityList.LastOrDefault(ra => ra.RequireMoJingNumber <= suit.Level &&
                                                                      ra.Rarity == suit.Rarity);
            if (rank == null) return result;
            // A rank without Data gives an empty string.
            result = rank.Data != null ? suit.Data.Name + suit.Level + TranslationHelper.Translate("Msg_JT") + "：" + UIHelper.GetAbilityDescription(rank.Data.Description, rank.AbilityLevel, false) : string.Empty;
        }
        else
        {
            var attributes = new List<AttributeValue>
            {
                new AttributeValue()
                {
                    Type = suit.Type,
                    Value = suit.Value,
                    PercentageValue = suit.PercentageValue,
                }

            };
            // The list holds exactly one attribute, so the loop runs once. The result is the
            // translated type plus "+", then the flat value, or the percentage followed by "%"
            // when the flat value is 0.
            var count = attributes.Count;
            var effect = string.Empty;
            for (var i = 0; i < count; i++)
            {
                var av = attributes.Get(i);
                effect = TranslationHelper.Translate(UnityHelper.EnumToString(av.Type)) + "+";
                if (av.Value != 0)
                {
                    effect += UIHelper.GetAttributeValue(av);
                }
                else if (av.PercentageValue != 0)
                {

                    effect += av.PercentageValue + "%";
                }
            }
            result = suit.Data.Name + suit.Level + TranslationHelper.Translate("Msg_JT") + "：" + effect;
        }
        return result;
    }

    void onRoleDetailClick(GameObject go)
    {
        // Each read of RoleTip calls CreateContent with this component and transform.
        var tip = RoleTip;
        tip.SetData(mHero.BasicRole);
        Tip.ShowContent(tip.gameObject, go, TipPosition.Crosswise, null, false);
    }

    void OnAbilityPress(bool isPress, Ability_UI abilityUi, GameObject go)
    {
        if (isPress)
        {
            if (abilityUi.Ability != null)
            {
                Tip.ShowAbilityTip(abilityUi, go, TipPosition.Crosswise, true);
            }
        }
        else
        {
            Tip.Hide();
        }
    }

    void onEquipPress(Equip_UI equip, GameObject go, bool isPress)
    {
        if (isPress)
        {
            if (equip != null && equip.Equip != null)
            {
                Tip.ShowEquipTip(equip, go, TipPosition.LeftTop, true);
            }
        }
        else
        {
            Tip.Hide();
        }
    }

    void OnEquipClick(Equip_UI equip)
    {
        if (mHero != null && equip != null && equip.Equip != null)
        {
            // Needs both a stored hero and an equip in the slot.
            UIManager.OpenOtherEquipDetail(mHero, equip.Equip);
        }
    }

    HeroTypeTipPanel RoleTip
    {
        get
        {
            return UnityHelper.CreateContent<HeroTypeTipPanel>(this, "UI/Components/Hero/HeroTypeTipPanel", transform);
        }
    }
}
