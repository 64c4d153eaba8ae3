/*
 * Fills a share card with the MiJingSource name for the given id, the current gamer's name, level
 * and server, and the score as plain text. Start sets the fixed tip text, and an unknown id leaves
 * the labels untouched.
 */
using Destiny.Game;
using Destiny.Framework;

public class SharePassMijingPanel : UnityEngine.MonoBehaviour
{
    public UILabel txtName;
    public UILabel txtGamerName;
    public UILabel txtGamerLevel;
    public UILabel txtServerName;
    public UILabel txtScroe;
    public UILabel txtTips;

    void Start()
    {
        txtTips.text = TranslationHelper.Translate("Msg_PASSMIJINGTIPS");
    }

    public void RenewData(int mijingID, int score)
    {
        var source = SourceCache<MiJingSource>.GetSource(mijingID);
        if (source == null) return;

        txtName.text = source.Name;
        txtGamerName.text = LocalCache.Gamer.GamerName;
        txtGamerLevel.text = LocalCache.Gamer.Level.ToString();
        txtServerName.text = LocalCache.ServerName;
        txtScroe.text = score.ToString();
    }
  
}
