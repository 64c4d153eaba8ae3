/*
 * A loop-list cell showing one equip item from a hero's bag, filled through SetData with a
 * BagEquip_UI. There are three states. An item with no copies owned gets a blackened icon and
 * either the level requirement or a not-obtained text. An owned item still locked by level shows
 * the requirement. An owned, unlocked item shows its upgrade percentage as an up or down marker.
 */
using Destiny.Framework;
using Game = Destiny.Game;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

public class EquipStatusItem : Game.LoopItem
{
    public ItemIcon ItemIcon;
    public GameObject UpObj;
    public GameObject DownObj;
    public UILabel UpLabel;
    public UILabel DownLabel;
    public GameObject TxtObj;
    public UILabel TxtLabel;
    public UISprite LockSprite;
    public int ItemID;
    public int ItemNumber;
    public Game.Hero Hero;

    void setData(Game.BagEquip_UI equip)
    {
        ItemID = equip.ItemID;
        ItemNumber = equip.ItemNumber;
        Hero = equip.Hero;

        ItemIcon.SetData(new Destiny.Game.Item(equip.ItemID, equip.ItemNumber));
        ItemIcon.NeedNum = true;
        var requireLevel = SourceCache<Game.ItemSource>.GetSource(ItemID).RequireLevel;
        // Locked when the item's RequireLevel exceeds the hero's level. For example, RequireLevel
        // 30 with hero level 25 is locked.
        var isLock = requireLevel > equip.Hero.Level;
        NGUITools.SetActive(LockSprite.gameObject, isLock);

        if (equip.ItemNumber <= 0)
        {
            setSourceInfo(equip.ItemID);
            ItemIcon.NeedNum = false;
            NGUITools.SetActive(UpObj, false);
            NGUITools.SetActive(DownObj, false);
            TxtLabel.text = isLock ? string.Format("{0}" + TranslationHelper.Translate("Msg_JJS") + "", requireLevel) : "" + TranslationHelper.Translate("Msg_WHD") + "";
            NGUITools.SetActive(TxtObj, true);
        }
        else
        {
            // Restores normal colours so a cell blackened earlier by setSourceInfo looks correct
            // once the item is owned.
            ItemIcon.IconSprite.color = Color.white;
            ItemIcon.IconBottom.color = Color.white;
            if (isLock)
            {
                TxtLabel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_JJS") + "", requireLevel);
                NGUITools.SetActive(TxtObj, true);
                NGUITools.SetActive(UpObj, false);
                NGUITools.SetActive(DownObj, false);
            }
            else
            {
                NGUITools.SetActive(TxtObj, false);
                // Zero counts as an upgrade and shows "+0%". A value of -5 shows "-5%", with the
                // sign coming from the number itself.
                if (equip.UpgradePercentage >= 0)
                {
                    UpLabel.text = "+" + equip.UpgradePercentage + "%";
                    NGUITools.SetActive(UpObj, true);
                    NGUITools.SetActive(DownObj, false);
                }
                else if (equip.UpgradePercentage < 0)
                {
                    DownLabel.text = equip.UpgradePercentage + "%";
                    NGUITools.SetActive(UpObj, false);
                    NGUITools.SetActive(DownObj, true);
                }
            }
        }
    }

    public override void SetData(object obj)
    {
        // obj must be a BagEquip_UI; any other type makes the cast throw InvalidCastException.
        setData((Game.BagEquip_UI)obj);
    }

    void setSourceInfo(int itemID)
    {
        var source = SourceCache<Game.ItemSource>.GetSource(itemID);

        // Black tint marks items the player does not own.
        ItemIcon.IconSprite.color = Color.black;
        ItemIcon.IconBottom.color = Color.black;
    }
}
