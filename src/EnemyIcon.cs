/*
 * Shows a copy enemy's icon, rarity border, level and boss marker, and shows a tip while the icon
 * is pressed.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class EnemyIcon : MonoBehaviour, IDataFill
{
    public UISprite Icon;
    public UISprite RarityFrame;
    public GameObject BossSprite;
    public UISprite spQuality;
    public UILabel TxtLevel;

    private CopyEnemy enemy;

    void Start()
    {
        // Pressing shows the mob tip and releasing hides it.
        UIEventListener.Get(this.gameObject).onPress = OnTipsClick;
    }

    #region IDataFill 成员

    public void SetData(object obj)
    {
        enemy = (CopyEnemy) obj;

        if (enemy == null)
        {
            return;
        }
        AtlasHelper.SetEnemyMobIcon(Icon, enemy.Data.Icon, "common");
        // Quality, level and boss marker are optional and skipped when not assigned on the prefab.
        if (spQuality != null)
        {
            AtlasHelper.SetEnemyMobIcon(spQuality, HeroUIHelper.GetHeroRarityBorder2(enemy.Rarity), "quality_1");
        }
        if (TxtLevel != null)
        {
            TxtLevel.text = enemy.Level.ToString();
        }

        if (BossSprite != null)
        {
            NGUITools.SetActive(BossSprite, enemy.EliteType == EliteType.Boss);
        }
    }

    #endregion

    private void OnTipsClick(GameObject go, bool isPress)
    {
        if (isPress)
        {
            // Looks up the mob by MobID and tells the tip whether the enemy is a boss.
            MobSource mobSource = SourceCache<MobSource>.GetSource(enemy.MobID);
            Tip.ShowEnmeyTipe(mobSource, (enemy.EliteType == EliteType.Boss), go, TipPosition.Crosswise);
        }
        else
        {
            Tip.Hide();
        }
    }
}
