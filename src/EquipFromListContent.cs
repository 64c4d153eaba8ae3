/*
 * Shows an equip's detail board next to a list of the places it can be obtained, one
 * MaterialFromItem per Redirection in the equip's FromList. Clicking an entry closes the panel and
 * sends the player to that place with the current equip's item ID. RenewData must run before any
 * click can redirect, because it stores the equip that OnGotoClick reads. _getItem is the factory
 * ReShow uses, and it wires OnGotoClick on each entry.
 */
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;

public class EquipFromListContent : EffectAnimator
{
    /// <summary>
    /// Awake sets this to true and OnDestroy sets it to false, so it tells other code whether a
    /// panel instance exists; with two instances, destroying either clears it.
    /// </summary>
    public static bool IsDisplay = false;
    public HeroEquipDetailBoard EquipDetail;
    public UILabel txtTitle;
    public UIGrid gridOuter;
    public UIScrollView mScroller;
    public UILabel txtDefault;

    List<MaterialFromItem> listFromItems = new List<MaterialFromItem>();
    private Equip _curEquip;

    protected override void Awake()
    {
        base.Awake();
        IsDisplay = true;
        IsNotify = true;
    }

    void OnDestroy()
    {
        IsDisplay = false;
    }

    void Start()
    {
        txtTitle.text = TranslationHelper.Translate("Msg_HDTJ");
        txtDefault.text = TranslationHelper.Translate("Msg_ZWLYTJ");
    }

    public void RenewData(Hero hero, Equip equip)
    {
        _curEquip = equip;
        EquipDetail.RenewEquip(equip, hero);
        listFromItems.ReShow<MaterialFromItem, Redirection>(equip.Data.FromList, _getItem);
        gridOuter.Reposition();
        // The scroller is turned off and on again after the grid is repositioned, so its enable
        // handling runs again against the new layout.
        mScroller.SetGOActive(false);
        mScroller.SetGOActive(true);
        // Despite its name, this is true when sources exist, so the "no source" label shows only
        // for an empty FromList.
        bool _isShowDefault = equip.Data.FromList.Count > 0;
        txtDefault.SetGOActive(!_isShowDefault);
    }

    void OnGotoClick(Redirection red)
    {
        // gotofunction.
        Close(null);
        // _curEquip stays null until RenewData runs; the panel still closes in that case, but no
        // redirection happens.
        if (_curEquip != null)
            QuestUIHelper.QuestDirection(red, new object[] { _curEquip.ItemID, 1, 1 });
    }

    private MaterialFromItem _getItem(int index)
    {
        // The entry is reset to zero local position and rotation so that gridOuter alone decides
        // its placement on Reposition.
        MaterialFromItem _temp = listFromItems.CreateComponent(index, "UI/Components/Package/MaterialFromItem", this.gridOuter.transform);
        _temp.transform.localPosition = Vector3.zero;
        _temp.transform.localRotation = Quaternion.Euler(Vector3.zero);
        _temp.OnGotoAction = OnGotoClick;
        return _temp;
    }
}
