using Destiny.Game;
using UnityEngine;

/// <summary>
/// The attribute detail of a hero: the attribute list of its owned hero.
/// </summary>
public class HeroAttributeRedardBoard : MonoBehaviour
{
    public HeroAttributeBoard AttributeBoard;

    public void RenewAttributeDetail(Hero_UI hero)
    {
        AttributeBoard.RenewAttribute(hero == null ? null : hero.Hero);
    }
}
