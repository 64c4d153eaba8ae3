/*
 * Shows a repeatable reputation quest: its title and description, the first required item, and the
 * reputation reward. Prepare reads the quest ID and fills the view. The once and ten-times buttons
 * are enabled only when the player holds the requirements for that many completions, and a click
 * sends CompleteRepeatQuest with the quest ID and count. The window is bound to ClientNotifier
 * between Start and OnDestroy, so deposit gain and pay events rerun the affordability check from
 * the cached quest.
 */
using UnityEngine;  
using System.Collections.Generic;
using System.Collections;
using Destiny.Framework;
using Destiny.Game;

public class ReputationNPCContent : WindowBase {
    public UILabel txtTitle;
    public UIGrid gridBtn;
    public ButtonBase btnTenth;
    public ButtonBase btnOnce;
    public UITable tableContetn;
    public UILabel txtDesc;

    public UILabel txtRequire;
    public CostItemIcon itemRequire;
    public UILabel txtRequireName;//显示的物品名称
   
    public UILabel txtReward;
    public ItemIcon itemReward;
    public UILabel txtRewardName;//显示的物品名称
    /// <summary>
    /// Zero means no quest is loaded, and both click handlers send nothing while it is zero.
    /// </summary>
    int mQuestID = 0;

    /// <summary>
    /// Cached by renewData so renewCostItem can recheck costs without another lookup.
    /// </summary>
    QuestSource mQuestData = null;

    void Start() {
        txtRequire.text = TranslationHelper.Translate("Msg_XYWP");
        txtReward.text = TranslationHelper.Translate("Msg_ZZJL");

        UIEventListener.Get(btnOnce.gameObject).onClick = onOnceClick;
        UIEventListener.Get(btnTenth.gameObject).onClick = onTenthClick;
        // Binding lets the Observer-tagged methods below receive events until OnDestroy unbinds
        // them.
        ClientNotifier.GetInstance().Bind<ReputationNPCContent>(this);
    }

    void OnDestroy() {
        ClientNotifier.GetInstance().Unbind<ReputationNPCContent>(this);
    }

    /// <summary>
    /// 准备界面数据
    /// </summary>
    public override IEnumerator Prepare(params object[] vars) {
        // vars must hold at least one element, and its first element must be an int quest ID.
        int id = (int)vars.Get(0);
        mQuestID = id;
        renewData(id);

        return base.Prepare(vars);
    }

    void renewData(int questID) {
        var q = SourceCache<QuestSource>.GetSource(questID);
        // The ID is already stored in mQuestID, so an unknown quest leaves the old labels and
        // still lets clicks send the ID.
        if (q == null)
            return;

        txtTitle.text = q.Name;
        txtDesc.text = q.Description;      

        mQuestData = q;
        var cost = q.CompleteRequirement;
        Item item;

        // Only the first requirement is shown; with no requirements, the earlier icon and name
        // stay.
        if (cost.Count > 0) {
       
            item = cost.Get(0).ToItem();
            itemRequire.SetData(item, true);
            txtRequireName.text = item.Data.Name;
        }

		var reputationID = q.RewardReputationID;
        var reputation = SourceCache<ReputationSource>.GetSource(reputationID);
        itemReward.SetReputation(reputation);
        txtRewardName.text = reputation.Name;
        
        itemReward.SetItemNumber(MathHelper.ToDigital(q.RewardReputationValue));
        itemReward.NeedNum = true;
        
        // Lists are built with times 1 for the once button, then rebuilt with times 10 for the
        // ten-times button; each button needs both the item check and the value check to pass.
        int times = 1;
        var itemList = ItemHelper.ToItemList(q.CompleteRequirement, times);
        var valueList = ItemHelper.ToGameValueList(q.CompleteRequirement, times);

        var ok1 = ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, itemList);
        var ok2 = GamerValidateHelper.ValidateCost(LocalCache.Gamer, valueList);

        btnOnce.SetButtonEnable(ok1 && ok2);

        times = 10;
        itemList = ItemHelper.ToItemList(q.CompleteRequirement, times);
        valueList = ItemHelper.ToGameValueList(q.CompleteRequirement, times);

		ok1 = ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, itemList);
		ok2 = GamerValidateHelper.ValidateCost(LocalCache.Gamer, valueList);

        btnTenth.SetButtonEnable(ok1 && ok2);
    }
	#region Handler
	void onOnceClick(GameObject go) {
        if (mQuestID != 0)
            ClientHelper.SendRequest(this, GameRequestType.CompleteRepeatQuest, mQuestID, 1);
	}

	void onTenthClick(GameObject go) {
        if (mQuestID != 0)
            ClientHelper.SendRequest(this, GameRequestType.CompleteRepeatQuest, mQuestID, 10);
	}
	#endregion

	/// <summary>
	/// Repeats renewData's requirement icon and button checks from the cached quest, without
	/// touching the title, name or reward labels.
	/// </summary>
	void renewCostItem() {
        if (mQuestData == null)
            return;

        var cost = mQuestData.CompleteRequirement;
        Item item;

        if (cost.Count > 0) {

            item = cost.Get(0).ToItem();
            itemRequire.SetData(item, true);
        }

		int times = 1;
		var itemList = ItemHelper.ToItemList(mQuestData.CompleteRequirement, times);
		var valueList = ItemHelper.ToGameValueList(mQuestData.CompleteRequirement, times);

        var ok1 = ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, itemList);
        var ok2 = GamerValidateHelper.ValidateCost(LocalCache.Gamer, valueList);

		btnOnce.SetButtonEnable(ok1 && ok2);

		times = 10;
		itemList = ItemHelper.ToItemList(mQuestData.CompleteRequirement, times);
		valueList = ItemHelper.ToGameValueList(mQuestData.CompleteRequirement, times);

		ok1 = ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, itemList);
		ok2 = GamerValidateHelper.ValidateCost(LocalCache.Gamer, valueList);

		btnTenth.SetButtonEnable(ok1 && ok2);
	}

	#region Observer
	/// <summary>
	/// Runs after any deposit gain or payment, since either can change which buttons are
	/// affordable.
	/// </summary>
	[Observer(GameLogType.DepositGain)]
	[Observer(GameLogType.DepositPay)]
	public void OnDepositRenew(GameEvent evt) {
		renewCostItem();
	}
	#endregion
}
