/*
 * Fills several hero-screen NGUI panels: a role-advancement panel, a life-chart attribute-gain
 * panel, a categorised attribute detail board and a tip showing how a role's attributes convert.
 * Each panel reads static game data through SourceCache and the hero's live values through
 * HeroUIHelper. It turns these into AttributeData rows and fills label or item components
 * requested by index from a per-panel list through CreateComponent. After filling, each panel
 * repositions its tables so the layout follows the new content. The detail board spreads its
 * repositioning over several frames in a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// Shows the change when a hero moves to a new role: the old and new role names, the ability from
/// the last upgrade step of the role before the new one, and attribute rows from the old role's
/// final step.
/// </summary>
public class HeroAdvancedContent : EffectAnimator
{
    public UILabel BeforeRoleName;
    public UILabel AfterRoleName;

    public GameObject AbilityOuter;
    public UILabel AbilityUnlockLabel;
    public UISprite AbilityIcon;
    public UILabel txtAbilityDesc;
    public UILabel txtAbilityName;

    public Transform Outer;
    public Transform AttributeOuterRoot;

    /// <summary>
    /// Row list given to ReShow together with _getAttrLabel, which creates the row for a given
    /// index under AttributeOuterRoot.
    /// </summary>
    List<EquipChangeAttrLabel> list_attrLabel = new List<EquipChangeAttrLabel>();

    public void SetData(int heroID, int beforeRoleID, int afterRoleID)
    {
        Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);
        HeroSource heroSource = SourceCache<HeroSource>.GetSource(heroID);
        // The role just before afterRoleID in the hero's role list supplies the ability. For
        // example, with RoleList [10, 20, 30] and afterRoleID 30, index is 2 and baseRoleID is 20.
        int index = heroSource.RoleList.FindIndex(r => r == afterRoleID);
        int baseRoleID = heroSource.RoleList.Get(index - 1);
        RoleSource baseRoleSource = SourceCache<RoleSource>.GetSource(baseRoleID);
        // Only the last upgrade step of that base role is used. A missing role or an empty list
        // leaves no upgrade data, which hides the ability block below.
        RoleUpgradeData heroRoleUpgradeData = baseRoleSource != null && baseRoleSource.UpgradeList.Count != 0 ? baseRoleSource.UpgradeList.LastOrDefault() : null;
        RoleSource beforeRole = SourceCache<RoleSource>.GetSource(beforeRoleID);
        RoleSource afterRole = SourceCache<RoleSource>.GetSource(afterRoleID);
        BeforeRoleName.text = beforeRole != null ? beforeRole.Name : string.Empty;
        AfterRoleName.text = afterRole != null ? afterRole.Name : string.Empty;

        // Both values fall back to zero when there is no upgrade data, and zero means no ability
        // is shown.
        int abilityID = heroRoleUpgradeData != null ? heroRoleUpgradeData.ReleaseAbilityID : 0;
        int abilityLv = heroRoleUpgradeData != null ? heroRoleUpgradeData.ReleaseAbilityOrder : 0;
        if (abilityID > 0)
        {
            AbilitySource abilitySource = SourceCache<AbilitySource>.GetSource(abilityID);
            AbilityIcon.spriteName = abilitySource.Icon;
            // The name and description are wrapped in NGUI colour tags, and the description is
            // rendered for level 1.
            string abilityDesc = string.Format("[BD9363]{0}:[-][FFFFFF]{1}[-]", abilitySource.Name, UIHelper.GetAbilityDescription(abilitySource.Description, 1, false));
            txtAbilityDesc.text = abilityDesc;
            NGUITools.SetActive(AbilityOuter, true);
        }
        else
        {
            NGUITools.SetActive(AbilityOuter, false);
        }

        // Rows come from the last upgrade step of the role being left. A missing role or step
        // gives an empty list, so no rows are shown.
        RoleUpgradeData beforeRoleUpgradeData = beforeRole != null ? beforeRole.UpgradeList.LastOrDefault() : null;
        List<AttributeValue> beforeAttList = beforeRoleUpgradeData != null ? beforeRoleUpgradeData.AttributeList : new List<AttributeValue>();
        // Each row pairs the hero's current value for the type, from HeroUIHelper, with the value
        // listed in that upgrade step.
        List<AttributeData> afterAttList = beforeAttList
            .Select(i => new AttributeData(i.Type, HeroUIHelper.GetAttributeValue(hero, i.Type), i.Value))
            .ToList();
        list_attrLabel.ReShow(afterAttList, _getAttrLabel);
        // The inner attribute table is repositioned before the outer one, so the outer table is
        // laid out around rows that have already been placed.
        UnityHelper.RepositionUITable(AttributeOuterRoot.gameObject);

        UnityHelper.RepositionUITable(Outer.gameObject);
    }

    /// <summary>
    /// Factory for ReShow: it creates the HeroUpgradeLabel row for the index under
    /// AttributeOuterRoot and turns on ShowPlus.
    /// </summary>
    EquipChangeAttrLabel _getAttrLabel(int index)
    {
        EquipChangeAttrLabel attrLabel = list_attrLabel.CreateComponent(index, "UI/Components/Hero/HeroUpgradeLabel", AttributeOuterRoot);
        attrLabel.ShowPlus = true;
        return attrLabel;
    }
}

/// <summary>
/// Lists the attributes granted at the hero's current life-chart level, each next to the gain over
/// the previous level.
/// </summary>
public class HeroAttStrengthUpContent : EffectAnimator
{
    public Transform transAttOuter;
    private List<EquipChangeAttrLabel> list_attrLabel = new List<EquipChangeAttrLabel>();

    public void RenewData(Hero hero)
    {
        // Rows come from the life-chart entry whose Order equals the hero's LifeChartLevel. With
        // no match the list is empty and ReShow receives no rows.
        LifeChartSource lifeData = SourceCache<LifeChartSource>.GetSource(hero.Data.LifeChartID);
        int lv = hero.LifeChartLevel;
        RankLifeChart lifeChart = lifeData.RankLifeChartList.Find(c => c.Order == lv);

        List<AttributeValue> beforeAttList = lifeChart != null ? lifeChart.AttributeList : new List<AttributeValue>();
        // Each row carries the hero's current value and the increase that _getStarUpAtt computes
        // for the same type.
        List<AttributeData> afterAttList = beforeAttList
           .Select(i => new AttributeData(i.Type, HeroUIHelper.GetAttributeValue(hero, i.Type), _getStarUpAtt(hero, i.Type)))
           .ToList();
        list_attrLabel.ReShow(afterAttList, _getAttrLabel);
        UnityHelper.RepositionUITable(transAttOuter.gameObject);

    }

    /// <summary>
    /// Same factory as in HeroAdvancedContent, but it places rows under transAttOuter.
    /// </summary>
    EquipChangeAttrLabel _getAttrLabel(int index)
    {
        EquipChangeAttrLabel attrLabel = list_attrLabel.CreateComponent(index, "UI/Components/Hero/HeroUpgradeLabel", transAttOuter);
        attrLabel.ShowPlus = true;
        return attrLabel;
    }

    /// <summary>
    /// 获取指定属性的星级的提升
    /// </summary>
    /// <param name="hero"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    private double _getStarUpAtt(Hero hero, AttributeType type)
    {
        // The increase is the current level's value minus the value at the entry with Order level
        // - 1. That earlier entry is null when none exists, and it is passed on as is.
        double value = 0;
        LifeChartSource lifeData = SourceCache<LifeChartSource>.GetSource(hero.Data.LifeChartID);
        int level = hero.LifeChartLevel;
        //前一个星级的属性
        RankLifeChart prewLifeChart = lifeData.RankLifeChartList.Find(c => c.Order == level - 1);
        double att1 = HeroUIHelper.getStarPrewAtt(hero, prewLifeChart, type);
        double att2 = HeroUIHelper.getStarAtt(hero, type);

        double att = att2 - att1;
        // Negative differences are clamped to zero: for example, att1 120 and att2 100 give 0
        // instead of -20.
        att = Math.Max(0, att);
        // The clamped difference is passed with the hero's level to AttributeHelper.Calculate, and
        // that result is what the row shows.
        value = AttributeHelper.Calculate(new AttributeValue(type, att, 0, 0), hero.Level);
        return value;

    }
}

/// <summary>
/// Sorts attribute items into category boards, adds an item for the equipped weapon, and opens a
/// detail tip when an item's tip button is clicked.
/// </summary>
public class HeroAttrDetailContent : MonoBehaviour
{
    public NewHeroAttrDetailTip tipBox;
    public Transform transSelectBox;
    public UIScrollView scroller;
    public Transform AttTypeBoardOuter;

    /// <summary>
    /// Boards are indexed by the category from HeroUIHelper.GetAttributeType. Indices 0 to 3 are
    /// repositioned, and 3 receives the weapon item.
    /// </summary>
    public List<HeroDetailAttrTypeBoard> ListAttTypeBoard;

    public GameObject BtnMainAttQA;
    public GameObject BtnNormalAttQA;

    Hero curHero;
    /// <summary>
    /// Items are requested by one running index across all boards, so a single list serves every
    /// board.
    /// </summary>
    private List<HeroAttrDetailItem> list_cache_attItem = new List<HeroAttrDetailItem>();

    void Start()
    {
    }

    /// <summary>
    /// Each time the panel is enabled, the tip is reset and the selection frame is hidden, so no
    /// earlier selection stays visible.
    /// </summary>
    void OnEnable()
    {
        tipBox.Reset();
        transSelectBox.gameObject.SetActive(false);
    }

    public void RenewAttribute(Hero hero)
    {
        if (hero == null)
            return;

        curHero = hero;
        Equip weapon = HeroUIHelper.GetEquipByPos(curHero.EquipList, EquipPosition.Weapon);

        // Boards are reset first, because items from the shared list are added to them again on
        // every refresh.
        for (int i = 0; i < ListAttTypeBoard.Count; i++)
        {
            ListAttTypeBoard.Get(i).Reset();
        }

        // 主属性
        AttributeType mainAttType = HeroUIHelper.GetMainAttributeType(hero.Data.BasicRoleID);
        int tmpAttNum = 0;

        // 取属性显示数据
        List<AttributeData> attList = HeroUIHelper.GetAttributeLabelDataList(hero);

        // 把属性设置到界面上
        // 一级属性
        // 二级属性

        List<int> showAttList = new List<int>
        {
            300
            , 301
            , 302
            , 2
            , 14
            , 11
            , 12
            , 13
            , 54
            , 56
            , 50
            , 52
            , 30
            , 100
            , 9
            , 700
            , 400
            , 401
            , 59
            , 62
        };

        // Items are built in the fixed order of showAttList. A type missing from the hero's data
        // still gets a zero-valued row.
        for (int i = 0; i < showAttList.Count; i++)
        {
            int attType = showAttList.Get(i);
            AttributeData attData = attList.Find(tt => (int)tt.Type == attType);
            if (attData == null)
                attData = new AttributeData((AttributeType)attType, 0, 0);

            // The board index is read before any type change below. A value of -1 means the type
            // has no board, and the entry is skipped.
            int type = HeroUIHelper.GetAttributeType((int)attData.Type);
            // The three rating types are replaced by the enum value one above them after the board
            // index is taken, so the row shows that next type on the rating's board. The
            // main-attribute check further down also compares the shifted type.
            if (attData.Type == AttributeType.HitRating || attData.Type == AttributeType.DodgeRating ||
                attData.Type == AttributeType.CriticalRating)
            {
                attData.Type = (AttributeType)((int)attData.Type + 1);
            }
            // Skipped entries do not use up an item index, so the items that are used stay
            // contiguous from zero.
            if (attData.Value < 0 || type == -1)
                continue;

            HeroAttrDetailItem item = _getAttItem(tmpAttNum);
            // onClick is assigned rather than added to, so an item reused across refreshes keeps
            // exactly one handler.
            if ((bool)item.btnTip)
                UIEventListener.Get(item.btnTip.gameObject).onClick = OnHeroAttrDetailItem;
            item.SetDragScrollView(scroller);
            // Board 2 items also receive the hero's level; items on other boards are given only
            // their data.
            if (type == 2)
            {
                item.SetAdvancedAtt(attData, curHero.Level);
            }
            else
            {
                item.SetAtt(attData);
            }
            item.IsMainAtt = attData.Type == mainAttType;
            ListAttTypeBoard.Get(type).AddAttItem(item);

            tmpAttNum++;
        }

        // 武器附带 属性
        if (weapon != null)
        {
            string abilityDesc = string.Empty;
            // Rare or better weapons start with a translated default text and others with an empty
            // one. A weapon ability replaces it, and for legendary weapons without an ability the
            // first potential's description does.
            abilityDesc = (weapon.Data.Rarity >= Rarity.Rare) ? string.Empty + TranslationHelper.Translate("Msg_ZWFM") + string.Empty : abilityDesc;
            if (weapon.Ability != null)
            {
                abilityDesc = UIHelper.GetAbilityColorDescription(weapon.Ability.Data.Description, weapon.Ability.Level, 999, "[B69067]", "[ffc000]");
            }
            else if (weapon.Data.Rarity >= Rarity.Legendary)
            {
                if (weapon.Data.PotentialList.Count > 0)
                {
                    EquipPotential potential = weapon.Data.PotentialList.Get(0);
                    if (potential.Data != null)
                        abilityDesc = UIHelper.GetAbilityColorDescription(potential.Data.Description, 1, 999, "[B69067]", "[ffc000]");
                }
            }

            // The weapon item takes the next index after the attribute items and always goes to
            // board 3.
            HeroAttrDetailItem item = _getAttItem(tmpAttNum);
            if ((bool)item.btnTip)
                UIEventListener.Get(item.btnTip.gameObject).onClick = OnHeroAttrDetailItem;
            item.SetDragScrollView(scroller);
            item.SetWeaponAbility(abilityDesc);

            ListAttTypeBoard.Get(3).AddAttItem(item);
        }

        StartCoroutine(yieldToRefresh());
    }

    /// <summary>
    /// Repositions one board per frame and then the outer table one frame after the last board, so
    /// each board is placed before the outer layout runs.
    /// </summary>
    IEnumerator yieldToRefresh()
    {
        ListAttTypeBoard.Get(0).Reposition();
        yield return 0;
        ListAttTypeBoard.Get(1).Reposition();
        yield return 0;
        ListAttTypeBoard.Get(2).Reposition();
        yield return 0;
        ListAttTypeBoard.Get(3).Reposition();
        yield return 0;

        UnityHelper.RepositionUITable(AttTypeBoardOuter.gameObject);
    }

    /// <summary>
    /// Creates or fetches the HeroAttrDetailItem for the index under AttTypeBoardOuter.
    /// </summary>
    private HeroAttrDetailItem _getAttItem(int index)
    {
        return list_cache_attItem.CreateComponent(index,
            "UI/Components/Hero/HeroAttrDetailItem",
            AttTypeBoardOuter);
    }

    /// <summary>
    /// Creates a tip through the AttrDetailTip getter, fills it for curHero, which is set by
    /// RenewAttribute, and shows it to the right of the pressed object.
    /// </summary>
    void OnMailAttQAPress(GameObject go)
    {
        HeroAttrDetailTip tip = AttrDetailTip;
        tip.RenewHero(curHero);
        Tip.ShowContent(tip.gameObject, go, TipPosition.RightAbreast, null);
    }

    void OnHeroAttrDetailItem(GameObject go)
    {
        // Tip buttons sit under their item, so the item is taken from the button's parent. Items
        // with no data are ignored unless they are the weapon item.
        HeroAttrDetailItem item = go.transform.parent.GetComponent<HeroAttrDetailItem>();
        if (item == null || (!item.IsWeaponAbility && item.GetData == null))
            return;

        if (tipBox)
        {
            tipBox.Init(item);
        }

        if (transSelectBox)
        {
            // The selection frame is moved under the clicked item and centred on it, and stays
            // there until the next OnEnable hides it.
            transSelectBox.parent = item.transform;
            transSelectBox.localPosition = Vector3.zero;
            transSelectBox.gameObject.SetActive(true);
        }
    }

    void OnNormalQAPress(GameObject go)
    {
        // Builds four lines, each stating that 1 of one translated term equals 0.1% of another.
        // "\\n" puts a literal backslash followed by n into the string.
        string content = "◆ 1" + TranslationHelper.Translate("Msg_MZD") + "=0.1%" + TranslationHelper.Translate("Msg_MZL") +
                         "\\n" +
                         "◆ 1" + TranslationHelper.Translate("Msg_SBD") + "=0.1%" + TranslationHelper.Translate("Msg_SBL") +
                         "\\n" +
                         "◆ 1" + TranslationHelper.Translate("Msg_BJD") + "=0.1%" + TranslationHelper.Translate("Msg_BJL") +
                         "\\n" +
                         "◆ 1" + TranslationHelper.Translate("Msg_XxD") + "=0.1%" + TranslationHelper.Translate("Msg_Xx") +
                         "\\n";
        Tip.ShowNormalTip(string.Empty + TranslationHelper.Translate("Msg_SXSM") + string.Empty,
            content,
            go,
            TipPosition.RightAbreast, null);
    }

    /// <summary>
    /// 创建属性Tip
    /// </summary>
    public HeroAttrDetailTip AttrDetailTip
    {
        // Each read calls CreateContent with the tip prefab under this transform, and the getter
        // keeps no reference to the result.
        get
        {
            HeroAttrDetailTip tip = this.CreateContent<HeroAttrDetailTip>("UI/Components/Hero/HeroAttrDetailTip", transform);
            return tip;
        }
    }
    /// <summary>
    /// 创建属性Tip
    /// </summary>
    public NewHeroAttrDetailTip ShowNewAttrDetailTip
    {
        // Like AttrDetailTip, but it creates the NewHeroAttrDetailTip prefab on every read.
        get
        {
            NewHeroAttrDetailTip tip = this.CreateContent<NewHeroAttrDetailTip>("UI/Components/Hero/NewHeroAttrDetailTip", transform);
            return tip;
        }
    }
}

/// <summary>
/// For each attribute in listAtt, lists how one point converts into related attributes for the
/// hero's basic role, and highlights the role's main attribute.
/// </summary>
public class HeroAttrDetailTip : MonoBehaviour
{
    public Transform AttListTrans;

    public UILabel Title;

    /// <summary>
    /// These three label lists are read at the same index as listAtt.
    /// </summary>
    public List<UILabel> AttNameList;
    public List<UILabel> AttPointList;
    public List<UILabel> AttDescList;

    /// <summary>
    /// 角色专长条目
    /// </summary>
    public List<AttributeType> listAtt = new List<AttributeType>();

    /// <summary>
    /// 刷新界面
    /// </summary>
    public void RenewHero(Hero hero)
    {
        int basicRoleId = hero.Data.BasicRoleID;

        // 主属性
        AttributeType mainAttType = HeroUIHelper.GetMainAttributeType(basicRoleId);

        Title.text = hero.Data.BasicRole.Name + HeroUIHelper.GetMainAttributeTypeName(basicRoleId);

        for (int i = 0; i < listAtt.Count; i++)
        {
            // Each related value adds its Ratio and translated type name, joined by a literal
            // backslash-n with none after the last one. For example, two values give "r1A\nr2B".
            List<RelatedAttributeValue> effectAtts = Calculation.Instance().GetEffectAttributeList(basicRoleId, listAtt.Get(i));
            AttNameList.Get(i).text = string.Format("1 {0} =", TranslationHelper.Translate(listAtt.Get(i).ToString()));
            string desc = string.Empty;//线性关系
            for (int j = 0; j < effectAtts.Count; j++)
            {
                RelatedAttributeValue effectAttValue = effectAtts.Get(j);
                desc += effectAttValue.Ratio + TranslationHelper.Translate(UnityHelper.EnumToString(effectAttValue.Type));
                if (j < effectAtts.Count - 1)
                {
                    desc += @"\n";
                }
            }
            AttDescList.Get(i).text = desc;

            SetLabelColor(AttNameList.Get(i), listAtt.Get(i) == mainAttType);
            SetLabelColor(AttDescList.Get(i), listAtt.Get(i) == mainAttType);
            // The point marker shows only on the main attribute's row; every other row's marker is
            // scaled to zero.
            AttPointList.Get(i).transform.localScale = listAtt.Get(i) == mainAttType ? Vector3.one : Vector3.zero;
        }
    }

    private IEnumerator yieldToReposition()
    {
        // Waits one frame before repositioning the list table, so labels set in the current frame
        // are measured with their new text.
        yield return 0;
        UnityHelper.RepositionUITable(AttListTrans.gameObject);
    }

    void SetLabelColor(UILabel label, bool isMain)
    {
        // Main rows are white with an Outline8 effect, and other rows use a fixed custom colour
        // with no effect.
        label.color = isMain ? Color.white : UIHelper.CreateColor(this, 182, 144, 103, 255);
        label.effectStyle = isMain ? UILabel.Effect.Outline8 : UILabel.Effect.None;
    }
}
