/*
 * Fills a scrollable table with one line per MoJing suit for a hero, slot position and config
 * type, and forwards later suit and position changes to those lines. Clicking a suit source opens
 * the suit-source panel of the MoJingManageContent found in the scene and passes it the clicked
 * data.
 */
using System.Collections.Generic;
using Destiny.Core;
using UnityEngine;
using Destiny;
using System;
using Destiny.Framework;
using Destiny.Game;

public class MoJingFromBoard : MonoBehaviour
{
    public UIScrollView iconScroller;
    public UITable tableOuter;

    public Action<GameObject> onMoJingClickAction;

    int curPosition = 0;

    /// <summary>
    /// Line items pooled by index and reused by RenewData through _getLineItem.
    /// </summary>
    List<MoJingSuitFromLineItem> listSuitIconItem = new List<MoJingSuitFromLineItem>();

    MoJingManageContent _managerContent = null;

    public void RenewData(Hero hero, int position = 0, MoJingConfigType argType = MoJingConfigType.Normal)
    {
        List<MoJingSuitData_UI> list = HeroUIHelper.GetMoJingSuitDataList(null);
        for (int i = 0, length1 = list.Count; i < length1; i++)
        {
            MoJingSuitFromLineItem iconItem = _getLineItem(i);
            iconItem.SetData(list.Get(i), hero, position, argType);
        }
        // Repositioning follows the fill so the scroll reset sees the final table layout.
        tableOuter.Reposition();
        iconScroller.ResetPosition();
    }

    public void RefreshData(int suitID, int position)
    {
        curPosition = position;
        listSuitIconItem.ForEach(t => t.RenewData(suitID, position));
    }

    /// <summary>
    /// The manage content is looked up on first use and cached. While none is found, each click
    /// searches again and changes nothing.
    /// </summary>
    void onSuitItemClick(MoJingSuitSource data)
    {
        if (_managerContent == null)
        {
            _managerContent = GameObject.FindObjectOfType<MoJingManageContent>();
        }

        if (_managerContent != null)
        {
            UnityHelper.SetGOActive(_managerContent.SuitFromContent, true);
            _managerContent.SuitFromContent.RenewData(data);
        }
    }

    MoJingSuitFromLineItem _getLineItem(int index)
    {
        var item = UnityHelper.CreateComponent(listSuitIconItem, index, "UI/Components/Hero/MoJing/MoJingSuitFromLineItem", tableOuter.transform);
        item.OnItemClickAction = onSuitItemClick;
        return item;
    }
}
