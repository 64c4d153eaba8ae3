/*
 * Draws one icon per learned technology into the grid and creates icons through _getIcon as
 * needed.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// The technologies the gamer has learned.
/// </summary>
public class TechnologyAlreadyContent : MonoBehaviour
{
    public UIGrid GridOuter;

    private List<TechnologyIcon> _iconList = new List<TechnologyIcon>();

    public void RenewData()
    {
        // Entries whose Data is null are dropped, so a technology with no table row leaves no gap
        // in the grid.
        List<TechnologySource> list = LocalCache.Gamer.TechData.TechList.Select(t => t.Data).Where(t => t != null).ToList();
        UnityHelper.ReShow(_iconList, list, _getIcon);
        GridOuter.Reposition();
    }

    TechnologyIcon _getIcon(int index)
    {
        return UnityHelper.CreateComponent<TechnologyIcon>(_iconList, index, "UI/Components/Academy/TechnologyIcon", GridOuter.transform);
    }
}
