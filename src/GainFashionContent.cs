using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// The pop-up of a new fashion for a hero: the fashion's name and picture, and the hero's name.
/// </summary>
public class GainFashionContent : EffectAnimator
{
    public UILabel TxtFashionName;
    public UILabel TxtHeroName;
    public UITexture TexFashion;

    public void SetData(int heroId, int fashionId)
    {
        FashionSource fashion = SourceCache<FashionSource>.GetSource(fashionId);
        TxtFashionName.text = fashion != null ? fashion.Name : string.Empty;
        TxtHeroName.text = SourceCache<HeroSource>.GetSource(heroId).Name;
        if (TexFashion != null && fashion != null)
            TexFashion.mainTexture = TextureLoadManager.GetTexture("WikiImg/Fashion/" + fashion.Img + "_Wiki");
    }
}
