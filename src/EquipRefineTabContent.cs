/*
 * Drives the equipment refine tab for one hero's equip. RenewData stores the hero and equip, then
 * renewData picks one of three layouts by comparing the refine level with FormulaHelper's max
 * level and the breakthrough count. The three layouts are the refine panel with costs and
 * before/after level, the breakthrough board with item costs, or a locked message. The click
 * handlers send SmithyRefine or BreakthroughEquip requests using the stored CurrentHero and
 * CurrentEquip, so they do nothing until RenewData has supplied both. Background textures are
 * loaded on first use and cached in fields.
 */
using System;
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;
using Destiny.Framework;
using System.Linq;
using Destiny;
using Game = Destiny.Game;

public class EquipRefineTabContent : MonoBehaviour
{
    public UITexture bgTexture;
    public GameObject upgradeObj;
    public CostItemIcon CostItem;
    public UILabel txtLocked;
    public GameObject BtnRefine;
    public UISprite CostSprite;
    public UILabel CostCoin;
    public GameObject levelObj;
    public UILabel txtLevelPrefix;
    public UILabel txtBeforeLevel;
    public UILabel txtAfterLevel;
    public GameObject breachBoard;
    public UILabel txtRequireCost;
    public List<CostItemIcon> listCostItem;
    public CostValueButton btnBreach;

    /// <summary>
    /// Survives RenewData calls made with a null hero, so a later call can pass only a new equip.
    /// </summary>
    Hero CurrentHero;
    Equip CurrentEquip;

    Texture2D refineTexture;
    Texture2D breachTexture;

    void Start ()
    {
        if (BtnRefine != null)
        {
            UIEventListener.Get(BtnRefine).onClick = OnRefineClick;
        }
        UIEventListener.Get(btnBreach.gameObject).onClick = onBreachClick;
        CostItem.OnItemClickEvent = OnItemClickHandler;
        txtLevelPrefix.text = TranslationHelper.Translate("Msg_EquipUp") + TranslationHelper.Translate("Msg_DJ");
        listCostItem.ForEach(t => t.OnItemClickEvent = OnCostItemClickHandler);
    }

    #region 装备强化

    public void RenewData(Hero hero, Equip equip)
    {
        // A null hero keeps the previous one. The equip is always replaced, so a null equip makes
        // both click handlers return early.
        CurrentHero = hero == null ? CurrentHero : hero;
        CurrentEquip = equip;
        if (equip == null)
        {
            // On a null equip the widgets keep whatever the previous equip showed.
            return;
        }
        renewData(equip);
    }

