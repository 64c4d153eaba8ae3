/*
 * Fills a share card for a beaten boss battle with the current gamer's name, level and server, a
 * formatted time, and the boss mob's name and head image. Start sets the fixed tip text.
 */
using Destiny.Game;
using Destiny.Framework;

public class ShareBeatBossPanel : UnityEngine.MonoBehaviour
{
    public UILabel txtName;
    public UILabel txtTime;
    public UILabel txtGamerName ;
    public UILabel txtGamerLevel;
    public UILabel txtServerName;
    public UITexture texureBoss;
    public UILabel txtTips;


    void Start()
    {
        txtTips.text = TranslationHelper.Translate("Msg_JBBOSSTIPS");
    }

    public void RenewData(int sourceID,int time)
    {
        BattleSource source = SourceCache<BattleSource>.GetSource(sourceID);
        // An unknown battle id returns before any label is touched.
        if (source == null) return;
        txtGamerName.text = LocalCache.Gamer.GamerName;
        txtGamerLevel.text = LocalCache.Gamer.Level.ToString();
        txtServerName.text = LocalCache.ServerName;
        txtTime.text = TimeHelper.GetRemainTimeStr3(time);

        var spawnlist = source.MonsterSpawnList;
        // Only the first spawn marked Boss is used; with no boss spawn, or no matching mob data,
        // the image keeps its previous texture.
        MonsterSpawn monsterSpawn = spawnlist.Find(t => t.EliteType == EliteType.Boss);
        if (monsterSpawn == null) return;
        MobSource mobSource = SourceCache<MobSource>.GetSource(monsterSpawn.MobID);
        txtName.text = mobSource == null ? string.Empty : mobSource.Name;
        if (mobSource == null) return;
        texureBoss.mainTexture = TextureLoadManager.GetTexture("HeadImg/"+mobSource.Model.Name+"_Img");

    }
	

}
