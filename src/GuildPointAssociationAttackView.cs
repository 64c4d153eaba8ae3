/*
 * Lists the guild's guild points in a loop grid, and gives the guild leader a two-entry popup that
 * switches auto-change on the server. Start binds notifications, builds the two translated option
 * strings, prepares the delegate that sends SetGuildPointAutoChange, and requests the overview.
 * The GuildPointQuerySelf reply stores the list and calls SetData. SetData fills the grid and sets
 * the popup from the cached guild detail. OnEnable and OnDisable bind and unbind notifications.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GuildPointAssociationAttackView : MonoBehaviour
{
	#region 成员变量
	public LoopGrid contentLoopGrid;
	public UIPopupList enchange;
	public UILabel txtNothing;

	private List<GuildPointDisplay> data;
	private GuildDetailDisplay detailDisplay;

	/// <summary>
	/// 切换AI委托
	/// </summary>
	private EventDelegate evtDelegate;
	private string autoChange;
	private string unAutoChange;
	#endregion
	#region 生命周期

	void Start()
	{
		ClientNotifier.GetInstance().Bind<GuildPointAssociationAttackView>(this);
		autoChange = TranslationHelper.Translate("Msg_BGZD");
		unAutoChange = TranslationHelper.Translate("Msg_BBZD");

		//选择委托
		evtDelegate = new EventDelegate(() =>
		{
			// Sends true only when the selected entry is the auto-change text; the other entry
			// sends false.
			ClientHelper.SendRequest(this, GameRequestType.SetGuildPointAutoChange, enchange.value == autoChange);
		});
		enchange.AddItem(unAutoChange);
		enchange.AddItem(autoChange);
		ClientHelper.SendRequest(this, GameRequestType.QueryMyGuildPointOverview);
	}

	private void OnEnable()
	{
		ClientNotifier.GetInstance().Bind<GuildPointAssociationAttackView>(this);
	}

	private void OnDisable()
	{
		ClientNotifier.GetInstance().Unbind<GuildPointAssociationAttackView>(this);
	}
	#endregion
	#region 事件
	[Observer(GameLogType.GuildPointQuerySelf)]
	public void OnGuildPointQuerySelf(GameEvent e)
	{
		List<GuildPointDisplay> t = CollectionHelper.Get<object>(e.getArgs(), 0) as List<GuildPointDisplay>;
		this.data = t;
		SetData();
	}

	[Observer(GameLogType.GuildPointAutoRenew)]
	public void OnGuildPointAutoRenew(GameEvent e)
	{
		var t = (bool)CollectionHelper.Get<object>(e.getArgs(), 0);
		// Maps the server's flag to the matching entry text. The success message appears only when
		// the popup already shows that value, meaning the reply confirms what is selected.
		var select = !t ? unAutoChange : autoChange;
		if (enchange.value == select)
		{
			UIManager.ShowMessage(this, TranslationHelper.Translate("Msg_SettingSuccess"));
		}
	}
	#endregion
	#region 公开方法

	private void SetData()
	{
		UnityHelper.SetGOActive(txtNothing, data.Count <= 0);
		contentLoopGrid.UpdateListItem(data);
		var myGuildGamer = GuildCache.Instance.MyGuildGamer;
		// Counts as leader only when cached membership exists and its title is Leader. The popup
		// also requires a current guild point in LocalCache.
		var leader = myGuildGamer != null && (myGuildGamer.Title == Title.Leader);
		UnityHelper.SetGOActive(enchange, leader && LocalCache.Gamer.GuildPointData != null);

		detailDisplay = GuildCache.Instance.GetGuildDetail(LocalCache.Gamer.GuildData.GuildID);
		if (detailDisplay != null)
		{
			var v = !detailDisplay.GuildPointAutoChange ? unAutoChange : autoChange;
			// The delegate is removed before the value is set in code, so this change does not
			// fire onChange and send the same setting back to the server. It is re-added
			// afterwards so that user selections still send requests.
			enchange.onChange.Remove(evtDelegate);
			enchange.value = v;
			enchange.onChange.Add(evtDelegate);

		}
	}
	#endregion
}
