/*
 * Fills the looping grid with the cached guild applicant list; InitData and RenewData both rebuild
 * it from that cache.
 */
using Destiny.Game;
using System.Collections.Generic;
using UnityEngine;

public class GuildApplyTab : MonoBehaviour
{
    public LoopGrid gridOuter;

    public void InitData()
    {
        RenewData();
    }

    public void RenewData()
    {
        List<ApplyGamer> list = GuildCache.Instance.ListGuildApply;
        gridOuter.UpdateListItem(list, null);
    }
}
