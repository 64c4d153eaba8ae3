using Destiny.Game;
using UnityEngine;

/// <summary>
/// The detail of an equip worn by another player's hero.
/// </summary>
public class OtherHeroEquipDetailContent : MonoBehaviour
{
    public HeroEquipDetailBoard EquipBoard;

    public void RefreshDisplay(Hero hero, Equip equip)
    {
        gameObject.SetActive(true);
        EquipBoard.RenewEquip(equip, hero);
    }
}
