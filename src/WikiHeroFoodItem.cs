/*
 * Fills a hero content item from a hero ID passed as a boxed int, converting the hero's source
 * data to Hero_UI.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class WikiHeroFoodItem : MonoBehaviour, IDataFill
{
    public HeroContentItem HeroItem;
    void Start()
    {

    }

    #region IDataFill
    public void SetData(object obj)
    {
        int heroId = (int)obj;
        var source = SourceCache<HeroSource>.GetSource(heroId);
        var data = source.ToUIData();
        this.HeroItem.SetData(data as Hero_UI);
    }

    #endregion
}
