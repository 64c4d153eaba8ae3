/*
 * Advances a hero ability into the ability that LocalCache.HeroBookAbilityTable lists for its ID.
 * When no entry exists, RenewData shows the max state; otherwise it previews the next ability with
 * its material and money costs. Confirm is enabled only when both costs can be paid, and it sends
 * UpgradeAdvanceAbility with the hero and ability IDs. Clicking a cost item with a non-zero ItemID
 * opens that material's source list.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using UnityEngine;


public class SkillAdvancedTab : MonoBehaviour
{
    public UILabel txtTitle;

    public UILabel txtTips;

    public GameObject detailObj;

    public AbilityIcon afterIcon;

    public UILabel txtNexDesc;

    public UIGrid gridCostOuter;

    public List<CostItemIcon> listCostItem;

    public CostValueButton btnConfirm;

    public GameObject maxObj;

    public AbilityIcon maxIcon;

    public UILabel txtMaxDesc;

    private Ability_UI myAbilityUI = null;

    void Start ()
    {
        UIEventListener.Get(btnConfirm.gameObject).onClick = onUpgradeClick;
	    listCostItem.ForEach(t => {
            t.OnItemClickEvent = OnCostItemClickHandler;
        });
        txtTips.text = TranslationHelper.Translate("Msg_JJKYTGJNPZ");
	}

    public void RenewData(Ability_UI abilityUI)
    {
        myAbilityUI = abilityUI;
        // A null input or an unlearned ability leaves every widget unchanged, but myAbilityUI is
        // still replaced first.
        if (myAbilityUI == null || abilityUI.Ability == null)
        {
            return;
        }
        var ability = abilityUI.Ability;
        // The lookup is keyed by the current ability ID, and null means there is no further
        // advancement.
        AbilitySource next = LocalCache.HeroBookAbilityTable.Get(ability.AbilityID);
        if (next == null)
        {
            UnityHelper.SetGOActive(detailObj, false);
            UnityHelper.SetGOActive(maxObj, true);
            maxIcon.SetAbilityData(abilityUI, false);
            txtMaxDesc.text = UIHelper.GetAbilityDescription(abilityUI.Data.Description, abilityUI.Ability != null ? abilityUI.Ability.Level : 1);
            txtTitle.text = string.Format("{0}  {1}{2}", abilityUI.Data.Name, abilityUI.Data.Rarity.ToInt(),TranslationHelper.Translate("Msg_Jnn"));
        }
        else
        {
            txtTitle.text = string.Format("{0}  {1}{2}", next.Name, next.Rarity.ToInt(),TranslationHelper.Translate("Msg_Jnn"));
            UnityHelper.SetGOActive(detailObj, true);
            UnityHelper.SetGOActive(maxObj, false);
            // The preview ability copies only the next ID and the current slot's learn type and
            // order, so its level is whatever Ability defaults to.
            Ability nAbility = new Ability
            {
                AbilityID = next.AbilityID,
                LearnType = myAbilityUI.LearnType,
                Order = myAbilityUI.Order
            };
            var after = new Ability_UI(nAbility, null, abilityUI.Hero, null);
            afterIcon.SetAbilityData(after, false);
            txtNexDesc.text = UIHelper.GetAbilityDescription(after.Data.Description, after.Ability != null ? after.Ability.Level : 1);
            List<Item> costItemList = FormulaHelper.GetUpgradeAdvanceAbilityItem(ability, abilityUI.Hero);
            // Fills the fixed icon slots in order and hides any slot without a cost. With 3 slots
            // and 2 costs, the third slot is hidden.
            for (int i = 0, max = listCostItem.Count; i < max; i++)
            {
                var cItem = costItemList.Get(i);
                var icon = listCostItem.Get(i);
                if (cItem != null)
                {
                    // Each icon shows the required item along with how many of it the player owns.
                    icon.SetData(new MaterialItem(cItem, LocalCache.Gamer.ItemList.GetItemNumber(cItem.ItemID)), false);
                }
                UnityHelper.SetGOActive(icon, cItem != null);
            }
            gridCostOuter.Reposition();

            int needMoney = FormulaHelper.GetUpgradeAdvanceAbilityCost(ability);
            btnConfirm.RenewBtn(GameValueType.Money, needMoney, 0);
            // Validation uses the full cost list, including any items beyond the number of slots.
            bool canUpgrade = LocalCache.Gamer.ValidateCost(GameValueType.Money, needMoney) && LocalCache.Gamer.ItemList.ValidateItemList(costItemList);
            btnConfirm.SetButtonEnable(canUpgrade);
        }
    }

    private void onUpgradeClick(GameObject go)
    {
        if (myAbilityUI != null)
        {
            ClientHelper.SendRequest(this, GameRequestType.UpgradeAdvanceAbility, myAbilityUI.Hero.HeroID, myAbilityUI.AbilityID);
        }
    }

    private void OnCostItemClickHandler(Destiny.Game.MaterialItem matItem)
    {
        if (matItem == null)
        {
            return;
        }
        if (matItem.ItemID != 0)
        {
            UIManager.OpenMaterialFromList(matItem, true);
        }
    }

    void OnEnable()
    {
        // Repositions on every enable so the cost grid is laid out again when the tab is shown.
        gridCostOuter.Reposition();
    }


}
