/*
 * Fills a share card for a cleared copy with its name, the current gamer's name, level and server,
 * and stars; an unknown copy id leaves the card unchanged.
 */
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;

public class SharePassCopyTreasurePanel : UnityEngine.MonoBehaviour
{
    public UILabel txtName;
    public UILabel txtGamerName;
    public UILabel txtGamerLevel;
    public UILabel txtServerName;
    public List<UISprite> listStars;
    public UILabel txtTips;


    void Start()
    {
        txtTips.text = TranslationHelper.Translate("Msg_PASSCOPYTIPS");
    }

    public void RenewData(int copyId,int star)
    {
        CopySource source = SourceCache<CopySource>.GetSource(copyId);
        if (source == null) return;

        txtName.text = source.Name;
        txtGamerName.text = LocalCache.Gamer.GamerName;
        txtGamerLevel.text = LocalCache.Gamer.Level.ToString();
        txtServerName.text = LocalCache.ServerName;
        int count = listStars.Count;
        // Star i is shown when i < star, so a star value of 2 shows the first two sprites and
        // hides the rest.
        for (int i = 0; i < count; i++)
        {
            UnityHelper.SetGOActive(CollectionHelper.Get(listStars, i), i < star);
        }
    }
}
