using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// The forge's result slot: the rarity the chosen crystals will forge into, and how many are in.
/// </summary>
public class MoJingForgeFormationNewItem : MonoBehaviour
{
    public UISprite spFrame;
    public UILabel TxtNumber;

    private List<MoJing_UI> _sourceList = new List<MoJing_UI>();

    public void SetRarity(Rarity rarity)
    {
        spFrame.spriteName = rarity == Rarity.Unknown ? string.Empty : ItemUIHelper.GetItemRarityBottom(rarity);
    }

    public void SetMoJingSource(List<MoJing_UI> sourceList)
    {
        _sourceList = sourceList;
        RenewData();
    }

    public void RenewData()
    {
        TxtNumber.text = _sourceList.Count.ToString();
    }
}
