/*
 * Shows one wanted target's details and lets the player challenge or ignore it. Prepare stores the
 * rarity and wanted ID, then initData looks the target up on the local gamer and fills the labels,
 * icons, reward slots and energy cost. Both button handlers reuse that stored pair: challenge
 * checks energy before opening the formation window, and ignore shows a confirmation panel that is
 * built on first use.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Mijing;
using Destiny.Framework;
using System;
using System.Linq;
using System.Collections;

public class WantedDetailContent : WindowBase
{
    /// <summary>
    /// 怪物名字
    /// </summary>
    public UILabel txtName;
    public UILabel txtDesc;
    /// <summary>
    /// 怪物头像
    /// </summary>
    public UISprite iconMonster;
    /// <summary>
    /// 悬赏类别
    /// </summary>
    public UILabel txtBadLevel;
    public UISprite spBadLevel;
    /// <summary>
    /// 悬赏难度
    /// </summary>
    public UILabel txtDiffcult;
    public UILabel txtFighting;
    /// <summary>
    /// 忽略挑战按钮
    /// </summary>
    public ButtonBase btnIgnore;
    public Transform transWanted;
    /// <summary>
    /// 悬赏规则
    /// </summary>
    public UILabel txtRule;
    /// <summary>
    /// 道具奖励的内容
    /// </summary>
    public List<DropItemIcon> listReward;
    public ItemIcon iconSPReward;
    /// <summary>
    /// 挑战按钮
    /// </summary>
    public CostValueButton btnChallenge;

    /// <summary>
    /// Set by Prepare and read by initData and by both button handlers; they stay zero until
    /// Prepare runs.
    /// </summary>
    int mRarity, mWantedID;

    WantedIgnorePanel _ignorePanel;

    void Start()
    {
        UIEventListener.Get(btnChallenge.gameObject).onClick = onChanllengeClick;
        UIEventListener.Get(btnIgnore.gameObject).onClick = onIgnoreClick;

        ClientNotifier.GetInstance().Bind(this);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    public override IEnumerator Prepare(params object[] vars)
    {
        // vars must carry the rarity at index 0 and the wanted ID at index 1 as boxed ints; the
        // unboxing casts fail for a null or non-int value.
        int rarity = (int)vars.Get(0);
        int wantedID = (int)vars.Get(1);
        mRarity = rarity;
        mWantedID = wantedID;
        initData(rarity, wantedID);
        return base.Prepare(vars);
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    void initData(int rarity, int wantedID)
    {
        WantedNpc npc = WantedHelper.GetWantedNpc(LocalCache.Gamer, (Rarity)rarity, wantedID);
        // With no matching target the window keeps what it showed before, and the challenge cost
        // is not renewed.
        if (npc == null)
        {
            return;
        }

        txtName.text = npc.WantedData.MobData.Name;
        AtlasHelper.SetEnemyMobIcon(iconMonster, npc.WantedData.MobData.Icon, "m_1");
        txtDesc.text = npc.WantedData.Description;

        //悬赏类别和头标的总是要统一
        UIHelper.SetIcon(spBadLevel, "tab_icon_" + rarity, "tab_icon_1");
        txtBadLevel.text = WantedHelper.GetWantedType(mRarity);

        string difftext = WantedHelper.GetWantedDiffcutText(npc.WantedData.Difficulty);
        Color color = MijingHelper.GetDifficultyColor(npc.WantedData.Difficulty);
        txtDiffcult.text = difftext;
        txtDiffcult.color = color;
        txtFighting.text = FormulaHelper.GetWantedAdvFighting(npc.WantedData.AdvanceBaseFighting).ToString();

        txtRule.text = npc.WantedData.Strategy;

        //掉落物品的列表
        List<ItemDrop_UI> itemList = ItemDropHelper.GetAllDropUIItemList(SourceCache<ItemDropGroupSource>.GetSource(npc.WantedData.NormalDropGroupID));
        // Rewards are ordered by item type ascending, then rarity descending, then item ID
        // ascending; two items of one type with rarities 2 and 4 show the rarity 4 item first.
        List<ItemDrop_UI> sortByDropID = itemList.OrderBy(t => t.Data.Type)
            .ThenByDescending(t => t.Data.Rarity)
            .ThenBy(t => t.ItemID).ToList();
        // listReward fixes the slot count: drops past the last slot are not shown, and a slot is
        // hidden wherever Get yields null for its index.
        for (int i = 0, max = listReward.Count; i < max; i++)
        {
            DropItemIcon icon = listReward.Get(i);
            ItemDrop_UI drop = sortByDropID.Get(i);
            if (drop != null)
            {
                UnityHelper.SetGOActive(icon, true);
                icon.SetData(drop);
                icon.SetTxtNumber();
            }
            else
            {
                UnityHelper.SetGOActive(icon, false);
            }
        }
        UnityHelper.SetGOActive(iconSPReward, npc.WantedData.SpecialItemList.Count > 0);
        // Only the first special item is shown; its icon is hidden when the list is empty.
        if (npc.WantedData.SpecialItemList.Count > 0)
        {
            iconSPReward.SetReward(npc.WantedData.SpecialItemList.Get(0));
        }

        // This uses the same formula as onChanllengeClick, so the cost on the button matches the
        // cost checked on click.
        int cost = FormulaHelper.GetEnergyCost((Rarity)mRarity);
        btnChallenge.RenewBtn(GameValueType.Energy, cost);
    }
    /// <summary>
    /// 挑战的按钮事件
    /// </summary>
    private void onChanllengeClick(GameObject go)
    {
        int energyCost = FormulaHelper.GetEnergyCost((Rarity)mRarity);
        // Without enough energy the buy-energy UI opens and this window stays; otherwise the
        // formation window opens for this target and this window closes.
        if (!GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.Energy, energyCost))
        {
            UIManager.OpenBuyEnergy();
            return;
        }

        WindowManager.OpenWindow(WindowType.Formation, false, FormationType.Wanted, mRarity, mWantedID);
        WindowManager.CloseWindow(windowType, true);
    }
    /// <summary>
    /// 忽略的按钮事件
    /// </summary>
    private void onIgnoreClick(GameObject go)
    {
        UnityHelper.SetGOActive(IgnorePanel, true);
        IgnorePanel.RenewData(mWantedID, mRarity, btnIgnore.transform);
    }

    WantedIgnorePanel IgnorePanel
    {
        get
        {
            // The panel is created under transWanted and hidden at once; onIgnoreClick then shows
            // it and passes it this window's ignore button.
            if (_ignorePanel == null)
            {
                _ignorePanel = UnityHelper.CreateContent<WantedIgnorePanel>(this, "UI/Components/Wanted/WantedIgnorePanel", transWanted);
                UnityHelper.SetGOActive(_ignorePanel, false);
            }
            return _ignorePanel;
        }
    }
}
