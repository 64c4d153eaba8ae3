using System;
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// Lists heroes to choose from; a click on one hands its id to the caller and closes the list.
/// </summary>
public class HeroChooseContent : MonoBehaviour
{
    public LoopGrid GridOuter;

    private Action<int> _onChoose;

    public void RenewData(List<Hero> heroList, Action<int> onChoose)
    {
        _onChoose = onChoose;
        GridOuter.ItemClickEvent = OnItemClick;
        GridOuter.UpdateListItem<Hero>(heroList);
    }

    void OnItemClick(GameObject go)
    {
        HeroChooseItem item = go.GetComponent<HeroChooseItem>();
        if (item == null || item.HeroData == null) return;
        NGUITools.SetActive(gameObject, false);
        if (_onChoose != null) _onChoose(item.HeroData.HeroID);
    }
}
