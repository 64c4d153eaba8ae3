/*
 * Lists heroes in a LoopGrid for equipment strengthening and sends the clicked hero to the detail
 * panel. Refresh puts the heroes of the normal formation first, then all other heroes, and sorts
 * each group by Fighting from highest to lowest. RefreshHero rebuilds the list and reloads the
 * detail panel for one hero.
 */
using System;
using System.Collections.Generic;
using Destiny;
using Destiny.Game;
using System.Linq;
using UnityEngine;

public class SmithyStrengthenContent : MonoBehaviour
{
    public LoopGrid LoopListParent;
    public SmithyStrenthenDetailContent DetailContent;

    void Start()
    {
        LoopListParent.ItemClickEvent = OnItemStrengthClick;
    }

    /// <summary>
    /// The highlighted row. It is cleared on the next valid click, so only one row stays selected.
    /// </summary>
    SmithyHeroItem currentHero;
    public void Refresh()
    {
        var FormationHeroList = FormationHelper.GetFormationHeroList(LocalCache.Gamer, FormationType.Normal);
        var heroList = HeroHelper.GetHeroList(LocalCache.Gamer, FormationHeroList, false, false)
                .OrderByDescending(t => t.Fighting).ToList();
        List<Hero> restHeroList = LocalCache.Gamer.HeroList
                                            .Where(t => !FormationHeroList.Contains(t.HeroID))
                                            .OrderByDescending(t => t.Fighting).ToList();
        heroList = heroList.Concat(restHeroList).ToList();
        LoopListParent.UpdateListItem(heroList);
    }

    void OnItemStrengthClick(GameObject go)
    {
        SmithyHeroItem hero = go.GetComponent<SmithyHeroItem>();

        // Clicks on objects without a SmithyHeroItem are ignored and leave the selection as it
        // was.
        if (hero == null)
            return;

        if (currentHero != null)
        {
            currentHero.SetSelected(false);
        }

        currentHero = hero;
        currentHero.SetSelected(true);

        DetailContent.Refresh(hero.heroData);

    }

    public void RefreshHero(Hero hero)
    {
        Refresh();
        DetailContent.Refresh(hero);        
    }
}
