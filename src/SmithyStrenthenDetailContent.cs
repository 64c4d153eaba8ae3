/*
 * Shows one hero's equipment slots with the cost of a single and a fivefold strengthen for the
 * selected slot, and sends strengthen requests to the SmithyBuildingController. Refresh loads the
 * hero into every slot and reselects the remembered slot position, or Weapon when the hero
 * changed. OnEquipClick changes the selected slot. Both paths end in RefreshCost, which updates
 * the cost labels and enables or greys out the two buttons.
 */
using System;
using System.Collections.Generic;
using Destiny;
using Destiny.Game;
using UnityEngine;

public class SmithyStrenthenDetailContent : MonoBehaviour
{
    public UILabel TxtPower;
    public UILabel TxtFiveCost;
    public UILabel TxtOnceCost;

    public UISprite ImgFiveCost;
    public UISprite ImgOnceCost;

    public GameObject BtnStrengthFive;
    public GameObject BtnStrengthOn;

    private SmithyBuildingController buildingController;
    private Hero heroData;

    /// <summary>
    /// The single slot shown as selected; every change of selection clears the previous one first.
    /// </summary>
    private StrengthItemEquip currentEquip;

    public List<StrengthItemEquip> ListItem = new List<StrengthItemEquip>();

    /// <summary>
    /// The remembered slot position, kept across Refresh calls for the same hero so that repeated
    /// strengthening stays on the same slot.
    /// </summary>
    private EquipPosition curPosition = EquipPosition.Weapon;

    void Start()
    {
        buildingController = FindObjectOfType<SmithyBuildingController>();

        UIEventListener.Get(BtnStrengthFive).onClick = OnStrengthenFiveClick;
        UIEventListener.Get(BtnStrengthOn).onClick = OnStrengthOnceClic;

        for (int i = 0; i < ListItem.Count; i++)
        {
            UIEventListener.Get(ListItem[i].gameObject).onClick = OnEquipClick;
        }

        // Both costs read 0 until a hero is loaded.
        TxtFiveCost.text = "0";
        TxtOnceCost.text = "0";
    }

    public void Refresh(Hero hero)
    {
        if (currentEquip != null)
            currentEquip.Selected = false;

        NGUITools.SetActive(this.gameObject, true);

        // This is a reference comparison: a different Hero instance resets the selection to
        // Weapon, even if it has the same HeroID.
        if (heroData != hero)
        {
            curPosition = EquipPosition.Weapon;
        }

        heroData = hero;

        for (int i = 0; i < ListItem.Count; i++)
        {
            ListItem[i].SetHeroData(hero);
        }

        TxtPower.text = heroData.Fighting.ToString();

        // ListItem must hold a slot for curPosition; otherwise Find returns null and the next line
        // throws.
        currentEquip = ListItem.Find(t => t.Position == curPosition);
        currentEquip.Selected = true;

        RefreshCost();
    }

    void OnEquipClick(GameObject go)
    {
        if (currentEquip != null)
        {
            currentEquip.Selected = false;
        }

        currentEquip = go.GetComponent<StrengthItemEquip>();
        currentEquip.Selected = true;
        curPosition = currentEquip.Position;

        RefreshCost();
    }

    void RefreshCost()
    {
        if (currentEquip == null)
            return;

        // A null cost is shown as 0 with the Money icon; the fivefold cost below follows the same
        // rule.
        GameValue cost = currentEquip.GetUpgradeCost(1);
        if (cost != null)
        {
            ImgOnceCost.spriteName = UIHelper.GetCostTypeSpriteName(cost.Type);
            TxtOnceCost.text = cost.Value.ToString();
        }
        else
        {
            ImgOnceCost.spriteName = UIHelper.GetCostTypeSpriteName(GameValueType.Money);
            TxtOnceCost.text = "0";
        }

        cost = currentEquip.GetUpgradeCost(5);
        if (cost != null)
        {
            ImgFiveCost.spriteName = UIHelper.GetCostTypeSpriteName(cost.Type);
            TxtFiveCost.text = cost.Value.ToString();
        }
        else
        {
            ImgFiveCost.spriteName = UIHelper.GetCostTypeSpriteName(GameValueType.Money);
            TxtFiveCost.text = "0";
        }

        // Each button is enabled only when the slot can take that many upgrades.
        SetButtonGray(BtnStrengthOn, currentEquip.CanEquipUpgrade(1));
        SetButtonGray(BtnStrengthFive, currentEquip.CanEquipUpgrade(5));
    }

    /// <summary>
    /// Disabled buttons are tinted black and lose their collider so clicks don't reach them;
    /// enabled buttons return to white with the collider on.
    /// </summary>
    void SetButtonGray(GameObject btn, bool isEnable)
    {
        UISprite sprite = btn.GetComponent<UISprite>();
        BoxCollider clider = btn.GetComponent<BoxCollider>();
        sprite.color = isEnable ? Color.white : Color.black;
        clider.enabled = isEnable;
    }

    /// <summary>
    /// Requests five upgrades of the selected slot, then plays the slot's effect straight after the
    /// request call. Nothing happens before a hero has been loaded.
    /// </summary>
    void OnStrengthenFiveClick(GameObject go)
    {
        if (heroData == null)
            return;
        int heroID = heroData.HeroID;
        buildingController.PowerUpEquip(heroID, currentEquip.Position, 5);

        currentEquip.PlayEffect();
    }

    void OnStrengthOnceClic(GameObject go)
    {
        if (heroData == null)
            return;
        int heroID = heroData.HeroID;
        buildingController.PowerUpEquip(heroID, currentEquip.Position, 1);

        currentEquip.PlayEffect();
    }

}
