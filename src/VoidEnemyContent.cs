/*
 * Shows the opponent of a battle floor and starts the fight. RenewData reads the current test from
 * LocalCache and hides the panel if the opponent data is missing. Otherwise it fills the title,
 * avatar, name and power, one hero per slot transform and one buff icon per preset icon, then
 * repositions the buff grid. The fight click stores the enemy's fighting value in LocalCache and
 * opens the VoidTest formation window with the opponent index and the player's void hero list.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using System.Collections.Generic;
using Destiny.Core;

public class VoidEnemyContent : EffectAnimator
{
    public UILabel txtTitle;

    public GamerAvatarIcon gamerAvtar;

    public UILabel txtGamerName;

    public UILabel txtPower;

    public UILabel txtEnemyPrefis;

    public ButtonBase btnFight;

    public List<VoidBuffIcon> listBuffIcon;

    public UIGrid gridBuffOuter;

    #region 下阵英雄

    public List<Transform> listHeroOuter;

    /// <summary>
    /// Holds the hero items for the slots. It is passed to UnityHelper.CreateComponent with the
    /// slot index on each refresh.
    /// </summary>
    private List<HeroContentItem> listHeroItem = new List<HeroContentItem>();

    #endregion

    void Start()
    {
        UIEventListener.Get(btnFight.gameObject).onClick = onFightClick;
        btnFight.Label.text = TranslationHelper.Translate("Msg_TZ");
        txtEnemyPrefis.text = TranslationHelper.Translate("Msg_DFZYXG");
    }

    /// <summary>
    /// The floor argument is used only for the title; all other data comes from the cache.
    /// </summary>
    public void RenewData(int floor)
    {
        VoidTest vt = LocalCache.Gamer.VoidTestData.CurrentTest;
        if (vt == null || vt.Opponent == null || vt.Opponent.BattleGamer == null)
        {
            // RenewData itself never sets the panel active again.
            UnityHelper.SetGOActive(this, false);
            return;
        }

        txtTitle.text = string.Format(TranslationHelper.Translate("Msg_DJCDS"), floor);
        BattleGamer bg = vt.Opponent.BattleGamer;

        gamerAvtar.SetBattleGamer(bg);
        txtGamerName.text = bg.Name;
        txtPower.text = bg.Fighting.ToString();

        #region 下阵英雄

        List<BattleHeroInfo> listHero = bg.HeroInfoList;
        int outSize = listHeroOuter.Count;
        // The number of slots sets the count. For example, 5 slots and 3 heroes show three and
        // hide two; heroes beyond the slot count are not shown.
        for (int i = 0; i < outSize; i++)
        {
            HeroContentItem heroItem = _getHeroItem(i, listHeroOuter.Get(i));
            if (bg.HeroInfoList.Count > i)
            {
                BattleHeroInfo bh = bg.HeroInfoList.Get(i);
                Hero_UI hero = new Hero_UI(bh, HeroUIType.Normal);
                heroItem.SetData(hero);
                UnityHelper.SetGOActive(heroItem, true);
            }
            else
            {
                UnityHelper.SetGOActive(heroItem, false);
            }
        }

        #endregion

        int size = listBuffIcon.Count;
        for (int i = 0; i < size; i++)
        {
            VoidBuffIcon icon = listBuffIcon.Get(i);
            if (vt.Opponent.BuffList.Count > i)
            {
                UnityHelper.SetGOActive(icon, true);
                // Each buff icon also gets the opponent's KillHeroNum.
                icon.SetData(vt.Opponent.BuffList.Get(i), vt.Opponent.KillHeroNum);
            }
            else
            {
                UnityHelper.SetGOActive(icon, false);
            }
        }
        // Runs after the icons are shown or hidden, so the grid is arranged for the final set.
        gridBuffOuter.Reposition();
    }

    void onFightClick(GameObject go)
    {
        VoidTest vt = LocalCache.Gamer.VoidTestData.CurrentTest;
        if (vt == null)
        {
            return;
        }
        LocalCache.EnemyFighting = vt.Opponent.BattleGamer.Fighting;
        WindowManager.OpenFormationWindow(WindowType.Formation, false, FormationType.VoidTest, vt.Opponent.Index, LocalCache.Gamer.VoidTestData.HeroList);
    }

    private HeroContentItem _getHeroItem(int index, Transform tOuter)
    {
        HeroContentItem item = UnityHelper.CreateComponent(listHeroItem, index, "UI/Components/Hero/HeroContentItem", tOuter);
        // Zeroes the item's local rotation, so it takes the slot's orientation.
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        return item;
    }
}
