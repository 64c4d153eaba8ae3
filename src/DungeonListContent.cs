/*
 * Lists the Always-type dungeons of one town and passes clicks on them to the window controller.
 * RenewLandList sets the town name and rebuilds the pooled item list. SetController must be called
 * before any click, because OnItemClick calls into _controller.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class DungeonListContent : MonoBehaviour
{
    #region UI
    public UILabel TownName;
    public Transform DungeonItemRoot;
    #endregion
    private DungeonWindowController _controller;
    private List<DungeonItem> list_dungeon = new List<DungeonItem>();

    public void SetController(DungeonWindowController controller)
    {
        _controller = controller;
    }

    public void RenewLandList(int townID)
    {
        TownSource town = SourceCache<TownSource>.GetSource(townID);
        TownName.text = MapHelper.Name(town);
        List<SecretLand_UI> list = DungeonsHelper.GetSecretLandList(townID, SecretLandType.Always);
        UnityHelper.ReShow(list_dungeon, list, _getDungeonItem);
        UnityHelper.RepositionUITable(DungeonItemRoot.gameObject);
    }

    /// <summary>
    /// 创建副本按钮
    /// </summary>
    /// <param name="index">下标</param>
    /// <returns>副本按钮</returns>
    private DungeonItem _getDungeonItem(int index)
    {
        DungeonItem item = UnityHelper.CreateComponent(list_dungeon, index,
            "UI/Components/Dungeon/DungeonItem", DungeonItemRoot);
        // The handler is reassigned every time an item is fetched, so reused and new items both
        // forward their clicks here.
        item.OnItemClick = OnItemClick;
        return item;
    }
    /// <summary>
    /// 点击副本按钮
    /// </summary>
    /// <param name="data"></param>
    private void OnItemClick(SecretLand_UI data)
    {
        // Dungeons that cannot be challenged ignore the click.
        if (!data.EnableChallenge)
        {
            return;
        }
        _controller.OpenDetail(data);
    }
}
