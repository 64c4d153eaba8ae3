/*
 * Fills the hero wiki page from a HeroSource: profile labels, trait bars, wiki art, the count of
 * obtained wikis, the skill list and the feature icons. Skill items and feature icons are pooled
 * in list_skill and list_feature. ReShow reuses them and calls _getSkillItem or _getFeatureIcon to
 * create more under the matching grid. Each list is laid out again right after it is filled.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;

public class WikiHeroContent : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel RoleLabel;
    public UILabel RaceLabel;
    public UILabel GenderLabel;
    public UILabel AgeLabel;
    public UILabel CategoryLabel;
    public UILabel TraitLabel;
    public UILabel DescriptionLabel;
    public List<UIProgressBar> pbTraitList;
    public UITexture TureHeroWiki;
    public UILabel WikiNumLabel;
    public UIGrid SkillListParent;

    public UIGrid FeatureListParent;

    private List<FeatureIcon> list_feature = new List<FeatureIcon>();
    private List<WikiHeroSkillItem> list_skill = new List<WikiHeroSkillItem>();

    public void RefreshDisplay(int heroID)
    {
        NGUITools.SetActive(gameObject, true);

        HeroSource heroSource = SourceCache<HeroSource>.GetSource(heroID);

        NameLabel.text = heroSource.Name;
        // A hero without a basic role shows an empty role label.
        RoleLabel.text = heroSource.BasicRole == null ? string.Empty : heroSource.BasicRole.Name;
        RaceLabel.text = TranslationHelper.Translate("Race_" + UnityHelper.EnumToString(heroSource.Race));
        GenderLabel.text = TranslationHelper.Translate("Gender_" + UnityHelper.EnumToString(heroSource.Gender));
        AgeLabel.text = heroSource.Age.ToString();
        CategoryLabel.text = TranslationHelper.Translate("HeroCategory_" + heroSource.Category);
        TraitLabel.text = heroSource.Trait;
        DescriptionLabel.text = heroSource.Description + "\n\n ";

        // Traits are sorted by TraitText, so bar i matches the i-th trait in text order, not
        // source order.
        List<HeroTrait> heroTraitList = heroSource.TraitList.OrderBy(t => t.TraitText).ToList();
        for (int i = 0; i < pbTraitList.Count; i++)
        {
            if (i < heroTraitList.Count)
            {
                // A score is divided by 100 for the bar, so 75 gives 0.75.
                pbTraitList[i].value = heroTraitList[i].Score / 100f;
            }
            else
            {
                // Bars with no matching trait sit at the midpoint, 0.5.
                pbTraitList[i].value = 0.5f;
            }
        }

        Texture2D iconWikiTexture = TextureLoadManager.GetTexture("UI/Texture/HeroWiki_" + heroSource.HeroID);
        if (iconWikiTexture != null)
        {
            // When no wiki texture is found, the texture shown before is left in place.
            TureHeroWiki.mainTexture = iconWikiTexture;
        }

        // The count of obtained wikis for this hero is inserted between two translated phrases.
        WikiNumLabel.text = string.Format(string.Empty + TranslationHelper.Translate("Msg_DQYY") + "{0}" + TranslationHelper.Translate("Msg_Znnn") + string.Empty, WikiUIHelper.GetHeroWikiNum(heroSource.HeroID));

        UnityHelper.ReShow<WikiHeroSkillItem, RoleAbility>(list_skill, heroSource.RankAbilityList, _getSkillItem);
        UnityHelper.RepositionUITable(SkillListParent.gameObject);


        // Every pooled feature icon is hidden first, before the new feature list is shown.
        for (int i = 0; i < list_feature.Count; i++)
        {
            NGUITools.SetActive(list_feature[i].gameObject, false);
        }

        List<int> list_featureID = new List<int>();
        // A LifeChartID of 0 or less gives an empty feature list.
        if (heroSource.LifeChartID > 0)
        {
            LifeChartSource lcs = SourceCache<LifeChartSource>.GetSource(heroSource.LifeChartID);
            list_featureID.AddRange(lcs.InitFeatureIDList.ToList());
            // Distinct positive rank feature ids are added after the initial ids. For example,
            // initial [5] with ranks [5,0,8,8] gives [5,5,8].
            list_featureID.AddRange(lcs.RankLifeChartList.Select(a => a.FeatureID).Distinct().Where(a => a > 0));
        }

        UnityHelper.ReShow<FeatureIcon, int>(list_feature, list_featureID, _getFeatureIcon);
        UnityHelper.RepositionUITable(FeatureListParent.gameObject);
    }

    private FeatureIcon _getFeatureIcon(int index)
    {
        FeatureIcon item = UnityHelper.GetOrCreateNewComponent<FeatureIcon>(list_feature, index, () =>
        {
            GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hero/FeatureIcon");
            obj.transform.parent = FeatureListParent.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            // Feature icons also get their rotation reset; skill items do not.
            obj.transform.eulerAngles = Vector3.zero;
            return obj.GetComponent<FeatureIcon>();
        });

        return item;
    }

    private WikiHeroSkillItem _getSkillItem(int index)
    {
        WikiHeroSkillItem item = UnityHelper.GetOrCreateNewComponent<WikiHeroSkillItem>(list_skill, index, () =>
        {
            GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Wiki/WikiHeroSkillItem");
            obj.transform.parent = SkillListParent.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            return obj.GetComponent<WikiHeroSkillItem>();
        });

        return item;
    }
}
