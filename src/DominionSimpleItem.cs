/*
 * Fills one row of a scrolling list with a guild's standing at a contested point: badge, name with
 * level, a garrison marker, a dominance bar and a percentage label. SetData takes a
 * GuildPointDominionSimple_UI. Init then looks up the point's GuildPointSource through
 * SourceCache, so the guild's Reputation can be scaled against that source's InitDominance for
 * both the bar and the label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class DominionSimpleItem : LoopItem, IDataFill
{
    public UISprite spGuildIcon;
    public UILabel txtGuildName;
    public GameObject goGarrison;
    public ProgressBar barDominion;
    public UILabel txtDominionValue;

    private GuildPointDominionSimple_UI data;
    private GuildPointSource source;

    public override void SetData(object obj)
    {
        // Both fields are cleared first, so a failed cast or an early return in Init keeps no data
        // or source from the previous entry.
        data = null;
        source = null;
        data = obj as GuildPointDominionSimple_UI;

        Init();
    }

    private void Init()
    {
        if (data == null)
            return;
        if(data.pointData==null)
            return;
        if(data.display==null)
            return;
        source = SourceCache<GuildPointSource>.GetSource(data.pointData.PointID);
        if(source==null)
            return;
        spGuildIcon.spriteName = "GuildBadge_" + (string.IsNullOrEmpty(data.display.Icon) ? "0" : data.display.Icon);
        txtGuildName.text = data.display.GuildName + " Lv." + data.display.GuildLevel;
        // The marker shows only when this row's guild is the one that owns the point.
        goGarrison.SetActive(data.display.GuildID == data.pointData.OwnGuildID);
        // The division is in float: Reputation 250 against InitDominance 1000 gives a bar value of
        // 0.25 and a label of 25.00%.
        barDominion.SetValue((float)data.display.Reputation / source.InitDominance);

        //个人所属战区排名显示
        if (this.Index == 0 && LocalCache.Gamer.GuildData.GuildID == data.display.GuildID)
        {
            string percentFormat = "{0}%（No.{1}）";
            List<GuildPointGuildDisplay> guildSortList =
                    data.pointData.GuildDisplayList.OrderByDescending(t => t.Reputation).ToList();
            // The rank is the 1-based position after sorting the point's guilds by Reputation,
            // highest first. Only the first row uses it, and only when that row is the player's
            // own guild.
            int index = guildSortList.IndexOf(data.display) + 1;
            txtDominionValue.text = string.Format(percentFormat,
                                                  (data.display.Reputation * 100f / source.InitDominance).ToString("f2"),
                                                  index);
        }
        else
        {
            txtDominionValue.text = (data.display.Reputation * 100f / source.InitDominance).ToString("f2") + "%";
        }
    }
}
