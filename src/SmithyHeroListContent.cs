/*
 * Fills a LoopGrid with the player's heroes: those in the Normal formation first, then the rest,
 * each group ordered by descending Fighting. Clicking a row marks it as the single selection, and
 * the confirm button passes that row's hero to OnHeroChoose and hides this panel.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SmithyHeroListContent : MonoBehaviour
{
    public LoopGrid listHeroParent;

    public GameObject BtnConfirm;

    private SmithyHeroItem CurrentHero;

	public Action<Hero> OnHeroChoose;

    private void Start() {
        UIEventListener.Get(this.BtnConfirm).onClick = OnConfirmClick;

        this.listHeroParent.ItemClickEvent = this.OnHeroItemClick;
    }

    public void RefreshDisplay() {
        List<int> listFormationtHeroID = FormationHelper.GetFormationHeroList(LocalCache.Gamer, FormationType.Normal);
        // Zero IDs are dropped before lookup. Example: [12, 0, 7] becomes [12, 7], so heroes 12
        // and 7 lead the list and every other hero follows.
        listFormationtHeroID.RemoveAll(t => t == 0);

        List<Hero> listFormationHeroes = HeroHelper.GetHeroList(LocalCache.Gamer, listFormationtHeroID, false, false).OrderByDescending(t => t.Fighting).ToList();
        List<Hero> listUnFormationHeroes = LocalCache.Gamer.HeroList
                                    .FindAll(t => listFormationtHeroID.IndexOf(t.HeroID) == -1)
                                    .OrderByDescending(t => t.Fighting).ToList();

        listFormationHeroes = listFormationHeroes.Concat(listUnFormationHeroes).ToList();

        this.listHeroParent.UpdateListItem<Hero>(listFormationHeroes);
    }

    private void OnHeroItemClick(GameObject go) {
        if (this.CurrentHero != null) {
            this.CurrentHero.SetSelected(false);
        }
        this.CurrentHero = go.GetComponent<SmithyHeroItem>();
        this.CurrentHero.SetSelected(true);
    }

    private void OnConfirmClick(GameObject go) {
        // The panel hides even with no listener or no selection; CurrentHero stays selected for
        // the next opening.
        if (this.OnHeroChoose != null && this.CurrentHero != null) {
            this.OnHeroChoose(this.CurrentHero.heroData);
        }
        NGUITools.SetActive(this.gameObject, false);
    }


}
