/*
 * Keeps four battle totals for one hero, each stored under a type code from 0 to 3 by SetData.
 * Show reads the total back under the same code, so both calls must use the same numbering. It
 * writes the total as a number and fills the slider against a maximum given by the caller.
 */
using Destiny.Game;

public class BattleStatisticItemUI : UnityEngine.MonoBehaviour
{
    public HeroContentItem Content;

    public UILabel LblNum;

    public UISlider SliderNum;

    [UnityEngine.HideInInspector]
    public int MobID;
    private int damage;
    private int heal;
    private int hurt;
    private int getHeal;

    private int showProgress;

    public void SetHeroContent(BattleHeroInfo heroInfo)
    {
        Hero hero = HeroHelper.ChangeBattleHeroToHero(heroInfo, LocalCache.Gamer.Level);
        Hero_UI hero_UI = new Destiny.Game.Hero_UI(hero, HeroUIType.Normal);
        Content.SetData(hero_UI);
        Content.ShowLevel(false);
    }

    public void SetData(int count, int type)
    {
        switch (type)
        {
            // Any type outside 0 to 3 is ignored, so every stored total keeps its old value.
            case 0:  damage = count; break;
            case 1: hurt = count; break;
            case 2: heal = count; break;
            case 3: getHeal = count; break;
        }
    }

    public void Show(int max, int type)
    {
        int value = 0;
        switch (type)
        {
            case 0: value = damage; break;
            case 1: value = hurt; break;
            case 2: value = heal; break;
            case 3: value = getHeal; break;
        }
        LblNum.text = Destiny.Framework.MathHelper.ToDigital(value);
        // A maximum of zero or less leaves the bar empty instead of dividing by zero. For example,
        // a value of 300 against a maximum of 1200 fills it to 0.25.
        SliderNum.value = max > 0 ? value * 1f / max : 0f;
    }
}
