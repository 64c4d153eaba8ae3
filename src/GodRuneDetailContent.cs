/*
 * Shows the upgrade panel for one rune of one pet's rune suit. The panel switches between a locked
 * view and an upgrade view and sends the upgrade request. SetData stores the pet, suit and rune,
 * then renewRuneDetail looks up the pet's own copy of the rune to choose the view. Costs come from
 * PetUIHelper, with any technology discount applied to the money cost. The button is enabled only
 * when the gamer's items and values cover the costs. RenewData repeats the refresh with the stored
 * objects, so SetData must run first.
 */
using System;
using System.Collections.Generic;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GodRuneDetailContent : EffectAnimator
{
    public UILabel txtTitle;
    public UISprite spIcon;
    public UILabel txtRuneName;
    public Transform transLock;
    public UILabel txtLockAttName;
    public UILabel txtLockAttValue;
    public Transform transLevel;
    public UILabel txtBeforeLevel;
    public UILabel txtAfterLeve;
    public Transform transAtt;
    public UILabel txtAttName;
    public UILabel txtBeforeValue;
    public UILabel txtAfterValue;
    public UISprite spCost;
    public UILabel txtCost;
    public UILabel txtRequireLevel;
    public ButtonBase BtnUpgrade;
    public CostValueButton btnUpgradeCost;
    private Pet curPet;
    private RuneSuitSource curRuneSuit;
    private RuneSource curRune;


    private void Start()
    {
        // Start runs once per component, and the handler is assigned with = rather than +=, so it
        // is never bound twice.
        UIEventListener.Get(BtnUpgrade.gameObject).onClick = OnUpgradeClick;
    }

    public void SetData(Pet pet, RuneSuitSource runeSuit, RuneSource rune)
    {
        curPet = pet;
        curRuneSuit = runeSuit;
        curRune = rune;
        // When the rune is null, the pet and suit are still stored but nothing is drawn.
        if (curRune == null) return;
        txtTitle.text = rune != null ? TranslationHelper.Translate("Msg_SJFW") : TranslationHelper.Translate("Msg_HCFW");
        txtRuneName.text = curRune.Name;
        UIHelper.SetIcon(spIcon, curRune.Icon);
        renewRuneDetail();
    }

    public void RenewData()
    {
        renewRuneDetail();
    }

    private void renewRuneDetail()
    {
        // Looks up the rune through the pet's suit list. A null petRune means the pet does not own
        // this rune yet, either because it has no entry for the suit or because the suit lacks the
        // rune.
        if (curPet == null) return;
        var petRuneSuite = curPet.RuneSuitList.Find(t => t.RuneSuitID == curRuneSuit.RuneSuitID);
        var petRune = petRuneSuite == null ? null : petRuneSuite.RuneList.Find(t => t.RuneID == curRune.RuneID);
        if (petRune == null)
        {
            // Panels are hidden by scaling them to zero and shown at scale one, so they stay
            // active while hidden.
            transAtt.localScale = Vector3.zero;
            transLevel.localScale = Vector3.zero;
            transLock.localScale = Vector3.one;
            // For an unowned rune, the level 0 attribute is shown as a preview of what it gives.
            var lastAttribute = PetUIHelper.GetuRuneAttribute(curRune, 0);
            txtLockAttName.text = TranslationHelper.Translate(lastAttribute.Type.EnumToString());
            txtLockAttValue.text = "+" + lastAttribute.Value;
            BtnUpgrade.Label.text = TranslationHelper.Translate("Msg_HC");
        }
        else
        {
            transAtt.localScale = Vector3.one;
            transLevel.localScale = Vector3.one;
            transLock.localScale = Vector3.zero;
            // Shows the current level and the next level side by side, for example level 3 at its
            // value beside level 4 at its value.
            var lastAttribute = PetUIHelper.GetuRuneAttribute(curRune, petRune.Level);
            var nextAttribute = PetUIHelper.GetuRuneAttribute(curRune, petRune.Level + 1);
            txtAttName.text = TranslationHelper.Translate(lastAttribute.Type.EnumToString());
            txtBeforeLevel.text = petRune.Level.ToString();
            txtBeforeValue.text = "+" + lastAttribute.Value;
            txtAfterLeve.text = (petRune.Level + 1).ToString();
            txtAfterValue.text = "+" + nextAttribute.Value;
            BtnUpgrade.Label.text = TranslationHelper.Translate("Msg_SJ");
        }
        var list = new List<Item>();
        var list_gv = new List<GameValue>();
        // Requirements are keyed by the current level, or 0 when not owned. Items fill list and
        // other values such as money fill list_gv.
        PetUIHelper.GetRuneUpdateRequirement(curRune.RuneID, petRune != null ? petRune.Level : 0, list, list_gv);

        //金币消耗
        var runestonecost = TechnologyHelper.GetTechBuffValue(LocalCache.Gamer, TechnologyBuffType.PetRuneUpgradeCostDecrease,true);
        // The buff is read as a percentage. For example, 20 gives 0.2, so a money cost of 1000
        // becomes Convert.ToInt32(800.0) = 800. Convert.ToInt32 rounds halves to the nearest even
        // number.
        var decreaseRuneCost = (double)runestonecost/100;
        if (decreaseRuneCost > 0)
        {
            var moneyCost = list_gv.Find(gv => gv.Type == GameValueType.Money);
            if (moneyCost != null)
            {
                moneyCost.Value = Convert.ToInt32(moneyCost.Value * (1 - decreaseRuneCost));
            }
        }

        //符石消耗
        var itemCost = CollectionHelper.Get(list, 0);
        if (itemCost != null)
        {
            // The cost icon reuses the rune's own icon rather than an icon of the required item.
            UIHelper.SetIcon(spCost, curRune.Icon);
            var itemNumber = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, itemCost.ItemID);
            // Shows the owned count against the required count, for example "3/5" with the 3 in
            // red because 3 is less than 5. The count is green once it reaches the required
            // number.
            var color = itemNumber < itemCost.Number ? Color.red : Color.green;
            txtCost.text = string.Format("[{0}]{1}[-]/{2}", UnityHelper.EncodeColor(color), itemNumber,itemCost.Number);
        }
        else
        {
            txtCost.text = string.Empty;
        }

        //其他消耗
        var costGoldItem = CollectionHelper.Get(list_gv, 0);
        // Only the first value cost reaches the cost button. The validation below still checks the
        // whole list.
        btnUpgradeCost.RenewBtn(costGoldItem);
        var flag = true;
        // The button is enabled only when both checks pass. The value check uses the discounted
        // amounts.
        if (!ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, list))
        {
            flag = false;
        }
        if (!GamerValidateHelper.ValidateCost(LocalCache.Gamer, list_gv))
        {
            flag = false;
        }
        UIHelper.SetButtonEnable(BtnUpgrade.gameObject, flag);
    }

    #region 按钮点击

    private void OnUpgradeClick(GameObject go)
    {
        // An id of 0 marks a missing object, and no request is sent then. The same request type is
        // sent from the locked view and from the upgrade view; only the button label differs.
        var gamerId = curPet == null ? 0 : curPet.PetID;
        var runeSuitId = curRuneSuit == null ? 0 : curRuneSuit.RuneSuitID;
        var runeId = curRune == null ? 0 : curRune.RuneID;
        if (gamerId == 0 || runeSuitId == 0 || runeId == 0) return;
        ClientHelper.SendRequest(this, GameRequestType.UpgradeRune,
           gamerId, runeSuitId, runeId);
    }

    #endregion
}
