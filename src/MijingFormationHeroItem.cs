/*
 * Hero slot in a secret-land formation: SetData stores the challenge hero and draws its icon from
 * the owning gamer's hero displays in MijingCache, and a click reports the stored hero through
 * OnHeroClickEvent.
 */
using UnityEngine;
using Destiny.Game;
using System;
using Destiny.Framework;

public class MijingFormationHeroItem : MonoBehaviour
{
    public HeroContentItem HeroItem;

    public MiJingChallengeHero challengeHero;

    public Action<MiJingChallengeHero> OnHeroClickEvent;

    #region UI
    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnHeroClick;
    }
    #endregion

    #region Data
    /// <summary>
    /// Needs MijingCache.Instance.DictGamerIDToData to exist; if the gamer or the hero display is
    /// missing, the hero is still stored but the icon keeps its previous content.
    /// </summary>
    public void SetData(MiJingChallengeHero hero)
    {
        challengeHero = hero;
        var miJingGamer = Destiny.Mijing.MijingCache.Instance.DictGamerIDToData.Get(hero.GamerID.ToString());
        if (miJingGamer == null)
            return;
        var heroDisplay = miJingGamer.HeroDisplayList.Find(t => t.HeroID == hero.HeroID);
        if (heroDisplay == null)
            return;
        renewHeroData(heroDisplay);
    }

    /// <summary>
    /// Clearing the hero when the slot is disabled makes clicks do nothing until SetData runs
    /// again.
    /// </summary>
    void OnDisable()
    {
        challengeHero = null;
    }

    void renewHeroData(HeroDisplay hero)
    {
        HeroItem.SetData(new Hero_UI(hero, HeroUIType.Normal));
    }

    void OnHeroClick(GameObject go)
    {
        if (OnHeroClickEvent != null && challengeHero != null)
            OnHeroClickEvent(challengeHero);
    }
    #endregion
}
