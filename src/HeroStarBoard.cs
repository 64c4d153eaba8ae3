using Destiny.Game;
using UnityEngine;

/// <summary>
/// A hero's stars and the fragments the gamer holds for raising them.
/// </summary>
public class HeroStarBoard : MonoBehaviour
{
    public UILabel TxtStar;
    public UILabel TxtNumber;
    public UIButton BtnUpgrade;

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

    // The button: the window's controller raises the hero to his life chart's next rank.
    public void UpgradeLifeChart()
    {
        HeroWindowController.Instance.UpgradeLifeChart(_hero.HeroID, _hero.LifeChartLevel + 1);
    }

    // The stars: what the next rank gives.
    public void ShowStarUpTip()
    {
        Tip.ShowStarUpTip(_hero, TxtStar.gameObject, TipPosition.Crosswise);
    }
}
