/*
 * Ranks the guilds at the current guild point by reputation in a loop grid, or shows a placeholder
 * when the gamer has no guild point data. It refreshes on enable and on GuildPointQuery replies
 * that arrive while it is active.
 */
using System.Linq;
using Destiny.Game;
using UnityEngine;

public class GuildPointAssociationRuleView : MonoBehaviour
{
	#region 成员变量
	public LoopGrid contentLoopGrid;
	public GameObject goScrollBoard;
	public UILabel txtNothing;
	#endregion
	#region 生命周期

	private void OnEnable()
	{
		ClientNotifier.GetInstance().Bind<GuildPointAssociationRuleView>(this);
		SetData();
	}

	private void OnDisable()
	{
		ClientNotifier.GetInstance().Unbind<GuildPointAssociationRuleView>(this);
	}
	#endregion

	private void SetData()
	{
		var display = LocalCache.Gamer.GuildPointData;
		if (display != null)
		{
			goScrollBoard.SetActive(true);
			UnityHelper.SetGOActive(txtNothing, false);

			// Highest reputation comes first; the stable sort keeps list order for ties.
			var list = display.GuildDisplayList.OrderByDescending(t => t.Reputation).ToList();
			contentLoopGrid.UpdateListItem(list);
		}
		else
		{
			goScrollBoard.SetActive(false);
			UnityHelper.SetGOActive(txtNothing, true);
		}
	}

	[Observer(GameLogType.GuildPointQuery)]
	public void GuildPointQuery(GameEvent e)
	{
		if (!isActiveAndEnabled)
		{
			return;
		}
		var display = e.getArgs()[0] as GuildPointDisplay;
		if (display != null)
		{
			LocalCache.Gamer.GuildPointData = display;
		}
		// SetData runs even for a null or non-GuildPointDisplay argument, redrawing from the
		// cached data.
		SetData();
	}
}
