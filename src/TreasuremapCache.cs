/*
 * Lazily created singleton that holds the item sources of treasure maps that can be forged from
 * fragments. InitData builds the list once and returns early on later calls. It gathers each
 * fragment's forge targets, removes duplicate IDs, and resolves each ID to its source.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TreasuremapCache
{
    static TreasuremapCache _instance;

    public List<ItemSource> ListTreasuremaps;

    public static TreasuremapCache Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TreasuremapCache();
            }
            return _instance;
        }
    }

    public void InitData()
    {
        if (ListTreasuremaps != null)
        {
            return;
        }
        // Only fragment sources with a non-negative SourceVersion are used.
        List<ItemSource> fragmentList = SourceCache<ItemSource>.GetSourceList().Where(t => t.Type == ItemType.TreasureMapFragment && t.SourceVersion >= 0).ToList();
        List<int> canForgeItemList = new List<int>();
        for (int i = fragmentList.Count, k = 0; k < i; k++)
        {
            var item = fragmentList.Get(k);
            canForgeItemList.AddRange(item.CanForgeItemList);
        }
        // Removes duplicate IDs so a map forgeable from several fragments appears once. Fragments
        // listing [7, 8] and [8] give [7, 8].
        canForgeItemList = canForgeItemList.Distinct().ToList();
        // Resolved sources with a negative SourceVersion are dropped as well.
        ListTreasuremaps = canForgeItemList.Select(t => SourceCache<ItemSource>.GetSource(t)).Where(s=>s.SourceVersion >= 0).ToList();
    }
}
