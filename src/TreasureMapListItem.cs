using System;
using Destiny.Game;
using UnityEngine;

// One treasure map in the list: its name, the heroes and money it asks for; a click opens it.
public class TreasureMapListItem : MonoBehaviour
{
    public UILabel TxtName;
    public UILabel TxtHeroNumber;
    public UILabel TxtMoney;

    public Action<int> OnMapItemAction;
    private int mapID;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    public void RenewDisplay(TreasuremapSource source)
    {
        if (source == null) return;
        mapID = source.TreasuremapID;
        if (TxtName != null) TxtName.text = source.Name;
        if (TxtHeroNumber != null) TxtHeroNumber.text = source.RequireHeroNumber.ToString();
        if (TxtMoney != null) TxtMoney.text = source.RequireMoney.ToString();
    }

    private void OnItemClick(GameObject go)
    {
        if (OnMapItemAction != null) OnMapItemAction(mapID);
    }
}
