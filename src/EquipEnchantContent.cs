/*
 * Drives the equipment enchant screen: it prices an enchant, sends the enchant request, and lets
 * the player choose between the current ability and newly rolled ones. RenewData stores the hero
 * and equipment, then setCost and setEnchantAbility fill the cost slots, buttons and ability
 * items. Server results arrive through the Observer methods, which receive events only while the
 * object is enabled. Those methods replace mEquip with the event's copy and redraw the screen.
 * Deposit changes recompute the cost so the enchant button follows what the player can afford.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;


public class EquipEnchantContent : EffectAnimator
{
    public Animator _mC_Y_63;
    public Transform Content;

    public List<EquipEnchantItem> listChoostItems;
    public EquipEnchantItem currentItem;

    public List<CostItemIcon> listcostItems;
    public UIGrid gridItemOuter;
    public CostValueButton btnEnchant;
    public ButtonBase btnConfirm;
    public UILabel txtEnchantTips;
    public UILabel txtConfirmTips;

    /// <summary>
    /// Holds the ability item currently selected; onConfirmClick sends its position in
    /// listChoostItems.
    /// </summary>
    private EquipEnchantItem curChooseItem;

    private Hero mHero;
    private Equip mEquip;

    #region 事件监听
    protected override void OnEnable()
    {
        base.OnEnable();

        // Because the object binds here and unbinds in OnDisable, the Observer methods only get
        // events while the panel is active.
        ClientNotifier.GetInstance().Bind<EquipEnchantContent>(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        ClientNotifier.GetInstance().Unbind<EquipEnchantContent>(this);
    }

    void Start()
    {
        UIEventListener.Get(btnEnchant.gameObject).onClick = onEnchantClick;
        UIEventListener.Get(btnConfirm.gameObject).onClick = onConfirmClick;

        listChoostItems.ForEach(t => t.OnChooseAction = onEnchantItemChoost);
        currentItem.OnChooseAction = onEnchantItemChoost;

        listcostItems.ForEach(t => t.OnItemClickEvent = onItemClickHandler);
    } 
    #endregion

    #region 刷新／关闭

    public void RenewData(Hero hero, Equip equip)
    {
        mHero = hero;
        mEquip = equip;

        setCost();

        listChoostItems.ForEach(t => t.IsChoosed = false);
        setEnchantAbility();
    }

    #endregion

    #region 强化相关

    private void setCost()
    {
        List<GameValue> listGameValues = getWeaponEnchantCost(mEquip);

        int techCostAdd = TechnologyHelper.GetTechBuffValue(LocalCache.Gamer, TechnologyBuffType.WeaponEnchantCostDecrease, true);
        double cutRationInt = techCostAdd / 100.0;
        // Discount example: a techCostAdd of 20 gives 0.2, so a money cost of 15000 becomes 12000.
        // Convert.ToInt32 rounds any fractional result.
        if (cutRationInt > 0)
        {
            GameValue gvt = listGameValues.Find(gv => { return gv.Type == GameValueType.Money; });
            if (gvt != null)
            {
                gvt.Value = Convert.ToInt32(gvt.Value * (1 - cutRationInt));
            }
        }

        int maxMatCount = listcostItems.Count;
        // Money is kept out of the material slots and shown on the enchant button instead.
        List<GameValue> listCost = listGameValues.FindAll(t => { return t.Type != GameValueType.Money; });

        for (int i = 0; i < maxMatCount; i++)
        {
            CostItemIcon matItem = listcostItems.Get(i);
            // This compares against the non-money cost list, so every active slot receives an
            // entry from listCost.
            if (listCost.Count > i)
            {
                GameValue gv = listCost.Get(i);

                UnityHelper.SetGOActive(matItem, true);
                matItem.SetGameValue(gv);
            }
            else
            {
                UnityHelper.SetGOActive(matItem, false);
            }
        }

        gridItemOuter.Reposition();

        GameValue moneyGV = listGameValues.Find(t => { return t.Type == GameValueType.Money; });
        btnEnchant.RenewBtn(moneyGV);

        // Affordability is checked on the full list, money included, after the discount has been
        // applied.
        bool canEnchant = GamerValidateHelper.ValidateCost(LocalCache.Gamer, listGameValues);
        btnEnchant.SetButtonEnable(canEnchant);
    }
    #endregion

    #region 强化效果动画播放
    public void OpenEffects()
    {
        _mC_Y_63.Play("cy63plane");
    }
    #endregion

    public void setEnchantAbility()
    {
        // Shows one of the two tip labels, depending on whether rolled abilities are waiting.
        UnityHelper.SetGOActive(txtEnchantTips, mEquip.TempAbilityList.Count == 0);
        UnityHelper.SetGOActive(txtConfirmTips, mEquip.TempAbilityList.Count != 0);

        int maxEnchant = GlobalVar.HeroEnchantMaxLevel;

        //如果临时池没有属性值，就直接显示当前属性
        if (mEquip.TempAbilityList.Count == 0)
        {
            // When nothing has been rolled, the choice items are locked and only the current
            // ability is selected. The confirm button is left as it was.
            listChoostItems.ForEach(t => t.IsLocked = true);
            currentItem.SetData(mEquip.Ability, maxEnchant);
            currentItem.IsChoosed = true;
            return;
        }

        int count = listChoostItems.Count;
        for (int i = 0; i < count; i++)
        {
            EquipEnchantItem chooseItem = listChoostItems.Get(i);
            Ability currentAbility = mEquip.TempAbilityList.Get(i);

            chooseItem.SetData(currentAbility, maxEnchant);
            chooseItem.IsChoosed = false;
        }

        currentItem.SetData(mEquip.Ability, maxEnchant);
        currentItem.IsChoosed = true;
        curChooseItem = currentItem;

        // The label key depends on whether the equipment already has an ability. Because
        // curChooseItem was just set to currentItem, the enable test reduces to mEquip.Ability !=
        // null.
        btnConfirm.Label.text = (mEquip.Ability == null ? string.Empty + TranslationHelper.Translate("Msg_QRFM") + string.Empty : string.Empty + TranslationHelper.Translate("Msg_QRBL") + string.Empty);
        btnConfirm.SetButtonEnable((mEquip.Ability != null) || (mEquip.Ability == null && curChooseItem != currentItem), true, false);
    }

    #region 各种事件处理

    private void onEnchantItemChoost(EquipEnchantItem item)
    {
        if (curChooseItem != null)
        {
            curChooseItem.IsChoosed = false;
        }
        curChooseItem = item;
        curChooseItem.IsChoosed = true;

        // With no current ability, the current item is never shown as selected, even when it was
        // the one clicked.
        if (mEquip.Ability == null)
        {
            currentItem.IsChoosed = false;
        }

        // The current item gets the "Msg_QRBL" label and any rolled item gets "Msg_QRFM". Confirm
        // is then enabled whatever was chosen.
        btnConfirm.Label.text = (item == currentItem ? string.Empty + TranslationHelper.Translate("Msg_QRBL") + string.Empty : string.Empty + TranslationHelper.Translate("Msg_QRFM") + string.Empty);

        btnConfirm.SetButtonEnable(true, true, false);
    }

    private void onEnchantClick(GameObject go)
    {
        if (mHero != null && mEquip != null)
        {
            ClientHelper.SendRequest(this, GameRequestType.WeaponEnchant, new object[] { mHero.HeroID, mEquip.ItemID });
        }
    }

    private void onConfirmClick(GameObject go)
    {
        if (curChooseItem == null)
        {
            return;
        }

        // FindIndex returns -1 when the chosen item is not in listChoostItems, which is the case
        // for currentItem unless it is also listed there.
        int addIndex = listChoostItems.FindIndex(t => t == curChooseItem);
        if (mHero != null && mEquip != null)
        {
            ClientHelper.SendRequest(this, GameRequestType.WeaponChooseEnchantAbility, new object[] { mHero.HeroID, mEquip.ItemID, addIndex });

            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.EnchantEquip);
        }
    }

    private void onItemClickHandler(MaterialItem matItem)
    {
        GameValue gv = new GameValue();
        gv.Type = matItem.ValueType;
        gv.Value = matItem.Number;
        // Opens the source view for the clicked material, passing its type and amount.
        UIManager.OpenMaterialFromList(gv, RedirectionType.EquipDecompose, TranslationHelper.Translate("ForgeCoin_TIPS"), true);
    }
    #endregion

    #region 升级侦听

    [Observer(GameLogType.HeroEquipEnchant)]
    public void OnHeroEquipEnchant(GameEvent evt)
    {
        int heroID = evt.GetInt(0);
        Equip equip = evt.GetObj<Equip>(1);

        // Events for another hero or another piece of equipment are ignored.
        if (mHero == null || heroID != mHero.HeroID)
            return;

        if (equip == null || mEquip.ItemID != equip.ItemID)
            return;

       // The event's Equip replaces the stored one, so later requests and costs use its
       // EnchantTimes and TempAbilityList.
       mEquip = equip;

        if (mEquip.TempAbilityList == null || mEquip.TempAbilityList.Count == 0)
            return;

        setEnchantAbility();
        // The cost is recomputed because it grows with EnchantTimes.
        setCost();

        Content.GetComponent<Animator>().Play("EquipEnchant_04");
    }

    #endregion Heroの装备强化

    [Observer(GameLogType.HeroEquipEnchantChoose)]
    public void OnHeroEquipEnchantChoose(GameEvent evt)
    {
        int heroID = evt.GetInt(0);
        int index  = evt.GetInt(1);
        Equip equip = evt.GetObj<Equip>(2);

        if (mHero == null || heroID != mHero.HeroID)
            return;

        if (equip == null || mEquip.ItemID != equip.ItemID)
            return;

        mEquip = equip;
        // The chosen item's Index, from 0 to 2, picks the animation; any other index plays none.
        switch (curChooseItem.Index)
        {
            case 0:
                Content.GetComponent<Animator>().Play("EquipEnchant_01 ");
                break;
            case 1:
                Content.GetComponent<Animator>().Play("EquipEnchant_02");
                break;
            case 2:
                Content.GetComponent<Animator>().Play("EquipEnchant_03");
                break;
        }

        StartCoroutine(Refresh());
    }
    /// <summary>
    /// Waits 0.1 seconds of scaled time, then redraws the ability items; the cost is not recomputed
    /// on this path.
    /// </summary>
    IEnumerator Refresh()
    {
        yield return new WaitForSeconds(0.1f);
        setEnchantAbility();
    }

    [Observer(GameLogType.DepositGain)]
    [Observer(GameLogType.DepositPay)]
    public void OnItemChange(GameEvent evt)
    {
        // Any deposit gain or payment can change what the player can afford.
        setCost();
    }

    private List<GameValue> getWeaponEnchantCost(Equip equip)
    {
        List<GameValue> result = new List<GameValue>();
        if (equip == null)
        {
            return result;
        }

        // Example: RequireLevel 40 and EnchantTimes 2 give money 10000 + 2 * 5000 = 20000 and
        // forge coins (100 + 40) * 3 = 420. A Rare item adds 50 + 40 * 3 / 2 = 110 blue coins, and
        // an Epic item adds 30 + 60 = 90 purple coins. Integer division drops halves, so level 41
        // gives 61 instead of 61.5.
        int steelMoney = 10000 + equip.EnchantTimes * 5000;
        result.Add(new GameValue(GameValueType.Money, steelMoney, 0));

        int forgeCoin = 0;
        int forgeCoinBlue = 0;
        int forgeCoinPurple = 0;

        forgeCoin = (100 + equip.Data.RequireLevel) * (equip.EnchantTimes + 1);
        switch (equip.Data.Rarity)
        {
            case Rarity.Rare:
                forgeCoinBlue = 50 + equip.Data.RequireLevel * (equip.EnchantTimes + 1) / 2;
                break;
            case Rarity.Epic:
                forgeCoinPurple = 30 + equip.Data.RequireLevel * (equip.EnchantTimes + 1) / 2;
                break;
        }

        // Zero amounts are left out, so only Rare and Epic items get a coloured-coin entry.
        if (forgeCoin > 0)
            result.Add(new GameValue(GameValueType.ForgeCoin, forgeCoin, 0));

        if (forgeCoinBlue > 0)
            result.Add(new GameValue(GameValueType.ForgeCoinBlue, forgeCoinBlue, 0));

        if (forgeCoinPurple > 0)
            result.Add(new GameValue(GameValueType.ForgeCoinPurple, forgeCoinPurple, 0));

        return result;
    }

}
