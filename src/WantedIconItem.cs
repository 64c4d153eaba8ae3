/*
 * Shows one wanted slot, either empty with its position number or holding a monster with its name,
 * icon and an optional special reward, plus a checked marker set through IsChoosed. Clicks on the
 * item and on its cancel button are passed to the assigned callbacks only when the slot holds a
 * wanted entry. Data exposes the stored entry so those callbacks can read it.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;
using System;

public class WantedIconItem : MonoBehaviour, IDataFill
{
    public UISprite spData;
    public ItemIcon itemSpecial;
    public ButtonBase btnCancel;
    public UISprite iconMonster;
    public UILabel txtName;
    public UISprite spChecked;

    public UISprite spEmpty;
    public UILabel txtPosition;

    private WantedNpc mWanted;

    public Action<WantedIconItem> OnItemClickAction;
    public Action<WantedIconItem> OnIngoreClickAction;

    void Start()
    {
        UIEventListener.Get(btnCancel.gameObject).onClick = onIgnoreClick;
        UIEventListener.Get(gameObject).onClick = onItemClick;
    }

    void onIgnoreClick(GameObject go)
    {
        // Both click handlers ignore clicks before SetData and clicks on empty slots.
        if (OnIngoreClickAction != null && mWanted != null && mWanted.WantedID != 0)
            OnIngoreClickAction(this);
    }

    void onItemClick(GameObject go)
    {
        if (OnItemClickAction != null && mWanted != null && mWanted.WantedID != 0)
            OnItemClickAction(this);
    }

    public void SetData(object obj)
    {
        mWanted = (WantedNpc)obj;
        renewData();
    }

    void renewData()
    {
        // WantedID 0 marks an empty slot: the data sprite is hidden and the method returns before
        // touching any monster fields.
        if(mWanted.WantedID == 0)
        {
            UnityHelper.SetGOActive(spEmpty, true);

            txtPosition.text = mWanted.Position.ToString();

            UnityHelper.SetGOActive(spData, false);

            return;
        }

        UnityHelper.SetGOActive(spEmpty, false);
        UnityHelper.SetGOActive(spData, true);

        btnCancel.transform.localScale = Vector3.one;
        AtlasHelper.SetEnemyMobIcon(iconMonster, mWanted.WantedData.MobData.Icon, "m_1");
        txtName.text = mWanted.WantedData.MobData.Name;


        //set spcial reward
        UnityHelper.SetGOActive(itemSpecial, mWanted.WantedData.SpecialItemList.Count > 0);
        // Only the first special reward is shown, without a count.
        if(mWanted.WantedData.SpecialItemList.Count > 0)
        {
            itemSpecial.SetReward(mWanted.WantedData.SpecialItemList.Get(0));
            itemSpecial.NeedNum = false;
        }
    }

    /// <summary>
    /// Write-only: toggles the check marker, and the selection itself is not stored here.
    /// </summary>
    public bool IsChoosed
    {
        set
        {
            UnityHelper.SetGOActive(spChecked, value);
        }
    }

    public WantedNpc Data { get { return mWanted; } }
}
