/*
 * Displays one formation slot: its role requirement icon, either an add marker or the placed hero,
 * and a selection highlight. SetData stores a clone of the slot's requirement and picks the role
 * sprite. RenewData switches between the empty and the filled look, and RenewState sets the add
 * marker by whether any of the player's heroes could still fill the slot. A click anywhere on the
 * slot reports Position through OnAddAction.
 */
using UnityEngine;
using System;
using Destiny.Game;
using System.Collections.Generic;

public class HeroGroupItemPosition : MonoBehaviour
{
    public int Position;
    public UISprite spRole;
    public UISprite spAdd;
    public UISprite spSelected;
    public UILabel txtNone;
    public UISprite spHeroOuter;
    public Action<int> OnAddAction;

    #region Fields
    private Destiny.Game.BasicRoleRequirement mRequire;
    #endregion

    private void Start()
    {
        txtNone.text = TranslationHelper.Translate("Msg_SWYYGZY");
        UIEventListener.Get(gameObject).onClick = onAddClick;
    }

    private void OnDisable()
    {
        if(spSelected != null)
        {
            UnityHelper.SetGOActive(spSelected, false);
        }

        if (spHeroOuter != null)
        {
            spHeroOuter.enabled = false;
        }
    }

    public Destiny.Game.BasicRoleRequirement GetData()
    {
        return mRequire;
    }

    public void SetData(Destiny.Game.BasicRoleRequirement require)
    {
        // Null clears the stored requirement, but renewSpite then returns early, so the previous
        // role sprite stays on screen.
        mRequire = require != null ? require.Clone() : null;
        renewSpite(mRequire);
    }

    /// <summary>
    /// With no hero, the slot hides the hero view and shows its add and selection markers. With a
    /// hero, it fades the empty-slot label, fills HeroItem from the hero's UI data and hides both
    /// markers.
    /// </summary>
    public void RenewData(Destiny.Game.Hero hero = null)
    {
        if(hero == null)
        {
            UnityHelper.SetGOActive(spHeroOuter.gameObject, false);
            UnityHelper.SetGOActive(HeroItem, false);
            if(spAdd != null)
            {
                UnityHelper.SetGOActive(spAdd, true);
            }

            if (spSelected != null)
            {
                UnityHelper.SetGOActive(spSelected, true);
            }

            if (spHeroOuter != null)
            {
                spHeroOuter.enabled = true;
            }

            return;
        }

        txtNone.alpha = 0;
        UnityHelper.SetGOActive(spHeroOuter.gameObject, true);
        UnityHelper.SetGOActive(HeroItem, true);
        HeroItem.SetData(hero.ToUIData() as Hero_UI);

        if (spAdd != null)
        {
            UnityHelper.SetGOActive(spAdd, false);
        }

        if (spSelected != null)
        {
            UnityHelper.SetGOActive(spSelected, false);
        }

        if (spHeroOuter != null)
        {
            spHeroOuter.enabled = false;
        }
    }

    private void renewSpite(Destiny.Game.BasicRoleRequirement require)
    {
        if (require == null)
        {
            return;
        }

        if (require.Type == Destiny.Game.BasicRoleRequirementType.BasicRole)
        {
            // A concrete role shows its own icon with the "_g" suffix. A role-type requirement
            // shows the attack sprite when BasicRoleID is 1, and the defend sprite for any other
            // ID.
            spRole.spriteName = require.BasicRole.Icon + "_g";
        }
        else if (require.Type == Destiny.Game.BasicRoleRequirementType.BasicRoleType)
        {
            if (require.BasicRoleID == 1)
                spRole.spriteName = "group_attack";
            else
                spRole.spriteName = "group_defend";
        }
    }

    public void RenewState(List<int> ignoreIDList)
    {
        if(mRequire == null)
        {
            return;
        }

        // ignoreIDList carries the hero IDs already placed. So "icon_add2" appears only while at
        // least one hero outside that list meets this requirement, and "icon_add3" otherwise.
        List<Destiny.Game.Hero> listHero =  Destiny.Game.HeroHelper.GetHeroListByBasicRoleRequirement(LocalCache.Gamer.HeroList, mRequire, ignoreIDList);
        if(spAdd != null)
        {
            spAdd.spriteName = listHero.Count > 0 ? "icon_add2" : "icon_add3";
        }
    }

    private void onAddClick(GameObject go)
    {
        if (OnAddAction != null)
        {
            OnAddAction(Position);
        }
    }

    public bool Selected
    {
        set
        {
            if(spSelected != null)
            {
                spSelected.transform.localScale = value ? Vector3.one : Vector3.zero;
            }
        }
    }

    public bool SelectedHero
    {
        set { if (spHeroOuter != null) { spHeroOuter.enabled = value; } }
    }

    public int HeroID
    {
        // Reads 0 for an empty slot, and also before the hero view exists or while it is inactive;
        // the set content treats 0 as no hero placed.
        get { return (_heroItem != null && _heroItem.isActiveAndEnabled) ? _heroItem.HeroID : 0; }
    }

    #region HeroItem
    private HeroContentItem _heroItem;
    public HeroContentItem HeroItem
    {
        get
        {
            if (_heroItem == null)
            {
                // Created on first access under spHeroOuter, so even RenewData(null) instantiates
                // the hero view.
                _heroItem = UnityHelper.CreateContent<HeroContentItem>(this, "UI/Components/Hero/HeroContentItem", spHeroOuter.transform);
            }

            return _heroItem;
        }
    }
    #endregion

}
