/*
 * Lets the player pick up to five heroes for the Show formation and pushes each change to the
 * controller. Start loads the Show formation, fills the slot roots with HeroContentItem views,
 * builds one LicenceHeroListItem per owned hero and marks which of them are in the formation. A
 * click on a formation slot or on an owned hero reaches _heroChange. That method toggles the hero
 * in currentFormationHeroList, redraws both views and calls the controller when the formation's id
 * string has changed. SetController must be called before any click, since _heroChange uses
 * _controller.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LicenceHeroListContent : EffectAnimator
{
    public List<Transform> HeroListRootList = new List<Transform>();
    /// <summary>
    /// Pooled slot views indexed by slot position; it can be longer than the current formation, and
    /// the extra views are hidden rather than destroyed.
    /// </summary>
    private List<HeroContentItem> HeroItemList = new List<HeroContentItem>();

    public Transform MyHeroListRoot;
    private List<LicenceHeroListItem> list_myHero = new List<LicenceHeroListItem>();

    private VentureLicenceController _controller;

    private List<Hero> currentFormationHeroList = new List<Hero>();
    /// <summary>
    /// Comma-joined hero ids of the formation last sent or loaded, e.g. heroes 3 and 7 give "3,7";
    /// order is part of the string.
    /// </summary>
    private string currentHeroStr = String.Empty;


    public void SetController(VentureLicenceController controller)
    {
        _controller = controller;
    }

    void Start()
    {
        Formation formation = FormationHelper.GetFormation(LocalCache.Gamer, FormationType.Show);
        if (formation != null)
            currentFormationHeroList = HeroHelper.GetHeroList(LocalCache.Gamer, formation.HeroList, false, false);
        else
            currentFormationHeroList = new List<Hero>();

        // Baseline string, so the first click can be compared against the loaded formation.
        currentHeroStr = String.Join(",", currentFormationHeroList.Select(h => h.HeroID.ToString()).ToArray());
        renewFormationHero(currentFormationHeroList);

        // Each slot root gets a click handler; the hero is read back from the HeroContentItem
        // under the slot, so a click on a slot without a visible item does nothing.
        for (int i = 0; i < HeroListRootList.Count; i++)
        {
            UIEventListener.Get(HeroListRootList[i].gameObject).onClick = OnFormationHeroClick;
        }

        List<Hero> heroList = LocalCache.Gamer.HeroList;
        // One list item per owned hero; the list must be filled before refreshSelect below marks
        // selections.
        UnityHelper.ReShow(list_myHero, heroList, _getMyHeroItem);

        refreshSelect();
    }

    private void renewFormationHero(List<Hero> heroList)
    {
        int index = 0;

        // Caps the formation view at five slots, so HeroListRootList needs at least five roots or
        // HeroListRootList[index] throws once five heroes are chosen.
        for (int len = Math.Min(5, heroList.Count); index < len; index++)
        {
            Hero h = heroList[index];

            Transform root = HeroListRootList[index];
            // The lambda builds a HeroContentItem from its prefab under this slot's root, with
            // zero local position and unit scale.
            HeroContentItem item = UnityHelper.GetOrCreateNewComponent(HeroItemList, index, () =>
            {
                GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hero/HeroContentItem");
                go.transform.parent = root;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                return go.GetComponent<HeroContentItem>();
            });

            Hero_UI data = new Hero_UI(h, HeroUIType.Normal);
            item.SetData(data);

            NGUITools.SetActive(item.gameObject, true);
        }

        // index continues from the first loop, so only pooled views past the formation are hidden,
        // e.g. five views and three heroes hide views 3 and 4.
        for (int len = HeroItemList.Count; index < len; index++)
        {
            NGUITools.SetActive(HeroItemList[index].gameObject, false);
        }
    }

    private void OnFormationHeroClick(GameObject go)
    {
        HeroContentItem item = go.GetComponentInChildren<HeroContentItem>();
        if (item == null)
            return;
        Hero hero = item.HeroData;

        _heroChange(hero);
    }

    private LicenceHeroListItem _getMyHeroItem(int index)
    {
        var item = UnityHelper.GetOrCreateNewComponent(list_myHero, index, () =>
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/VentureLicence/LicenceHeroListItem");

            go.transform.parent = MyHeroListRoot;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

            LicenceHeroListItem cpn = go.GetComponent<LicenceHeroListItem>();

            // The click handler is attached once, when the item is built, so reused items keep it.
            UIEventListener.Get(go).onClick = OnMyHeroItemClick;
            return cpn;
        });
        return item;
    }

    private void OnMyHeroItemClick(GameObject go)
    {
        LicenceHeroListItem cpn = go.GetComponent<LicenceHeroListItem>();
        Hero hero = cpn.Hero;

        _heroChange(hero);
    }

    private void _heroChange(Hero hero)
    {

        // Heroes are matched by HeroID, not by reference, because the formation list and the owned
        // list are built separately; RemoveAll drops every entry with that id.
        if (currentFormationHeroList.Has(h => h.HeroID == hero.HeroID))
        {
            currentFormationHeroList.RemoveAll(h => h.HeroID == hero.HeroID);
        }
        else
        {
            // A full formation refuses the add and returns before any redraw or controller call.
            if (currentFormationHeroList.Count >= 5)
            {
                this.ShowTransMessage("Msg_Full");
                return;
            }
            currentFormationHeroList.Add(hero);
        }

        refreshSelect();
        renewFormationHero(currentFormationHeroList);

        // Rebuilds the id string after the toggle, e.g. formation 3,7,9 and a click on 3 gives
        // "7,9", which differs from "3,7,9" and triggers RenewFormation.
        string heroStr = String.Join(",", currentFormationHeroList.Select(h => h.HeroID.ToString()).ToArray());
        if (heroStr != currentHeroStr)
        {
            _controller.RenewFormation(currentFormationHeroList);
        }

        currentHeroStr = heroStr;
    }

    private void refreshSelect()
    {
        // SetSelect receives the hero's position in the formation, or -1 from FindIndex when it is
        // not in it, e.g. with formation 3,7 the item for hero 7 gets 1.
        for (int i = 0, len = list_myHero.Count; i < len; i++)
        {
            LicenceHeroListItem cpn = list_myHero[i];
            int num = currentFormationHeroList.FindIndex(h => h.HeroID == cpn.Hero.HeroID);
            cpn.SetSelect(num);
        }
    }
}
