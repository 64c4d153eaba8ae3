/*
 * One build option in the guild point build panel. It shows the reward item, the required material
 * with an owned/required count coloured by whether there is enough, and the prosperity gain.
 * SetData chooses the required material by an index saved per gamer and per row in LocalStorage,
 * defaulting to the first entry. SetData also sets useRMB, which OnBuildClick reads to decide
 * whether to ask for RMB confirmation before sending GuildPointBuild. The daily build limit is
 * checked both when enabling the button and again on click.
 */
using System;
using System.Linq;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GuildPointBuildItem:MonoBehaviour
{
	#region 成员变量

	public ItemIcon resultItem;
	public ItemIcon item;
	public UILabel txtItemName;
	public UILabel txtItemNumber;
	public UILabel txtAddProsperous;
	public ButtonBase btnBuild;

	private GuildPointBuildSource data;
	private MaterialItem demandMaterialData;
	private bool useRMB;
	private int indexKey;

	#endregion
	#region 公开方法

	public void SetData(GuildPointBuildSource data,int indexKey)
	{
		if (data == null)
		{
			return;
		}

		this.data = data;
		this.indexKey = indexKey;
		// With no reward entry, setup stops here and no click handler is attached, so the row does
		// nothing.
		if (this.data.RewardValueList.Count<=0)
		{
			return;
		}

		MaterialItem materialResult = this.data.RewardValueList[0];
		ItemSource itemSourceResult = SourceCache<ItemSource>.GetSource(materialResult.ItemID);
		// The icon always shows the reward item with a count of 1, whatever the reward amount.
		resultItem.SetData(new Destiny.Game.Item(itemSourceResult.ItemID,1));
		resultItem.ShowTip = true;

		if (this.data.MaterialList.Count<=0)
		{
			return;
		}

		int index = 0;
		// The key joins "BuildItem_", indexKey and the gamer ID, so each gamer and each row keep
		// their own choice. For example, indexKey 2 yields "BuildItem_2" followed by the ID.
		if (LocalStorage.HasKey(LocalStorageType.GuildPoint, "BuildItem_" + indexKey + LocalCache.Gamer.GamerID))
		{
			index = (int) LocalStorage.Load<int>(LocalStorageType.GuildPoint, "BuildItem_" + indexKey+ LocalCache.Gamer.GamerID);
		}

		// The stored index is used directly and must lie within MaterialList's range, or the
		// indexer throws.
		demandMaterialData = this.data.MaterialList[index];

		int haveNumber = 0;
		// The material counts as an item when ItemID > 0, otherwise as a game value when ValueType
		// > 0; if both are 0, the owned amount stays 0.
		if (demandMaterialData.ItemID > 0)
		{
			haveNumber = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, demandMaterialData.ItemID);
		}
		else if(demandMaterialData.ValueType > 0)
		{
			haveNumber = GameValueHelper.GetGameValue(LocalCache.Gamer, demandMaterialData.ValueType);
		}
		item.SetData(demandMaterialData);
		// A shortfall switches the row to paying with RMB. Example: owning 3 of 5 selects the
		// first colour format, giving "3/5", and a click goes through the confirmation dialog.
		useRMB = haveNumber < demandMaterialData.Number;
		var r = useRMB ? "[AE2626]{0}[-][644127]/{1}[-]" : "[559100]{0}[-][644127]/{1}[-]";
		txtItemNumber.text = string.Format(r, haveNumber, demandMaterialData.Number);
		txtItemName.text = demandMaterialData.ItemName;
		txtAddProsperous.text = TranslationHelper.Translate("Msg_FRD") + "+" + this.data.Prosperity;

		// The button is disabled once today's build count reaches the daily maximum.
		btnBuild.SetButtonEnable(LocalCache.Gamer.GuildData.DailyPointBuildNumber < GlobalVar.GuildPointBuildDailyMaxNumber, false);
		UIEventListener.Get(btnBuild.gameObject).onClick = OnBuildClick;
	}

	#endregion

	#region 私有方法

	private void OnBuildClick(GameObject go)
	{
		// Checked again because the daily count can change after SetData ran.
		if(LocalCache.Gamer.GuildData.DailyPointBuildNumber >= GlobalVar.GuildPointBuildDailyMaxNumber)
		{
			UIManager.ShowMessage(this, TranslationHelper.Translate("GameExceptionType_GuildPointCannotBuildDailyMaxNumber"));
			return;
		}

		if (useRMB)
		{
			Confirm.Show(TranslationHelper.Translate("Msg_ZDJSCLBZ"), TranslationHelper.Translate("Msg_ZDJS_CONTENT"),
				GameValueType.RMB, data.RMB, () =>
				{
					// The point ID comes from LocalCache.CurrentGuildPointDisplay rather than from
					// this row. The boolean argument is true only in this confirmed branch,
					// matching useRMB.
					ClientHelper.SendRequest(this, GameRequestType.GuildPointBuild, LocalCache.CurrentGuildPointDisplay.PointID, data.SourceID, demandMaterialData.ItemID, true,
			demandMaterialData.ValueType);
				});
		}
		else
		{
			ClientHelper.SendRequest(this, GameRequestType.GuildPointBuild, LocalCache.CurrentGuildPointDisplay.PointID, data.SourceID, demandMaterialData.ItemID, false, demandMaterialData.ValueType);
		}
	}
	#endregion
}
