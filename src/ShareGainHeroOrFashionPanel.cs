/*
 * Fills the share card for either a hero or a hero's costume. The picture is loaded from a path
 * built from the table's icon or image name. Both paths then write the current gamer's name, level
 * and server from LocalCache.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// Share card for a gained hero or costume: its picture and name, with the gamer and server.
/// </summary>
public class ShareGainHeroOrFashionPanel : MonoBehaviour
{
    public UITexture textureImage;
    public UILabel txtName;
    public UILabel txtGamerName;
    public UILabel txtGamerLevel;
    public UILabel txtServerName;

    public void SetHeroId(int heroId)
    {
        HeroSource source = SourceCache<HeroSource>.GetSource(heroId);
        txtName.text = source.Name;
        textureImage.mainTexture = TextureLoadManager.GetTexture("WikiImg/" + source.MobData.Icon + "_Wiki");
        renewGamer();
    }

    public void SetFashionId(int heroId, int fashionId)
    {
        HeroSource heroSource = SourceCache<HeroSource>.GetSource(heroId);
        FashionSource source = SourceCache<FashionSource>.GetSource(fashionId);
        // With a hero row, the name reads hero then costume, separated by a space; without one,
        // only the costume name shows. The costume row itself is read without a check.
        txtName.text = heroSource == null ? source.Name : heroSource.Name + " " + source.Name;
        textureImage.mainTexture = TextureLoadManager.GetTexture("WikiImg/Fashion/" + source.Img + "_Wiki");
        renewGamer();
    }

    private void renewGamer()
    {
        txtGamerName.text = LocalCache.Gamer.GamerName;
        txtGamerLevel.text = LocalCache.Gamer.Level.ToString();
        txtServerName.text = LocalCache.ServerName;
    }
}
