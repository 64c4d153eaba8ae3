/*
 * Displays one hero in a choosable list. SetData needs a Hero and stores it, fills the card and
 * name. SetSelect hides the marker for a negative index; otherwise it shows the marker and a
 * 1-based order, so index 0 gives the translated prefix followed by "1".
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class LicenceHeroListItem : MonoBehaviour, IDataFill
{
    public HeroContentItem HeroContentItem;
    public GameObject SelectObj;
    public UILabel HeroNameLabel;
    public UILabel ChoiceIndexLabel;

    public Hero Hero;

    public void SetData(object obj)
    {
        Hero hero = obj as Hero;
        this.Hero = hero;
        HeroContentItem.SetData(new Destiny.Game.Hero_UI(hero, HeroUIType.Normal));
        HeroNameLabel.text = hero.Data.Name;
    }

    public void SetSelect(int index)
    {
        NGUITools.SetActive(SelectObj, index >= 0);
        if (index >= 0)
        {
            ChoiceIndexLabel.text = string.Empty + TranslationHelper.Translate("Msg_xZ") + string.Empty + (index + 1);
        }
    }
}
