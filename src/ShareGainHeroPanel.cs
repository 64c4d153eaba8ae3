/*
 * Fills a share card for a newly gained hero: a background tint by rarity, the hero's name, title
 * and wiki image, the current gamer's name, level and server, and a row of stars. Start sets the
 * fixed tip text; an unknown hero id leaves the card unchanged.
 */
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;

public class ShareGainHeroPanel : UnityEngine.MonoBehaviour
{
    public UISprite spHeroBG;
    public UITexture textureHero;
    public UILabel txtHeroName;
    public UILabel txtHeroTitle;
    public UILabel txtGamerName;
    public UILabel txtGamerLevel;
    public UILabel txtServerName;
    public List<UISprite> listStar;
    public UIGrid gridStarOuter;
    public UILabel txtTips;

    void Start()
    {
        txtTips.text = TranslationHelper.Translate("Msg_GAINHEROTIPS");

    }

    public void RenewData(int heroid,int starLevel)
    {
        HeroSource source = SourceCache<HeroSource>.GetSource(heroid);
        if (source == null) return;

        spHeroBG.color = getColor(source.Rarity);
        txtGamerName.text = LocalCache.Gamer.GamerName;
        txtGamerLevel.text = LocalCache.Gamer.Level.ToString();
        txtServerName.text = LocalCache.ServerName;
        txtHeroName.text = source.Name;
        txtHeroTitle.text = source.Title;
        textureHero.mainTexture = TextureLoadManager.GetTexture("WikiImg/"+source.MobData.Icon+"_Wiki");
        
        // Star i is shown when i < starLevel, so starLevel 3 shows stars 0 to 2; values above the
        // list count show every star, and 0 or less hides them all.
        int count = listStar.Count;
        for (int i = 0; i < count; i++)
        {
            UnityHelper.SetGOActive(CollectionHelper.Get(listStar, i), i < starLevel);
        }
        // Rebuilds the grid layout after the star visibility changes.
        gridStarOuter.Reposition();
    }

    /// <summary>
    /// Common and Uncommon share one tint, Rare and Epic each have their own, and Legendary,
    /// Artifact and Heirloom share a fourth; any other value falls back to the Common tint.
    /// </summary>
    private UnityEngine.Color getColor(Rarity rarity)
    {
        switch (rarity)
        {
            case Rarity.Common:
            case Rarity.Uncommon:
                return UIHelper.CreateColor(this, 157, 223, 52, 255);
            case Rarity.Rare:
                return UIHelper.CreateColor(this, 52, 152, 223, 255);
            case Rarity.Epic:
                return UIHelper.CreateColor(this, 140, 24, 115, 255);
            case Rarity.Legendary:
            case Rarity.Artifact:
            case Rarity.Heirloom:
                return UIHelper.CreateColor(this, 215, 161, 45, 255);
            default:
                return UIHelper.CreateColor(this, 157, 223, 52, 255);
        }
    }
}
