/*
 * Loop-grid row for one guild's ranking at the guild point held in
 * LocalCache.CurrentGuildPointDisplay. It shows the badge, name, and level in one of two styles
 * chosen by lvType, plus a garrison marker for the owning guild. It also shows dominance as a
 * percent of InitDominance, the rank as a medal sprite or a number, and a sign for the player's
 * own guild. SetData clears earlier references first so a reused row does not keep stale data.
 * Init stops early if the point, guild or config source is missing.
 */
using System;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GuildPointRankRuleItem : LoopItem, IDataFill
{
	#region 成员变量
	public bool lvType;
	public UISprite spRankIcon;
	public UILabel txtRankNum;
	public UISprite spGuildIcon;
	public UILabel txtGuildName;
	public UILabel txtGuildLevel;
	public GameObject goGarrison;
	public UILabel txtDominionValue;
	public GameObject goSign;

	public GuildPointDisplay pointData;
	public GuildPointGuildDisplay display;
	private GuildPointSource source;
	#endregion
	#region 公开方法

	public override void SetData(object obj)
	{
		pointData = null;
		display = null;
		source = null;
		pointData = LocalCache.CurrentGuildPointDisplay;
		display = obj as GuildPointGuildDisplay;
		Init();
	}

	#endregion
	#region 私有方法

	private void Init()
	{
		if (pointData == null)
		{
			return;
		}
		if (display == null)
		{
			return;
		}
		source = SourceCache<GuildPointSource>.GetSource(pointData.PointID);

		if (source == null)
		{
			return;
		}

		// An empty icon falls back to "GuildBadge_0".
		spGuildIcon.spriteName = "GuildBadge_" + (!string.IsNullOrEmpty(display.Icon) ? display.Icon : "0");
		txtGuildName.text = display.GuildName;
		// With lvType false, the level is followed by the translated suffix; with true it reads
		// like "Lv.40".
		txtGuildLevel.text = !lvType ? display.GuildLevel + TranslationHelper.Translate("Msg_J") : "Lv." + display.GuildLevel;
		goGarrison.SetActive(display.GuildID == pointData.OwnGuildID);
		txtDominionValue.text = TranslationHelper.Translate("Msg_TZD") + "：" + ((float)display.Reputation * 100 / source.InitDominance).ToString("f2") + "%";


		// rankNum is zero-based. Example: rankNum 1 gives index 2, sprite "rank_2" and empty text;
		// rankNum 5 gives "6" with sprite "rank_0". A row without a rank sprite always shows the
		// number.
		var index = display.rankNum + 1;
		if (spRankIcon && index <= 3)
		{
			txtRankNum.text = string.Empty;
			if (spRankIcon)
			{
				spRankIcon.spriteName = "rank_" + index;
			}
		}
		else
		{
			txtRankNum.text = index.ToString();
			if (spRankIcon)
			{
				spRankIcon.spriteName = "rank_" + 0;
			}
		}

		if (goSign)
		{
			// The Guid.Empty check stops a gamer with no guild from matching a display whose guild
			// ID is also empty.
			goSign.SetActive(LocalCache.Gamer.GuildData.GuildID != Guid.Empty && display.GuildID == LocalCache.Gamer.GuildData.GuildID);
		}

	}
	#endregion
}
