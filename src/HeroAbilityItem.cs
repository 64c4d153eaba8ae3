/*
 * Fills one ability row in a hero panel. Icon and name come from the AbilitySource. The row then
 * shows either the learned level with an upgrade cost and button, or the release text for an
 * ability not yet learned. Holding the background spawns a HeroAbilityTip filled with the row's
 * data, and releasing hides it.
 */
using Destiny.Framework;
using Destiny.Game;
using Destiny.Core;
using UnityEngine;

public class HeroAbilityItem : MonoBehaviour, IDataFill
{
    public UISprite SkillIcon;
    public UILabel SkillName;
    public UILabel SkillLevel;
    public UILabel UpgradeCost;
    public UILabel ReleaseLabel;
    public GameObject BottomBG;

    public GameObject ReleaseObject;
    public GameObject LevelMaxObject;
    public GameObject UpgradeBtn;

    public RoleAbility roleAbility;
    public Ability abilityData;
    public Hero hero;

    private HeroWindowController _heroWindowController;
    private int _maxAbilityLevel = -1;
    private GameValue _upgradeCost;
    private GameObject tipPrefab;
    private Ability_UI tipData;
    private void Start()
    {
        UIEventListener.Get(BottomBG).onPress = OnItemPress;
    }

    /// <summary>
    /// Ability picks the branch: present means learned, absent means a rank ability still to be
    /// released. setBaseData needs RoleAbility in both cases.
    /// </summary>
    public void SetData(object obj)
    {
        Ability_UI ability = (Ability_UI)obj;
        tipData = ability;
        abilityData = ability.Ability;
        roleAbility = ability.RoleAbility;
        hero = ability.Hero;

        setBaseData();
        if (abilityData != null)
        {
            setAbilityData();
        }
        else
        {
            setRankAbilityData();
        }
    }

    private void setBaseData()
    {
        // Icon and Name are read straight from the source for the RoleAbility's ID, so that source
        // has to be in the cache.
        AbilitySource abilitySource = SourceCache<AbilitySource>.GetSource(roleAbility.AbilityID);

        SkillIcon.spriteName = abilitySource.Icon;
        SkillName.text = abilitySource.Name;
    }

    private void setAbilityData()
    {
        Ability ability = abilityData;
        setLevel(ability.Level);
        _maxAbilityLevel = HeroHelper.GetMaxAbilityLevel(hero, abilityData.AbilityID, abilityData.LearnType);
        _upgradeCost = FormulaHelper.GetAbilityUpgradeCost(hero, abilityData.AbilityID, abilityData.Level, abilityData.Level + 1);

        // At or above the hero's max level, the button is hidden and the max marker shown. Below
        // it, the cost is written and the button shown.
        bool isLevelMax = ability.Level >= _maxAbilityLevel;
        if (!isLevelMax)
        {
            setUpgradeCost(ability);
        }
        NGUITools.SetActive(UpgradeBtn.gameObject, !isLevelMax);
        NGUITools.SetActive(LevelMaxObject, isLevelMax);
        NGUITools.SetActive(ReleaseObject, false);
    }

    private void setLevel(int level)
    {
        SkillLevel.text = "Lv " + level;
        NGUITools.SetActive(SkillLevel.gameObject, true);
    }

    private void setRankAbilityData()
    {
        RoleAbility roleAbility = this.roleAbility;

        NGUITools.SetActive(SkillLevel.gameObject, false);
        ReleaseLabel.text = HeroUIHelper.GetAbilityReleaseText(roleAbility);

        setButtonStatus(0);
        NGUITools.SetActive(LevelMaxObject, false);
        NGUITools.SetActive(UpgradeBtn.gameObject, false);
        NGUITools.SetActive(ReleaseObject, true);
    }

    private void setUpgradeCost(Ability ability)
    {
        if (ability.Level >= _maxAbilityLevel)
        {
            setButtonStatus(2);
            return;
        }

        // The cost text is gold (245, 212, 133 over 255) when money covers _upgradeCost.Value and
        // red otherwise. For example, 900 money against a cost of 1000 turns it red.
        bool isMoneyEnough = LocalCache.Gamer.Money >= _upgradeCost.Value;
        UpgradeCost.text = string.Format("{0}", _upgradeCost.Value);
        UpgradeCost.color = isMoneyEnough ? new Color(245f / 255f, 212f / 255f, 133f / 255f) : Color.red;
        setButtonStatus(1);
    }

    /// <summary>
    /// Status 0 hides the button, 1 shows it white, and 2 shows it black for max level.
    /// </summary>
    private void setButtonStatus(int status)
    {
        bool isMax = status == 2;
        bool isShow = status != 0;

        UISprite spriteUpgradeBtn = UpgradeBtn.GetComponent<UISprite>();
        spriteUpgradeBtn.color = isMax ? Color.black : Color.white;
        NGUITools.SetActive(UpgradeBtn, isShow);
    }

    private void OnItemPress(GameObject go, bool isPress)
    {
        if (isPress)
        {
            // Each press instantiates a new tip from the cached prefab and fills it with the row's
            // Ability_UI.
            HeroAbilityTip tip = _getAblityTip();
            tip.SetData(tipData);
            tip.ShowBG();
            Tip.ShowSpecial(tip.gameObject, go, TipPosition.LeftTop, new RectOffset(0, 0, 0, 20));
        }
        else
        {
            Tip.Hide();
        }
    }

    private HeroAbilityTip _getAblityTip()
    {
        // The prefab is loaded from the asset bundle on first use and reused on later presses.
        if (tipPrefab == null)
        {
            tipPrefab = AssetBundleLoader.getInstance().GetLoadGameObject("UI/Components/Tip/HeroAbilityTip") as GameObject;
        }
        GameObject go = GameObject.Instantiate(tipPrefab);
        return go.GetComponent<HeroAbilityTip>();
    }
}
