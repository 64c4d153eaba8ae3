/*
 * Lists the equipment a hero can put in one slot and reacts when one is chosen. RenewData builds
 * the list, reuses item objects through _getItem, and shows a "none" label when nothing qualifies.
 * Choosing an equippable item opens a comparison panel, and choosing an unlocked item that cannot
 * be equipped opens its detail view.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;

public class EquipChangeTabContent : MonoBehaviour
{
    public UIGrid gridItemOuter;

    public UIScrollView mScroller;

    public UILabel txtNone;

    private List<EquipChangeListItem> listEquipItems = new List<EquipChangeListItem>();

    private Equip mEquip;
    private Hero mHero;

    public void RenewData(Hero hero, Equip equip)
    {
        mHero = hero;
        mEquip = equip;

        // Only items whose required level is at or below the player's level are listed.
        List<BagEquip_UI> listSource = HeroUIHelper.GetHeroEquipList(hero, equip).Where(t => t.EquipData.RequireLevel <= LocalCache.Gamer.Level).ToList();
        UnityHelper.ReShow<EquipChangeListItem, BagEquip_UI>(listEquipItems, listSource, _getItem, null);

        gridItemOuter.Reposition();

        // Deactivating the scroll view, reactivating it and then resetting it returns the list to
        // its start after the content changes.
        UnityHelper.SetGOActive(mScroller, false);
        UnityHelper.SetGOActive(mScroller, true);
        mScroller.ResetPosition();

        bool hasEquipList = listSource.Count > 0;
        // Scale zero hides the "none" label whenever at least one item is listed.
        txtNone.transform.localScale = (!hasEquipList ? Vector3.one : Vector3.zero);
    }

    void OnEnable()
    {
        UnityHelper.SetGOActive(mScroller, false);
        UnityHelper.SetGOActive(mScroller, true);
        mScroller.ResetPosition();
    }

    private void onEquipSelectHandler(BagEquip_UI equipUI)
    {
        if (equipUI == null)
        {
            return;
        }
        if (equipUI.CanEquip)
        {
            Equip equipBefore = mEquip;
            Equip equipAfter = new Equip(equipUI.ItemID, equipUI.EquipData.EquipPosition);

            Equip_UI equip_UIBefore = new Equip_UI(equipBefore, mEquip.Position, EquipStatus.None, mHero);
            Equip_UI equip_UIAfter = new Equip_UI(equipAfter, equipAfter.Position, EquipStatus.None, mHero);

            UnityHelper.SetGOActive(ChangeEquipPanel, true);
            ChangeEquipPanel.RenewData(equip_UIBefore, equip_UIAfter);
        }
        else if (!equipUI.Locked)
        {
            Equip equip = new Equip(equipUI.ItemID, equipUI.EquipData.EquipPosition);
            UIManager.OpenEquiplFromList(mHero, equip);
        }
    }

    private EquipChangeListItem _getItem(int index)
    {
        // Creates or reuses the item at this index under the grid and routes its selection back to
        // this content.
        EquipChangeListItem t = UnityHelper.CreateComponent<EquipChangeListItem>(listEquipItems, index, "UI/Components/Hero/EquipChangeListItem", gridItemOuter.transform);
        t.OnSelectAction = onEquipSelectHandler;
        t.transform.localRotation = Quaternion.Euler(Vector3.zero);
        return t;
    }

    private EquipChangePanel _changePanel;
    private EquipChangePanel ChangeEquipPanel
    {
        // The comparison panel is created once, as a sibling under this object's parent.
        get
        {
            if (_changePanel == null)
            {
                _changePanel = UnityHelper.CreateContent<EquipChangePanel>(this, "UI/Components/Hero/EquipChangePanel", this.transform.parent);
            }
            return _changePanel;
        }
    }
}
