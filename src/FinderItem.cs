/*
 * Shows one guild in a scrolling list as a badge and a "name Lv.level" label. A missing icon falls
 * back to badge 0, and a null or wrong-type entry leaves the row unchanged.
 */
using Destiny.Game;
using UnityEngine;

public class FinderItem : LoopItem, IDataFill
{
    public UISprite spGuildIcon;
    public UILabel txtGuildName;
    public UISprite spLine;

    private GuildPointGuildDisplay data;

    public override void SetData(object obj)
    {
        data = obj as GuildPointGuildDisplay;
        Init();
    }

    private void Init()
    {
        if(data==null)
            return;
        spGuildIcon.spriteName = "GuildBadge_" + (string.IsNullOrEmpty(data.Icon) ? "0" : data.Icon);
        txtGuildName.text = data.GuildName + " Lv." + data.GuildLevel;
    }
}
