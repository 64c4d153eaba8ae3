using System;
using Destiny.Game;
using UnityEngine;

// One treasure map to dig out: its name, how many the gamer holds and whether its fragments are all there; a click asks for its drops.
public class DigListItem : MonoBehaviour, IDataFill
{
    public UILabel TxtName;
    public UILabel TxtNumber;
    public GameObject goCanDig;

    public Action<ItemSource> OnQuestActoin;
    private ItemSource source;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    public void SetData(object obj)
    {
        source = obj as ItemSource;
        RenewData();
    }

    public void RenewData()
    {
        if (source == null) return;
        if (TxtName != null) TxtName.text = source.Name;
        if (TxtNumber != null) TxtNumber.text = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, source.ItemID).ToString();
        UnityHelper.SetGOActive(goCanDig, source.IsTreasureFragEnough());
    }

    private void OnItemClick(GameObject go)
    {
        if (OnQuestActoin != null) OnQuestActoin(source);
    }
}
