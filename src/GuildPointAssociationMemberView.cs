/*
 * Lists the own guild's members in a loop grid, with a placeholder label when there are none. The
 * list is rebuilt from GuildCache on each enable and on every GuildGamerList notification, which
 * the view receives only while enabled.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GuildPointAssociationMemberView : MonoBehaviour
{
	#region 成员变量
	public LoopGrid contentLoopGrid;
	public UILabel txtNothing;
	#endregion
	#region 生命周期

	private void OnEnable()
	{
		ClientNotifier.GetInstance().Bind<GuildPointAssociationMemberView>(this);
		Init();
	}

	private void OnDisable()
	{
		ClientNotifier.GetInstance().Unbind<GuildPointAssociationMemberView>(this); 
	}
	#endregion

	private void Init()
	{
		var list = GuildCache.Instance.QueryGuildGamerList(LocalCache.Gamer.GuildData.GuildID, 0);

		UnityHelper.SetGOActive(txtNothing, list.Count <= 0);
		contentLoopGrid.UpdateListItem(list);
	}

	[Observer(GameLogType.GuildGamerList)]
	public void OnGuildGamerListNotify(GameEvent evt)
	{
		Init();
	}
}
