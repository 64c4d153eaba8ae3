using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// The ability tab of a hero: its rank abilities in a grid; a click opens the ability's detail.
/// </summary>
public class AbilityTabContent : MonoBehaviour
{
    public UIGrid GridOuter;

    /// <summary>
    /// Where the ability detail opens.
    /// </summary>
    public Transform transParent;

    private List<HeroAbilityItem> _itemList = new List<HeroAbilityItem>();
    private HeroSkillDetailContent _detailContent;
    private List<Ability_UI> _abilityList = new List<Ability_UI>();

    /// <summary>
    /// An ability's detail is open over the tab.
    /// </summary>
    public bool HasChildContent
    {
        get { return _detailContent != null && _detailContent.isActiveAndEnabled; }
    }

    /// <summary>
    /// Shows the hero's abilities; with an ability, its open detail shows it again, and isInit
    /// closes the detail.
    /// </summary>
    public void RenewAblityContent(Hero hero, Ability ability, bool isInit)
    {
        if (hero == null) return;
        _abilityList = hero.ToAbilityUIList();
        UnityHelper.ReShow(_itemList, _abilityList, _getItem);
        GridOuter.Reposition();
        if (_detailContent == null) return;
        if (isInit)
            NGUITools.SetActive(_detailContent.gameObject, false);
        else if (ability != null && HasChildContent)
            _detailContent.RenewData(_abilityList.Find(a => a.AbilityID == ability.AbilityID));
    }

    HeroAbilityItem _getItem(int index)
    {
        HeroAbilityItem item = UnityHelper.CreateComponent(_itemList, index, "UI/Components/Hero/HeroAbilityItem", GridOuter.transform);
        UIEventListener.Get(item.gameObject).onClick = OnItemClick;
        return item;
    }

    void OnItemClick(GameObject go)
    {
        int index = _itemList.FindIndex(i => i.gameObject == go);
        if (index < 0 || index >= _abilityList.Count) return;
        if (_detailContent == null)
            _detailContent = UnityHelper.CreateContent<HeroSkillDetailContent>(this, "UI/Components/Hero/HeroSkillDetailContent", transParent);
        NGUITools.SetActive(_detailContent.gameObject, true);
        _detailContent.RenewData(_abilityList[index], true);
    }
}
