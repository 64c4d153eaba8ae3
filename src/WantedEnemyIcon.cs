/*
 * Shows one wanted enemy's portrait, name and rarity frame, and shows a tip about that enemy while
 * the icon is pressed. SetData ignores null and keeps the source for the press handler, which does
 * nothing until data has been set.
 */
using UnityEngine;
using Destiny.Game;

public class WantedEnemyIcon : MonoBehaviour {
    public UISprite Icon;
    public UISprite RarityFrame;
    public UISprite BossSprite;
    public UILabel TxtLevel;
    public UILabel txtName;
    public UISprite spQuality;

    WantedSource mWantedData;

    void Start () {
        UIEventListener.Get(gameObject).onPress = OnTipsClick;
    }

    public void SetData(WantedSource source)
    {
        if (source == null)
            return;

        mWantedData = source;
        AtlasHelper.SetEnemyMobIcon(Icon, source.MobData.Icon, "toud");
        // The level label is filled with the player's level but kept hidden, and the boss marker
        // is hidden as well.
        UnityHelper.SetGOActive(TxtLevel, false);
        TxtLevel.text = LocalCache.Gamer.Level.ToString();
        if(BossSprite != null) {
            UnityHelper.SetGOActive(BossSprite, false);
        }
        txtName.text = UIHelper.ToTruncat(source.MobData.Name, 4, "...");
        if (spQuality != null) {
            AtlasHelper.SetEnemyMobIcon(spQuality, HeroUIHelper.GetHeroRarityBorder2(source.Rarity) , "quality_1");
        }
        
    }

    /// <summary>
    /// Pressing shows the tip to the side of the icon; releasing hides it.
    /// </summary>
    void OnTipsClick(GameObject go, bool isPress)
    {
        if (mWantedData == null)
            return;

        if(isPress) {
            Tip.ShowWantedTips(mWantedData, go, TipPosition.Crosswise);
        } else {
            Tip.Hide();
        }
    }
}
