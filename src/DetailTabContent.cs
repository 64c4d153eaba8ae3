using Destiny.Game;
using UnityEngine;

/// <summary>
/// The detail tab of a hero: its name, level, stars and fighting power.
/// </summary>
public class DetailTabContent : MonoBehaviour
{
    public UILabel TxtName;
    public UILabel TxtLevel;
    public UILabel TxtStar;
    public UILabel TxtFighting;

    public void RenewData(Hero_UI hero)
    {
        if (hero == null || hero.Data == null) return;
        TxtName.text = hero.Data.Name;
        TxtLevel.text = (hero.Hero ?? hero).Level.ToString();
        TxtStar.text = (hero.Hero ?? hero).StarLevel.ToString();
        TxtFighting.text = hero.Hero == null ? string.Empty : hero.Hero.Fighting.ToString();
    }
}
