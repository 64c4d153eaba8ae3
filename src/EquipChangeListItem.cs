/*
 * Shows one candidate equipment in a selection list: its icon, a dark or locked overlay, and a tip
 * line coloured by the fighting-power change. A click on an unlocked entry reports it to
 * OnSelectAction, while a locked entry opens an equipment tip instead. A tooltip event shows or
 * hides the same kind of tip.
 */
using System;
using UnityEngine;

using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;

public class EquipChangeListItem : MonoBehaviour, IDataFill
{
    public ItemIcon iconItem;
    public UILabel txtTips;
    public Transform transDark;
    public Transform transLocked;

    public Action<BagEquip_UI> OnSelectAction;

    public int ItemID;

    private BagEquip_UI myEquipUI;
    private Color greenColor, redColor, defColor;
    /// <summary>
    /// Ensures the default colours are captured only once, before txtTips is ever tinted.
    /// </summary>
    private bool hasSetDefault = false;
    void Awake()
    {
        setDefualtColor();
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = onItemClick;
        UIEventListener.Get(gameObject).onTooltip = onItemTips;
    }

    #region IDataFill 成员

    public void SetData(object obj)
    {
        // This is a direct cast, so a non-null object that is not a BagEquip_UI throws
        // InvalidCastException.
        myEquipUI = (BagEquip_UI)obj;

        setEquip();
    }

    #endregion
    private void setEquip()
    {
        setDefualtColor();
        ItemID = (myEquipUI == null ? 0 : myEquipUI.ItemID);

        iconItem.SetData(myEquipUI.ItemData);

        // Overlays are toggled by scale: the dark overlay collapses when HasEquip is true, and the
        // lock overlay appears when Locked is true.
        transDark.localScale = (myEquipUI.HasEquip ? Vector3.zero : Vector3.one);
        transLocked.localScale = (myEquipUI.Locked ? Vector3.one : Vector3.zero);
        iconItem.NeedNum = myEquipUI.HasEquip;

        // The sign of UpgradePercentage picks the colour. The text is FightingChange, with "+"
        // added only for gains because a negative number already carries "-".
        if (myEquipUI.UpgradePercentage > 0)
        {
            txtTips.text = "+" + myEquipUI.FightingChange;
            txtTips.color = greenColor;

        }
        else if(myEquipUI.UpgradePercentage < 0)
        {
            txtTips.color = redColor;
            txtTips.text = myEquipUI.FightingChange.ToString();
        }
        else
        {
            txtTips.color = defColor;
            txtTips.text = "-";
        }
       
        // A lock overwrites whatever the upgrade branch wrote with the required level and the
        // "Msg_JJS" text.
        if (myEquipUI.Locked)
        {
            txtTips.text = myEquipUI.EquipData.RequireLevel + TranslationHelper.Translate("Msg_JJS") + string.Empty;
            txtTips.color = defColor;
        }
    }

    private void onItemTips(GameObject go, bool showTips)
    {
        if (showTips)
        {
            if (myEquipUI != null)
            {
                Equip_UI tipEquip = new Equip_UI(new Equip(myEquipUI.ItemData.ItemID, myEquipUI.EquipData.EquipPosition), myEquipUI.EquipData.EquipPosition, EquipStatus.None, myEquipUI.Hero);
                Tip.ShowEquipTip(tipEquip, go, TipPosition.Crosswise, true);
            }
        }
        else
        {
            Tip.Hide();
        }
    }

    private void onItemClick(GameObject go)
    {
        if (myEquipUI == null || myEquipUI.EquipData == null)
        {
            return;
        }

        // A locked entry opens a tip instead of being selected, passing false as the last
        // ShowEquipTip argument where the tooltip path passes true.
        if (myEquipUI.Locked)
        {
            Equip_UI tipEquip = new Equip_UI(new Equip(myEquipUI.ItemData.ItemID, myEquipUI.EquipData.EquipPosition), myEquipUI.EquipData.EquipPosition, EquipStatus.None, myEquipUI.Hero);
            Tip.ShowEquipTip(tipEquip, go, TipPosition.Crosswise, false);
        }
        else
        {
            if (OnSelectAction != null)
            {
                OnSelectAction(myEquipUI);
            }
        }
    }

    private BoxCollider _mCollider;
    /// <summary>
    /// Looks up the BoxCollider on first use and caches it.
    /// </summary>
    public BoxCollider MCollider
    {
        get
        {
            if (_mCollider == null)
            {
                _mCollider = gameObject.GetComponent<BoxCollider>();
            }
            return _mCollider;
        }
    }

    /// <summary>
    /// defColor is read from the label itself, so this must run before the first tint. Both Awake
    /// and setEquip call it, and the flag turns later calls into no-ops.
    /// </summary>
    private void setDefualtColor()
    {
        if (hasSetDefault)
            return;
        greenColor = UIHelper.CreateColor(this, 78, 124, 0);
        redColor = UIHelper.CreateColor(this, 247, 29, 29);
        defColor = txtTips.color;
        hasSetDefault = true;
    }
}