    void renewData(Equip equip)
    {
        // Layout choice, for example with maxLevel 10 and RefineLevel 10: BreakthroughTimes 1 of
        // Data.BreakthroughTimes 3 gives the breach board, 3 of 3 gives the locked message.
        // RefineLevel 7 gives the refine panel.
        var maxLevel = FormulaHelper.GetEquipMaxRefineLevel(equip);

        // Reset to the refine layout first. setBreachBoard flips both objects back when
        // breakthrough is still possible.
        UnityHelper.SetGOActive(breachBoard, false);
        UnityHelper.SetGOActive(upgradeObj, true);

        if (equip.RefineLevel >= maxLevel)
        {
            if (equip.BreakthroughTimes < equip.Data.BreakthroughTimes)
            {
                setBreachBoard();
            }
            else
            {
                if (refineTexture == null)
                {
                    refineTexture = TextureLoadManager.GetTexture(@"UI/Texture/EquipBg_1", false);
                }
                bgTexture.mainTexture = refineTexture;
                NGUITools.SetActive(BtnRefine, false);

                bgTexture.enabled = false;
                UnityHelper.SetGOActive(CostItem, false);
                // Visibility here is switched by scale (one or zero) rather than by deactivating
                // the objects.
                txtLocked.transform.localScale = Vector3.one;
                levelObj.transform.localScale = Vector3.zero;
                // A positive max means the equip is fully refined. A max of zero or less means
                // this equip cannot be refined at all, which gets a different message.
                if (maxLevel > 0)
                {
                    txtLocked.text = "" + TranslationHelper.Translate("Msg_YJQHDZGJ") + "";
                }
                else
                {
                    txtLocked.text = "" + TranslationHelper.Translate("Msg_ZYLSJYSPZDZBCNQHY") + "~";
                }
            }
        }
        else
        {
            if (refineTexture == null)
            {
                refineTexture = TextureLoadManager.GetTexture(@"UI/Texture/EquipBg_1", false);
            }
            bgTexture.mainTexture = refineTexture;

            // Only a positive max fills in the refine panel. Otherwise only the background texture
            // is set in this branch.
            if (maxLevel > 0)
            {
                NGUITools.SetActive(BtnRefine, true);

                bgTexture.enabled = true;
                UnityHelper.SetGOActive(CostItem, true);

                txtLocked.transform.localScale = Vector3.zero;
                levelObj.transform.localScale = Vector3.one;

                var refineCostList = FormulaHelper.GetEquipRefineCostList(equip);

                // The ForgeCoin entry of the cost list feeds the icon, and the Money entry feeds
                // the coin label.
                CostItem.SetGameValue(refineCostList.Find(t => t.Type == GameValueType.ForgeCoin));

                var price = refineCostList.Find(t => t.Type == GameValueType.Money).Value;
                CostCoin.text = price.ToString();

                // Compares the price with the gamer's current money for the label display.
                UnityHelper.CheckValue(CostCoin, price, LocalCache.Gamer.Money);

                var validateCost = GamerValidateHelper.ValidateCost(LocalCache.Gamer, refineCostList);
                // Inside this branch RefineLevel is already below maxLevel, so this evaluates to
                // validateCost.
                var enableRefine = equip.RefineLevel >= maxLevel ? false : validateCost;

                UIHelper.SetButtonEnable(BtnRefine, enableRefine);


                txtBeforeLevel.text = equip.RefineLevel.ToString();
                // For example, RefineLevel 4 shows "4" before and "5" after.
                txtAfterLevel.text = "" + (equip.RefineLevel + 1);
            }
        }
    }
    /// <summary>
    /// Costs come from the BreakthroughItemList entries whose Group equals the current
    /// BreakthroughTimes, so the board shows the costs of the next breakthrough step. For example,
    /// 0 completed breakthroughs uses group 0. The button gets the first game value, and the icon
    /// slots are filled by index. The button is enabled only when both the currency check and the
    /// item-stock check pass.
    /// </summary>
    void setBreachBoard()
    {
        UnityHelper.SetGOActive(breachBoard, true);
        UnityHelper.SetGOActive(upgradeObj, false);
        if (breachTexture == null)
        {
            breachTexture = TextureLoadManager.GetTexture(@"UI/Texture/EquipBg_5", false);
        }
        bgTexture.mainTexture = breachTexture;
        bgTexture.enabled = true;

        var itemReward = CurrentEquip.Data.BreakthroughItemList.Where(g => g.Group == CurrentEquip.BreakthroughTimes).ToList();
        var itemList = ItemHelper.ToItemList(itemReward, 1);
        var gameValueList = ItemHelper.ToGameValueList(itemReward, 1);

        btnBreach.RenewBtn(gameValueList.Get(0), 0);
        for (int i = 0, max = listCostItem.Count; i < max; i++)
        {
            var cItem = listCostItem.Get(i);
            cItem.SetData(itemList.Get(i), false);
        }

        var validateCost = GamerValidateHelper.ValidateCost(LocalCache.Gamer, gameValueList);
        var validateList = ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, itemList);

        var enableBreach = validateCost && validateList;
        btnBreach.SetButtonEnable(enableBreach);
    }

    void OnRefineClick(GameObject go)
    {
        //check
        if (CurrentHero == null || CurrentEquip == null)
        {
            return;
        }
        // Cost is checked again against the gamer's state at click time, and a message is shown
        // instead of sending the request.
        var refineCostList = FormulaHelper.GetEquipRefineCostList(CurrentEquip);

        if (!GamerValidateHelper.ValidateCost(LocalCache.Gamer, refineCostList))
        {
            UIManager.ShowTransMessage(this, "Msg_RequireNotEnough");
            return;
        }

        ClientHelper.SendRequest(this, GameRequestType.SmithyRefine, CurrentHero.HeroID, (int)CurrentEquip.Position);
        SoundManager.Instance.PlaySoundReturnUniqueByType(Game.SoundTriggerType.EquipRefine, false);
    }

    /// <summary>
    /// Hooked to the ForgeCoin cost icon. It builds a GameValue from the material's type and number
    /// and opens the material source list with the EquipDecompose redirection. Materials with
    /// Unknown type are ignored.
    /// </summary>
    public void OnItemClickHandler(Game.MaterialItem matItem)
    {
        if (matItem == null || matItem.ValueType == GameValueType.Unknown)
        {
            return;
        }
        GameValue gv;
        gv = new GameValue()
        {
            Type = matItem.ValueType,
            Value = matItem.Number,
        };
        UIManager.OpenMaterialFromList(gv, RedirectionType.EquipDecompose, "" + TranslationHelper.Translate("ForgeCoin_TIPS"), true);
    }

    /// <summary>
    /// Unlike OnRefineClick, no cost check is made here before sending.
    /// </summary>
    void onBreachClick(GameObject go)
    {
        if (CurrentHero == null || CurrentEquip == null)
        {
            return;
        }
        ClientHelper.SendRequest(this, GameRequestType.BreakthroughEquip, CurrentHero.HeroID, CurrentEquip.Position.ToInt());
    }
     
    void OnCostItemClickHandler(MaterialItem matItem)
    {
        if (matItem == null)
        {
            return;
        }
        // Empty cost slots (ItemID 0) do nothing on click.
        if (matItem.ItemID != 0)
        {
            UIManager.OpenMaterialFromList(matItem, true);
        }
    }
    #endregion
}
