/*
 * Drives the enchant tab for one equip. RenewData stores the hero and equip, then shows either the
 * enchant and detail buttons or a locked message, depending on rarity. The enchant button opens an
 * EquipEnchantContent and the detail button an EquipEnchantListContent. Each is created on first
 * use under this object's parent, then reused, and is given the stored hero and equip. RenewData
 * must run before either button is clicked so those stored values are set.
 */
using Destiny;
using Destiny.Game;
using UnityEngine;

public class EquipEnchantTabContent : MonoBehaviour
{
    public UILabel             txtTips;
    public ButtonBase          btnEnchant;
    public GameObject          btnDetail;
    public UILabel             txtLocked;

    private Hero                       mHero;
    private Equip                      mEquip;

    private EquipEnchantContent _enchantEquipCtx;

    private void Start()
    {
        UIEventListener.Get(btnEnchant.gameObject).onClick = onEnchantClick;
        UIEventListener.Get(btnDetail).onClick = onDetailClick;
    }

    public void RenewData(Hero hero, Equip equip)
    {
        mHero = hero;
        mEquip = equip;

        // Only rarities from Blue up to, but not including, Gold can be enchanted. The two
        // branches below choose different locked messages for the low and high ends.
        bool locked = equip.Data.Rarity < ItemRarity.Blue || equip.Data.Rarity >= ItemRarity.Gold;

        txtTips.alpha = locked ? 0 : 1;
        btnEnchant.transform.localScale = locked ? Vector3.zero : Vector3.one;
        btnDetail.transform.localScale = locked ? Vector3.zero : Vector3.one;
        txtLocked.alpha = !locked ? 0 : 1;

        if (equip.Data.Rarity < ItemRarity.Blue)
        {
            UIHelper.SetTransText(txtLocked, "Msg_ZYLSWQCNFM");
        }
        else if (equip.Data.Rarity >= ItemRarity.Gold)
        {
            UIHelper.SetTransText(txtLocked, "Msg_CSWQWFFM");
        }
    }

    private void onEnchantClick(GameObject go)
    {
        UnityHelper.SetGOActive(EnchantEquipCtx, true);
        EnchantEquipCtx.RenewData(mHero, mEquip);
    }

    private void onDetailClick(GameObject go)
    {
        UnityHelper.SetGOActive(EnchantListCtx, true);
        EnchantListCtx.RenewData(mEquip);
    }

    private EquipEnchantContent EnchantEquipCtx
    {
        get
        {
            if (_enchantEquipCtx == null)
            {
                _enchantEquipCtx = UnityHelper.CreateContent<EquipEnchantContent>(
                    this, "UI/Components/Hero/EquipEnchantContent", transform.parent);
            }

            return _enchantEquipCtx;
        }
    }

    private EquipEnchantListContent _enchantListCtx;

    private EquipEnchantListContent EnchantListCtx
    {
        get
        {
            if (_enchantListCtx == null)
            {
                _enchantListCtx = UnityHelper.CreateContent<EquipEnchantListContent>(
                    this, "UI/Components/Hero/EquipEnchantListContent", transform.parent);
            }

            return _enchantListCtx;
        }
    }
}
