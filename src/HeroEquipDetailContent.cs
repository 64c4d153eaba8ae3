using Destiny.Game;
using UnityEngine;

/// <summary>
/// The detail of a hero's equipment: what it is, and its tabs: forging it into the next one, refining it, enchanting it,
/// changing it for another of the bag's.
/// </summary>
public class HeroEquipDetailContent : MonoBehaviour
{
    public EquipForgingTabContent EquipDetail;
    public EquipRefineTabContent RefineDetail;
    public EquipChangeTabContent ChangeDetail;
    public EquipEnchantTabContent EnchantDetail;
    public UILabel TxtName;
    public GameObject NewSign;

    private Hero _hero;
    private EquipPosition _position;

    public void RefreshDisplay(Hero hero, Equip equip, bool hasNew)
    {
        _hero = hero;
        NGUITools.SetActive(NewSign, hasNew);
        if (equip == null) return;
        _position = equip.Position;
        TxtName.text = equip.Data == null ? string.Empty : equip.Data.Name;
        EquipDetail.RenewData(hero, equip.Data);
        RefineDetail.RenewData(hero, equip);
        ChangeDetail.RenewData(hero, equip);
        EnchantDetail.RenewData(hero, equip);
    }

    /// <summary>
    /// Shows the equipment the hero now has in the same position; null keeps the hero shown.
    /// </summary>
    public void RenewData(Hero hero)
    {
        if (hero != null) _hero = hero;
        if (_hero == null) return;
        RefreshDisplay(_hero, _hero.EquipList.Find(e => e.Position == _position), NewSign.activeSelf);
    }

    /// <summary>
    /// After a forge the new equipment has taken the old one's place.
    /// </summary>
    public void OnForgeEquipSuccess()
    {
        NGUITools.SetActive(NewSign, false);
        RenewData(null);
    }
}
