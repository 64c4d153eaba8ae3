/*
 * Shows a hero skill icon and, while it is pressed, an ability tip built from the stored
 * RoleAbility. Release hides the tip.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class WikiHeroSkillItem : MonoBehaviour,IDataFill
{
    public UISprite SkillIcon;
    private GameObject tipPrefab;
    private RoleAbility tipData;
	// Use this for initialization
	void Start ()
	{
	    UIEventListener.Get(gameObject).onPress = OnItemPress;
	}

    #region IDataFill

    /// <summary>
    /// Expects a RoleAbility. The icon comes from the AbilitySource with its AbilityID.
    /// </summary>
    public void SetData(object obj)
    {
        var vo = (RoleAbility) obj;
        tipData = vo;
        var ability = SourceCache<AbilitySource>.GetSource(vo.AbilityID);
        SkillIcon.spriteName = ability.Icon;
    }


    #endregion
    

    private void OnItemPress(GameObject go, bool isPress)
    {
        if (isPress)
        {
            var ab = new Ability_UI(null,tipData,null,null);
            Tip.ShowAbilityTip(ab, go, TipPosition.Crosswise);
        }
        else
        {
            Tip.Hide();
        }
    }

    /// <summary>
    /// Loads the tip prefab once and caches it, then creates a new instance on every call and
    /// returns its HeroAbilityTip component.
    /// </summary>
    private HeroAbilityTip _getAblityTip()
    {
        if (tipPrefab == null)
        {
            tipPrefab = AssetBundleLoader.getInstance().GetLoadGameObject("UI/Components/Tip/HeroAbilityTip") as GameObject;
        }
        GameObject tip = Instantiate(tipPrefab) as GameObject;
        return tip.GetComponent<HeroAbilityTip>();
    }
}
