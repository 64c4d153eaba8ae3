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

    private List<Hero> _selectedList;
    private Action<List<Hero>> _onSelect;
    private int _maxNumber;

    /// <summary>
    /// Chooses up to maxNumber heroes: a click adds or takes out a hero, and hands the chosen ones to the caller.
    /// </summary>
    public void RenewData(List<Hero> heroList, List<Hero> selectedList, Action<List<Hero>> onSelect, int maxNumber)
    {
        _selectedList = new List<Hero>(selectedList);
        _onSelect = onSelect;
        _maxNumber = maxNumber;
        GridOuter.ItemClickEvent = OnSelectItemClick;
        GridOuter.UpdateListItem<Hero>(heroList);
    }

    void OnSelectItemClick(GameObject go)
    {
        HeroChooseItem item = go.GetComponent<HeroChooseItem>();
        if (item == null || item.HeroData == null) return;
        if (!_selectedList.Remove(item.HeroData))
        {
            if (_selectedList.Count >= _maxNumber) return;
            _selectedList.Add(item.HeroData);
        }
        if (_onSelect != null) _onSelect(_selectedList);
    }
}
