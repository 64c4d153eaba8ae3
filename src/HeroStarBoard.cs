using Destiny.Game;
using UnityEngine;

/// <summary>
/// A hero's stars and the fragments the gamer holds for raising them.
/// </summary>
public class HeroStarBoard : MonoBehaviour
{
    public UILabel TxtStar;
    public UILabel TxtNumber;

    private Hero _hero;

    public void RenewHeroLife(Hero hero)
    {
        _hero = hero;
        if (hero == null) return;
        TxtStar.text = hero.StarLevel.ToString();
        RenewItemNumber();
    }

    public void RenewItemNumber()
    {
        if (_hero == null || _hero.Data == null) return;
        TxtNumber.text = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, _hero.Data.FragmentItemID).ToString();
    }
}
